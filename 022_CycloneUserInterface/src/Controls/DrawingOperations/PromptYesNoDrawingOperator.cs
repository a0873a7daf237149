/*
 * Draws a 200 by 150 decision step for a yes/no prompt: a title box, a short vertical line, a
 * diamond-shaped polygon with side legs, No and Yes tags, and five connections. Two of the
 * connections lead out to the No and Yes branches. The constructor builds the fixed shapes.
 * CreateOperationalViewModel later creates the view model, binds the title and selected-prompt
 * texts to it, and only then adds the title box to Children. OnSelected paints the polygon, both
 * tags and the title box with the highlight brush; OnLostFocus and Unfocus restore dark blue
 * unless the drag canvas still lists this operator as selected.
 */
using System;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Shapes;
using Common.Business.Operations;
using Cyclone.UserInterface.Interfaces;
using Cyclone.UserInterface.Interfaces.Logical;
using Cyclone.UserInterface.Interfaces.Factories;
using Common.Business.Interfaces.Factories;
using Common.Business.Interfaces.Configuration.Operation;

namespace Cyclone.UserInterface.Controls.DrawingOperations
{
    /// <summary>
    /// PromptYesNo operator
    /// </summary>
    public class PromptYesNoDrawingOperator : DrawingOperator
    {
        /// <summary>
        /// The four shapes OnSelected and OnLostFocus recolour; they are kept as fields so their
        /// backgrounds can be swapped after construction.
        /// </summary>
        private readonly Polygon _polygon;
        private readonly Border _lBorder;
        private readonly Border _rBorder;
        private readonly Border _titleBorder;
        private readonly IOperationConfigurationFactory _operationConfigurationFactory;
        /// <summary>
        /// Resting fill that OnLostFocus puts back on the four recoloured shapes.
        /// </summary>
        private readonly System.Windows.Media.Brush _customBackground;

        public PromptYesNoDrawingOperator(OperationPrimitive primitive, string label, IViewModelFactory viewModelFactory, IOperationConfigurationFactory operationConfigurationFactory, IDragCanvas dragCanvas, IOperationConfiguration config)
            : base(primitive, viewModelFactory, dragCanvas, config)
        {
            // Unlike the prompt-to-continue operator, a null factory is accepted here and passed
            // on to the view-model factory as is.
            _operationConfigurationFactory = operationConfigurationFactory;
            Label = label;
            Width = 200;
            Height = 150;
            HorizontalAlignment = HorizontalAlignment.Stretch;
            VerticalAlignment = VerticalAlignment.Stretch;
            _background = Brushes.Transparent;
            _customBackground = Brushes.DarkBlue;

            // Created here but added to Children only in CreateOperationalViewModel, after its
            // Grid receives the bound title text. The margin of -Width / 4 = -50 and -Height / 2 -
            // 17 = -92 shifts it 50 left and 92 up from where layout would otherwise place it.
            _titleBorder = new Border()
            {
                Width = 150,
                Height = 30,
                BorderBrush = Brushes.Cyan,
                Background = Brushes.DarkBlue,
                BorderThickness = new Thickness(2),
                CornerRadius = new CornerRadius(2),
                Margin = new Thickness(-Width/4, -Height/2 - 17, 0, 0),
                Child = new Grid
                {
                    HorizontalAlignment = HorizontalAlignment.Stretch,
                    VerticalAlignment = VerticalAlignment.Top
                }
            };

            // Vertical stroke at x = 75, from y 45 to y 65, on the centre line of the 150-wide
            // polygon.
            var l = new Line
            {
                Stroke = Brushes.White, 
                StrokeThickness = 2, 
                X1 = 75, 
                Y1 = 15+30, 
                X2 = 75,
                Y2 = 35+30
            };
            Children.Add(l);


            // Points trace a diamond with corners (0, 30), (75, 0), (150, 30) and (75, 60), plus
            // legs down to y 60 at both side corners. The right leg is drawn by going to (150, 60)
            // and back; the left one comes from the polygon closing from (0, 30) to (0, 60). Top
            // margin is Height / 4 = 37.5.
            _polygon = new Polygon
            {
                Stroke = Brushes.Cyan,
                Fill = Brushes.DarkBlue,
                StrokeThickness = 2,
                Points = new PointCollection
                {
                    new Point(0, 60),
                    new Point(0, 30),
                    new Point(75, 0),
                    new Point(150, 30),
                    new Point(150, 60),
                    new Point(150, 30),
                    new Point(75, 60),
                    new Point(0, 30)
                },
                Margin = new Thickness(0, (Height/4), 0, 0),
                HorizontalAlignment = HorizontalAlignment.Left,
                VerticalAlignment = VerticalAlignment.Center
            };

            Children.Add(_polygon);
            // add no text
            _lBorder = new Border()
            {
                Height = 30,
                Width = 40,
                HorizontalAlignment = HorizontalAlignment.Left,
                VerticalAlignment = VerticalAlignment.Top,
                Margin = new Thickness(-20, Height/2+15+15, 0, 0),
                BorderBrush = Brushes.Cyan,
                Background = Brushes.DarkBlue,
                BorderThickness = new Thickness(2),
                CornerRadius = new CornerRadius(2),
                Child = new TextBlock()
                {
                    Text = "No",
                    Margin = new Thickness(5),
                    TextAlignment = TextAlignment.Center
                }
            };
            // The No tag just built sits at top margin Height / 2 + 15 + 15 = 105 and left -20.
            // The Yes tag below uses the same top at left 130, so each 40-wide tag straddles one
            // side of the polygon.
            Children.Add(_lBorder);
            // add yes text
            _rBorder = new Border()
            {
                Height = 30,
                Width = 40,
                HorizontalAlignment = HorizontalAlignment.Left,
                VerticalAlignment = VerticalAlignment.Top,
                Margin = new Thickness(130, Height / 2 + 15+15, 0, 0),
                BorderBrush = Brushes.Cyan,
                Background = Brushes.DarkBlue,
                BorderThickness = new Thickness(2),
                CornerRadius = new CornerRadius(2),
                Child = new TextBlock()
                {
                    Text = "Yes",
                    Margin = new Thickness(5),
                    TextAlignment = TextAlignment.Center
                }
            };
            Children.Add(_rBorder);


            // create the top connections
            var topConnection = new Connection(1, this, ConnectionType.In, ConnectionLocation.Top, new Thickness(70, 10, 0, 0), new Point(75, 14), OnConnectionSelected, "Connection in from previous step", _connectionConfigurations?[0]);
            // Top input, id 1, has its ellipse at margin (70, 10) and anchor (75, 14), lower than
            // on the 30-high operators.
            Connections.Add(topConnection);
            Children.Add(topConnection.Ellipse);

            // create the side connections
            var inConnection = new Connection(2, this, ConnectionType.In, ConnectionLocation.Left, new Thickness(-2, 25, 0, 0), new Point(0, 30), OnConnectionSelected, "Additional Connection in from any step", _connectionConfigurations?[1]);
            // Side inputs, ids 2 and 3, are anchored at (0, 30) and (150, 30), the same
            // coordinates as the diamond's side corners in the polygon's own points.
            Connections.Add(inConnection);
            Children.Add(inConnection.Ellipse);

            var connection = new Connection(3, this, ConnectionType.In, ConnectionLocation.Right, new Thickness(142, 25, 0, 0), new Point(150, 30), OnConnectionSelected, "Additional Connection in from any step", _connectionConfigurations?[2]);
            Connections.Add(connection);
            Children.Add(connection.Ellipse);

            // Outgoing branches: id 4 on the left for No and id 5 on the right for Yes. Both have
            // ellipse top margin Height - 20 = 130 and anchor y Height - 10 = 140, next to the
            // matching tag.
            var outConnection = new Connection(4, this, ConnectionType.Out, ConnectionLocation.Left, new Thickness(-5, Height - 20, 0, 0), new Point(0, Height - 10), OnConnectionSelected, "Connection out to No step", _connectionConfigurations?[3]);
            Connections.Add(outConnection);
            Children.Add(outConnection.Ellipse);


            var nextConnection = new Connection(5, this, ConnectionType.Out, ConnectionLocation.Right, new Thickness(145, Height - 20, 0, 0), new Point(150, Height - 10), OnConnectionSelected, "Connection out to Yes step", _connectionConfigurations?[4]);
            Connections.Add(nextConnection);
            Children.Add(nextConnection.Ellipse);

            // The control's own Background stays transparent so only the shapes show a fill.
            Background = Brushes.Transparent;

        }

        /// <summary>
        /// Null when no view model exists or it is not an IPromptYesNoViewModel; otherwise the
        /// current SelectedPrompt.
        /// </summary>
        public string Prompt => (OperationViewModel as IPromptYesNoViewModel)?.SelectedPrompt;

        /// <summary>
        /// Sealed, so no further override can change this order. The view model is created first
        /// because each Binding captures OperationViewModel as its Source when constructed.
        /// </summary>
        public sealed override void CreateOperationalViewModel()
        {
            if (ViewModelFactory != null)
                OperationViewModel = ViewModelFactory.CreateOperationViewModel(Operation, new CancellationTokenSource() , _operationConfigurationFactory, OperationConfiguration, DragCanvas);

            var textBlock = new TextBlock 
            {
                Margin = new Thickness(5), 
                TextAlignment = TextAlignment.Center, 
                TextTrimming = TextTrimming.CharacterEllipsis
            };
            var binding = new Binding
            {
                Source = OperationViewModel,
                Path = new PropertyPath(nameof(IPromptYesNoViewModel.Title)), 
                Mode = BindingMode.TwoWay, 
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            textBlock.SetBinding(TextBlock.TextProperty, binding);

            (_titleBorder.Child as Grid)?.Children.Add(textBlock);
            // The title box joins Children only here, once its Grid holds the title text. Because
            // it is a field, a second call to this method would add the same Border again, which
            // WPF rejects for an element that already has a parent.
            Children.Add(_titleBorder);

            // Left margin -Width / 4 = -50 and top Height / 4 - 12 = 37.5 - 12 = 25.5, with 125 of
            // width and an ellipsis for longer prompts.
            var textBlock2 = new TextBlock
            {
                HorizontalAlignment = HorizontalAlignment.Center,
                VerticalAlignment = VerticalAlignment.Center,
                Width = 125,
                Margin = new Thickness(-Width / 4, Height/4-12, 0, 0),
                TextAlignment = TextAlignment.Center,
                TextTrimming = TextTrimming.CharacterEllipsis
            };
            var binding2 = new Binding
            {
                Source = OperationViewModel,
                Path = new PropertyPath(nameof(IPromptYesNoViewModel.SelectedPrompt)),
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            textBlock2.SetBinding(TextBlock.TextProperty, binding2);
            var tipBinding = new Binding
            {
                Source = OperationViewModel,
                Path = new PropertyPath(nameof(IPromptYesNoViewModel.Tooltip)),
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            textBlock2.SetBinding(ToolTipProperty, tipBinding);


            Children.Add(textBlock2);
        }


        /// <summary>
        /// Focuses the sender when it is a drawing operator, which need not be this instance, then
        /// paints all four shapes with HighliteBackground.
        /// </summary>
        protected override void OnSelected(object o, EventArgs e)
        {
            if (o is DrawingOperator drawingOperator)
                drawingOperator.Focus();
            _polygon.Fill = HighliteBackground;
            _lBorder.Background = HighliteBackground;
            _rBorder.Background = HighliteBackground;
            _titleBorder.Background = HighliteBackground;
        }

        protected override void OnLostFocus(object o, EventArgs e)
        {
            // While the drag canvas still lists this operator as selected, the highlight is kept,
            // so a selected operator stays painted after focus moves elsewhere.
            if (DragCanvas.SelectionList.Contains(this))
                return;

            _polygon.Fill = _customBackground;
            _lBorder.Background = _customBackground;
            _rBorder.Background = _customBackground;
            _titleBorder.Background = _customBackground;
        }

        public override void Unfocus()
        {
            // Passing nulls works because OnLostFocus reads neither argument; the selection-list
            // check still applies.
            OnLostFocus(null, null);
        }
    }

}
