/*
 * Draws a 150 by 30 flow-chart step for a prompt-to-continue operation: a cyan rounded border,
 * four connection points and, from CreateOperationalViewModel, a text block bound to the view
 * model. The constructor lays out only the fixed visuals. CreateOperationalViewModel must run
 * afterwards, because it first builds the view model through the factory and then attaches the
 * text, and each binding takes OperationViewModel as its source when it is created. Subclasses
 * reuse the layout and either keep that sequence or swap AddSelectedBinding for AddBinding.
 */
using System;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using Common.Business.Operations;
using Cyclone.UserInterface.Interfaces;
using Cyclone.UserInterface.Interfaces.Factories;
using Common.Business.Interfaces.Factories;
using Cyclone.UserInterface.Interfaces.Logical;
using Common.Business.Interfaces.Configuration.Operation;

namespace Cyclone.UserInterface.Controls.DrawingOperations
{
    /// <summary>
    /// PromptToContinuePrimitive operator
    /// </summary>
    public class PromptToContinueDrawingOperator : DrawingOperator
    {
        /// <summary>
        /// Protected so derived operators can hand the same factory to the view-model factory in
        /// their own CreateOperationalViewModel.
        /// </summary>
        protected readonly IOperationConfigurationFactory OperationConfigurationFactory;

        public PromptToContinueDrawingOperator(OperationPrimitive primitive, string label, IViewModelFactory viewModelFactory, IOperationConfigurationFactory operationConfigurationFactory, IDragCanvas dragCanvas, IOperationConfiguration config)
            : base(primitive, viewModelFactory, dragCanvas, config)
        {
            // A null factory fails here at construction rather than later, when the view model is
            // built.
            OperationConfigurationFactory = operationConfigurationFactory ?? throw new ArgumentNullException(nameof(operationConfigurationFactory));
            Label = label;
            // Width and Height must be set before anything below, since the border size and every
            // connection offset are computed from them.
            Width = 150;
            Height = 30;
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
            // Each connection gets a fixed id, direction, edge, ellipse margin and edge-midpoint
            // anchor. It also gets the matching entry of _connectionConfigurations, or null when
            // that collection is null. The top one is id 1, incoming, anchored at (75, 0).
            Connections.Add(topConnection);
            Children.Add(topConnection.Ellipse);
            // Bottom outgoing connection, id 2: its ellipse top margin is Height - 7 = 23 and its
            // anchor is (75, 30).
            var bottomConnection = new Connection(2, this, ConnectionType.Out, ConnectionLocation.Bottom, new Thickness(70, Height - 7, 0, 0), new Point(Width / 2, Height), OnConnectionSelected, "Connection out to next step", _connectionConfigurations?[1]);
            Connections.Add(bottomConnection);
            Children.Add(bottomConnection.Ellipse);

            // create the side connections
            var inConnection = new Connection(3, this, ConnectionType.In, ConnectionLocation.Left, new Thickness(-2, Height / 2 - 5, 0, 0), new Point(0, Height / 2), OnConnectionSelected, "Additional Connection in from any step", _connectionConfigurations?[2]);
            // Both side connections are incoming, with ellipse top margin Height / 2 - 5 = 10. The
            // left one, id 3, is anchored at (0, 15).
            Connections.Add(inConnection);
            Children.Add(inConnection.Ellipse);
            // Right-hand input, id 4, has ellipse left margin Width - 8 = 142 and anchor (150,
            // 15).
            var connection = new Connection(4, this, ConnectionType.In, ConnectionLocation.Right, new Thickness(Width - 8, Height / 2 - 5, 0, 0), new Point(Width, Height / 2), OnConnectionSelected, "Additional Connection in from any step", _connectionConfigurations?[3]);
            Connections.Add(connection);
            Children.Add(connection.Ellipse);
        }

        public override void CreateOperationalViewModel()
        {
            // Without a factory, OperationViewModel is not assigned here, yet the bound text block
            // is still added with whatever value it holds as the source.
            if (ViewModelFactory != null)
                OperationViewModel = ViewModelFactory.CreateOperationViewModel(Operation, new CancellationTokenSource(), OperationConfigurationFactory, OperationConfiguration, DragCanvas);
            AddSelectedBinding();
        }

        protected void AddBinding()
        {
            // Top margin (Height / 4) - 12 = 7.5 - 12 = -4.5 lifts the text slightly. The width of
            // 140 fits inside the 145-wide border, and longer text is cut with an ellipsis.
            var textBlock = new TextBlock
            {
                HorizontalAlignment = HorizontalAlignment.Center,
                VerticalAlignment = VerticalAlignment.Center,
                Margin = new Thickness(5, (Height / 4) - 12, 0, 0),
                TextAlignment = TextAlignment.Center,
                TextTrimming = TextTrimming.CharacterEllipsis,
                Width = 140
            };
            // Only the property name comes from the interface; WPF resolves Prompt by name on
            // whatever object OperationViewModel holds.
            var binding = new Binding
            {
                Source = OperationViewModel,
                Path = new PropertyPath(nameof(ISelectChannelsViewModel.Prompt)),
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            textBlock.SetBinding(TextBlock.TextProperty, binding);
            var tipBinding = new Binding
            {
                Source = OperationViewModel,
                Path = new PropertyPath(nameof(IPromptToContinueViewModel.Tooltip)),
                Mode = BindingMode.OneWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            textBlock.SetBinding(ToolTipProperty, tipBinding);


            Children.Add(textBlock);

        }

        /// <summary>
        /// Same text block as AddBinding, but the text follows SelectedPrompt instead of Prompt;
        /// this is the variant the base CreateOperationalViewModel uses.
        /// </summary>
        protected void AddSelectedBinding()
        {
            var textBlock = new TextBlock
            {
                HorizontalAlignment = HorizontalAlignment.Center,
                VerticalAlignment = VerticalAlignment.Center,
                Margin = new Thickness(5, (Height / 4) - 12, 0, 0),
                TextAlignment = TextAlignment.Center,
                TextTrimming = TextTrimming.CharacterEllipsis,
                Width = 140
            };
            var binding = new Binding
            {
                Source = OperationViewModel,
                Path = new PropertyPath(nameof(IPromptYesNoViewModel.SelectedPrompt)),
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            textBlock.SetBinding(TextBlock.TextProperty, binding);
            var tipBinding = new Binding
            {
                Source = OperationViewModel,
                Path = new PropertyPath(nameof(IPromptYesNoViewModel.Tooltip)),
                Mode = BindingMode.OneWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            textBlock.SetBinding(ToolTipProperty, tipBinding);

            Children.Add(textBlock);
        }
    }
}
