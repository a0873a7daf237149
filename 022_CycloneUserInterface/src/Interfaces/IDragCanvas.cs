/*
 * Canvas contract for the maintenance editor. It holds UI elements and the drawing operators among
 * them, keeps a selection list, is initialized with a MaintenanceEditorViewModel and reports
 * whether it holds a sequence.
 */
using Cyclone.UserInterface.ViewModels;
using System.Collections.Generic;
using System.Windows;

namespace Cyclone.UserInterface.Interfaces
{
    public interface IDragCanvas
    {
        IList<IDrawingOperator> DrawingOperatorChildren { get; }

        IList<UIElement> SelectionList { get; }

        void Add(UIElement element);

        void Delete(UIElement element);

        bool Contains(UIElement element);

        void Initialize(MaintenanceEditorViewModel vm);

        bool HasSequence();
    }
}
