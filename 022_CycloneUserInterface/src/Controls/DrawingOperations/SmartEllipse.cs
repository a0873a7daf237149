/*
 * A 10 pixel round connection marker that shows the connection kind by colour. Each mouse release
 * toggles a highlight and raises Selected so the owner can react. Inputs are green, every other
 * visible kind is red, and the highlight is yellow. Kind None makes a hidden, all-white marker. It
 * only tracks IsSelected while the left button is held and never raises Selected.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;

namespace Cyclone.UserInterface.Controls.DrawingOperations;

public class SmartEllipse : Grid
{
    private readonly ConnectionType _type;
    private readonly Ellipse _ellipse;
    protected SolidColorBrush StrokeIn;
    protected SolidColorBrush StrokeOut;
    protected SolidColorBrush HighliteStroke;

    public SmartEllipse(Thickness margin, ConnectionType type, string toolTip = null)
    {
        _type = type;
        ToolTip = toolTip ?? string.Empty;

        if (_type == ConnectionType.None)
        {
            StrokeIn = Brushes.White;
            StrokeOut = Brushes.White;
            HighliteStroke = Brushes.White;
        }
        else
        {
            StrokeIn = Brushes.LimeGreen;
            StrokeOut = Brushes.Red;
            HighliteStroke = Brushes.Yellow;
        }

        // Only kind None starts hidden; Show can change visibility later.
        Visibility = _type == ConnectionType.None ? Visibility.Hidden : Visibility.Visible;

        // Only In uses the input brush; Out, OutMany, Yes and No all use the output brush.
        _ellipse = new Ellipse
        {
            Fill = _type == ConnectionType.In ? StrokeIn : StrokeOut,
            Height = 10,
            Width = 10,
            Stroke = _type == ConnectionType.In ? StrokeIn : StrokeOut,
            HorizontalAlignment = HorizontalAlignment.Left,
            VerticalAlignment = VerticalAlignment.Top,
            Margin = margin,
            Focusable = true
        };
        Children.Add(_ellipse);

        // For kind None, a press sets IsSelected and the release clears it. For other kinds, each
        // release toggles the selection.
        if(_type == ConnectionType.None)
        {
            MouseLeftButtonDown += OnSelected;
            MouseLeftButtonUp += OnDeselected;
        }
        else
        {
            MouseLeftButtonUp += OnSelected;
        }
    }

    public ConnectionType Type => _type;
    public bool IsSelected { get; set; }

    /// <summary>
    /// Reads the Canvas.Left and Canvas.Top attached values of this marker; they are NaN until set.
    /// </summary>
    public Point Position => new(Canvas.GetLeft(this), Canvas.GetTop(this));

    /// <summary>
    /// Show changes IsSelected but leaves the colours as they are, unlike OnSelected and Unselect.
    /// </summary>
    public void Show(bool show = true)
    {
        if (show)
        {
            Visibility = Visibility.Visible;
            IsSelected = true;
        }
        else
        {
            Visibility = Visibility.Hidden;
            IsSelected = false;
        }
    }

    #region Events
    /// <summary>
    /// Example for an OutMany marker: the first release turns it yellow and raises Selected. The
    /// second release restores red through Unselect and raises Selected again.
    /// </summary>
    protected void OnSelected(Object o, MouseButtonEventArgs e)
    {
        if (_type == ConnectionType.None)
        {
            IsSelected = true;
        }
        else if (!IsSelected)
        {
            IsSelected = true;
            _ellipse.Stroke = HighliteStroke;
            _ellipse.Fill = HighliteStroke;
            NotifySelected();
        }
        else
        {
            //Unselect
            Unselect();
            NotifySelected();
        }
    }

    protected void OnDeselected(Object o, MouseButtonEventArgs e)
    {
        IsSelected = false;
    }

    public void Unselect()
    {
        IsSelected = false;
        _ellipse.Stroke = _type == ConnectionType.In ? StrokeIn : StrokeOut;
        _ellipse.Fill = _type == ConnectionType.In ? StrokeIn : StrokeOut;
    }

    public event EventHandler<EventArgs> Selected;
    /// <summary>
    /// The delegate is copied to a local, so an unsubscription between the null check and the call
    /// cannot null it. An exception from a subscriber is caught and not passed back to the mouse
    /// handler.
    /// </summary>
    public void NotifySelected()
    {
        if (_type == ConnectionType.None)
            return;

        var handler = Selected;
        if (handler != null)
        {
            try
            {
                handler(this, EventArgs.Empty);
            }
            catch { }
        }
    }
    #endregion events
}
