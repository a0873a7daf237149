/*
 * Draws a wait step that pauses until the user acknowledges it: a 150 by 30 cyan-bordered box with
 * inputs at top, left and right and an output at the bottom. The constructor draws only the frame
 * and the connectors. The visible prompt is added in CreateOperationalViewModel, bound two-way to
 * the created view model's Prompt, so that method must run before any text appears.
 */
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using Common.Business.Interfaces.Configuration.Operation;
using Common.Business.Interfaces.Configuration.Logical;
using Common.Business.Interfaces.Factories;
using Common.Business.Operations;
using Cyclone.UserInterface.Controls.Adorners;
using Cyclone.UserInterface.Interfaces;
using Cyclone.UserInterface.Interfaces.Factories;

namespace Cyclone.UserInterface.Controls.DrawingOperations;

/// <summary>
/// Logical Operation indicating the application to pause until the user acknowledges
/// </summary>
public class WaitDrawingOperator : DrawingOperator
{
	private readonly IOperationConfigurationFactory _operationConfigurationFactory;

	#region Constructor

	public WaitDrawingOperator(OperationPrimitive primitive, string label, IViewModelFactory viewModelFactory, IOperationConfigurationFactory operationConfigurationFactory, IDragCanvas dragCanvas, IOperationConfiguration configuration)
        : base(primitive, viewModelFactory, dragCanvas, configuration)
	{
		_operationConfigurationFactory = operationConfigurationFactory;

		// A non-null configuration has to implement IWaitConfiguration, or the cast throws. With
		// no configuration, the passed label is used.
		Label = configuration != null ? ((IWaitConfiguration)configuration).Prompt : label;

		#region Connectors

		Width = 150;
		Height = 30;

		//stand out box
		var box = new Border
		{
			Width = 145,
			Height = 28,
			BorderBrush = Brushes.Cyan,
			BorderThickness = new Thickness(2),
			CornerRadius = new CornerRadius(2)
		};
		Children.Add(box);

		// Connection ordinal n reads configuration slot [n-1]. The anchors are (75, 0) top, (75,
		// 30) bottom, (0, 15) left and (150, 15) right, all derived from the size set above.
		var topConnection = new Connection(1, this, ConnectionType.In, ConnectionLocation.Top, new Thickness(70, -3, 0, 0),
            new Point(Width / 2, 0), OnConnectionSelected, "Connection in from previous step", _connectionConfigurations?[0]);
		Connections.Add(topConnection);
		Children.Add(topConnection.Ellipse);

		var bottomConnection = new Connection(2, this, ConnectionType.Out, ConnectionLocation.Bottom, new Thickness(70, 23, 0, 0),
            new Point(Width / 2, Height), OnConnectionSelected, "Connection out to next step", _connectionConfigurations?[1]);
		Connections.Add(bottomConnection);
		Children.Add(bottomConnection.Ellipse);

		var leftConnection = new Connection(3, this, ConnectionType.In, ConnectionLocation.Left, new Thickness(-2, 10, 0, 0),
            new Point(0, Height / 2), OnConnectionSelected, "Additional Connection in from any step", _connectionConfigurations?[2]);
		Connections.Add(leftConnection);
		Children.Add(leftConnection.Ellipse);

		var rightConnection = new Connection(4, this, ConnectionType.In, ConnectionLocation.Right, new Thickness(142, 10, 0, 0),
            new Point(Width, Height / 2), OnConnectionSelected, "Additional Connection in from any step", _connectionConfigurations?[3]);
		Connections.Add(rightConnection);
		Children.Add(rightConnection.Ellipse);

		#endregion
	}

	#endregion Constructor

	public override void CreateOperationalViewModel()
	{
        // Without a factory, OperationViewModel keeps its earlier value, and the binding below
        // uses whatever that value is as its Source.
        if (ViewModelFactory != null) OperationViewModel = ViewModelFactory.CreateOperationViewModel(Operation, new CancellationTokenSource(), _operationConfigurationFactory, OperationConfiguration, DragCanvas);

        // The top margin Height/4 - 12 works out to 30/4 - 12 = -4.5, which lifts the text
        // slightly. Each call adds another TextBlock to Children.
        var descriptionTextBlock = new TextBlock { HorizontalAlignment = HorizontalAlignment.Center, VerticalAlignment = VerticalAlignment.Center, Margin = new Thickness(5, Height/4-12, 2, 0), TextAlignment = TextAlignment.Center, TextTrimming = TextTrimming.CharacterEllipsis };
        var binding = new Binding { Source = OperationViewModel, Path = new PropertyPath("Prompt"), Mode = BindingMode.TwoWay, UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged };
        descriptionTextBlock.SetBinding(TextBlock.TextProperty, binding);
        Children.Add(descriptionTextBlock);
    }

}
