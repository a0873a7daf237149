/*
 * Represents one connection point on a drawing operator and, once a Destination point is set, the
 * cubic Bezier link drawn from it to that destination on the operator's drag canvas, with an
 * arrowhead and two draggable control-point thumbs. DrawLine builds a new curve from default
 * control points at 30% and 70% of the straight span, or from remembered ones, and later redraws
 * go through UpdateLine with the stored control points. Dragging a selected thumb shifts its
 * control point by the thumb's movement and rebuilds the curve and arrow. ApplyConfiguration loads
 * stored control points and re-resolves the destination, HasChanges compares the live state with
 * the stored configuration, and Save writes the live state back.
 */
using Cyclone.UserInterface.Interfaces;
using Common.Business.Configuration.Operation;
using Common.Business.Interfaces.Configuration.Operation;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Effects;
using System.Windows.Shapes;

namespace Cyclone.UserInterface.Controls.DrawingOperations
{
    /// <summary>
    /// The Ellipse is the visible connection point, while the line, arrow and thumbs exist only
    /// while a link is drawn.
    /// </summary>
    public class Connection : IDrawingOperatorConnection, IDisposable
    {
        /// <summary>
        /// Minimum thumb movement, as vector length in canvas units, before a mouse move triggers a
        /// redraw; a drag of (1,1) has length about 1.41 and is ignored.
        /// </summary>
        private const double _snapTolerance = 2;

        private Path _line;
        private Polygon _arrow;

        private SmartEllipse _thumb1;
        private SmartEllipse _thumb2;

        /// <summary>
        /// Canvas start point of the curve: the origin operator's position plus this point's
        /// Offset.
        /// </summary>
        private Point _start;
        /// <summary>
        /// Thumb positions at the last redraw, so that a mouse move can be turned into a movement
        /// delta.
        /// </summary>
        private Point _lastThumb1;
        private Point _lastThumb2;
        /// <summary>
        /// Control points of the current curve; both being (0,0) means none are set, which DrawLine
        /// takes as the cue to compute defaults.
        /// </summary>
        private Point _lastControl1;
        private Point _lastControl2;

        private bool _lineSelected;

        private readonly IConnectionConfiguration _configuration;

        /// <summary>
        /// Private event that holds only the constructor's handler and is raised through OnSelected
        /// when the ellipse reports a selection.
        /// </summary>
        private event EventHandler<EventArgs> Selected;

        /// <summary>
        /// The ellipse is built from the margin, type and tooltip, and its selection is forwarded
        /// to the supplied handler with this connection as sender; the configuration is only stored
        /// here and takes effect through ApplyConfiguration.
        /// </summary>
        public Connection(int id, IDrawingOperator origin, ConnectionType type, ConnectionLocation location,
            Thickness margin, Point relativePosition, EventHandler<EventArgs> eventHandler, string toolTip = null, IConnectionConfiguration connectionConfiguration = null)
        {
            Id = id;
            _configuration = connectionConfiguration;
            Origin = origin;
            Type = type;
            Location = location;
            Ellipse = new SmartEllipse(margin, type, toolTip);
            Selected = eventHandler;
            Ellipse.Selected += OnSelected;
            Offset = relativePosition;
        }

        #region Properties ...
        public int Id { get; }
        public ConnectionType Type { get; set; }
        public ConnectionLocation Location { get; set; }
        public Point Offset { get; set; }
        public IDrawingOperator Origin { get; set; }
        /// <summary>
        /// Point on another operator that this one links to; null means no link, which is what
        /// IsActive reports.
        /// </summary>
        public Connection Destination { get; set; }
        public SmartEllipse Ellipse { get; set; }

        public bool IsActive => Destination != null;
        public bool IsSelected => Ellipse.IsSelected;

        public IConnectionConfiguration ConnectionConfiguration
        {
            get
            {
                // Inactive points yield null, so the operator-level list gets one entry per point,
                // and DrawingOperator.HasChanges counts only the non-null entries.
                return !IsActive ? null : new ConnectionConfiguration(Id)
                {
                    Control1 = (_lastControl1.X, _lastControl1.Y), Control2 = (_lastControl2.X, _lastControl2.Y),
                    ToOffset = (Destination.Offset.X, Destination.Offset.Y)
                };
            }
        }
        #endregion

        #region Public Methods ...
        public bool HasLine(Path line)
        {
            // False when no line is drawn; otherwise compares the given path with the drawn one.
            return _line != null && _line.Equals(line);
        }

        public void ClearLine()
        {
            // The deleting hook runs while Destination is still set, so the origin can still read
            // the destination (the branch operator looks up its alias there); the deleted hook
            // runs only after teardown.
            Origin.ProcessConnectionDeleting(this);

            Origin.DragCanvas.Delete(_line);
            Origin.DragCanvas.Delete(_arrow);
            Origin.DragCanvas.Delete(_thumb1);
            Origin.DragCanvas.Delete(_thumb2);

            _line = null;
            _arrow = null;
            _thumb1 = null;
            _thumb2 = null;

            // Zero control points make the next DrawLine compute fresh defaults.
            _lastControl1 = new Point();
            _lastControl2 = new Point();

            Destination = null;

            Origin.ProcessConnectionDeleted(this);
        }

        public void ClearControlPoints()
        {
            _lastControl1 = new Point();
            _lastControl2 = new Point();

            // Destination stays set, so the link stays active and the next DrawLine recreates it
            // with default control points.
            UndrawLine();
        }

        public void SelectLine(bool select = true)
        {
            // Selection turns on only from the unselected state; every other call, including
            // select=true while already selected, goes to the else branch, so a repeated true
            // toggles the line off.
            if (!_lineSelected & select)
            {
                _lineSelected = true;
                // A stroke of 4 instead of 2 marks the selected line, and the thumbs are visible
                // only while it is selected.
                _line.StrokeThickness = 4;
                _thumb1.Show();
                _thumb2.Show();
            }
            else
            {
                _lineSelected = false;
                _line.StrokeThickness = 2;
                _thumb1.Show(false);
                _thumb2.Show(false);
            }
        }

        public void Unselect()
        {
            Ellipse.Unselect();
        }

        /// <summary>
        /// p is the origin operator's position. The curve starts at p plus Offset and ends at the
        /// destination operator's position plus the destination's Offset. Both operators' process
        /// hooks run on every call, before anything is drawn.
        /// </summary>
        public void DrawLine(Point p)
        {
            if (Origin == null || Destination == null)
                return;

            Origin.ProcessConnection(this);
            Destination.Origin.ProcessOriginConnection(this);

            // created and existing connection
            if (_line != null && ControlPointsValid())
                UpdateLine();
            else
            {
                // new connection
                var start = new Point(p.X + Offset.X, p.Y + Offset.Y);
                // Destination operator at (200,100) with an offset of (0,20) gives an end point of
                // (200,120).
                var d = new Point(Destination.Origin.X + Destination.Offset.X, Destination.Origin.Y + Destination.Offset.Y);

                _start = start;

                #region draw initial Bezier curve ...
                var (control1, control2) = (_lastControl1, _lastControl2); // refreshed in GetPath call

                // If both control points are zero (a new link, or after ClearLine or
                // ClearControlPoints), GetPath computes defaults; otherwise the remembered or
                // configured control points are reused.
                var geometry = _lastControl1 == new Point() && _lastControl2 == new Point()
                    ? GetPath(start, d, out control1, out control2)
                    : GetBezierGeometry(_start, d, control1, control2);
                #endregion

                // Stored so that later UpdateLine calls, Save and ConnectionConfiguration see the
                // curve actually drawn.
                _lastControl1 = control1;
                _lastControl2 = control2;

                // connection is initiated from origin, so created here
                _line = new Path
                { Data = geometry, Stroke = Brushes.White, StrokeThickness = 2 };

                // The line goes on the origin's drag canvas; DrawArrow then replaces any previous
                // arrowhead.
                Origin.DragCanvas.Add(_line);

                DrawArrow(geometry, d);

                // Thumbs are created only when missing and are placed on the stored control
                // points.
                if (_thumb1 == null)
                    CreateThumb(true);

                if (_thumb2 == null)
                    CreateThumb(false);
            }
        }

        /// <summary>
        /// Loads the stored control points, so the next DrawLine reuses them instead of defaults.
        /// The destination is re-resolved among the points of the current destination's operator
        /// whose Offset exactly equals the stored ToOffset; with no current destination or no match
        /// it ends up null.
        /// </summary>
        public void ApplyConfiguration()
        {
            if (_configuration != null)
            {
                _lastControl1 = new Point(_configuration.Control1.Item1, _configuration.Control1.Item2);
                _lastControl2 = new Point(_configuration.Control2.Item1, _configuration.Control2.Item2);

                Destination = Destination?.Origin.Connections.FirstOrDefault(i =>
                    i.Offset.X == _configuration.ToOffset.Item1 && i.Offset.Y == _configuration.ToOffset.Item2);
            }
        }

        /// <summary>
        /// False without a configuration or a link; otherwise true as soon as any control-point
        /// coordinate or destination offset differs exactly from the stored value.
        /// </summary>
        public bool HasChanges
        {
            get
            {
                if (_configuration == null || Destination == null)
                    return false;

                return _configuration?.Control1.Item1 != _lastControl1.X || _configuration?.Control1.Item2 != _lastControl1.Y ||
                       _configuration.Control2.Item1 != _lastControl2.X || _configuration.Control2.Item2 != _lastControl2.Y ||
                       _configuration.ToOffset.Item1 != Destination.Offset.X || _configuration.ToOffset.Item2 != Destination.Offset.Y;
            }
        }

        /// <summary>
        /// Writes into the configuration object itself, so HasChanges reads false afterwards until
        /// the curve or the destination changes.
        /// </summary>
        public void Save()
        {
            if (_configuration == null || Destination == null)
                return;

            _configuration.Control1 = (_lastControl1.X, _lastControl1.Y);
            _configuration.Control2 = (_lastControl2.X, _lastControl2.Y);

            _configuration.ToOffset = (Destination.Offset.X, Destination.Offset.Y);
        }
        #endregion

        #region Event Handling ...

        // ReSharper disable once UnusedParameter.Local
        protected void OnSelected(object o, EventArgs e)
        {
            // The handler is copied to a local before the null check, and any exception it throws
            // is swallowed, so a failing subscriber does not break the ellipse's selection
            // handling.
            var handler = Selected;
            if (handler == null)
                return;

            try
            {
                handler.Invoke(this, EventArgs.Empty);
            }
            catch
            {
            }
        }
        #endregion

        #region Data Refresh ...

        /// <summary>
        /// Moves one control point by how far its thumb has moved since the last redraw, then
        /// rebuilds the curve from the operators' current positions. isControl1 picks the thumb.
        /// With redraw=false (mouse moves) moves under _snapTolerance are skipped; with redraw=true
        /// (from DrawLine) a zero delta just redraws with unchanged control points.
        /// </summary>
        private void UpdateLine(bool isControl1 = true, bool redraw = true)
        {
            if (_line == null || _arrow == null)
                return;

            Point control1;
            Point control2;

            if (isControl1)
            {
                Vector v = _thumb1.Position - _lastThumb1;

                if (!redraw && v.Length < _snapTolerance)
                    return;

                // Control point (50,40) and a thumb moved from (48,38) to (58,33) give a delta of
                // (10,-5) and a new control point of (60,35).
                control1 = _lastControl1 + v;
                control2 = _lastControl2;
            }
            else
            {
                Vector v = _thumb2.Position - _lastThumb2;

                if (!redraw && v.Length < _snapTolerance)
                    return;

                control1 = _lastControl1;
                control2 = _lastControl2 + v;
            }

            // Uses Origin.X and Origin.Y rather than DrawLine's p, so the start follows the
            // operator's current canvas position.
            _start = new Point(Origin.X + Offset.X, Origin.Y + Offset.Y);
            var p2 = new Point(Destination.Origin.X + Destination.Offset.X, Destination.Origin.Y + Destination.Offset.Y);

            var geometry = GetBezierGeometry(_start, p2, control1, control2);

            _line.Data = geometry;

            DrawArrow(geometry, p2);

            _lastControl1 = control1;
            _lastControl2 = control2;

            // Both baselines are reset so that the next delta is measured from this redraw.
            _lastThumb1 = _thumb1.Position;
            _lastThumb2 = _thumb2.Position;
        }

        /// <summary>
        /// Builds a geometry with a single figure: one stroked cubic Bezier segment from p1 to p2.
        /// </summary>
        private PathGeometry GetBezierGeometry(Point p1, Point p2, Point control1, Point control2)
        {
            var bezier = new BezierSegment(control1, control2, p2, true);

            var bezierSegments = new PathSegmentCollection { bezier };

            var pathFigure = new PathFigure { Segments = bezierSegments, StartPoint = p1 };

            var pathFigures = new PathFigureCollection { pathFigure };

            var geometry = new PathGeometry { Figures = pathFigures };

            return geometry;
        }


        private void CreateThumb(bool thumb1)
        {
            // The thumb is a SmartEllipse with no connection type; its IsSelected state decides
            // which control point a mouse move shifts.
            var thumb = new SmartEllipse(new Thickness(), ConnectionType.None);

            thumb.MouseMove += Thumb_PreviewMouseMove;

            if (thumb1)
            {
                _thumb1 = thumb;

                // The thumb is placed at the control point, and its Position is read right
                // afterwards to seed the drag baseline.
                Canvas.SetLeft(_thumb1, _lastControl1.X);
                Canvas.SetTop(_thumb1, _lastControl1.Y);

                _lastThumb1 = _thumb1.Position;

                Origin.DragCanvas.Add(_thumb1);
            }
            else
            {
                _thumb2 = thumb;

                Canvas.SetLeft(_thumb2, _lastControl2.X);
                Canvas.SetTop(_thumb2, _lastControl2.Y);

                _lastThumb2 = _thumb2.Position;

                Origin.DragCanvas.Add(_thumb2);
            }
        }

        /// <summary>
        /// Runs on every mouse move over a thumb; each selected thumb updates its own control
        /// point, and the snap tolerance filters out tiny moves.
        /// </summary>
        private void Thumb_PreviewMouseMove(object sender, System.Windows.Input.MouseEventArgs e)
        {
            if (_thumb1.IsSelected)
                UpdateLine(redraw: false);

            if (_thumb2.IsSelected)
                UpdateLine(false, false);
        }

        /// <summary>
        /// Removes any existing arrowhead and places a new one at p2, rotated to follow the curve's
        /// direction near its end.
        /// </summary>
        private void DrawArrow(PathGeometry pathGeometry, Point p2)
        {
            if (_arrow != null)
            {
                Origin.DragCanvas.Delete(_arrow);
                _arrow = null;
            }

            // The point at 97% of the curve's length gives the direction in which the curve
            // approaches p2.
            pathGeometry.GetPointAtFractionLength(0.97, out Point point1, out _);

            // ReSharper disable PossibleLossOfFraction
            double adjacent = point1.X - p2.X;
            double opposite = point1.Y - p2.Y;
            // Atan returns only -90 to 90 degrees, so the next lines correct the quadrant from the
            // sign of the vertical difference.
            var angle = (Math.Atan(opposite / adjacent)) * 180 / Math.PI;
            var arrowAngle = angle + 90;

            // With point1 at (90,90) and p2 at (100,100): adjacent -10, opposite -10, angle 45;
            // since opposite is negative, the arrow angle becomes 315.
            if (angle > 0 && opposite < 0) arrowAngle = angle + 270;
            else if (angle < 0 && opposite > 0) arrowAngle = angle - 90;

            _arrow = Arrow();

            var group = new TransformGroup();

            var rotation = new RotateTransform(arrowAngle);
            group.Children.Add(rotation);
            _arrow.RenderTransform = group;

            Canvas.SetLeft(_arrow, (p2.X - 0));
            Canvas.SetTop(_arrow, (p2.Y));

            Origin.DragCanvas.Add(_arrow);

            // ReSharper restore PossibleLossOfFraction
        }

        /// <summary>
        /// The tip is at (0,3), so without rotation the arrow points along positive Y; the canvas
        /// Left and Top put its local origin on the curve's end point.
        /// </summary>
        private Polygon Arrow()
        {
            return new Polygon
            {
                Stroke = Brushes.White, Fill = Brushes.White, StrokeThickness = 1,
                HorizontalAlignment = HorizontalAlignment.Left, VerticalAlignment = VerticalAlignment.Top,
                Points = new PointCollection
                {
                    new Point(0, -5),
                    new Point(-2.5, -5),
                    new Point(0, 3),
                    new Point(2.5, -5),
                    new Point(0, -5)
                }
            };
        }

        private PathGeometry GetPath(Point p1, Point p2, out Point control1, out Point control2)
        {
            // Default control points lie at 30% and 70% along the straight line, so the first
            // curve looks straight; p1 (0,0) and p2 (100,50) give (30,15) and (70,35).
            var percent = (Point)Vector.Multiply((p2 - p1), 0.3);
            var percent2 = (Point)Vector.Multiply((p2 - p1), 0.7);

            control1 = new Point(p1.X + percent.X, p1.Y + percent.Y);
            control2 = new Point(p1.X + percent2.X, p1.Y + percent2.Y);

            return GetBezierGeometry(p1, p2, control1, control2);
        }

        /// <summary>
        /// A control point with any zero coordinate counts as unset, including one lying exactly on
        /// x=0 or y=0.
        /// </summary>
        private bool ControlPointsValid()
        {
            return Math.Abs(_lastControl1.X) > 0 && Math.Abs(_lastControl1.Y) > 0 && Math.Abs(_lastControl2.X) > 0 &&
                   Math.Abs(_lastControl2.Y) > 0;
        }

        /// <summary>
        /// Unlike ClearLine, keeps Destination and skips the origin's deleting hooks, so the link
        /// stays active.
        /// </summary>
        private void UndrawLine()
        {
            Origin.DragCanvas.Delete(_line);
            Origin.DragCanvas.Delete(_arrow);
            Origin.DragCanvas.Delete(_thumb1);
            Origin.DragCanvas.Delete(_thumb2);

            _line = null;
            _arrow = null;
            _thumb1 = null;
            _thumb2 = null;

            _lastControl1 = new Point();
            _lastControl2 = new Point();
        }
        #endregion

        #region IDisposable Implementation ...

        /// <summary>
        /// Removes the connection-point ellipse and any drawn link visuals from the canvas;
        /// Destination is left as it is.
        /// </summary>
        public virtual void Dispose()
        {
            Origin.DragCanvas.Delete(Ellipse);

            Origin.DragCanvas.Delete(_line);
            Origin.DragCanvas.Delete(_arrow);
            Origin.DragCanvas.Delete(_thumb1);
            Origin.DragCanvas.Delete(_thumb2);

            _line = null;
            _arrow = null;
            _thumb1 = null;
            _thumb2 = null;
        }
        #endregion
    }
}
