/*
 * Draws a plain single-step operation as a 150x30 rounded white box with its label and four
 * connection points. It creates its view model through the general operation view model factory.
 * Inputs sit at the top and on both sides, the one output is at the bottom, and connection ids 1
 * to 4 read configuration indexes 0 to 3 in that order.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Common.Business.Interfaces.Configuration.Operation;
using Common.Business.Interfaces.Factories;
using Common.Business.Operations;
using Cyclone.UserInterface.Interfaces;
using Cyclone.UserInterface.Interfaces.Factories;

namespace Cyclone.UserInterface.Controls.DrawingOperations
{
    public class PrimitiveDrawingOperator:DrawingOperator
    {
        #region Protected Memebers

        /// <summary>
        /// This is stored without a null check and handed unchanged to the view model factory.
        /// </summary>
        protected readonly IOperationConfigurationFactory OperationConfigurationFactory;
        #endregion

        #region Constructor
        public PrimitiveDrawingOperator(OperationPrimitive primitive, string label, IViewModelFactory viewModelFactory, IOperationConfigurationFactory operationConfigurationFactory, IDragCanvas dragCanvas, IOperationConfiguration config)
            : base(primitive, viewModelFactory,dragCanvas, config)
        {
            OperationConfigurationFactory = operationConfigurationFactory;
            Label = label;
            Width = 150;
            Height = 30;

            // Border
            Border border = new Border()
            {
                Width = 145,
                Height = 28,
                BorderBrush = Brushes.White,
                BorderThickness = new Thickness(2),
                CornerRadius = new CornerRadius(5)
            };
            Children.Add(border);

            // Add Connection In Top
            Connection connection = new Connection(1, this, ConnectionType.In, ConnectionLocation.Top, new Thickness((Width / 2 - 5), -3, 0, 0), new Point(Width / 2, 0), OnConnectionSelected, "Connection in from previous step", _connectionConfigurations?[0]);
            // With Width 150 the top input anchors at (75, 0), and its ellipse margin x is Width /
            // 2 - 5, which is 70, the same as the bottom point's.
            Connections.Add(connection);
            Children.Add(connection.Ellipse);

            // Add Connection Out Bottom
            Connection connection1 = new Connection(2, this, ConnectionType.Out, ConnectionLocation.Bottom, new Thickness((Width / 2 - 5), 23, 0, 0), new Point(Width / 2, Height), OnConnectionSelected, "Connection out to next step", _connectionConfigurations?[1]);
            // The output anchors at (75, 30), the lower edge of the 30-high box, with an ellipse
            // margin top of 23.
            Connections.Add(connection1);
            Children.Add(connection1.Ellipse);

            // Add Connection In Left
            Connection connection2 = new Connection(3, this, ConnectionType.In, ConnectionLocation.Left, new Thickness(-2, 10, 0, 0), new Point(0, Height / 2), OnConnectionSelected, "Additional Connection in from any step", _connectionConfigurations?[2]);
            // The side inputs anchor at half height, (0, 15) and (150, 15), with an ellipse margin
            // top of 10.
            Connections.Add(connection2);
            Children.Add(connection2.Ellipse);

            // Add Connection In Right
            Connection connection3 = new Connection(4, this, ConnectionType.In, ConnectionLocation.Right, new Thickness(142, 10, 0, 0), new Point(Width, Height / 2), OnConnectionSelected, "Additional Connection in from any step", _connectionConfigurations?[3]);
            Connections.Add(connection3);
            Children.Add(connection3.Ellipse);
            // Add Label TextBlock
            Children.Add(new TextBlock()
            {
                Text = label,
                Margin = new Thickness(5),
                TextAlignment = TextAlignment.Center,
                TextTrimming = TextTrimming.CharacterEllipsis
            });
        }

        #endregion

        #region Public Overrides

        
        /// <summary>
        /// Passes the base Operation and OperationConfiguration, the canvas and a new
        /// CancellationTokenSource created on each call, so every view model built here gets its
        /// own token source.
        /// </summary>
        public override void CreateOperationalViewModel()
        {
            OperationViewModel = ViewModelFactory.CreateOperationViewModel(Operation, new System.Threading.CancellationTokenSource(), OperationConfigurationFactory, OperationConfiguration, DragCanvas);
        }

        #endregion
    }
}
