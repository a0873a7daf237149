/*
 * Draws the loop-from-list step as a titled diamond with a Loop tag on the left and a Default tag
 * on the right, and keeps the view model's loop targets and default target in step with the
 * wiring. Create lays out the shapes and four fixed connections. It then hands further outputs to
 * a MultiConnection in false-conditional mode, which places its many-out points on the left.
 * ProcessConnection and ProcessConnectionDeleting map each link to the alias of the step at its
 * far end. Many-out links feed the Labels list, and other links set or clear DefaultLabel.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using Common.Business.Interfaces.Configuration.Operation;
using Common.Business.Interfaces.Factories;
using Common.Business.Operations;
using Cyclone.UserInterface.Interfaces;
using Cyclone.UserInterface.Interfaces.Factories;
using Cyclone.UserInterface.Interfaces.Primitives;

namespace Cyclone.UserInterface.Controls.DrawingOperations
{
    public class LoopFromListDrawingOperator : ConditionalDrawingOperator, ILoopFromListDrawingOperator
    {
        public LoopFromListDrawingOperator(OperationPrimitive primitive, string label, IViewModelFactory viewModelFactory, IOperationConfigurationFactory operationConfigurationFactory, IDragCanvas dragCanvas, IOperationConfiguration config)
            : base(primitive, label, "Loop From List", viewModelFactory, operationConfigurationFactory, dragCanvas, config)
        {
        }


        #region Public Properties

        /// <summary>
        /// This holds the left-side many-out points. Create assigns it last, and
        /// ProcessConnectionDeleting uses it to drop a deleted many-out link.
        /// </summary>
        public IMultiConnection MultiConnection { get; set; }

        #endregion

        #region Protected Overrides
        /// <summary>
        /// Builds every visual and connection. It reads Width, Height, Label and
        /// _connectionConfigurations, so these must already hold their values when it runs.
        /// </summary>
        protected override void Create()
        {
            // The margin shifts the title bar left by Width / 4 and up by Height / 2 + 17 from the
            // operator's origin, placing it above the diamond.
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

            // Add title textblock inside of the title border Grid
            var titleTextBlock = new TextBlock
            {
                Text = Label,
                Margin = new Thickness(5),
                TextAlignment = TextAlignment.Center,
                TextTrimming = TextTrimming.CharacterEllipsis
            };
            (_titleBorder.Child as Grid)?.Children.Add(titleTextBlock);

            // Add border to the display
            Children.Add(_titleBorder);

            // Add a line from output of the initial step
            Line line = new Line
            {
                Stroke = Brushes.White,
                StrokeThickness = 2,
                X1 = 75,
                Y1 = 45,
                X2 = 75,
                Y2 = 65
            };
            // The line is added before the polygon, so the diamond's fill paints over any part of
            // the line it overlaps.
            Children.Add(line);

            // Add polygon
            _polygon = new Polygon
            {
                Stroke = Brushes.Cyan,
                Fill = Brushes.DarkBlue,
                StrokeThickness = 2,
                HorizontalAlignment = HorizontalAlignment.Left,
                VerticalAlignment = VerticalAlignment.Center,
                Points = new PointCollection { new Point(0, 60), new Point(0, 30), new Point(75, 0), new Point(150, 30), new Point(150, 60), new Point(150, 30), new Point(75, 60), new Point(0, 30) },
                Margin = new Thickness(0, Height / 4, 0, 0)
            };
            // The points trace the diamond (0,30), (75,0), (150,30), (75,60) and also run down to
            // y 60 under both side tips, giving short vertical edges there.
            Children.Add(_polygon);

            // Add left border
            _lBorder = new Border
            {
                Height = 30,
                Width = 55,
                HorizontalAlignment = HorizontalAlignment.Left,
                VerticalAlignment = VerticalAlignment.Top,
                Margin = new Thickness(-25, Height / 2 + 30, 0, 0),
                BorderBrush = Brushes.Cyan,
                Background = Brushes.DarkBlue,
                BorderThickness = new Thickness(2),
                CornerRadius = new CornerRadius(2),
                Child = new TextBlock
                {
                    Text = "Loop",
                    Margin = new Thickness(5),
                    TextAlignment = TextAlignment.Center
                }
            };

            // The Loop tag sits under the left tip starting at x -25, and the Default tag mirrors
            // it at x 125 on the right.
            Children.Add(_lBorder);

            // Add right border
            _rBorder = new Border
            {
                Height = 30,
                Width = 55,
                HorizontalAlignment = HorizontalAlignment.Left,
                VerticalAlignment = VerticalAlignment.Top,
                Margin = new Thickness(125, Height / 2 + 30, 0, 0),
                BorderBrush = Brushes.Cyan,
                Background = Brushes.DarkBlue,
                BorderThickness = new Thickness(2),
                CornerRadius = new CornerRadius(2),
                Child = new TextBlock
                {
                    Text = "Default",
                    Margin = new Thickness(5),
                    TextAlignment = TextAlignment.Center
                }
            };

            Children.Add(_rBorder);

            // Add Connection In Top
            Connection connection1 = new Connection(1, this, ConnectionType.In, ConnectionLocation.Top, new Thickness(70, 10, 0, 0), new Point(75, 14), OnConnectionSelected, "Connection in from previous step", _connectionConfigurations?[0]);
            // The fixed connections take ids 1 to 4 and read configuration indexes 0 to 3. That is
            // why the MultiConnection below treats index 4 as its first entry.
            Connections.Add(connection1);
            Children.Add(connection1.Ellipse);

            // Add Connection In left
            Connection connection2 = new Connection(2, this, ConnectionType.In, ConnectionLocation.Left, new Thickness(-2, 25, 0, 0), new Point(0, 30), OnConnectionSelected, "Additional Connection in from any step", _connectionConfigurations?[1]);
            Connections.Add(connection2);
            Children.Add(connection2.Ellipse);

            // Add Connection In right
            Connection connection3 = new Connection(3, this, ConnectionType.In, ConnectionLocation.Right, new Thickness(142, 25, 0, 0), new Point(150, 30), OnConnectionSelected, "Additional Connection in from any step", _connectionConfigurations?[2]);
            Connections.Add(connection3);
            Children.Add(connection3.Ellipse);

            // Add Connection Out right
            Connection connection4 = new Connection(4, this, ConnectionType.Out, ConnectionLocation.Right, new Thickness(145, Height - 20, 0, 0), new Point(150, 140), OnConnectionSelected, "Connection out to Default step", _connectionConfigurations?[3]);
            // This is the only fixed output, the Default branch on the right anchored at (150,
            // 140); its far step's alias becomes DefaultLabel.
            Connections.Add(connection4);
            Children.Add(connection4.Ellipse);

            // The true argument selects the false-conditional layout, so StartIndex becomes 4.
            // Saved entries from index 4 on come back as left-side many-out points, and a null
            // configuration list adds one blank point.
            MultiConnection = new MultiConnection(this, Children, Connections, OnConnectionSelected, _connectionConfigurations, true, false);

            // A transparent background, unlike a null one, lets the empty areas of the panel
            // receive mouse hits.
            Background = Brushes.Transparent;
        }

        #endregion

        #region public override methods
        /// <summary>
        /// For a many-out link, this removes the far step's alias from the loop list and drops the
        /// connection and its ellipse through MultiConnection. Any other link with a destination
        /// clears DefaultLabel to an empty string. A link with no destination changes nothing.
        /// </summary>
        public override void ProcessConnectionDeleting(Connection connection)
        {
            if (connection?.Destination == null) return;
            if (connection?.Type == ConnectionType.OutMany)
            {
                string alias = connection.Destination.Origin.OperationViewModel.Alias;
                (OperationViewModel as ILoopFromListViewModel)?.Delete(alias);
                MultiConnection.Remove(connection);
            }
            else
            {
                string alias = connection.Destination.Origin.OperationViewModel.Alias;

                ILoopFromListViewModel loopFromListViewModel = OperationViewModel as ILoopFromListViewModel;
                if (loopFromListViewModel != null)
                {
                    loopFromListViewModel.DefaultLabel = "";
                }
            }
        }
        /// <summary>
        /// Labels is rebuilt only when the far alias is not yet listed: it is cleared, then
        /// Connections is walked in order. For example, with point 5 wired to A and point 6 to B,
        /// Labels becomes [A, B] whichever was wired first.
        /// </summary>
        public override void ProcessConnection(Connection connection)
        {
            if (connection?.Destination == null) return;
            if (connection?.Type == ConnectionType.OutMany)
            {
                string alias = connection.Destination.Origin.OperationViewModel.Alias;
                ILoopFromListViewModel loopFromListViewModel = OperationViewModel as ILoopFromListViewModel;
                if (loopFromListViewModel != null && !loopFromListViewModel.Labels.Contains(alias))
                {
                    (OperationViewModel as ILoopFromListViewModel).Labels.Clear();
                    foreach (Connection config in Connections)
                    {
                        // Unwired points and the fixed connections are skipped, so only linked
                        // many-out targets enter the list.
                        if (config.Destination != null && config.Type == ConnectionType.OutMany)
                        {
                            alias = config.Destination.Origin.OperationViewModel.Alias;
                            (OperationViewModel as ILoopFromListViewModel).Add(alias);
                        }
                    }
                }
            }
            else
            {
                string alias = connection.Destination.Origin.OperationViewModel.Alias;
                ILoopFromListViewModel loopFromListViewModel = OperationViewModel as ILoopFromListViewModel;
                if (loopFromListViewModel != null)
                {
                    // Any non-many-out link with a destination sets the default target to the far
                    // step's alias, replacing any earlier value.
                    loopFromListViewModel.DefaultLabel = alias;
                }
            }

        }

        #endregion

    }
}
