/*
 * Draws a decision step on the drag canvas as a title box, a diamond with legs, False and True
 * boxes and five connection points, and paints the shape parts with a highlight brush while the
 * step is selected. The constructor sets a 200 by 150 size before calling Create, because Create
 * and CreateOperationalViewModel derive margins from Width and Height. CreateOperationalViewModel
 * builds the view model through the factory and places a prompt text bound to it over the shape.
 * OnSelected and OnLostFocus switch the same four parts between the highlight brush and dark blue,
 * and Unfocus reuses the lost-focus path.
 */
using System;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using Cyclone.UserInterface.Interfaces;
using Common.Business.Interfaces.Configuration.Operation;
using Common.Business.Interfaces.Factories;
using Common.Business.Operations;
using Cyclone.UserInterface.Interfaces.Factories;
using Line = System.Windows.Shapes.Line;
using MouseEventArgs = System.Windows.Input.MouseEventArgs;
using Polygon = System.Windows.Shapes.Polygon;

namespace Cyclone.UserInterface.Controls.DrawingOperations;

public class ConditionalDrawingOperator : DrawingOperator
{
    /// <summary>
    /// Resting fill for the polygon and the three boxes, which OnLostFocus puts back after a
    /// highlight.
    /// </summary>
    protected readonly Brush _customBackground;
    protected Border _lBorder;
    protected Border _rBorder;
    protected Polygon _polygon;
    protected Border _titleBorder;
    /// <summary>
    /// Passed to the view model factory in CreateOperationalViewModel.
    /// </summary>
    protected readonly IOperationConfigurationFactory OperationConfigurationFactory;

    public ConditionalDrawingOperator(OperationPrimitive operation, string label, string prompt,
        IViewModelFactory viewModelFactory, IOperationConfigurationFactory operationConfigurationFactory,
        IDragCanvas dragCanvas, IOperationConfiguration config
    )
        : base(operation, viewModelFactory, dragCanvas, config)
    {
        OperationConfigurationFactory = operationConfigurationFactory;
        Label = label;
        Prompt = prompt;
        Width = 200;
        Height = 150;
        // With a transparent base background, only the drawn parts show colour; Create also makes
        // the control's own Background transparent.
        _background = Brushes.Transparent;
        _customBackground = Brushes.DarkBlue;
        HorizontalAlignment = HorizontalAlignment.Stretch;
        VerticalAlignment = VerticalAlignment.Stretch;
        // Create reads Height for its margins, so at Height 150 the False and True boxes sit 105
        // down and the out connections 130 down.
        Create();
    }

    public string Prompt { get; set; }

    public string Tooltip { get; set; }

    public override void CreateOperationalViewModel()
    {
        // Without a factory no view model is made, and the null-conditional call below skips
        // initialisation, but the prompt text is still added.
        if (ViewModelFactory != null)
        {
            OperationViewModel = ViewModelFactory.CreateOperationViewModel(
                Operation, new CancellationTokenSource(),
                OperationConfigurationFactory, OperationConfiguration, DragCanvas);
        }

        OperationViewModel?.InitializeData();

        // Inside the initializer Width and Height refer to this control, so at 200 by 150 the
        // margin is (-50, 25.5), which pulls the text left and down into the diamond.
        var prompt = new TextBlock
        {
            Width = 130,
            HorizontalAlignment = HorizontalAlignment.Center,
            VerticalAlignment = VerticalAlignment.Center,
            Margin = new Thickness(-Width / 4, Height / 4 - 12, 0, 0),
            TextAlignment = TextAlignment.Center,
            TextTrimming = TextTrimming.CharacterEllipsis
        };

        // These bindings read the view model's Prompt and Tooltip properties, not this control's
        // Prompt and Tooltip.
        var promptBinding = new Binding
        {
            Source = OperationViewModel,
            Path = new PropertyPath("Prompt"),
            Mode = BindingMode.TwoWay,
            UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
        };

        var toolTipBinding = new Binding
        {
            Source = OperationViewModel,
            Path = new PropertyPath("Tooltip"),
            Mode = BindingMode.TwoWay,
            UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
        };

        prompt.SetBinding(TextBlock.TextProperty, promptBinding);
        prompt.SetBinding(FrameworkElement.ToolTipProperty, toolTipBinding);
        // Added after the parts from Create, so the text is drawn above the diamond.
        Children.Add(prompt);
    }

    /// <summary>
    /// Focuses the sender only when it is a DrawingOperator, then highlights the four coloured
    /// parts; the connection ellipses and the top line keep their look.
    /// </summary>
    protected override void OnSelected(object o, EventArgs e)
    {
        (o as DrawingOperator)?.Focus();

        _polygon.Fill = HighliteBackground;
        _lBorder.Background = HighliteBackground;
        _rBorder.Background = HighliteBackground;
        _titleBorder.Background = HighliteBackground;
    }

    protected override void OnLostFocus(object o, EventArgs e)
    {
        // A step that is still in the canvas selection keeps its highlight, so losing focus during
        // a multi-selection does not clear it.
        if (DragCanvas.SelectionList.Contains(this)) return;

        _polygon.Fill = _customBackground;
        _lBorder.Background = _customBackground;
        _rBorder.Background = _customBackground;
        _titleBorder.Background = _customBackground;
    }
    
    public override void Unfocus()
    {
        // OnLostFocus ignores its arguments, so passing nulls is enough here.
        OnLostFocus(null, null);
    }

    protected virtual void Create()
    {
        // At the 200 by 150 size the margin is (-50, -92), which lifts the title above the
        // diamond; the label inside is trimmed with an ellipsis when it is too long for the
        // 150-wide box.
        _titleBorder = new Border
        {
            Width = 150,
            Height = 30,
            BorderBrush = Brushes.Cyan,
            Background = Brushes.DarkBlue,
            BorderThickness = new Thickness(2),
            CornerRadius = new CornerRadius(2),
            Margin = new Thickness(-Width / 4, -Height / 2 - 17, 0, 0),
            Child = new Grid { HorizontalAlignment = HorizontalAlignment.Stretch, VerticalAlignment = VerticalAlignment.Top }
        };

        var label = new TextBlock
        {
            Text = Label,
            Margin = new Thickness(5),
            TextAlignment = TextAlignment.Center, 
            TextTrimming = TextTrimming.CharacterEllipsis
        };
        (_titleBorder.Child as Grid)?.Children.Add(label);
        Children.Add(_titleBorder);

        // Vertical stroke at x 75, the centre of the 150-wide title and diamond, linking the two.
        var topLine = new Line
        {
            Stroke = Brushes.White,
            StrokeThickness = 2,
            X1 = 75,
            Y1 = 45,
            X2 = 75,
            Y2 = 65
        };

        Children.Add(topLine);

        // The points trace a diamond from (0,30) over the apex (75,0) to (150,30) and the lower
        // point (75,60), with short legs down to y 60 on both sides toward the False and True
        // boxes; the Height/4 top margin (37.5) places it under the title.
        _polygon = new Polygon
        {
            Stroke = Brushes.Cyan,
            Fill = Brushes.DarkBlue,
            StrokeThickness = 2,
            HorizontalAlignment = HorizontalAlignment.Left,
            VerticalAlignment = VerticalAlignment.Center,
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
            Margin = new Thickness(0, Height / 4, 0, 0)
        };

        Children.Add(_polygon);

        // The False box on the left and the True box on the right sit at the leg ends, with x
        // margins of -20 and 130 and a top margin of Height/2 + 30, which is 105.
        _lBorder = new Border
        {
            Height = 30,
            Width = 40,
            HorizontalAlignment = HorizontalAlignment.Left,
            VerticalAlignment = VerticalAlignment.Top,
            Margin = new Thickness(-20, Height / 2 + 30, 0, 0),
            BorderBrush = Brushes.Cyan,
            Background = Brushes.DarkBlue,
            Child = new TextBlock { Text = "False", Margin = new Thickness(5), TextAlignment = TextAlignment.Center },
            BorderThickness = new Thickness(2),
            CornerRadius = new CornerRadius(2)
        };

        Children.Add(_lBorder);

        _rBorder = new Border
        {
            Height = 30,
            Width = 40,
            HorizontalAlignment = HorizontalAlignment.Left,
            VerticalAlignment = VerticalAlignment.Top,
            Margin = new Thickness(130, Height / 2 + 30, 0, 0),
            BorderBrush = Brushes.Cyan,
            Background = Brushes.DarkBlue,
            Child = new TextBlock { Text = "True", Margin = new Thickness(5), TextAlignment = TextAlignment.Center },
            BorderThickness = new Thickness(2),
            CornerRadius = new CornerRadius(2)
        };

        Children.Add(_rBorder);

        // Connection n takes entry n-1 of _connectionConfigurations, or null when that collection
        // is null; each connection is kept in Connections and its ellipse is added as a child. The
        // three inputs are the top one for the previous step and the left and right ones for extra
        // inputs.
        var inConnection1 = new Connection(1, this, ConnectionType.In, ConnectionLocation.Top,
                            margin: new Thickness(70, 10, 0, 0),
                            relativePosition: new Point(75, 14),
                            eventHandler: OnConnectionSelected,
                            toolTip: "Connection in from previous step",
                            connectionConfiguration: _connectionConfigurations?[0])
        ;
        Connections.Add(inConnection1);
        Children.Add(inConnection1.Ellipse);

        var inConnection2 = new Connection(2, this, ConnectionType.In, ConnectionLocation.Left,
                            margin: new Thickness(-2, 25, 0, 0),
                            relativePosition: new Point(0, 30),
                            eventHandler: OnConnectionSelected, 
                            toolTip: "Additional Connection in from any step",
                            connectionConfiguration: _connectionConfigurations?[1])
        ;
        Connections.Add(inConnection2);
        Children.Add(inConnection2.Ellipse);

        var inConnection3 = new Connection(3, this, ConnectionType.In, ConnectionLocation.Right,
                            margin: new Thickness(142, 25, 0, 0),
                            relativePosition: new Point(150, 30),
                            eventHandler: OnConnectionSelected,
                            toolTip: "Additional Connection in from any step",
                            connectionConfiguration: _connectionConfigurations?[2])
        ;
        Connections.Add(inConnection3);
        Children.Add(inConnection3.Ellipse);

        // Out connection 4 (left, relative (0,140)) leads to the False step and out connection 5
        // (right, (150,140)) to the True step; the Height - 20 top margin places both ellipses 130
        // down.
        var outConnection4 = new Connection(4, this, ConnectionType.Out, ConnectionLocation.Left,
                             margin: new Thickness(-5, Height - 20, 0, 0),
                             relativePosition: new Point(0, 140),
                             eventHandler: OnConnectionSelected, 
                             toolTip: "Connection out to False step",
                             connectionConfiguration: _connectionConfigurations?[3])
        ;
        Connections.Add(outConnection4);
        Children.Add(outConnection4.Ellipse);

        var outConnection5 = new Connection(5, this, ConnectionType.Out, ConnectionLocation.Right,
                             margin: new Thickness(145, Height - 20, 0, 0),
                             relativePosition: new Point(150, 140),
                             eventHandler: OnConnectionSelected, 
                             toolTip: "Connection out to True step",
                             connectionConfiguration: _connectionConfigurations?[4])
        ;
        Connections.Add(outConnection5);
        Children.Add(outConnection5.Ellipse);
        Background = Brushes.Transparent;
    }
}
