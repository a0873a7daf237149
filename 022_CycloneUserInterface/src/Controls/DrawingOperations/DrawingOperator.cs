/*
 * Base class for operator boxes on a drag canvas. Each one is a WPF Grid that adds itself to the
 * canvas on construction, tracks its canvas position through X and Y, and owns a list of
 * Connection points. Selecting a box highlights its background, and losing focus restores it
 * unless the canvas selection list still holds the box. Subclasses react to link changes through
 * the empty process hooks that Connection calls. For configuration, ApplyConfiguration positions
 * the box and lets each connection load its stored link, HasChanges compares against the loaded
 * baseline, and Save writes the connections back and makes the current links the new baseline.
 */
using Cyclone.UserInterface.Interfaces;
using Cyclone.UserInterface.Interfaces.Factories;
using Cyclone.UserInterface.Interfaces.Operations;
using Common.Business.Interfaces.Configuration.Operation;
using Common.Business.Operations;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Cyclone.UserInterface.Controls.DrawingOperations
{
    /// <summary>
    /// CreateOperationalViewModel and the process hooks do nothing here and are overridden for each
    /// kind of operator.
    /// </summary>
    public abstract class DrawingOperator : Grid, IDrawingOperator, IDrawingPrimitiveConfiguration, INotifyPropertyChanged, IDisposable
    {
        #region Member Variables ...
        protected const string None = "None";
        protected IViewModelFactory ViewModelFactory;
        protected SolidColorBrush _background;

        protected SolidColorBrush HighliteBackground;
        protected IOperationConfiguration OperationConfiguration;
        /// <summary>
        /// Baseline of link configurations, set from the loaded configuration and replaced on Save;
        /// the public property's getter does not return this field.
        /// </summary>
        protected List<IConnectionConfiguration> _connectionConfigurations;
        #endregion
        
        #region Construction, Initialization, and Finalization ...
        /// <summary>
        /// operationConfiguration may be null, in which case there is no baseline and
        /// ApplyConfiguration does nothing. Index starts at -1.
        /// </summary>
        protected DrawingOperator(OperationPrimitive operation,
            IViewModelFactory viewModelFactory, IDragCanvas dragCanvas, IOperationConfiguration operationConfiguration = null)
        {
            DragCanvas = dragCanvas;

            Operation = operation;

            OperationConfiguration = operationConfiguration;
            // Holds the loaded configuration list so HasChanges can compare link counts until Save
            // makes the saved links the new baseline.
            ConnectionConfigurations = ((IDrawingPrimitiveConfiguration)OperationConfiguration)?.ConnectionConfigurations;

            HorizontalAlignment = HorizontalAlignment.Center;

            _background = Brushes.DarkBlue;
            Background = _background;

            HighliteBackground = Brushes.Blue;

            Focusable = true;
            MouseLeftButtonUp += OnSelected;
            LostFocus += OnLostFocus;

            ViewModelFactory = viewModelFactory;

            Connections = new List<Connection>();
            
            // The box is added to the canvas in the base constructor, before any subclass
            // constructor body runs.
            DragCanvas.Add(this);

            Index = -1;
        }
        #endregion

        
        #region Properties ...
        public string Label { get; protected set; }

        public OperationPrimitive Operation { get; }

        public int Index { get; set; }

        public IOperationViewModel OperationViewModel { get; protected set; }

        public List<Connection> Connections { get; }

        /// <summary>
        /// Reads and writes the Canvas.Left attached property, which WPF reports as NaN until it
        /// has been set.
        /// </summary>
        public virtual double X
        {
            get
            {
                return Canvas.GetLeft(this);
            }
            set
            {
                Canvas.SetLeft(this, value);
            }
        }

        public virtual double Y
        {
            get
            {
                return Canvas.GetTop(this);
            }
            set
            {
                Canvas.SetTop(this, value);
            }
        }

        public List<IConnectionConfiguration> ConnectionConfigurations
        {
            get
            {
                // Reading this builds a new list from the current connections and leaves what
                // was loaded in place for HasChanges to compare against.
                var connectionConfigurations = new List<IConnectionConfiguration>();

                foreach (Connection connection in Connections)
                {
                    connectionConfigurations.Add(connection.ConnectionConfiguration);
                }

                return connectionConfigurations;
            }
            set
            {
                _connectionConfigurations = value;
            }
        }


        public virtual SolidColorBrush BackgroundColor
        {
            get => _background;
            set => _background = value;
        }

        public virtual SolidColorBrush HilightColor
        {
            get => HighliteBackground;
            set => HighliteBackground = value;
        }

        /// <summary>
        /// Builds a new Point from X and Y on every read.
        /// </summary>
        public Point Origin => new Point(X, Y);
        #endregion

        #region Public Methods ...
        public virtual void CreateOperationalViewModel()
        {
        }

        public virtual void Unfocus()
        {
            Background = _background;
        }
        #endregion
        
        #region Private Methods ...
        /// <summary>
        /// Highlights the box on left-button release; focusing the sender is what allows a later
        /// LostFocus to restore the colour.
        /// </summary>
        protected virtual void OnSelected(object o, EventArgs e)
        {
            (o as DrawingOperator)?.Focus();
            Background = HighliteBackground;
        }

        protected virtual void OnLostFocus(object o, EventArgs e)
        {
            // A box that is still in the canvas's selection list keeps its highlight.
            if (DragCanvas.SelectionList.Contains(this))
                return;

            Background = _background;
        }

        /// <summary>
        /// The position is set first, then each connection applies its own stored control points
        /// and destination.
        /// </summary>
        public void ApplyConfiguration()
        {
            if (OperationConfiguration != null)
            {
                X = OperationConfiguration.X;
                Y = OperationConfiguration.Y;

                foreach (Connection connection in Connections)
                {
                    connection.ApplyConfiguration();
                }
            }
        }

        public event EventHandler<Connection> ConnectionSelected;

        /// <summary>
        /// Any exception a subscriber throws is swallowed.
        /// </summary>
        public void NotifyConnectionSelected(Connection e)
        {
            var handler = ConnectionSelected;
            if (handler == null)
                return;

            try
            {
                handler.Invoke(this, e);
            }
            catch
            {
            }
        }

        /// <summary>
        /// The sender is cast to Connection; a sender of any other type is passed on as null.
        /// </summary>
        protected virtual void OnConnectionSelected(object o, EventArgs e)
        {
            NotifyConnectionSelected(o as Connection);
        }

        /// <summary>
        /// Passes the box's current position so that each active connection recomputes its start
        /// and end; this also re-runs the process hooks through DrawLine.
        /// </summary>
        public virtual void RedrawConnections()
        {
            foreach (var connection in Connections.Where(i => i.IsActive))
                connection.DrawLine(new Point(X, Y));
        }

        /// <summary>
        /// SelectLine(false) always deselects, so every active line except the ignored one ends up
        /// unselected.
        /// </summary>
        public void UnselectConnections(IDrawingOperatorConnection connectionToIgnore)
        {
            foreach (Connection connection in Connections.Where(i => i.IsActive))
            {
                if (connection.Equals(connectionToIgnore))
                    continue;

                connection.SelectLine(false);
            }
        }
        #endregion
        
        #region INotifyPropertyChanged Implementation ...
        public event PropertyChangedEventHandler PropertyChanged;

        public virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion

        #region Logic Changes ...
        public virtual void ProcessConnectionDeleting(Connection connection)
        {
        }

        public virtual void ProcessConnectionDeleted(Connection connection)
        {
        }

        public virtual void ProcessConnection(Connection connection)
        {
        }

        public virtual void ProcessOriginConnection(Connection connection)
        {
        }
        #endregion
        
        #region Public Methods ...
        /// <summary>
        /// Removes the drawn curves and clears the control points of this operator's connections
        /// and of the matching points found through each connection's Origin, so the next draw uses
        /// default curves while the links stay in place.
        /// </summary>
        public void ResetConnections()
        {
            foreach (var connection in Connections)
            {
                if (connection != null)
                {
                    connection.ClearControlPoints();

                    var destination = connection.Origin.Connections.First(i => i.Origin.Equals(this));
                    destination?.ClearControlPoints();
                }
            }
        }
        #endregion
        
        #region IDisposable Implementation ...
        /// <summary>
        /// Disposing a connection removes its ellipse and any drawn link; the box itself is removed
        /// from the canvas last.
        /// </summary>
        public virtual void Dispose()
        {
            foreach (var connection in Connections)
            {
                connection.Dispose();
            }

            DragCanvas.Delete(this);
        }
        #endregion

        #region IMergable Implementation ...
        /// <summary>
        /// A count of active links that differs from the non-null baseline entries counts as a
        /// change, for example three loaded links and two drawn ones; otherwise each connection
        /// compares its own control points and destination offset.
        /// </summary>
        public bool HasChanges
        {
            get
            {
                if (_connectionConfigurations != null)
                {
                    if (Connections.Count(i => i.IsActive) != _connectionConfigurations.Count(i => i != null))
                        return true;
                }

                return Connections.Any(connection => connection.HasChanges);
            }
        }

        public void Save()
        {
            foreach (var connection in Connections)
            {
                connection.Save();
            }

            // The getter builds one entry per connection, with null for inactive ones, which
            // HasChanges leaves out of its count.
            _connectionConfigurations = ConnectionConfigurations;
        }
        #endregion

        /// <summary>
        /// Explicit interface members that expose the Grid's Width and Height.
        /// </summary>
        double IDrawingOperator.Width => Width;

        double IDrawingOperator.Height => Height;

        public IDragCanvas DragCanvas { get; }
    }
}
