/*
 * Drives the editor's menu and toolbar: creating, opening, saving and closing script documents,
 * sending the active document to the printer, resetting a fatal error, opening the log folder, and
 * toggling a simulated materials window. The constructor resolves adapters from
 * InterfaceRepository and hooks the document manager, the printer and the state machine. Any of
 * these events re-queries the send command. Document-manager collection changes keep a
 * CloseRequested subscription on each open document. Active-document changes move the text and
 * property handlers to the new document. Saving routes untitled documents (paths starting with
 * "*") through a Save As dialog that remembers a folder per extension. Close and save-all prompts
 * decide, through SaveDocument's result, whether the user cancelled.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.IO;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using Common.CommandClient.Interfaces;
using Common.Hardware;
using Common.Services;
using Common.Utilities;
using Cyclone.UserInterface.Controls;
using Cyclone.UserInterface.Interfaces;
using Cyclone.UserInterface.Interfaces.Dock;
using Cyclone.UserInterface.Simulation;
using Cyclone.UserInterface.ViewModels.Dialog;
using Cyclone.UserInterface.Interfaces.Factories;
using Cyclone.UserInterface.Views.Dialog;
using Jaldetia.Common.Utilities.Logging;
using Jaldetia.Common.Utilities.MVVM;

namespace Cyclone.UserInterface.ViewModels
{
    public class CommandsViewModel : ViewModelBase, ICommandsViewModel
    {
        #region Fields
        /// <summary>
        /// Subfolder name combined with the application data folder by OpenLogFolder.
        /// </summary>
        private const string LogsFolderName = "Logs";
        private readonly IOpenSaveFileService _openSaveFileService;
        /// <summary>
        /// Documents that currently carry a CloseRequested subscription. UpdateDocuments keeps this
        /// list in step with the manager's Documents collection.
        /// </summary>
        private readonly List<IDocumentViewModel> _monitoredDocuments;
        private IDocumentManagerViewModel _documentManagerViewModel;
        private IPrinterAdapter _printerAdapter;
        /// <summary>
        /// The document whose TextChanged and PropertyChanged events are hooked. SetActiveDocument
        /// replaces it, and it may be null when nothing is active.
        /// </summary>
        private IDocumentViewModel _activeDocument;
        private readonly IViewModelFactory _viewModelFactory;
        private readonly IViewFactory _viewFactory;
        private ICommand _newDocumentCommand;
        private ICommand _openDocumentCommand;
        private ICommand _saveDocumentCommand;
        private ICommand _saveDocumentAsCommand;
        private ICommand _saveAllDocumentsCommand;
        private ICommand _resetErrorStateCommand;
        private ICommand _openLogFolderCommand;
        private ICommand _updateMaterialsCommand;
        private IAsyncCommand _sendDocumentToPrinterCommand;
        private readonly IStateMachineAdapter _stateMachineAdapter;
        private readonly IMaterialManagerAdapter _materialManagerAdapter;
        private readonly IGmApiWrapperAdapter _gmApiWrapperAdapter;
        private readonly IMachineConfigurationAdapter _machineConfigurationAdapter;
        /// <summary>
        /// Created lazily by UpdateMaterialsInfo and then hidden and shown again rather than
        /// recreated. _isShowingGmSimulatedWindow tracks which of the two states it is in.
        /// </summary>
        private Window _gmSimulatedView;
        private bool _isShowingGmSimulatedWindow;
        /// <summary>
        /// Last folders chosen in Save As for each extension. They start null, so the first dialog
        /// for an extension opens wherever the dialog service defaults to.
        /// </summary>
        private string _jsonInitialDirectory;
        private string _tclInitialDirectory;
        #endregion

        #region Constructor

        public CommandsViewModel(IOpenSaveFileService openSaveFileService,
            IDocumentManagerViewModel documentManagerViewModel,
            IViewModelFactory viewModelFactory,
            IViewFactory viewFactory)
            : base("CommandsViewModel")
        {
            // Every adapter is taken from the repository, and a missing one stops construction
            // with an exception before any event is hooked.
            _printerAdapter = InterfaceRepository.Get<IPrinterAdapter>();
            if (_printerAdapter == null)
                throw new NullReferenceException("_printerAdapter");

            if (openSaveFileService == null)
                throw new ArgumentNullException("openSaveFileService");
            if (documentManagerViewModel == null)
                throw new ArgumentNullException("documentManagerViewModel");
            if (viewModelFactory == null)
                throw new ArgumentNullException("viewModelFactory");
            if (viewFactory == null)
                throw new ArgumentNullException("viewFactory");
            _stateMachineAdapter = InterfaceRepository.Get<IStateMachineAdapter>();
            if (_stateMachineAdapter == null)
                throw new NullReferenceException("_stateMachineAdapter");
            _materialManagerAdapter = InterfaceRepository.Get<IMaterialManagerAdapter>();
            if (_materialManagerAdapter == null)
                throw new NullReferenceException("_materialManagerAdapter");
            _gmApiWrapperAdapter = InterfaceRepository.Get<IGmApiWrapperAdapter>();
            if (_gmApiWrapperAdapter == null)
                throw new NullReferenceException("_gmApiWrapperAdapter");
            _machineConfigurationAdapter = InterfaceRepository.Get<IMachineConfigurationAdapter>();
            if (_machineConfigurationAdapter == null)
                throw new NullReferenceException("_machineConfigurationAdapter");
            _openSaveFileService = openSaveFileService;

            _documentManagerViewModel = documentManagerViewModel;
            // Handlers are attached before UpdateDocuments and SetActiveDocument run. Documents
            // already open at construction are therefore picked up by those two calls, and later
            // ones by the events.
            _documentManagerViewModel.PropertyChanged += OnDocumentManagerViewModelPropertyChanged;
            _documentManagerViewModel.Documents.CollectionChanged += OnDocumentManagerViewModelCollectionChanged;
            _monitoredDocuments = new List<IDocumentViewModel>();
            _printerAdapter.PropertyChanged += OnPrinterPropertyChanged;
            _viewModelFactory = viewModelFactory;
            _viewFactory = viewFactory;
            _stateMachineAdapter.FatalError += OnFatalError;
            _gmSimulatedView = null;
            _isShowingGmSimulatedWindow = false;

            UpdateDocuments();
            SetActiveDocument();
        }

        #endregion

        #region Properties

        public bool PrinterIsConnected => _printerAdapter.IsConnected;

        #endregion

        #region Command Properties

        /// <summary>
        /// Each command is built on first access and cached. Event handlers that call
        /// RaiseCanExecuteChanged on these fields rely on the binding having read the property
        /// first.
        /// </summary>
        public ICommand NewDocumentCommand => _newDocumentCommand
                                              ?? (_newDocumentCommand = new DelegateCommand<DocumentType>(NewDocument));

        public ICommand OpenDocumentCommand => _openDocumentCommand
                                               ?? (_openDocumentCommand = new DelegateCommand(OpenDocument));

        public ICommand SaveDocumentCommand => _saveDocumentCommand
                                               ?? (_saveDocumentCommand = new DelegateCommand(SaveActiveDocument));

        public ICommand SaveDocumentAsCommand =>
                                             _saveDocumentAsCommand
                                             ?? (_saveDocumentAsCommand = new DelegateCommand(SaveActiveDocumentAs));

        public ICommand SaveAllDocumentsCommand =>
                                           _saveAllDocumentsCommand
                                           ?? (_saveAllDocumentsCommand = new DelegateCommand(SaveAllDocuments));

        public IAsyncCommand SendDocumentToPrinterCommand =>
                                           _sendDocumentToPrinterCommand
                                           ?? (_sendDocumentToPrinterCommand = new AsyncDelegateCommand(SendDocumentToPrinter, CanSendDocumentToPrinter));

        public ICommand ResetErrorStateCommand =>
                                           _resetErrorStateCommand
                                           ?? (_resetErrorStateCommand = new DelegateCommand(ResetErrorState));

        public ICommand OpenLogFolderCommand =>
                                           _openLogFolderCommand
                                           ?? (_openLogFolderCommand = new DelegateCommand(OpenLogFolder));

        public ICommand UpdateMaterialsCommand =>
                                           _updateMaterialsCommand
                                           ?? (_updateMaterialsCommand = new DelegateCommand(UpdateMaterialsInfo, CanUpdateMaterialsInfo));

        /// <summary>
        /// Read on demand; OnFatalError raises the change notification so that the binding re-reads
        /// the state.
        /// </summary>
        public bool ErrorResetMenuVisible => _stateMachineAdapter.State == ApplicationState.FatalError;
        /// <summary>
        /// Same condition as CanUpdateMaterialsInfo, so the menu entry is shown exactly when the
        /// command can run.
        /// </summary>
        public bool UpdateMaterialsMenuVisible => _materialManagerAdapter.SimulatedApiWrapper || _gmApiWrapperAdapter.IsSimulated;

        #endregion

        #region Public Methods

        public bool SaveDirtyDocuments()
        {
            // Returns true if the user cancels the prompt to save (close target or app)
            var cancel = false;
            // Documents are prompted one by one in collection order. The first Cancel, or a failed
            // save of a document the user chose to save, stops the loop, and remaining dirty
            // documents are not prompted. Answering No leaves that document unsaved and moves on.
            foreach (var d in _documentManagerViewModel.Documents)
            {
                if (!d.IsDirty) continue;

                var response = PromptForDocumentSave(d);
                if (response == MessageBoxResult.Yes)
                {
                    // For an untitled document this opens Save As, and cancelling that dialog
                    // counts as a cancel here.
                    if (!SaveDocument(d))
                    {
                        cancel = true;
                        break;
                    }
                }
                else if (response == MessageBoxResult.Cancel)
                {
                    cancel = true;
                    break;
                }
            }
            return cancel;
        }

        public bool CloseGmTmbSimulatedWindow()
        {
            // A window that was created but is currently hidden is left as it is; only a shown
            // window is closed and forgotten.
            if (_gmSimulatedView != null && _isShowingGmSimulatedWindow)
            {
                _gmSimulatedView.Close();
                _gmSimulatedView = null;
                _isShowingGmSimulatedWindow = false;
            }
            // Returns true whether or not a window was closed.
            return true;
        }
        /// <summary>
        /// Detaches every handler this instance attached in the constructor and SetActiveDocument,
        /// and drops references to the adapters and manager it no longer needs. The per-document
        /// CloseRequested subscriptions in _monitoredDocuments are not removed here.
        /// </summary>
        public void Dispose()
        {
            if (_printerAdapter != null)
            {
                _printerAdapter.PropertyChanged -= OnPrinterPropertyChanged;
                _printerAdapter = null;
            }

            // The handlers were attached to the same document and its Document object in
            // SetActiveDocument, so both are detached together.
            if (_activeDocument?.Document != null)
            {
                _activeDocument.Document.TextChanged -= OnActiveDocumentTextChanged;
                _activeDocument.PropertyChanged -= OnActiveDocumentPropertyChanged;
            }

            if (_documentManagerViewModel != null)
            {
                _documentManagerViewModel.PropertyChanged -= OnDocumentManagerViewModelPropertyChanged;
                _documentManagerViewModel.Documents.CollectionChanged -= OnDocumentManagerViewModelCollectionChanged;
                _documentManagerViewModel = null;
            }

            if (_stateMachineAdapter != null)
            {
                _stateMachineAdapter.FatalError -= OnFatalError;
            }

            if (_gmSimulatedView != null)
            {
                _gmSimulatedView = null;
            }
        }
        #endregion

        #region Send Document to Printer

        private bool CanSendDocumentToPrinter()
        {
            // The null-conditional makes a missing active document yield a null text, so
            // IsNullOrEmpty is true and evaluation stops before _activeDocument.DocumentType is
            // dereferenced. Plain text documents are excluded, because GetMessageFormat has no
            // mapping for them.
            return _printerAdapter.IsConnected
                   && !string.IsNullOrEmpty(_activeDocument?.Document.Text)
                   && _activeDocument.DocumentType != DocumentType.Text
                   && _activeDocument.IsActive;
        }

        private Task SendDocumentToPrinter()
        {
            // The text is captured on the calling thread before validation, so the task sends
            // exactly the text that passed IsValidToSend.
            var data = _activeDocument.Document.Text;
            if (_activeDocument.IsValidToSend(data))
            {
                // GetMessageFormat runs inside the task and reads _activeDocument.DocumentType
                // when the task executes.
                var task = new Task(() => SendValidatedData(data, GetMessageFormat(_activeDocument.DocumentType)));
                task.Start(); 
                return task;
            }

            // A document that fails validation yields no task at all rather than a completed one.
            return null;
        }

        /// <summary>
        /// Formats other than TCL and JSON fall through and send nothing.
        /// </summary>
        private void SendValidatedData(string data, MessageFormat dataFormat)
        {
            if (dataFormat == MessageFormat.Tcl)
            {
                _printerAdapter.ExecuteTclScript(data);
            }
            else if (dataFormat == MessageFormat.Json)
            {
                _printerAdapter.ExecuteJsonCommand(data);
            }
        }

        #endregion

        #region Document Management 

        /// <summary>
        /// Keys are the extensions SaveDocumentAs builds. For example, ".json" returns the folder
        /// of the last JSON Save As, and any other extension returns null.
        /// </summary>
        private string GetInitialDirectory(string extension)
        {
            switch (extension)
            {
                case ".json":
                    return _jsonInitialDirectory;
                case ".tcl":
                    return _tclInitialDirectory;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Unknown extensions are ignored, matching GetInitialDirectory's null default.
        /// </summary>
        private void SetInitialDirectory(string extension, string directory)
        {	
			switch (extension)
			{
				case ".json":
					_jsonInitialDirectory = directory;
					break;
                case ".tcl":
                    _tclInitialDirectory = directory;
                    break;
			}
        }


        /// <summary>
        /// Only JSON and TCL documents can be sent; any other type, including Text, throws.
        /// </summary>
        private static MessageFormat GetMessageFormat(DocumentType documentType)
        {
            switch (documentType)
            {
                case DocumentType.Json: 
                    return MessageFormat.Json;
                case DocumentType.Tcl: 
                    return MessageFormat.Tcl;
                default:
                    throw new ArgumentOutOfRangeException("documentType");
            }
        }

        #endregion

        #region Callbacks

        private void OnPrinterPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Status changes are only logged; they do not affect any command or property here.
            if (e.PropertyName == "Status")
                Logger.Log(LogLevel.Debug, $"PropertyChanged; PrinterStatus = {_printerAdapter?.Status}");

            switch (e.PropertyName)
            {
                case "IsConnected":
                    // The command refresh and the PrinterIsConnected notification are posted
                    // through the dispatcher so that bound controls are updated on the UI thread.
                    RunOnDispatcher(() =>
                    {
                        _sendDocumentToPrinterCommand?.RaiseCanExecuteChanged();
                        NotifyPropertyChanged("PrinterIsConnected", "OnPrinterPropertyChanged");
                    }, DispatcherPriority.Normal);
                    break;
            }
        }

        private void OnDocumentManagerViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "ActiveDocument":
                    // The active document is rebound first so that the refreshed CanExecute reads
                    // the new document.
                    SetActiveDocument();
                    _sendDocumentToPrinterCommand.RaiseCanExecuteChanged();
                    break;
            }
        }

        private void OnDocumentManagerViewModelCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Every collection change, whatever its kind, triggers a full resynchronisation of the
            // close subscriptions.
            UpdateDocuments();
        }

        #endregion

        #region Command Callbacks

        private void OpenDocument()
        {
            // Multiselect lets several files come back at once, and they are handed to the manager
            // as a single batch. A null result means the dialog was cancelled.
            OpenFileDialogConfiguration config = new OpenFileDialogConfiguration
                                                 {
                                                     CheckFileExists = true, 
                                                     CheckPathExists = true, 
                                                     Filter = "All files (*.*)|*.*|TCL Files (*.tcl)|*.tcl|JSON Files (*.json)|*.json",
                                                     FilterIndex = 0,
                                                     Multiselect = true,
                                                     Title = "Please select the document(s) to open"
                                                 };

            var files = _openSaveFileService.ShowOpenFileDialog(config);
            if (files != null)
            {
                _documentManagerViewModel.OpenDocuments(files);
            }
        }

        private void SaveActiveDocument()
        {
            var document = _documentManagerViewModel.ActiveDocument;
            if (document == null)
                return;

            SaveDocument(document);
        }

        private bool SaveDocument(IDocumentViewModel document)
        {
            // Untitled documents have no real path, so saving one opens Save As. The result
            // reports whether the user completed that dialog; an ordinary save always returns
            // true.
            if (IsUnsavedDocument(document.FilePath))
            {
                return SaveDocumentAs(document);
            }

            _documentManagerViewModel.SaveDocument(document);
            return true;
        }

        private void SaveActiveDocumentAs()
        {
            var document = _documentManagerViewModel.ActiveDocument;
            if (document == null)
                return;

            SaveDocumentAs(document);
        }

        private bool SaveDocumentAs(IDocumentViewModel document)
        {
            // Only JSON documents get ".json"; every other type, Text included, is offered ".tcl",
            // and the extension also selects the remembered folder.
            string extension = document.DocumentType == DocumentType.Json ? ".json" : ".tcl";

            SaveFileDialogConfiguration config = new SaveFileDialogConfiguration
                                         {
                                             AddExtension = true,
                                             DefaultExt = extension,
											 OverwritePrompt = true,
                                             ValidateNames = true,
											 InitialDirectory = GetInitialDirectory(extension),
                                             Title = "Save " + document.FilePath + " As"
                                         };

            // A null path means the dialog was cancelled. In that case nothing is saved, the
            // remembered folder is kept, and false is returned so that callers can treat it as a
            // cancel.
            var filepath = _openSaveFileService.ShowSaveFileDialog(config);
            if (filepath != null)
            {
                _documentManagerViewModel.SaveDocumentAs(document, filepath);
                // The chosen file's folder becomes the starting folder for the next Save As of the
                // same extension; for example, saving C:\a\b.json makes C:\a the next JSON folder.
                SetInitialDirectory(extension, Path.GetDirectoryName(filepath));
                return true;
            }
            return false;
        }

        private void SaveAllDocuments()
        {
            foreach (var d in _documentManagerViewModel.Documents)
            {
                // Untitled documents are saved even when clean, which opens a Save As dialog for
                // each one. A cancelled dialog does not stop the loop.
                if (d.IsDirty || IsUnsavedDocument(d.FilePath))
                    SaveDocument(d);
            }
        }

        private void NewDocument(DocumentType documentType)
        {
           _documentManagerViewModel.CreateNewDocument(documentType);
        }

        private void ResetErrorState()
        {
            // The dialog and its view model come from separate factories and are joined here.
            // ShowDialog blocks until the dialog closes.
            DialogView dialog = _viewFactory.CreateResetErrorStateDialog();
            dialog.DataContext = _viewModelFactory.CreateResetErrorStateViewModel();
            dialog.ShowDialog();
        }
        private void OpenLogFolder()
        {
            // Exceptions from starting Explorer are logged and swallowed, so a missing folder or
            // failed launch does not reach the caller.
            string logsFolder = Path.Combine(AppUtilities.GetDataFolderPath(), LogsFolderName);
            try
            {
                System.Diagnostics.Process.Start("explorer.exe", logsFolder);
            }
            catch (Exception ex)
            {
                Logger.Log(ex);
            }
        }

        private void UpdateMaterialsInfo()
        { 
            // Rechecks the same condition as CanUpdateMaterialsInfo, so invoking the command
            // directly while not simulated does nothing.
            if (_materialManagerAdapter.SimulatedApiWrapper || _gmApiWrapperAdapter.IsSimulated)
            {
                if (_gmSimulatedView == null)
                {
                    // The window type follows the machine type: Bambi gets the Arbel view, Remini
                    // the Solvato view, and any other type the Solvato 4KG view.
                    if (_machineConfigurationAdapter.MachineType == MachineType.Bambi)
                    {
                        _gmSimulatedView = new GmTmbArbelSimulatedView()
                        {
                            DataContext = new GmTmbArbelSimulatedViewModel(_viewFactory)
                        };
                    }
                    else if (_machineConfigurationAdapter.MachineType == MachineType.Remini)
                    {
                        _gmSimulatedView = new GmTmbSolvatoSimulatedView()
                        {
                            DataContext = new GmTmbSolvatoSimulatedViewModel(_viewFactory)
                        };
                    }
                    else
                    {
                        _gmSimulatedView = new GmTmbSolvato4KGSimulatedView()
                        {
                            DataContext = new GmTmbSolvato4KGSimulatedViewModel(_viewFactory)
                        };
                    }
                }

                // Each invocation toggles visibility, so the command alternately shows and hides
                // the same window instance.
                if (_isShowingGmSimulatedWindow)
                {
                    _gmSimulatedView.Hide();
                    _isShowingGmSimulatedWindow = false;
                }
                else
                {
                    _gmSimulatedView.Show();
                    _isShowingGmSimulatedWindow = true;
                }
            }
        }

        private bool CanUpdateMaterialsInfo(object obj)
        {
            return (_materialManagerAdapter.SimulatedApiWrapper || _gmApiWrapperAdapter.IsSimulated);
        }
        #endregion

        #region Private Methods

        private static bool IsUnsavedDocument(string filePath) {
            // A leading "*" is how this code recognises a document that has never been saved to a
            // file.
            return filePath.StartsWith("*");
        }

        private void SetActiveDocument()
        {
            // The previous document's handlers are removed before the field is replaced, so a
            // document that stops being active no longer refreshes the send command and is not
            // subscribed twice when it becomes active again.
            if (_activeDocument != null)
            {
                _activeDocument.Document.TextChanged -= OnActiveDocumentTextChanged;
                _activeDocument.PropertyChanged -= OnActiveDocumentPropertyChanged;
                _activeDocument = null;
            }
            _activeDocument = _documentManagerViewModel.ActiveDocument;
            if (_activeDocument != null)
            {
                _activeDocument.Document.TextChanged += OnActiveDocumentTextChanged;
                _activeDocument.PropertyChanged += OnActiveDocumentPropertyChanged;
            }
        }


        private void OnActiveDocumentTextChanged(object sender, EventArgs e)
        {
            // The send command depends on the text being non-empty, so each edit re-queries it.
            _sendDocumentToPrinterCommand.RaiseCanExecuteChanged();
        }

        private void OnActiveDocumentPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // IsActive is part of CanSendDocumentToPrinter, so only that property triggers a
            // refresh.
            if (e.PropertyName == "IsActive")
            {
                _sendDocumentToPrinterCommand.RaiseCanExecuteChanged();
            }
        }

        private void UpdateDocuments()
        {
            // The first pass subscribes documents the manager has that are not yet tracked, and
            // the Contains check keeps a document from being subscribed twice.
            foreach (var d in _documentManagerViewModel.Documents)
            {
                if (!_monitoredDocuments.Contains(d))
                {
                    d.CloseRequested += DocumentCloseRequested;
                    _monitoredDocuments.Add(d);
                }
            }

            // Removals are collected first and applied afterwards, because _monitoredDocuments
            // cannot be modified while it is being enumerated.
            List<IDocumentViewModel> tmpList = new List<IDocumentViewModel>();
            foreach (var d in _monitoredDocuments)
            {
                if (!_documentManagerViewModel.Documents.Contains(d))
                {
                    d.CloseRequested -= DocumentCloseRequested;
                    tmpList.Add(d);
                }
            }

            foreach (var d in tmpList)
            {
                _monitoredDocuments.Remove(d);
            }
        }

        private void DocumentCloseRequested(object sender, EventArgs e)
        {
            var document = sender as IDocumentViewModel;
            // Cancel leaves the document open. Yes closes it only if the save completes, so
            // cancelling a Save As for an untitled document also keeps it open. No closes it
            // without saving.
            if (document.IsDirty)
            {
                var response = PromptForDocumentSave(document);
                if (response == MessageBoxResult.Cancel)
                    return;

                if (response == MessageBoxResult.Yes)
                {
                    if (SaveDocument(document))
                        _documentManagerViewModel.CloseDocument(document);
                }
                else
                {
                    // close document without saving.
                    _documentManagerViewModel.CloseDocument(document);
                }
            }
            else // document isn't dirty so just close it
            {
                _documentManagerViewModel.CloseDocument(document);
            }
        }

        /// <summary>
        /// Yes is the default button, and the returned result drives both the close handler and
        /// SaveDirtyDocuments.
        /// </summary>
        private MessageBoxResult PromptForDocumentSave(IPaneViewModel document)
        {
            MessageBoxConfiguration config = new MessageBoxConfiguration
                                             {
                                                 Buttons = MessageBoxButton.YesNoCancel,
                                                 DefaultResult = MessageBoxResult.Yes,
                                                 Image = MessageBoxImage.Question,
                                                 Message = document.Title + " has changed.  Would you like to save it?",
                                                 Title = "Save changes to " + document.Title + "?"
                                             };

            return _openSaveFileService.ShowMessageBox(config);
        }

        #region HeartBeat

        private void OnFatalError(object sender, EventArgs e)
        {
            // The event carries no data; it only tells the binding to re-read
            // ErrorResetMenuVisible from the state machine.
            NotifyPropertyChanged("ErrorResetMenuVisible", "OnFatalError");
        }
        #endregion

        #endregion
    }
}
