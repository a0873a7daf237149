/*
 * Draws a 150 by 30 repeat step whose text reads, for example, Repeat 3 Times, the middle part
 * bound to the view model's RepeatStringToDisplay. The constructor sets the size and calls Create
 * for the border and connections. CreateOperationalViewModel then builds the view model and the
 * bound label, so it must run after construction. The left connection is outgoing, labelled as the
 * way to the repeat step, while the right side takes input.
 */
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Shapes;
using Common.Business.Operations;
using Cyclone.UserInterface.Interfaces;
using Cyclone.UserInterface.Interfaces.Factories;
using Common.Business.Interfaces.Factories;
using Cyclone.UserInterface.Interfaces.Logical;
using Common.Business.Interfaces.Configuration.Operation;

namespace Cyclone.UserInterface.Controls.DrawingOperations
{
    /// <summary>
    /// RepeatPrimitive operator
    /// </summary>
    public class RepeatDrawingOperator : DrawingOperator
    {
        private readonly IOperationConfigurationFactory _operationConfigurationFactory;

        public RepeatDrawingOperator(OperationPrimitive primitive, string label, IViewModelFactory viewModelFactory, IOperationConfigurationFactory operationConfigurationFactory, IDragCanvas dragCanvas, IOperationConfiguration config)
            : base(primitive, viewModelFactory, dragCanvas, config)
        {
            _operationConfigurationFactory = operationConfigurationFactory;
            Label = label;
            // Size must be set before Create, which derives the border and connection offsets from
            // Width and Height.
            Width = 150;
            Height = 30;
            Create();
        }

        public override void CreateOperationalViewModel()
        {
            if (ViewModelFactory != null)
                OperationViewModel = ViewModelFactory.CreateOperationViewModel(Operation, new CancellationTokenSource(), _operationConfigurationFactory, OperationConfiguration, DragCanvas);

            // Three text blocks in a horizontal row: fixed "Repeat ", the bound count and fixed "
            // Times". With RepeatStringToDisplay of "3" the row reads Repeat 3 Times; the spaces
            // live in the fixed parts.
            var panel = new StackPanel
            {
                Orientation = Orientation.Horizontal,
                HorizontalAlignment = HorizontalAlignment.Center
            };

            var repeatLabel = new TextBlock
            {
                VerticalAlignment = VerticalAlignment.Center,
                Text = "Repeat "
            };
            panel.Children.Add(repeatLabel);
            
            var textBlock = new TextBlock
            {
                HorizontalAlignment = HorizontalAlignment.Center,
                VerticalAlignment = VerticalAlignment.Center,
                TextAlignment = TextAlignment.Center
            };
            // Binds by property name to whatever object OperationViewModel holds when this runs,
            // including a value left from before if the factory was null.
            var binding = new Binding
            {
                Source = OperationViewModel,
                Path = new PropertyPath(nameof(IRepeatViewModel.RepeatStringToDisplay)),
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            textBlock.SetBinding(TextBlock.TextProperty, binding);
            panel.Children.Add(textBlock);

            var timesLabel = new TextBlock
            {
                VerticalAlignment = VerticalAlignment.Center,
                Text = " Times"
            };
            panel.Children.Add(timesLabel);

            // Added after Create's border and ellipses, so the text comes later in Children than
            // them.
            Children.Add(panel);
        }

        private void Create()
        {
            // Inset to 145 by 28 inside the 150 by 30 box.
            var border = new Border
            {
                Width = Width - 5,
                Height = Height - 2,
                BorderBrush = Brushes.Cyan,
                BorderThickness = new Thickness(2),
                CornerRadius = new CornerRadius(2)
            };

            Children.Add(border);


            // create the top and bottom connections
            var topConnection = new Connection(1, this, ConnectionType.In, ConnectionLocation.Top, new Thickness(70, -3, 0, 0), new Point(Width / 2, 0), OnConnectionSelected, "Connection in from previous step", _connectionConfigurations?[0]);
            Connections.Add(topConnection);
            Children.Add(topConnection.Ellipse);
            var bottomConnection = new Connection(2, this, ConnectionType.Out, ConnectionLocation.Bottom, new Thickness(70, Height - 7, 0, 0), new Point(Width / 2, Height), OnConnectionSelected, "Connection out to next step", _connectionConfigurations?[1]);
            Connections.Add(bottomConnection);
            Children.Add(bottomConnection.Ellipse);

            // create the side connections
            var outConnection = new Connection(3, this, ConnectionType.Out, ConnectionLocation.Left, new Thickness(-2, Height / 2 - 5, 0, 0), new Point(0, Height / 2), OnConnectionSelected, "Connection out to repeat step", _connectionConfigurations?[2]);
            // Left connection id 3 is outgoing, described as leading to the repeat step, with
            // anchor (0, 15); the right one, id 4, stays an extra input at (150, 15).
            Connections.Add(outConnection);
            Children.Add(outConnection.Ellipse);
            var connection = new Connection(4, this, ConnectionType.In, ConnectionLocation.Right, new Thickness(Width - 8, Height / 2 - 5, 0, 0), new Point(Width, Height / 2), OnConnectionSelected, "Additional Connection in from any step", _connectionConfigurations?[3]);
            Connections.Add(connection);
            Children.Add(connection.Ellipse);

        }
    }

}
