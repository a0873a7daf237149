// Stands in for gong-wpf-dragdrop's drop-target interfaces.
using System.Windows;

namespace GongSolutions.Wpf.DragDrop
{
    /// <summary>Handles drags over, and drops on, an element marked as drop target.</summary>
    public interface IDropTarget
    {
        void DragOver(IDropInfo dropInfo);

        void Drop(IDropInfo dropInfo);
    }

    /// <summary>What is being dropped, and the effect the handler allows.</summary>
    public interface IDropInfo
    {
        object Data { get; }

        DragDropEffects Effects { get; set; }
    }
}
