/*
 * Draws the update-from-parameters step as a 150 by 30 cyan-bordered box with a fixed caption and
 * four connection points: inputs at top, left and right, and one output at the bottom. Whenever a
 * connection is made or removed, it asks the view model to re-enumerate its branch, if that view
 * model is an IUpdateFromParameterViewModel. The view model is built separately in
 * CreateOperationalViewModel using the stored configuration factory.
 */
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Common.Business.Interfaces.Configuration.Operation;
using Common.Business.Interfaces.Factories;
using Common.Business.Operations;
using Cyclone.UserInterface.Controls.Adorners;
using Cyclone.UserInterface.Interfaces;
using Cyclone.UserInterface.Interfaces.Factories;
using Cyclone.UserInterface.Interfaces.Logical;

namespace Cyclone.UserInterface.Controls.DrawingOperations;

/// <summary>
/// Logical Operation indicating a branch to select parameters and apply to a printhead
/// </summary>
public class UpdateFromParameterDrawingOperator : DrawingOperator
{
	private readonly IOperationConfigurationFactory _operationConfigurationFactory;

	#region Constructor

	public UpdateFromParameterDrawingOperator(IViewModelFactory viewModelFactory, IOperationConfigurationFactory operationConfigurationFactory, IDragCanvas dragCanvas, IOperationConfiguration configuration)
        : base(OperationPrimitive.UpdateFromParameter, viewModelFactory, dragCanvas, configuration)
	{
		_operationConfigurationFactory = operationConfigurationFactory;
		Label = "Update From Parameters";

        // The size is set before the connections so the anchors derived from Width and Height,
        // such as (75, 0) and (75, 30), use these values.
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

        // Connection ordinal n reads configuration slot [n-1]; the ?[] gives null when no
        // configurations are stored.
        var topConnection = new Connection(1, this, ConnectionType.In, ConnectionLocation.Top, new Thickness(70, -3, 0, 0),
            new Point(Width / 2, 0), OnConnectionSelected, "Connection in from previous step", _connectionConfigurations?[0]);
        Connections.Add(topConnection);
        Children.Add(topConnection.Ellipse);

        // The bottom output is anchored at (75, 30); a top margin of 23 places its marker on the
        // lower edge.
        var bottomConnection = new Connection(2, this, ConnectionType.Out, ConnectionLocation.Bottom, new Thickness(70, 23, 0, 0),
            new Point(Width / 2, Height), OnConnectionSelected, "Connection out to next step", _connectionConfigurations?[1]);
        Connections.Add(bottomConnection);
        Children.Add(bottomConnection.Ellipse);

        // The extra inputs sit at half height: (0, 15) on the left and (150, 15) on the right.
        var leftConnection = new Connection(3, this, ConnectionType.In, ConnectionLocation.Left, new Thickness(-2, 10, 0, 0),
            new Point(0, Height / 2), OnConnectionSelected, "Additional Connection in from any step", _connectionConfigurations?[2]);
        Connections.Add(leftConnection);
        Children.Add(leftConnection.Ellipse);

        var rightConnection = new Connection(4, this, ConnectionType.In, ConnectionLocation.Right, new Thickness(142, 10, 0, 0),
            new Point(Width, Height / 2), OnConnectionSelected, "Additional Connection in from any step", _connectionConfigurations?[3]);
        Connections.Add(rightConnection);
        Children.Add(rightConnection.Ellipse);

        // The caption is the fixed Label text and is not bound to the view model.
        Children.Add(new TextBlock
        {
            Text = Label,
            Margin = new Thickness(5),
            TextAlignment = TextAlignment.Center,
            TextTrimming = TextTrimming.CharacterEllipsis,
        });
    }

	#endregion Constructor

	public override void CreateOperationalViewModel()
	{
        // Without a factory, OperationViewModel keeps its earlier value, and both Process methods
        // return early when that value is not an IUpdateFromParameterViewModel.
        if (ViewModelFactory != null) OperationViewModel = ViewModelFactory.CreateOperationViewModel(Operation, new CancellationTokenSource(), _operationConfigurationFactory, OperationConfiguration, DragCanvas);
    }

    /// <summary>
    /// Unlike ProcessConnection, this runs for any deleted connection, whether or not it has a
    /// destination.
    /// </summary>
    public override void ProcessConnectionDeleted(Connection connection)
    {
        if (OperationViewModel is not IUpdateFromParameterViewModel viewModel)
            return;
        viewModel.EnumerateBranch();
    }

    /// <summary>
    /// Only connections with a destination trigger re-enumeration; any other connection leaves the
    /// view model untouched.
    /// </summary>
    public override void ProcessConnection(Connection connection)
	{
		if (connection?.Destination == null)
			return;

		if (OperationViewModel is not IUpdateFromParameterViewModel viewModel)
			return;
		viewModel.EnumerateBranch();
	}

}
