/*
 * Keeps the list of open editor documents and which one is active, and moves their text to and
 * from disk through the injected file system. New and opened documents are created by the view
 * model factory, added to Documents and made active. The document type comes from the file
 * extension. Saving writes the document text, then clears its dirty flag and records the path.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Cyclone.UserInterface.Interfaces;
using Cyclone.UserInterface.Interfaces.Dock;
using Cyclone.UserInterface.Interfaces.Factories;
using Cyclone.UserInterface.Utilities.Helpers;
using Jaldetia.Common.Utilities.Wrappers;

namespace Cyclone.UserInterface.ViewModels
{
    class DocumentManagerViewModel : ViewModelBase, IDocumentManagerViewModel
    {
        readonly IFileSystem _fileSystem;
        readonly IViewModelFactory _viewModelFactory;
        IDocumentViewModel? _activeDocument;

        public DocumentManagerViewModel(IViewModelFactory? viewModelFactory,
                                        IFileSystem fileSystem) : base(nameof(DocumentManagerViewModel))
        {
            if (viewModelFactory is null) { throw new ArgumentNullException(nameof(viewModelFactory)); }
            if (fileSystem is null) { throw new ArgumentNullException(nameof(fileSystem)); }

            Documents = new ObservableCollection<IDocumentViewModel>();
            _viewModelFactory = viewModelFactory;
            _fileSystem = fileSystem;
        }

        public IDocumentViewModel? ActiveDocument
        {
            get => _activeDocument;
            set
            {
                // Reassigning the same non-null document is ignored; assigning null always
                // notifies.
                if (value is not null && value.Equals(_activeDocument)) { return; }
                _activeDocument = value;
                NotifyPropertyChanged();
            }
        }

        public ObservableCollection<IDocumentViewModel> Documents { get; private set; }

        public void CloseDocument(IDocumentViewModel? document)
        {
            Documents.Remove(document);
            if (document == ActiveDocument)
            {
                // Closing the active document activates the first remaining one, or null when none
                // are left.
                ActiveDocument = Documents.Count > 0 ? Documents[0] : null;
            }
        }

        public void CreateNewDocument(DocumentType documentType)
        {
            // Any type other than Json gets ".tcl", so a new Text document is also named "*.tcl".
            var extension = documentType switch
            {
                DocumentType.Json => ".json",
                _                 => ".tcl"
            };

            var newDocument = _viewModelFactory.CreateDocumentViewModel(documentType, "*" + extension);
            Documents.Add(newDocument);
            ActiveDocument = newDocument;
        }

        public IList<IDocumentViewModel> OpenDocuments(IList<string> filePaths)
        {
            var documents = new List<IDocumentViewModel>();
            IDocumentViewModel? firstDoc = null;
            // Documents open in list order, and the first becomes active; an empty list sets
            // ActiveDocument to null. If a read throws, documents already opened stay in
            // Documents.
            foreach (var filePath in filePaths)
            {
                var doc = OpenDocument(filePath);
                documents.Add(doc);

                firstDoc ??= doc;
            }

            ActiveDocument = firstDoc;
            return documents;
        }

        public void SaveDocument(IDocumentViewModel? document)
        {
            if (document is null) { throw new ArgumentNullException(nameof(document)); }
            // Clean documents are skipped; dirty ones are rewritten to their current FilePath.
            if (!document.IsDirty) { return; }

            SaveDocumentAs(document, document.FilePath);
        }

        public void SaveDocumentAs(IDocumentViewModel? document, string filePath)
        {
            if (document is null) { throw new ArgumentNullException(nameof(document)); }

            // The write comes first, so if it throws, IsDirty and FilePath keep their old values.
            _fileSystem.FileWriteAllText(filePath, document.Document.Text);
            document.IsDirty = false;
            document.FilePath = filePath;
        }

        IDocumentViewModel OpenDocument(string filePath)
        {
            var documentType = GetDocumentType(filePath);
            var document = _viewModelFactory.CreateDocumentViewModel(documentType, filePath);
            document.Document.Text = _fileSystem.FileReadAllText(filePath);
            // Cleared after the text is loaded so a freshly read file starts clean.
            document.IsDirty = false;

            Documents.Add(document);
            return document;
        }

        DocumentType GetDocumentType(string filePath)
        {
            var extension = _fileSystem.PathGetExtension(filePath);
            // Extension matching ignores case: "a.JSON" gives Json, "b.Tcl" gives Tcl, and ".txt"
            // or no extension gives Text.
            if (string.Equals(extension, ".json", StringComparison.InvariantCultureIgnoreCase))
            {
                return DocumentType.Json;
            }

            return string.Equals(extension, ".tcl", StringComparison.InvariantCultureIgnoreCase) ? DocumentType.Tcl : DocumentType.Text;
        }
    }
}
