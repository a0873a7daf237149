/*
 * One node drawn on an IDragCanvas for an OperationPrimitive. It carries a label, an index, an
 * origin, a size and colours, owns its list of connections, builds its operation view model, and
 * applies, saves and reports changes to its configuration. Changes to connections reach it through
 * separate hooks for a new connection, an origin connection, and the moments before and after a
 * connection is deleted.
 */
using Common.Business.Interfaces.Configuration.Operation;
using Common.Business.Operations;
using Cyclone.UserInterface.Controls.DrawingOperations;
using Cyclone.UserInterface.Interfaces.Operations;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Media;

namespace Cyclone.UserInterface.Interfaces
{
    public interface IDrawingOperator : IDrawingPrimitiveConfiguration, INotifyPropertyChanged, IDisposable
    {
        string Label { get; }

        string Name { get; }

        int Index { get; set; }

        void RedrawConnections();

        void UnselectConnections(IDrawingOperatorConnection connectinToIgnore);

        OperationPrimitive Operation { get; }

        List<Connection> Connections { get; }

        IDragCanvas DragCanvas { get; }

        Point Origin { get; }

        double Width { get; }

        double Height { get; }

        IOperationViewModel OperationViewModel { get; }

        SolidColorBrush BackgroundColor { get; set; }

        SolidColorBrush HilightColor { get; set; }

        bool HasChanges { get; }

        void ApplyConfiguration();

        void ProcessConnectionDeleting(Connection connection);

        void ProcessConnectionDeleted(Connection connection);

        void ProcessConnection(Connection connection);

        void ProcessOriginConnection(Connection connection);

        /// <summary>
        /// OperationViewModel is read-only here, and this method is the interface's way to build
        /// it.
        /// </summary>
        void CreateOperationalViewModel();

        void Save();

        void Unfocus();

        void ResetConnections();
    }
}
