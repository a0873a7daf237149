/*
 * One connection point between drawing operators. It has an id, a type, a location and an offset,
 * links an origin operator to a destination Connection, and holds the ellipse drawn for it. It
 * also draws, selects and clears its line, applies its configuration and reports whether it has
 * changes.
 */
using Common.Business.Interfaces.Configuration.Operation;
using Cyclone.UserInterface.Controls.DrawingOperations;
using System.Windows;
using System.Windows.Shapes;

namespace Cyclone.UserInterface.Interfaces
{
    public interface IDrawingOperatorConnection
    {
        int Id { get; }

        ConnectionType Type { get; set; }

        ConnectionLocation Location { get; set; }

        Point Offset { get; set; }

        IDrawingOperator Origin { get; set; }

        Connection Destination { get; set; }

        SmartEllipse Ellipse { get; set; }

        bool IsActive { get; }

        IConnectionConfiguration ConnectionConfiguration { get; }

        /// <summary>
        /// Tests whether the given WPF Path is this connection's line.
        /// </summary>
        bool HasLine(Path line);

        void ClearLine();

        void ClearControlPoints();

        void SelectLine(bool select = true);

        void Unselect();

        void DrawLine(Point p);

        void ApplyConfiguration();

        bool IsSelected { get; }

        bool HasChanges { get; }
    }
}
