/*
 * Draws a fixed 150 by 30 step for the SaveStatusToParameter primitive, with the label Save Status
 * to Parameter, a cyan border and four connections, all built in the constructor. Its text is
 * static, so CreateOperationalViewModel only creates the view model and attaches no binding.
 */
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Common.Business.Operations;
using Cyclone.UserInterface.Interfaces;
using Cyclone.UserInterface.Interfaces.Factories;
using Common.Business.Interfaces.Factories;
using Common.Business.Interfaces.Configuration.Operation;

namespace Cyclone.UserInterface.Controls.DrawingOperations
{
    /// <summary>
    /// SaveStatusToParameterDrawingOperator
    /// </summary>
    public class SaveStatusToParameterDrawingOperator : DrawingOperator
    {
        private readonly IOperationConfigurationFactory _operationConfigurationFactory;

        /// <summary>
        /// Primitive and label are fixed here, so callers pass only the factories, canvas and
        /// configuration.
        /// </summary>
        public SaveStatusToParameterDrawingOperator(IViewModelFactory viewModelFactory, IOperationConfigurationFactory operationConfigurationFactory, IDragCanvas dragCanvas, IOperationConfiguration configuration)
            : base(OperationPrimitive.SaveStatusToParameter, viewModelFactory, dragCanvas, configuration)
        {
            _operationConfigurationFactory = operationConfigurationFactory;
            Label = "Save Status to Parameter";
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
            // Same four connections as the prompt-to-continue step: top in (id 1), bottom out (id
            // 2), and extra inputs left (id 3) and right (id 4). Configurations come from entries
            // 0 to 3 when the collection is not null.
            Connections.Add(topConnection);
            Children.Add(topConnection.Ellipse);
            var bottomConnection = new Connection(2, this, ConnectionType.Out, ConnectionLocation.Bottom, new Thickness(70, Height - 7, 0, 0), new Point(Width / 2, Height), OnConnectionSelected, "Connection out to next step", _connectionConfigurations?[1]);
            Connections.Add(bottomConnection);
            Children.Add(bottomConnection.Ellipse);

            // create the side connections
            var inConnection = new Connection(3, this, ConnectionType.In, ConnectionLocation.Left, new Thickness(-2, Height / 2 - 5, 0, 0), new Point(0, Height / 2), OnConnectionSelected, "Additional Connection in from any step", _connectionConfigurations?[2]);
            Connections.Add(inConnection);
            Children.Add(inConnection.Ellipse);
            var connection = new Connection(4, this, ConnectionType.In, ConnectionLocation.Right, new Thickness(Width - 8, Height / 2 - 5, 0, 0), new Point(Width, Height / 2), OnConnectionSelected, "Additional Connection in from any step", _connectionConfigurations?[3]);
            Connections.Add(connection);
            Children.Add(connection.Ellipse);

            // Text is a copy of Label at this point, not a binding, so later changes to Label do
            // not reach the displayed text.
            Children.Add(new TextBlock
            {
                Text = Label,
                Margin = new Thickness(5),
                TextAlignment = TextAlignment.Center,
                TextTrimming = TextTrimming.CharacterEllipsis,
            });
        }

        public override void CreateOperationalViewModel()
        {
            // No text block is added after the view model is created, since the label above is
            // static.
            if (ViewModelFactory != null)
                OperationViewModel = ViewModelFactory.CreateOperationViewModel(Operation, new CancellationTokenSource(), _operationConfigurationFactory, OperationConfiguration, DragCanvas);
        }


    }

}
