/*
 * Tracks open documents as an observable collection with one settable active document, and offers
 * creating a document by type, opening several paths at once, saving, saving under a new path and
 * closing.
 */
using Cyclone.UserInterface.Interfaces.Dock;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace Cyclone.UserInterface.Interfaces
{
    public interface IDocumentManagerViewModel : INotifyPropertyChanged
    {
        IDocumentViewModel ActiveDocument { get; set; }

        ObservableCollection<IDocumentViewModel> Documents { get; }

        void CloseDocument(IDocumentViewModel document);

        void CreateNewDocument(DocumentType documentType);

        IList<IDocumentViewModel> OpenDocuments(IList<string> filePaths);

        void SaveDocument(IDocumentViewModel document);

        /// <summary>
        /// Takes the destination path explicitly; SaveDocument receives no path, and
        /// IDocumentViewModel exposes a settable FilePath.
        /// </summary>
        void SaveDocumentAs(IDocumentViewModel document, string filePath);
    }
}
