/*
 * Draws a step that runs another named sequence as a 150x45 rounded white box with its label and
 * four connection points, then adds a view model and a second text line bound to that view model's
 * Sequence property. The constructor builds every visual that does not need the view model.
 * CreateOperationalViewModel must run afterwards to add the view model and the bound name. The
 * configuration factory, adapter and sequence name are kept only to be handed to the view model
 * factory in that second step.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Common.Business.Interfaces.Configuration.Operation;
using Common.Business.Interfaces.Factories;
using Common.Business.Operations;
using Common.CommandClient.Interfaces;
using Cyclone.UserInterface.Interfaces;
using Cyclone.UserInterface.Interfaces.Factories;
using Cyclone.UserInterface.Interfaces.Logical;
using Cyclone.UserInterface.Interfaces.Primitives;
using System.Windows.Shapes;
using System.Windows.Media;

namespace Cyclone.UserInterface.Controls.DrawingOperations
{
    internal class EmbeddedSequenceDrawingOperator : DrawingOperator
    {
        #region Private Members

        private readonly IOperationConfigurationFactory _operationConfigurationFactory;
        private readonly IMaintenanceSequencesAdapter _maintenanceSequencesAdapter;
        /// <summary>
        /// The constructor rejects a null or empty name, so the view model factory always receives
        /// text here.
        /// </summary>
        private readonly string _sequenceName;

        #endregion
        #region Constructor
        public EmbeddedSequenceDrawingOperator(string label, IViewModelFactory viewModelFactory, IOperationConfigurationFactory operationConfigurationFactory, IMaintenanceSequencesAdapter maintenanceSequencesAdapter, IDragCanvas dragCanvas, string sequenceName, IOperationConfiguration config)
            : base(OperationPrimitive.EmbeddedSequence, viewModelFactory, dragCanvas, config)
        {
            // IsNullOrEmpty makes an empty string fail with the same ArgumentNullException as
            // null; the factory and adapter are not checked.
            if (String.IsNullOrEmpty(sequenceName))
                throw new ArgumentNullException("sequenceName");

            _operationConfigurationFactory = operationConfigurationFactory;
            _maintenanceSequencesAdapter = maintenanceSequencesAdapter;
            _sequenceName = sequenceName;

            Label = label;
            Width = 150;
            Height = 45;

            // Border
            Border border = new Border()
            {
                Width = 145,
                Height = 41,
                BorderBrush = Brushes.White,
                BorderThickness = new Thickness(2),
                CornerRadius = new CornerRadius(5)
            };
            Children.Add(border);

            // Add Connection In Top
            Connection connection = new Connection(1, this, ConnectionType.In, ConnectionLocation.Top, new Thickness((Width / 2 - 5), -3, 0, 0), new Point(Width / 2, 0), OnConnectionSelected, "Connection in from previous step", _connectionConfigurations?[0]);
            // Each connection goes into Connections and its ellipse into Children. Ids 1 to 4 line
            // up with configuration indexes 0 to 3, and a null configuration list gives every
            // connection a null configuration. With Width 150 the top input anchors at (75, 0),
            // the top centre.
            Connections.Add(connection);
            Children.Add(connection.Ellipse);

            // Add Connection Out Bottom
            Connection connection1 = new Connection(2, this, ConnectionType.Out, ConnectionLocation.Bottom, new Thickness((Width / 2 - 5), 36, 0, 0), new Point(Width / 2, Height), OnConnectionSelected, "Connection out to next step", _connectionConfigurations?[1]);
            // With Height 45 the single output anchors at (75, 45), the bottom centre; its ellipse
            // margin top is 36.
            Connections.Add(connection1);
            Children.Add(connection1.Ellipse);

            // Add Connection In Left
            Connection connection2 = new Connection(3, this, ConnectionType.In, ConnectionLocation.Left, new Thickness(-2, 17, 0, 0), new Point(0, Height / 2), OnConnectionSelected, "Additional Connection in from any step", _connectionConfigurations?[2]);
            // The two side inputs anchor at half height, (0, 22.5) and (150, 22.5), and accept
            // links from any step.
            Connections.Add(connection2);
            Children.Add(connection2.Ellipse);

            // Add Connection In Right
            Connection connection3 = new Connection(4, this, ConnectionType.In, ConnectionLocation.Right, new Thickness(142, 17, 0, 0), new Point(Width, Height / 2), OnConnectionSelected, "Additional Connection in from any step",  _connectionConfigurations?[3]);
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
        /// Builds the embedded-sequence view model from the stored factory, adapter and name plus
        /// the base OperationConfiguration, then shows the sequence name under the label.
        /// </summary>
        public override void CreateOperationalViewModel()
        {
            OperationViewModel = ViewModelFactory.CreateEmbeddedSequenceViewModel(_operationConfigurationFactory, _maintenanceSequencesAdapter, _sequenceName, OperationConfiguration);

            // A top margin of Height / 4, which is 11.25 for the 45-high box, moves the name down
            // from the label text.
            TextBlock sequenceNameTb = new TextBlock
            {
                HorizontalAlignment = HorizontalAlignment.Center,
                VerticalAlignment = VerticalAlignment.Center,
                Margin = new Thickness(5, Height / 4, 0, 0),
                TextAlignment = TextAlignment.Center,
                TextTrimming = TextTrimming.CharacterEllipsis
            };

            // The binding source is the view model instance just created. With TwoWay and
            // PropertyChanged, Text follows Sequence whenever the view model raises change
            // notification.
            Binding descriptionBinding = new Binding
            {
                Source = OperationViewModel,
                Path = new PropertyPath("Sequence"),
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            sequenceNameTb.SetBinding(TextBlock.TextProperty, descriptionBinding);

            // The name is appended after the border, ellipses and label, so it draws above them.
            Children.Add(sequenceNameTb);
        }
        #endregion
    }
}
