/*
 * Describes a dockable editor pane backed by an AvalonEdit TextDocument, with its document type, a
 * settable file path, a dirty flag and a check on a data string before it is sent.
 */
using ICSharpCode.AvalonEdit.Document;
using System.ComponentModel;

namespace Cyclone.UserInterface.Interfaces.Dock
{
    public interface IDocumentViewModel : IPaneViewModel, INotifyPropertyChanged
    {
        TextDocument Document { get; }

        DocumentType DocumentType { get; }

        string FilePath { get; set; }

        bool IsDirty { get; set; }

        bool IsValidToSend(string data);
    }
}
