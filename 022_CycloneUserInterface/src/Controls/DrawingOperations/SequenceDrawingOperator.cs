/*
 * Draws the start block of an operation sequence: a 150 by 30 cornflower-blue box with one
 * outgoing connection point at the bottom centre. Its caption is bound to the sequence view
 * model's Name. Unlike the other operators it has no primitive, no configuration and no
 * factory-built view model; the supplied sequence view model is used directly.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using Cyclone.UserInterface.Interfaces;
using Cyclone.UserInterface.Interfaces.Dock;
using Cyclone.UserInterface.Interfaces.Factories;
using Cyclone.UserInterface.Interfaces.FileHandlers;
using Cyclone.UserInterface.Interfaces.Operations;
using Cyclone.UserInterface.Utilities;
using Jaldetia.Common.Utilities.DependencyInjection;
using Common.Business.Operations;

namespace Cyclone.UserInterface.Controls.DrawingOperations;

/// <summary>
/// Inserted by drag-drop into the logical operation stream starts a sequnce
/// </summary>
public class SequenceDrawingOperator : DrawingOperator
{
    #region Constructor

    public SequenceDrawingOperator(IOperationSequenceViewModel operationSequenceViewModel, IViewModelFactory viewModelFactory, IDragCanvas dragCanvas)
        : base(OperationPrimitive.None, viewModelFactory, dragCanvas, null)
    {
        Width = 150;
        Height = 30;
        var box = new Border
        {
            BorderBrush = Brushes.White,
            Background = Brushes.CornflowerBlue,
            BorderThickness = new Thickness(3)
        };
        Children.Add(box);

        // The anchor (75, 30) is the bottom centre; no connection configuration is passed.
        var connectionOut = new Connection(1, this, ConnectionType.Out, ConnectionLocation.Bottom, new Thickness(70, 23, 0, 0),
            new Point(75, 30), OnConnectionSelected, "Connection out to next step", null);
        Connections.Add(connectionOut);
        Children.Add(connectionOut.Ellipse);

        // This must be assigned before the binding below is built, because the binding takes
        // OperationViewModel as its Source at creation.
        OperationViewModel = operationSequenceViewModel;
        var nameTextBlock = new TextBlock { Margin = new Thickness(5), TextAlignment = TextAlignment.Center, TextTrimming = TextTrimming.CharacterEllipsis };
        var binding = new Binding { Source = OperationViewModel, Path = new PropertyPath("Name"), Mode = BindingMode.TwoWay, UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged };
        nameTextBlock.SetBinding(TextBlock.TextProperty, binding);
        Children.Add(nameTextBlock);
    }

    #endregion Constructor

}
