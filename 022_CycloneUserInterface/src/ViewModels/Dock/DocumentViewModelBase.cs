/*
 * Base for editor documents. It holds an AvalonEdit TextDocument and the file path, and uses the
 * path both as the ContentId and to build the title. The first text change sets IsDirty, which
 * appends '*' to the title. Clearing IsDirty or changing FilePath recomputes the title, and a new
 * FilePath also becomes the ContentId that the dock layout uses to reopen the file.
 */
using System;
using System.IO;
using Jaldetia.Common.Utilities.Helpers;
using Cyclone.UserInterface.Interfaces.Dock;
using ICSharpCode.AvalonEdit.Document;

// ReSharper disable once CheckNamespace
namespace Cyclone.UserInterface.ViewModels.Dock
{
    public abstract class DocumentViewModelBase : PaneViewModelBase, IDocumentViewModel
    {
        protected DocumentViewModelBase(string className, DocumentType documentType, string filePath)
            : base(className, filePath, string.Empty)
        {
            DocumentType = documentType;
            _document = new TextDocument();
            _document.TextChanged += DocumentTextChanged;
            _filePath = filePath;
            CanClose = true;
            Title = GetTitle();
        }

        public TextDocument Document => _document;
        public DocumentType DocumentType { get; private set; }

        public string FilePath
        {
            get => _filePath;
            set
            {
                if (value == _filePath) return;
                _filePath = value;
                NotifyPropertyChanged(() => FilePath);
                Title = GetTitle();
                ContentId = _filePath;
            }
        }

        public bool IsDirty
        {
            get => _isDirty;
            set
            {
                if (value == _isDirty) return;
                _isDirty = value;
                NotifyPropertyChanged(() => IsDirty);
                Title = GetTitle();
            }
        }

        /// <summary>
        /// By default any non-empty text may be sent; editor types override this.
        /// </summary>
        public virtual bool IsValidToSend(string? data)
        {
            return !string.IsNullOrEmpty(data);
        }

        private void DocumentTextChanged(object? sender, EventArgs e)
        {
            // Later edits return here, so the title is recomputed only on the change from clean to
            // dirty.
            if (IsDirty) return;
            IsDirty = true;
            Title = GetTitle();
        }

        private string GetTitle()
        {
            // Example: the path C:\data\run.tcl gives the title run.tcl, or run.tcl* while there
            // are unsaved edits.
            return Path.GetFileName(_filePath) + (IsDirty ? "*" : String.Empty);
        }

        private readonly TextDocument _document;
        private string _filePath;
        private bool _isDirty;
    }
}
