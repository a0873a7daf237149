/*
 * Draws a selection step as a 150 by 30 cyan-bordered box with three incoming connection points
 * and a multi-connection helper for further links. It keeps the selection view model's list of
 * choices in step with those links. The constructor stores the configuration factory, sets the
 * label and size, and then draws. CreateOperationalViewModel later builds the view model that
 * ProcessConnection and ProcessConnectionDeleting update. Each choice is identified by the alias
 * of the operator at the far end of a connection.
 */
using System;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Common.Business.Interfaces.Factories;
using Common.Business.Operations;
using Common.DataAccess.Settings.Factories;
using Common.Services;
using Common.Services.Interfaces.Queries;
using Cyclone.Business.Services;
using Cyclone.UserInterface.Controls.Adorners;
using Cyclone.UserInterface.Interfaces;
using Cyclone.UserInterface.Interfaces.Dock;
using Cyclone.UserInterface.Interfaces.Factories;
using Cyclone.UserInterface.Interfaces.FileHandlers;
using Cyclone.UserInterface.Interfaces.Operations;
using Jaldetia.Common.Utilities.DataAccess.Services;
using Cyclone.UserInterface.Enums;
using Cyclone.UserInterface.Interfaces.Logical;
using Cyclone.UserInterface.Utilities;
using Jaldetia.Common.Utilities.DependencyInjection;
using Common.Business.Interfaces.Configuration.Operation;

namespace Cyclone.UserInterface.Controls.DrawingOperations;

/// <summary>
/// Logical Operation offering a selection between the steps connected to it
/// </summary>
public class SelectionDrawingOperator : DrawingOperator, ISelectionDrawingOperator
{
    private readonly IOperationConfigurationFactory _operationConfigurationFactory;
    #region Constructor

    public SelectionDrawingOperator(OperationPrimitive primitive, string label, IViewModelFactory viewModelFactory, IOperationConfigurationFactory operationConfigurationFactory, IDragCanvas dragCanvas, IOperationConfiguration config)
        : base(primitive, viewModelFactory, dragCanvas, config)
    {
        _operationConfigurationFactory = operationConfigurationFactory;

        #region Connectors

        // Create copies Label into the caption TextBlock once, so Label must be set before Create
        // runs; changing Label afterwards does not change the shown text.
        Label = label;

        // Width and Height are set before Create because the connection anchor points are computed
        // from them, for example Width / 2 = 75 for the top input.
        Width = 150;

        Height = 30;

        Create();

        #endregion

    }

    #endregion Constructor

    public IMultiConnection MultiConnection { get; set; }

    public override void CreateOperationalViewModel()
    {
        // Without a factory, OperationViewModel keeps its earlier value, and the
        // ISelectionViewModel checks in the Process methods then decide whether anything is
        // updated.
        if (ViewModelFactory != null)
            OperationViewModel = ViewModelFactory.CreateOperationViewModel(Operation, new CancellationTokenSource(), _operationConfigurationFactory, OperationConfiguration, DragCanvas);
    }

    /// <summary>
    /// adds the drawing elements to the canvas
    /// </summary>
    private void Create()
    {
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

        #region Connectors

        // Connection ordinal 1 reads configuration slot [0]; the ?[] yields null when no
        // configurations are stored. The Point (75, 0) is the middle of the top edge.
        var top = new Connection(1, this, ConnectionType.In, ConnectionLocation.Top, new Thickness(70, -3, 0, 0),
            new Point(Width / 2, 0), OnConnectionSelected, "Connection in from previous step", _connectionConfigurations?[0]);
        Connections.Add(top);
        Children.Add(top.Ellipse);

        // The left and right inputs anchor at half height, (0, 15) and (150, 15), and read
        // configuration slots [1] and [2].
        var left = new Connection(2, this, ConnectionType.In, ConnectionLocation.Left, new Thickness(-2, 10, 0, 0),
            new Point(0, Height / 2), OnConnectionSelected, "Additional Connection in from any step", _connectionConfigurations?[1]);
        Connections.Add(left);
        Children.Add(left.Ellipse);

        var right = new Connection(3, this, ConnectionType.In, ConnectionLocation.Right, new Thickness(142, 10, 0, 0),
            new Point(Width, Height / 2), OnConnectionSelected, "Additional Connection in from any step", _connectionConfigurations?[2]);
        Connections.Add(right);
        Children.Add(right.Ellipse);

        // Built after the three fixed connections and given the same Children, Connections,
        // selection callback and configurations; ProcessConnectionDeleting hands deleted
        // connections to it.
        MultiConnection = new MultiConnection(this, Children, Connections, OnConnectionSelected, _connectionConfigurations, false, false);

        #endregion

        var icon = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Center };
        var textBox = new TextBlock { VerticalAlignment = VerticalAlignment.Center, Text = Label };
        icon.Children.Add(textBox);
        Children.Add(icon);
    }

    /// <summary>
    /// Only connections with a destination are handled. The far operator's alias is removed from
    /// the selection view model first. If the view model is not an ISelectionViewModel, the ?.
    /// skips that removal, but MultiConnection.Remove still runs.
    /// </summary>
    public override void ProcessConnectionDeleting(Connection connection)
    {
        if (connection?.Destination == null)
            return;

        var alias = connection.Destination.Origin.OperationViewModel.Alias;
        (OperationViewModel as ISelectionViewModel)?.Delete(alias);
        MultiConnection.Remove(connection);
    }

    public override void ProcessConnection(Connection connection)
    {
        if (connection?.Destination == null)
            return;

        var alias = connection.Destination.Origin.OperationViewModel.Alias;
        // Nothing happens when the alias is already listed. Otherwise Labels is cleared and Add is
        // called for every OutMany connection that has a destination, in Connections order. For
        // example, with links to A and B and Labels holding only A, connecting B clears Labels and
        // then adds A and then B.
        if (OperationViewModel is ISelectionViewModel selectionViewModel && !selectionViewModel.Labels.Contains(alias))
        {
            (OperationViewModel as ISelectionViewModel).Labels.Clear();
            foreach (var connect in Connections)
            {
                if (connect.Destination != null && connect.Type == ConnectionType.OutMany)
                {
                    alias = connect.Destination.Origin.OperationViewModel.Alias;

                    (OperationViewModel as ISelectionViewModel).Add(alias);

                }
            }
        }
    }

}
