/*
 * A canvas that lets the user select its direct children with the left mouse button, drag the
 * selection with the mouse, and nudge it with the arrow keys. Holding Ctrl adds clicked elements
 * to the selection instead of replacing it. On mouse down, each selected element's start cursor
 * and Canvas offsets are stored in an ElementData record, and MoveSelection applies the cursor's
 * movement to those stored offsets. Elements are kept inside the canvas unless AllowDragOutOfView
 * is set. Initialize must run before any input reaches the canvas, because it creates the
 * selection list and stores the view model that the handlers use.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Media3D;
using System.Windows.Shapes;
using Cyclone.UserInterface.Controls.DrawingOperations;
using Cyclone.UserInterface.Interfaces;
using Cyclone.UserInterface.ViewModels;

namespace Cyclone.UserInterface.Controls
{
    public class DragCanvas : Canvas, IDragCanvas
    {
        #region Fields

        /// <summary>
        /// Backing field for ElementBeingDragged; while it is set, the element holds mouse capture.
        /// </summary>
        private UIElement _elementBeingDragged;
        /// <summary>
        /// Set only at the end of a mouse down that landed on a child; mouse moves are ignored
        /// while it is false.
        /// </summary>
        private bool _isDragInProgress;
        /// <summary>
        /// Set by MoveSelection once elements have actually moved. A later click on an unselected
        /// element clears the selection instead of adding to it, and mouse up clears a
        /// multi-element selection.
        /// </summary>
        private bool _isDragStarted;
        private MaintenanceEditorViewModel _maintenanceEditorViewModel;
        private IList<ElementData> _selectionList;
        private bool _mouseDown;
        /// <summary>
        /// Cursor position of the last applied move, used for the 5-unit movement threshold; it
        /// stays at its default (0,0) until the first move.
        /// </summary>
        private Point _lastCursorLocation;

        #endregion Fields

        #region DependencyProperties

        /// <summary>
        /// Attached per child and true by default; ElementBeingDragged accepts only elements where
        /// it is true.
        /// </summary>
        public static readonly DependencyProperty CanBeDraggedProperty = DependencyProperty.RegisterAttached(
                "CanBeDragged", typeof(bool), typeof(DragCanvas), new UIPropertyMetadata(true));

        /// <summary>
        /// When false, ElementBeingDragged always reads null, so every mouse down takes the
        /// empty-area path.
        /// </summary>
        public static readonly DependencyProperty AllowDraggingProperty =
            DependencyProperty.Register("AllowDragging", typeof(bool), typeof(DragCanvas), new PropertyMetadata(true));

        /// <summary>
        /// When false, MoveSelection clamps each element so its rectangle stays within ActualWidth
        /// and ActualHeight.
        /// </summary>
        public static readonly DependencyProperty AllowDragOutOfViewProperty =
            DependencyProperty.Register("AllowDragOutOfView", typeof(bool), typeof(DragCanvas), new UIPropertyMetadata(false));

        /// <summary>
        /// A null element counts as not draggable, which is how assigning null to
        /// ElementBeingDragged stores null.
        /// </summary>
        public static bool GetCanBeDragged(UIElement uiElement)
        {
            if (uiElement == null)
                return false;

            return (bool)uiElement.GetValue(CanBeDraggedProperty);
        }
        public static void SetCanBeDragged(UIElement uiElement, bool value)
        {
            uiElement?.SetValue(CanBeDraggedProperty, value);
        }

        public bool AllowDragging
        {
            get
            {
                return (bool)GetValue(AllowDraggingProperty);
            }
            set
            {
                SetValue(AllowDraggingProperty, value);
            }
        }

        public bool AllowDragOutOfView
        {
            get
            {
                return (bool)GetValue(AllowDragOutOfViewProperty);
            }
            set
            {
                SetValue(AllowDragOutOfViewProperty, value);
            }
        }

        #endregion DependencyProperties

        #region Public Methods

        static DragCanvas()
        { }

        /// <summary>
        /// Throws if the element is null or not a direct child of this canvas; see UpdateZOrder.
        /// </summary>
        public void BringToFront(UIElement element)
        {
            UpdateZOrder(element, true);
        }

        public void SendToBack(UIElement element)
        {
            UpdateZOrder(element, false);
        }

        public UIElement ElementBeingDragged
        {
            get
            {
                if (!AllowDragging)
                    return null;
                return _elementBeingDragged;
            }
            // Mouse capture is released from the previous element before the new one is stored, so
            // assigning null on mouse up ends the capture.
            protected set
            {
                _elementBeingDragged?.ReleaseMouseCapture();

                if (!AllowDragging)
                    _elementBeingDragged = null;
                else
                {
                    if (GetCanBeDragged(value))
                    {
                        _elementBeingDragged = value;
                        _elementBeingDragged.CaptureMouse();
                    }
                    else
                        _elementBeingDragged = null;
                }
            }
        }

        /// <summary>
        /// Walks up from the event source until it reaches a direct child of Children, returning
        /// null if it runs out of parents. Visual and Visual3D nodes use the visual tree; any other
        /// node, such as a content element, uses the logical tree.
        /// </summary>
        public UIElement FindCanvasChild(DependencyObject depObj)
        {
            while (depObj != null)
            {
                // If the current object is a UIElement which is a child of the
                // Canvas, exit the loop and return it.
                if (depObj is UIElement uiElement && Children.Contains(uiElement))
                {
                    break;
                }
                if (depObj is Visual || depObj is Visual3D)
                    depObj = VisualTreeHelper.GetParent(depObj);
                else
                    depObj = LogicalTreeHelper.GetParent(depObj);
            }
            return depObj as UIElement;
        }

        /// <summary>
        /// Builds a new list from the current selection on every read, so changing the returned
        /// list leaves the selection unchanged.
        /// </summary>
        public IList<UIElement> SelectionList
        {
            get => _selectionList.Select(i => i.Element).ToList();
        }

        #endregion Public Methods

        #region Protected Methods

        /// <summary>
        /// Decides the selection and sets up the drag state for the clicked child.
        /// </summary>
        protected override void OnPreviewMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnPreviewMouseLeftButtonDown(e);

            _mouseDown = true;
            _isDragInProgress = false;

            var cursor = e.GetPosition(this);

            // Assigning the found child also captures the mouse when dragging is allowed.
            ElementBeingDragged = FindCanvasChild(e.Source as DependencyObject);
            if (ElementBeingDragged == null)
            {
                // A click on empty space clears the selection unless Ctrl is held.
                if (!CtrlKeyDown)
                {
                    _selectionList.Clear();
                    _isDragStarted = false;
                }
                return;
            }

            var item = _selectionList.FirstOrDefault(i => i.Element.Equals(ElementBeingDragged));
            // A click on an unselected element replaces the selection, or adds to it with Ctrl, as
            // long as the selection is empty or no drag has happened yet. After a drag, the same
            // click only clears the selection and both flags, and the element is not added.
            if (item == null && !_selectionList.Any() ||
                (item == null && !_isDragStarted))
            {
                if (!CtrlKeyDown)
                {
                    _selectionList.Clear();
                }

                item = new ElementData
                {
                    Element = ElementBeingDragged
                };

                // Called before the element is added, so the new item and every already-selected
                // element get their start state from the same cursor.
                UpdateSelectedControls(item, cursor);
                _selectionList.Add(item);
            }
            else if (item == null && _isDragStarted)
            {
                _selectionList.Clear();
                _isDragStarted = false;
                CtrlKeyDown = false;
            }
            else
                UpdateSelectedControls(item, cursor);

            _maintenanceEditorViewModel.SelectedControl = ElementBeingDragged;

            // Clicks whose source is an ellipse are left unhandled so those shapes still receive
            // them; all other clicks on children are marked handled.
            if (!(e.Source is SmartEllipse) && !(e.Source is Ellipse))
            {
                e.Handled = true;
            }
            _isDragInProgress = true;
        }

        /// <summary>
        /// Records the drag start state, meaning the cursor and the anchored Canvas offsets on each
        /// axis. For example, an element with Left unset and Right 40 gets OrigHorizOffset 40 and
        /// ModifyLeftOffset false.
        /// </summary>
        void UpdateSelectedControls(ElementData item, Point cursor)
        {
            double left = GetLeft(item.Element);
            double right = GetRight(item.Element);
            double top = GetTop(item.Element);
            double bottom = GetBottom(item.Element);

            item.OrigCursorLocation = cursor;
            item.OrigHorizOffset = ResolveOffset(left, right, out item.ModifyLeftOffset);
            item.OrigVertOffset = ResolveOffset(top, bottom, out item.ModifyTopOffset);
            foreach (var i in _selectionList)
            {
                i.OrigCursorLocation = cursor;
                i.OrigHorizOffset = ResolveOffset(GetLeft(i.Element), GetRight(i.Element), out i.ModifyLeftOffset);
                i.OrigVertOffset = ResolveOffset(GetTop(i.Element), GetBottom(i.Element), out i.ModifyTopOffset);
            }
        }

        protected override void OnPreviewMouseMove(MouseEventArgs e)
        {
            base.OnPreviewMouseMove(e);

            if (!_selectionList.Any() || !_isDragInProgress)
                return;
            if (e.Source is Path)
                return;

            var cursorLocation = e.GetPosition(this);

            // While Ctrl is held, mouse movement never drags, which leaves Ctrl for building a
            // selection by clicking.
            if (CtrlKeyDown || !_mouseDown)
                return;

            // Movements under 5 units on both axes from the last applied move are skipped. For
            // example, after a move to (100,100), (103,98) is ignored but (106,100) moves the
            // selection.
            if (Math.Abs(cursorLocation.X - _lastCursorLocation.X) < 5 &&
                Math.Abs(cursorLocation.Y - _lastCursorLocation.Y) < 5)
                return;

            MoveSelection(cursorLocation);
        }

        protected override void OnPreviewMouseUp(MouseButtonEventArgs e)
        {
            base.OnPreviewMouseUp(e);

            _mouseDown = false;
            ElementBeingDragged = null;
            // After a drag, a selection of more than one element is dropped on release.
            if (_isDragStarted && _selectionList.Count > 1)
            {
                _selectionList.Clear();
                e.Handled = true;
            }
            _isDragStarted = false;

            if (e.Source is SmartEllipse || e.Source is Path)
                return;

            _maintenanceEditorViewModel.Refresh();
        }

        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            // Arrow keys nudge the selection by one unit when Ctrl is not held. The direction
            // comes from e.Key, so if another key triggers this branch while an arrow is held, lr
            // and tb stay 0.
            if (!CtrlKeyDown && (Keyboard.IsKeyDown(Key.Left) ||
                Keyboard.IsKeyDown(Key.Right) ||
                Keyboard.IsKeyDown(Key.Up) ||
                Keyboard.IsKeyDown(Key.Down)))
            {
                if (!_selectionList.Any())
                    return;

                int lr = 0, tb = 0;
                switch (e.Key)
                {
                    case Key.Left:
                        lr = -1;
                        break;
                    case Key.Right:
                        lr = 1;
                        break;
                    case Key.Up:
                        tb = -1;
                        break;
                    case Key.Down:
                        tb = 1;
                        break;
                }
                // Re-reads the current offsets and reuses the first item's stored cursor, so the
                // cursor delta handed to MoveSelection is exactly (lr, tb).
                UpdateSelectedControls(_selectionList.First(), _selectionList.First().OrigCursorLocation);
                var cursorLocation = _selectionList.First().OrigCursorLocation;
                cursorLocation.X += lr;
                cursorLocation.Y += tb;
                MoveSelection(cursorLocation);
                // Moves the stored offsets along with the element when no clamping occurred. For
                // example, Left 10 with Right arrow becomes 11, and a right-anchored Right 10
                // becomes 9.
                foreach (var item in _selectionList)
                {
                    item.OrigHorizOffset += item.ModifyLeftOffset ? lr : -lr;
                    item.OrigVertOffset += item.ModifyTopOffset ? tb : -tb;
                }
                e.Handled = true;
            }
            else
            {
                base.OnPreviewKeyDown(e);
                // Ctrl state is tracked from this canvas's own key events, and CtrlKeyDown is set
                // only on the first Ctrl press.
                if (!CtrlKeyDown && (Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl)))
                {
                    CtrlKeyDown = true;
                    e.Handled = true;
                }
            }
        }

        protected override void OnPreviewKeyUp(KeyEventArgs e)
        {
            // Releasing an arrow key ends a nudge and refreshes the view model once.
            if (!CtrlKeyDown && (e.Key == Key.Left ||
                e.Key == Key.Right ||
                e.Key == Key.Up ||
                e.Key == Key.Down))
            {
                e.Handled = true;
                _maintenanceEditorViewModel.Refresh();
            }
            else
            {
                base.OnPreviewKeyUp(e);
                // CtrlKeyDown is cleared only after both Ctrl keys are up.
                if (CtrlKeyDown && !Keyboard.IsKeyDown(Key.LeftCtrl) && !Keyboard.IsKeyDown(Key.RightCtrl))
                {
                    CtrlKeyDown = false;
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// Each element's new offset is its start offset plus the cursor delta, or minus it when
        /// the element is anchored by Right or Bottom, because a larger Right or Bottom moves it
        /// the other way. For example, Right 50 with the cursor moved +20 in X becomes Right 30.
        /// </summary>
        private void MoveSelection(Point cursorLocation)
        {
            foreach (var item in _selectionList)
            {
                double newX;
                if (item.ModifyLeftOffset)
                    newX = item.OrigHorizOffset + (cursorLocation.X - item.OrigCursorLocation.X);
                else
                    newX = item.OrigHorizOffset - (cursorLocation.X - item.OrigCursorLocation.X);

                double newY;
                if (item.ModifyTopOffset)
                    newY = item.OrigVertOffset + (cursorLocation.Y - item.OrigCursorLocation.Y);
                else
                    newY = item.OrigVertOffset - (cursorLocation.Y - item.OrigCursorLocation.Y);

                // For example, with a canvas width of 400, a left-anchored element of width 100 at
                // newX 350 has Right 450, so newX becomes 300. When an element crosses the left
                // edge, a left-anchored element is set to 0 and a right-anchored one to
                // ActualWidth minus its width.
                if (!AllowDragOutOfView)
                {
                    var elemRect = CalculateDragElementRect(item.Element, item.ModifyLeftOffset, item.ModifyTopOffset, newX, newY);

                    bool outOfHorzBounds = elemRect.Left < 0;

                    if (outOfHorzBounds)
                        newX = (item.ModifyLeftOffset ? 0 : ActualWidth - elemRect.Width);
                    else if (elemRect.Right > ActualWidth)
                        newX = (item.ModifyLeftOffset) ? ActualWidth - elemRect.Width : 0;

                    bool outOfVertBounds = elemRect.Top < 0;

                    if (outOfVertBounds)
                        newY = (item.ModifyTopOffset ? 0 : ActualHeight - elemRect.Height);
                    else if (elemRect.Bottom > ActualHeight)
                        newY = (item.ModifyTopOffset) ? ActualHeight - elemRect.Height : 0;
                }

                if (item.ModifyLeftOffset)
                    SetLeft(item.Element, newX);
                else
                    SetRight(item.Element, newX);

                if (item.ModifyTopOffset)
                    SetTop(item.Element, newY);
                else
                    SetBottom(item.Element, newY);

                // Runs once for each selected element, and each call resets connections for the
                // whole selection.
                ResetConnectionCoordinates();

                _isDragStarted = true;

                _lastCursorLocation = cursorLocation;
            }
        }

        /// <summary>
        /// Converts anchored offsets into a top-left rectangle using RenderSize. For example, with
        /// a canvas width of 400, Right 30 and an element width of 100, x is 270.
        /// </summary>
        private Rect CalculateDragElementRect(UIElement element, bool modifyLeftOffset, bool modifyTopOffset, double newHorizOffset, double newVertOffset)
        {
            if (element == null)
                throw new InvalidOperationException("ElementBeingDragged is null.");

            var size = element.RenderSize;
            double x;
            if (modifyLeftOffset)
                x = newHorizOffset;
            else
                x = ActualWidth - newHorizOffset - size.Width;

            double y;
            if (modifyTopOffset)
                y = newVertOffset;
            else
                y = ActualHeight - newVertOffset - size.Height;


            var elemLoc = new Point(x, y);
            return new Rect(elemLoc, size);
        }

        /// <summary>
        /// Prefers the Left or Top value and falls back to Right or Bottom only when the first is
        /// NaN (unset). When both are unset, the result is 0 anchored by Left or Top.
        /// </summary>
        private static double ResolveOffset(double side1, double side2, out bool useSide1)
        {
            useSide1 = true;

            double result;

            if (double.IsNaN(side1))
            {
                if (double.IsNaN(side2))
                {
                    result = 0;
                }
                else
                {
                    result = side2;
                    useSide1 = false;
                }
            }
            else
                result = side1;
            return result;
        }

        /// <summary>
        /// Bringing to front gives the element the number of non-collapsed children minus one, and
        /// each child above it drops by one. Sending to back gives it 0, and each child below it
        /// rises by one. For example, with Z values 0, 1 and 2, bringing the element at 0 to front
        /// makes it 2 and the others 0 and 1.
        /// </summary>
        private void UpdateZOrder(UIElement element, bool bringToFront)
        {
            if (element == null)
                throw new ArgumentNullException("element");
            if (!Children.Contains(element))
                throw new ArgumentException("Must be a child element of the Canvas.", "element");

            int zIndex = -1;

            if (bringToFront)
            {
                zIndex +=
                    Children.Cast<UIElement>()
                        .Count(elem => elem.Visibility != Visibility.Collapsed);
            }
            else
            {
                zIndex = 0;
            }

            int adj = (zIndex == 0 ? 1 : -1);
            int elementIndex = GetZIndex(element);

            foreach (UIElement child in Children)
            {
                if (Equals(child, element))
                    SetZIndex(element, zIndex);

                else
                {
                    int childZIndex = GetZIndex(child);

                    if (bringToFront && elementIndex < childZIndex || !bringToFront && childZIndex < elementIndex)
                    {
                        SetZIndex(child, childZIndex + adj);
                    }
                }
            }
        }

        /// <summary>
        /// Selected elements that do not implement IDrawingOperator are skipped.
        /// </summary>
        private void ResetConnectionCoordinates()
        {
            foreach (var item in _selectionList)
            {
                if (!(item.Element is IDrawingOperator element))
                    continue;
                element.ResetConnections();
            }
        }

        #endregion Protected Methods

        #region Private Structures

        /// <summary>
        /// Per-element drag start state. The offsets are measured from whichever sides
        /// ModifyLeftOffset and ModifyTopOffset name.
        /// </summary>
        private class ElementData
        {
            public UIElement Element;
            public Point OrigCursorLocation;
            public double OrigHorizOffset;
            public double OrigVertOffset;
            public bool ModifyLeftOffset;
            public bool ModifyTopOffset;
        }

        #endregion Private Structures

        #region IDragCanvas Members

        /// <summary>
        /// Throws on a null view model, and replaces any previous selection with a new empty list.
        /// </summary>
        public void Initialize(MaintenanceEditorViewModel vm)
        {
            if (vm == null)
            {
                throw new ArgumentNullException();
            }

            _maintenanceEditorViewModel = vm;
            _selectionList = new List<ElementData>();
        }

        public void Add(UIElement element)
        {
            Children.Add(element);
        }

        public void Delete(UIElement element)
        {
            Children.Remove(element);
        }

        public bool Contains(UIElement element)
        {
            return Children.Contains(element);
        }

        /// <summary>
        /// Also cleared by a mouse down on an unselected element after a drag.
        /// </summary>
        public bool CtrlKeyDown { get; private set; }

        public IList<IDrawingOperator> DrawingOperatorChildren
        {
            get => Children.OfType<IDrawingOperator>().Select(r => r).ToList();
        }

        /// <summary>
        /// Removes every child, not only sequence operators.
        /// </summary>
        public void DeleteSequence()
        {
            Children.Clear();
        }

        /// <summary>
        /// True when at least one child is a SequenceDrawingOperator.
        /// </summary>
        public bool HasSequence()
        {
            var sequenceOperators = Children.OfType<SequenceDrawingOperator>().Select(r => r);
            return sequenceOperators.Any();
        }
        #endregion IDragCanvas Members
    }
}
