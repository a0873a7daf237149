/*
 * Manages a growable set of many-out connection points on a drawing operator. It holds the
 * operator's connection list and child collection, plus the configuration list when one is given,
 * so new points appear on the operator directly. Fixed connections take the first StartIndex
 * configuration slots. The constructor restores saved entries beyond that offset, or adds one
 * blank point when there is no configuration list. Add and Remove then grow and shrink the set as
 * links are made or deleted.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Common.Business.Configuration.Operation;
using Common.Business.Interfaces.Configuration.Operation;
using Cyclone.UserInterface.Interfaces;

namespace Cyclone.UserInterface.Controls.DrawingOperations
{
    public class MultiConnection : IMultiConnection
    {
        #region Members

        /// <summary>
        /// The number of fixed connections ahead of the many-out ones: 3 by default, or 4 when
        /// either conditional flag is set.
        /// </summary>
        private int StartIndex = 3;
        private readonly UIElementCollection _children;
        private readonly IDrawingOperator _parent;
        private readonly EventHandler<EventArgs> _onConnectionSelected;
        private readonly IList<Connection> _connections;
        private IList<IConnectionConfiguration> _connectionConfigurations;
        /// <summary>
        /// The flags choose where new points are drawn: left for the false form, right for the true
        /// form, bottom otherwise. The false flag wins if both are set.
        /// </summary>
        private bool _isFalseConditionalMultiConnection;
        private bool _isTrueConditionalMultiConnection;
        #endregion

        #region Constructor

        public MultiConnection(IDrawingOperator parent, UIElementCollection children, IList<Connection> connections, EventHandler<EventArgs> onConnectionSelected, IList<IConnectionConfiguration> connectionConfigurations, bool isFalseConditionalMultiConnection = false, bool isTrueConditionalMultiConnection = false)
        {
            if (parent == null)
                throw new ArgumentNullException("parent");

            if (children == null)
                throw new ArgumentNullException("children");

            if (connections == null)
                throw new ArgumentNullException("connections");

            if (onConnectionSelected == null)
                throw new ArgumentNullException("onConnectionSelected");

            _parent = parent;
            _children = children;
            _connections = connections;
            _onConnectionSelected = onConnectionSelected;
            _connectionConfigurations = connectionConfigurations;
            MaxConnections = 100;
            this._isFalseConditionalMultiConnection = isFalseConditionalMultiConnection;
            this._isTrueConditionalMultiConnection = isTrueConditionalMultiConnection;
            if (this._isTrueConditionalMultiConnection || this._isFalseConditionalMultiConnection)
            {
                StartIndex = 4;
            }
            // For example, a loop operator (StartIndex 4) with six saved entries restores entries
            // 4 and 5 as two points. With four or fewer entries, nothing is restored and no blank
            // point is added.
            if (connectionConfigurations != null && connectionConfigurations.Count > StartIndex)
            {
                for (int i = StartIndex; i < connectionConfigurations.Count; i++)
                {
                    Add(connectionConfigurations[i]);
                }
            }

            if (connectionConfigurations == null)
            {
                Add();
            }
        }
        #endregion

        #region Public Properties

        public int MaxConnections { get; set; }

        #endregion

        #region Public Functions
        public void Add()
        {
            if (_connectionConfigurations == null)
            {
                _connectionConfigurations = new List<IConnectionConfiguration>();
                Add(null);
            }
            else
            {
                // Trace from a null start on a loop operator: there are four fixed connections
                // plus blank point id 5, and the list is empty. Since 0 < 5 - 4, point 5 leaves
                // the connection list, and the steps below re-add id 5 with a configuration.
                if (_connectionConfigurations.Count < (_connections.Count - StartIndex))
                {
                    _connections.Remove(_connections.Last());
                }

                // Past MaxConnections, the last point's line is cleared, and the add still goes
                // ahead.
                if (_connectionConfigurations.Count + 1 - StartIndex > MaxConnections)
                {
                    _connections.Last().ClearLine();
                }

                _connectionConfigurations.Add(new ConnectionConfiguration(_connections.Last().Id + 1));
                Add(_connectionConfigurations?[_connectionConfigurations.Count - 1]);
            }
        }

        /// <summary>
        /// The argument is cast to Connection, so it must be one. A missing configuration with that
        /// id is skipped, and the connection and its ellipse are removed either way.
        /// </summary>
        public void Remove(IDrawingOperatorConnection connection)
        {
            IConnectionConfiguration config = _connectionConfigurations.FirstOrDefault(i => i?.Id == connection.Id);
            if (config != null)
                _connectionConfigurations.Remove(config);
            _connections.Remove((Connection)connection);
            _children.Remove(((Connection)connection).Ellipse);
        }
        #endregion

        #region  Private Functions
        private void Add(IConnectionConfiguration configuration)
        {
            // Without a configuration, the id is the last connection's id plus one, which needs at
            // least one connection already present.
            int id = configuration?.Id ?? _connections.Last().Id + 1;
            // All points of one kind share one margin and anchor: left (0, 140), right (150, 140)
            // or bottom (74, 28).
            if (_isFalseConditionalMultiConnection)
            {
                Connection connection = new Connection(id, _parent, ConnectionType.OutMany, ConnectionLocation.Left, new Thickness(-5, 130, 0, 0), new Point(0, 140), _onConnectionSelected, "Multiple connections out to Loop step", configuration);
                _connections.Add(connection);
                _children.Add(connection.Ellipse);
            }
            else if (_isTrueConditionalMultiConnection)
            {
                Connection connection = new Connection(id, _parent, ConnectionType.OutMany, ConnectionLocation.Right, new Thickness(145, 130, 0, 0), new Point(150, 140), _onConnectionSelected, "Multiple connections out to Loop step", configuration);
                _connections.Add(connection);
                _children.Add(connection.Ellipse);
            }
            else
            {
                Connection connection = new Connection(id, _parent, ConnectionType.OutMany, ConnectionLocation.Bottom, new Thickness(70, 23, 0, 0), new Point(74, 28), _onConnectionSelected, "Multiple connections out to branches", configuration);
                _connections.Add(connection);
                _children.Add(connection.Ellipse);
            }
        }
        #endregion
    }
}
