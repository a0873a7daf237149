/*
 * Keeps a bound view in step with the printer back end by calling the command handler adapter's
 * Poll once a second on a background worker and copying each returned state value into a property
 * that raises change notifications. Changes to the application state also recompute the enabled
 * state, colour and caption of the ready-to-print, service and installer buttons, and refresh the
 * can-execute state of the migration, export and shutdown commands on the dispatcher. When the
 * polled state asks for a user action, the AcknowledgementRequired setter opens the matching
 * dialog on the dispatcher and sends the answer back through the adapter. Button commands forward
 * to the adapter and store its reply in ResponseCode, which colours and briefly flashes the
 * result. The _inDialog and _ignoreResponseCode flags are shared between the poll thread and the
 * dispatcher so that a prompt the printer no longer needs can be closed without sending an answer.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using Common.CommandClient.Interfaces;
using Common.DataAccess.Parameters;
using Common.DataAccess.Values;
using Common.Services;
using Common.Services.Interfaces;
using Common.Services.Models;
using Common.Utilities;
using Cyclone.UserInterface.Controls;
using Cyclone.UserInterface.Helpers;
using Cyclone.UserInterface.Interfaces;
using Cyclone.UserInterface.Interfaces.Dock;
using Cyclone.UserInterface.Interfaces.Factories;
using Cyclone.UserInterface.ViewModels.Dock;
using Cyclone.UserInterface.Views.Dialog;
using Microsoft.Win32;
using Jaldetia.Common.Utilities.Logging;
using Jaldetia.Common.Utilities.MVVM;
using Application = System.Windows.Application;
using ValueType = Common.Services.ValueType;
using System.Windows.Media;

namespace Cyclone.UserInterface.ViewModels
{
    public class ClientInterfaceViewModel : ToolViewModelBase, IClientInterfaceViewModel, IPrinterState
    {
        /// <summary>
        /// Takes three services as arguments and pulls three adapters from InterfaceRepository. A
        /// missing argument throws ArgumentNullException, and a missing adapter throws
        /// NullReferenceException whose message is the field name. The checks run in the order
        /// written, so the first missing dependency decides which exception is seen.
        /// </summary>
        public ClientInterfaceViewModel(IOpenSaveFileService openSaveFileService,
              IViewModelFactory viewModelFactory, IViewFactory viewFactory) :
            base("ClientInterfaceViewModel",
                 "ClientInterface",
                 "Client Interface")
        {
            _commandHandlerAdapter = InterfaceRepository.Get<ICommandHandlerAdapter>();
            if (_commandHandlerAdapter == null)
            {
                throw new NullReferenceException(nameof(_commandHandlerAdapter));
            }

            if (openSaveFileService == null)
            {
                throw new ArgumentNullException(nameof(openSaveFileService));
            }

            _maintenanceSequencesAdapter = InterfaceRepository.Get<IMaintenanceSequencesAdapter>();
            if (_maintenanceSequencesAdapter == null)
            {
                throw new NullReferenceException(nameof(_maintenanceSequencesAdapter));
            }

            if (viewModelFactory == null)
            {
                throw new ArgumentNullException(nameof(viewModelFactory));
            }

            if (viewFactory == null)
            {
                throw new ArgumentNullException(nameof(viewFactory));
            }

            _connectionAdapterAdapter = InterfaceRepository.Get<IConnectionAdapter>();
            if (_connectionAdapterAdapter == null)
            {
                throw new NullReferenceException(nameof(_connectionAdapterAdapter));
            }

            _openSaveFileService = openSaveFileService;
            _viewModelFactory = viewModelFactory;
            _viewFactory = viewFactory;

            // Start update thread
            _pollThread = new BackgroundWorker { WorkerSupportsCancellation = true };
            // The worker is started before the maintenance list, the selection arrays, the flash
            // timer, the brushes and the event subscriptions below are set up. The first Poll can
            // therefore run while the rest of this constructor is still executing.
            _pollThread.DoWork += PollThread;
            _pollThread.RunWorkerAsync();

            // Fills MaintenanceOperations before the selection is made, so the first sequence name
            // is preselected, or null when the adapter reports no names.
            CreateMaintenaceSequenceList();
            SelectedMaintenanceOperation = MaintenanceOperations.Count > 0 ? MaintenanceOperations[0] : null;
            // These arrays are sized once here, six channels and three printheads. The selection
            // dialogs later copy their choices into them by index and send the same array
            // instances to the adapter.
            SelectedChannels = new[] { true, true, true, true, true, true };
            SelectedPrintheads = new[] { true, true, true };
            _flashResponseCodeTimer = new System.Timers.Timer { Interval = FlashResponseTimeMs };
            _flashResponseCodeTimer.Elapsed += OnFlashResponseCodeTimerElapsed;
            _responseCodeForeground = _whiteBrush;
            _acknowledgementRequiredForeground = _whiteBrush;

            _maintenanceSequencesAdapter.MaintenanceConfigurationUpdated += OnMaintenanceConfigurationChanged;

            _connectionAdapterAdapter.PropertyChanged += OnClientConnectionMonitorPropertyChanged;

            _errorShutdownPressed = false;
            // Starting with _isReadyToPrint true means the ready-to-print button sends Reset until
            // the first application state change runs UpdatetUi and recomputes the flag.
            _isReadyToPrint = true;
            _isServiceState = false;
            // The token is fetched once here and then overwritten on every poll and after each
            // password validation.
            ServicePasswordToken = _commandHandlerAdapter.GetSuperUserPasswordToken();
        }

        /// <summary>
        /// The collection instance is replaced rather than edited whenever the maintenance
        /// configuration changes. Bindings therefore rely on the explicit notification raised in
        /// CreateMaintenaceSequenceList.
        /// </summary>
        public ObservableCollection<string> MaintenanceOperations { get; private set; }
        public string SelectedMaintenanceOperation
        {
            get
            {
                return _selectedMaintenanceOperation;
            }
            set
            {
                if (value == _selectedMaintenanceOperation)
                {
                    return;
                }

                _selectedMaintenanceOperation = value;
                NotifyPropertyChanged();
            }
        }

        public string SignedPassword
        {
            get { return _signedPassword; }
            set
            {
                if (value == _signedPassword) return;
                _signedPassword = value;
                NotifyPropertyChanged();
            }
        }
        /// <summary>
        /// Poll writes this from the printer state on every cycle, so a value set from the view
        /// lasts only until the next poll.
        /// </summary>
        public string ServicePasswordToken
        {
            get { return _servicePasswordToken; }
            set
            {
                if (value == _servicePasswordToken) return;
                _servicePasswordToken = value;
                NotifyPropertyChanged();
            }
        }
        public ICommand LaunchInstallerCommand => _launchInstallerCommand ??
                                                  (_launchInstallerCommand = new DelegateCommand(() =>
                                                      LaunchInstallerEvent()));


        public ICommand PrepareForMaintenanceCommand => _prepareForMaintenanceCommand ??
                                                    (_prepareForMaintenanceCommand = new DelegateCommand(() =>
                                                        PrepareForMaintenance()));

        public ICommand ReadyToPrintCommand => _readyToPrintCommand ??
                                        (_readyToPrintCommand = new DelegateCommand(() => ReadyToPrintEvent()));

        public ICommand ServiceStateCommand => _serviceStateCommand ??
                                        (_serviceStateCommand = new DelegateCommand(() => ServiceStateEvent()));

        public ICommand StartBitRoundCommand => _startBitRoundCommand ??
                                                (_startBitRoundCommand = new DelegateCommand(() => StartBitRound()));
        public ICommand PauseCommand => _pauseCommand ?? (_pauseCommand = new DelegateCommand(() => Pause()));
        public ICommand CancelCommand => _cancelCommand ?? (_cancelCommand = new DelegateCommand(() => Cancel()));
        public ICommand ContinueCommand => _continueCommand ?? (_continueCommand = new DelegateCommand(() => Continue()));
        public ICommand YesCommand => _yesCommand ?? (_yesCommand = new DelegateCommand(() => Yes()));
        public ICommand NoCommand => _noCommand ?? (_noCommand = new DelegateCommand(() => No()));
        public ICommand PlayCommand => _playCommand ?? (_playCommand = new DelegateCommand(() => Play()));

        public ICommand ValidateSuperUserPasswordCommand => _validateSuperUserPasswordCommand ??
                                                            (_validateSuperUserPasswordCommand = new DelegateCommand(
                                                                () => ValidateSuperUserPassword()));

        /// <summary>
        /// The typed commands take their payload from the Execute argument. The dialog helpers
        /// below pass UpdateParameters, UpdateProperties, the selection arrays or the chosen index.
        /// </summary>
        public ICommand UpdateParametersCommand => _updateParametersCommand ?? (_updateParametersCommand = new DelegateCommand<IParameter[]>(UpdateParameterValues));
        public ICommand UpdatePropertiesCommand => _updatePropertiesCommand ?? (_updatePropertiesCommand = new DelegateCommand<ICoreValue[]>(UpdatePropertiesValues));
        public ICommand SelectChannelsCommand => _selectChannelsCommand ?? (_selectChannelsCommand = new DelegateCommand<bool[]>(SelectChannels));
        public ICommand SelectPrintheadsCommand => _selectPrintheadsCommand ?? (_selectPrintheadsCommand = new DelegateCommand<bool[]>(SelectPrintheads));
        public ICommand SelectSingleChannelCommand => _selectSingleChannelCommand ??
                                                      (_selectSingleChannelCommand =
                                                          new DelegateCommand<int>(SelectSingleChannel));
        public ICommand SelectSingleHeadCommand => _selectSinglePrintheadCommand ??
                                                    (_selectSinglePrintheadCommand =
                                                        new DelegateCommand<int>(SelectSinglePrinthead));

        /// <summary>
        /// These five commands take a can-execute predicate that depends on ApplicationState or on
        /// the chosen file paths. UpdateBrowseCommands re-raises CanExecuteChanged for them
        /// whenever those inputs change.
        /// </summary>
        public ICommand BrowseForMigrationSourceFileCommand => _browseForMigrationSourceFileCommand ??
                                                               (_browseForMigrationSourceFileCommand = new DelegateCommand(BrowseForMigrationSourceFile, CanBrowseForMigrationSourceFile));
        public ICommand BrowseForDncFileCommand => _browseForDncFileCommand ??
                                                   (_browseForDncFileCommand = new DelegateCommand(BrowseForDncFile, CanBrowseForDncFile));
        public ICommand BeginMigrationCommand => _beginMigrationCommand ??
                                                 (_beginMigrationCommand = new DelegateCommand(BeginMigration, CanBeginMigration));
        public ICommand ExportArchiveToZipFileCommand => _exportArchiveToZipFileCommand ??
                                                  (_exportArchiveToZipFileCommand = new DelegateCommand(ExportToZip, CanExportToZip));
        public ICommand ErrorShutdownCommand => _errorShutdownCommand ??
                                                (_errorShutdownCommand = new DelegateCommand(ErrorShutdown, CanErrorShutdown));

        /// <summary>
        /// These commands take no can-execute predicate, so they stay enabled in every application
        /// state.
        /// </summary>
        public ICommand ClearAlertCommand => _clearAlertCommand ?? (_clearAlertCommand = new DelegateCommand(ClearAlerts));
        public ICommand AcknowledgeBuzzerCommand => _acknowledgeBuzzerCommand ?? (_acknowledgeBuzzerCommand = new DelegateCommand(AcknowledgeBuzzer));
        public ICommand ResumeJobCommand => _resumeJobCommand ?? (_resumeJobCommand = new DelegateCommand(ResumeJob));
        public ICommand MaterialPumpSpeedCommand => _materialPumpSpeedCommand ??
                                                    (_materialPumpSpeedCommand = new DelegateCommand(MaterialPumpSpeed));


        /// <summary>
        /// Every command handler that calls the adapter assigns its reply here, and the view shows
        /// it as the last response.
        /// </summary>
        public ResponseCode ResponseCode
        {
            get
            {
                return _responseCode;
            }

            // The setter has no equality check. Receiving the same code twice in a row still
            // notifies and restarts the flash, so each button press gives visible feedback.
            private set
            {
                _responseCode = value;
                NotifyPropertyChanged();
                // Any code other than None is drawn with the red brush; None is drawn with the
                // white brush.
                bool isError = _responseCode != ResponseCode.None;
                ResponseCodeForeground = isError ? _redBrush : _whiteBrush;
                FlashResponse();
            }
        }

        /// <summary>
        /// Assigned from the poll thread. A change recomputes the button states through UpdatetUi
        /// and refreshes the command predicates through UpdateBrowseCommands before the property
        /// change itself is raised.
        /// </summary>
        public ApplicationState ApplicationState
        {
            get { return _applicationState; }
            private set
            {
                if (value == _applicationState) return;
                _applicationState = value;
                UpdatetUi();
                UpdateBrowseCommands();
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// This setter and IsCycloneInitialized's refresh the button states but raise no change
        /// notification of their own. Views see their effect only through the buttons that
        /// UpdatetUi updates.
        /// </summary>
        public bool IsInstallerReady
        {
            get { return _isInstallerReady; }
            private set
            {
                if (value == _isInstallerReady) return;
                _isInstallerReady = value;
                UpdatetUi();
            }
        }

        public bool IsCycloneInitialized
        {
            get { return _isCycloneInitialized; }
            private set
            {
                if (value == _isCycloneInitialized) return;
                _isCycloneInitialized = value;
                UpdatetUi();
            }
        }

        /// <summary>
        /// Raises the change for CurrentWorkingModeName, not for this property, because the view
        /// binds to the derived name.
        /// </summary>
        public int CurrentWorkingMode
        {
            get { return _currentWorkingMode; }
            private set
            {
                if (value == _currentWorkingMode) return;
                _currentWorkingMode = value;
                UpdatetUi();
                NotifyPropertyChanged(nameof(CurrentWorkingModeName));
            }
        }

        /// <summary>
        /// Casts the integer to WorkingMode. A value with no named member prints as its number, as
        /// Enum.ToString does.
        /// </summary>
        public string CurrentWorkingModeName => ((WorkingMode)CurrentWorkingMode).ToString();

        /// <summary>
        /// The array comparison is by reference. A freshly polled array with identical contents
        /// still rebuilds the text and notifies.
        /// </summary>
        public int[] VirtualChannelAssociations
        {
            get { return _virtualChannelAssociations; }
            private set
            {
                if (value == _virtualChannelAssociations) return;
                _virtualChannelAssociations = value;

                if (_virtualChannelAssociations == null)
                {
                    _virtualChannelAssociationString = null;
                }
                else
                {
                    // Groups consecutive indexes that share an association value, writing the
                    // value and a colon once at the start of each run. For [0,0,1,1], index 0
                    // writes "0:0", index 1 adds " 1", index 2 starts a new run with " 1:2", and
                    // index 3 adds " 3", giving "0:0 1 1:2 3".
                    StringBuilder stringBuilder = new StringBuilder(32);
                    int toChanngel = -1;
                    for (int i = 0; i < _virtualChannelAssociations.Length; i++)
                    {
                        if (i > 0)
                        {
                            stringBuilder.Append(' ');
                        }

                        // toChanngel starts at -1, so the first entry always opens a run unless
                        // its value is -1.
                        if (_virtualChannelAssociations[i] != toChanngel)
                        {
                            toChanngel = _virtualChannelAssociations[i];
                            stringBuilder.Append(toChanngel).Append(':');
                        }

                        stringBuilder.Append(i);
                    }

                    _virtualChannelAssociationString = stringBuilder.ToString();
                }

                UpdatetUi();
                NotifyPropertyChanged(nameof(VirtualChannelAssociationString));
            }
        }

        /// <summary>
        /// A null array leaves the cached text null, which reads as an empty string. An empty array
        /// also gives an empty string, because the loop never runs.
        /// </summary>
        public string VirtualChannelAssociationString => _virtualChannelAssociationString ?? string.Empty;

        public bool IsTranslationMode
        {
            get { return _isTranslationMode; }
            private set
            {
                if (value == _isTranslationMode) return;
                _isTranslationMode = value;
                NotifyPropertyChanged();
            }
        }

        public bool ReadyToPrintButtonEnabed
        {
            get
            {
                return _readyToPrintButtonEnabed;
            }

            set
            {

                if (value == _readyToPrintButtonEnabed)
                {
                    return;
                }

                _readyToPrintButtonEnabed = value;
                NotifyPropertyChanged();
            }
        }

        public string ReadyToPrintButtonContext
        {
            get { return _readyToPrintButtonContext; }
            set
            {
                if (value == _readyToPrintButtonContext) return;
                _readyToPrintButtonContext = value;
                NotifyPropertyChanged();
            }
        }

        public bool ServiceButtonEnabed
        {
            get
            {
                return _serviceStateButtonEnabed;
            }

            set
            {

                if (value == _serviceStateButtonEnabed)
                {
                    return;
                }

                _serviceStateButtonEnabed = value;
                NotifyPropertyChanged();
            }
        }

        public string ServiceButtonContext
        {
            get { return _serviceStateButtonContext; }
            set
            {
                if (value == _serviceStateButtonContext) return;
                _serviceStateButtonContext = value;
                NotifyPropertyChanged();
            }
        }

        public bool IsLaunchInstallerButtonEnable
        {
            get
            {
                return _isLaunchInstallerButtonEnable;
            }

            set
            {

                if (value == _isLaunchInstallerButtonEnable)
                {
                    return;
                }

                _isLaunchInstallerButtonEnable = value;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Both button background setters compare by reference, so assigning the same brush
        /// instance raises no change, while a different brush of the same colour still notifies.
        /// </summary>
        public SolidColorBrush ReadyToPrintButtonBackground
        {
            get { return _currentReadyToPrintBrush; }
            set
            {
                if (ReferenceEquals(value, _currentReadyToPrintBrush)) return;
                _currentReadyToPrintBrush = value;
                NotifyPropertyChanged();
            }
        }

        public SolidColorBrush ServiceButtonBackground
        {
            get { return _currentServiceButtonBrush; }
            set
            {
                if (ReferenceEquals(value, _currentServiceButtonBrush)) return;
                _currentServiceButtonBrush = value;
                NotifyPropertyChanged();
            }
        }

        public bool IsBitRunning
        {
            get { return _isBitRunning; }
            private set
            {
                if (value == _isBitRunning) return;
                _isBitRunning = value;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Called from setters that run on the poll thread. The two private flags are updated right
        /// away, and the bound button properties are set inside RunOnDispatcher.
        /// </summary>
        private void UpdatetUi()
        {
            // This flag selects the action of the ready-to-print button in ReadyToPrintEvent:
            // Reset when true, the disable action when false.
            _isReadyToPrint = _applicationState == ApplicationState.ReadyToPrint;
            // This flag selects the action of the service button in ServiceStateEvent. It is true
            // both in the disabled state and in ReadyToPrint.
            _isServiceState = _applicationState == ApplicationState.MemjetDisabled || _applicationState == ApplicationState.ReadyToPrint;
            RunOnDispatcher(() =>
                            {
                                IsLaunchInstallerButtonEnable =
                                    ApplicationState == ApplicationState.ReadyToPrint && _isInstallerReady;

                                // For example, in MachineOn the ready button is enabled, drawn
                                // with _readyToPrintBrush and labelled "Online". In ReadyToPrint
                                // it is enabled but drawn with _idleBrush and labelled "Offline".
                                // In ServiceMode it is disabled.
                                ReadyToPrintButtonEnabed = ApplicationState == ApplicationState.ReadyToPrint ||
                                                     ApplicationState == ApplicationState.Idle ||
                                                     ApplicationState == ApplicationState.MachineOn;
                                ReadyToPrintButtonBackground = ApplicationState == ApplicationState.MachineOn ? _readyToPrintBrush : _idleBrush ;
                                ReadyToPrintButtonContext = ApplicationState == ApplicationState.MachineOn ? "Online" : "Offline";

                                // The service button is enabled in ReadyToPrint, ServiceMode and
                                // the disabled state. It is highlighted and labelled "Exit Service
                                // state" only in ServiceMode.
                                ServiceButtonEnabed = ApplicationState == ApplicationState.ReadyToPrint ||
                                                    ApplicationState == ApplicationState.ServiceMode ||
                                                    ApplicationState == ApplicationState.MemjetDisabled;
                                ServiceButtonBackground = ApplicationState == ApplicationState.ServiceMode ? _readyToPrintBrush : _idleBrush;
                                ServiceButtonContext = ApplicationState == ApplicationState.ServiceMode ? "Exit Service state" : "Enter Service state";
                            }, DispatcherPriority.Normal);
        }

        /// <summary>
        /// Set from the poll thread through SetAcknowledgementRequired. Each assignment can open a
        /// dialog, even when the value is unchanged, because the setter has no equality check.
        /// </summary>
        public UserAction AcknowledgementRequired
        {
            get
            {
                return _acknowledgementRequired;
            }

            private set
            {
                // The outgoing value is kept so that PromptForAcknowledgement can tell whether a
                // non-blocking prompt of the same kind is being raised again.
                _acknowledgementRequiredPrevious = _acknowledgementRequired;
                _acknowledgementRequired = value;
                NotifyPropertyChanged();
                // Any action other than None starts the flash, drawn with the blue brush; None
                // stops it and restores white.
                FlashAcknowledgementRequired = _acknowledgementRequired != UserAction.None;
                AcknowledgementRequiredForeground = FlashAcknowledgementRequired ? _blueBrush : _whiteBrush;

                // Dialogs open only when at most one client is connected. With several clients
                // connected, this view only flashes the request and leaves the answer to the other
                // clients.
                if (FlashAcknowledgementRequired && !(NumClientsConnected > 1))
                {
                    RunOnDispatcher(() =>
                    {
                    // Each selection or entry action has its own dialog helper, which sends either
                    // the chosen data or Cancel. Every other action, including plain OK, yes/no
                    // and measurement prompts, falls to the generic message box below.
                    switch (_acknowledgementRequired)
                        {
                            case UserAction.SelectItemFromList:
                                SelectItemFromList();
                                break;
                            case UserAction.SelectLoopItemsFromList:
                                SelectLoopItmesFromList();
                                break;
                            case UserAction.EnterProperties:
                                EnterProperties();
                                break;
                            case UserAction.EnterParameters:
                                EnterParameters();
                                break;
                            case UserAction.SelectChannels:
                                SelectChannels();
                                break;
                            case UserAction.SelectHeads:
                                SelectPrintheads();
                                break;
                            case UserAction.SelectASingleChannel:
                                SelectSingleChannel();
                                break;
                            case UserAction.SelectASingleHead:
                                SelectSinglePrinthead();
                                break;
                            default:
                                // _inDialog is set by PromptForAcknowledgement and cleared after
                                // it returns. While it is set, a repeated assignment does not
                                // stack a second message box on top of the first.
                                if (!_inDialog)
                                {
                                    // Prompt the user
                                    var dialogResult = PromptForAcknowledgement(_acknowledgementRequired);
                                    if (!_ignoreResponseCode)
                                    {
                                        // Only send a response if necessary
                                        switch (dialogResult)
                                        {
                                            case MessageBoxResult.OK:
                                                ContinueCommand.Execute(null);
                                                break;
                                            case MessageBoxResult.Yes:
                                                YesCommand.Execute(null);
                                                break;
                                            case MessageBoxResult.No:
                                                NoCommand.Execute(null);
                                                break;
                                            case MessageBoxResult.None:
                                                break;
                                            default:
                                                // The client count is read live from the connection
                                                // adapter, so it is checked again after the dialog
                                                // closes. Cancel is sent only if no second client
                                                // connected while the prompt was open.
                                                if (NumClientsConnected <= 1)
                                                {
                                                    CancelCommand.Execute(null);
                                                }
                                                break;
                                        }
                                    }

                                    // These resets run once the dialog has returned, so the next
                                    // acknowledgement can prompt.
                                    _ignoreResponseCode = false;
                                    _inDialog = false;
                                }

                                break;
                        }
                    }, DispatcherPriority.Normal);
                }
            }
        }

        public string[] SelectFromList { get; private set; }
        public string[] LoopFromList { get; private set; }
        public IParameter[] UpdateParameters { get; private set; }
        public ICoreValue[] UpdateProperties { get; private set; }

        public string UserPrompt
        {
            get { return _userPrompt; }
            private set
            {
                if (value == _userPrompt) return;
                _userPrompt = value;
                NotifyPropertyChanged();
            }
        }

        public bool[] SelectedChannels { get; private set; }
        public bool[] SelectedPrintheads { get; private set; }

        public string MaintenanceOperationData {
            get { return _maintenanceOperationData; }
            private set
            {
                if (_maintenanceOperationData != null &&_maintenanceOperationData != value)
                {
                        _maintenanceOperationData = value;
                }
            }
        }

        public string MigrationSourceFilePath
        {
            get { return _migrationSourceFilePath; }
            private set
            {
                if (value == _migrationSourceFilePath) return;
                _migrationSourceFilePath = value;
                NotifyPropertyChanged();
            }
        }

        public string DncFilePath
        {
            get { return _dncFilePath; }
            private set
            {
                if (value == _dncFilePath) return;
                _dncFilePath = value;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Picks the buttons and default result for the action, then shows the prompt. Long prompts
        /// go to a themed editor instead of a message box. A result of None means nothing should be
        /// sent back.
        /// </summary>
        private MessageBoxResult PromptForAcknowledgement(UserAction acknowledgementRequired)
        {
            // The flag is set before any early return, so even a skipped prompt counts as in
            // dialog until the caller's reset runs.
            _inDialog = true;
            MessageBoxButton buttons = MessageBoxButton.OKCancel;
            var dialog = new MessageBoxConfiguration { DefaultResult = MessageBoxResult.OK };
            // Actions not listed here keep the OK/Cancel buttons and OK default set above.
            switch (acknowledgementRequired)
            {
                case UserAction.Ok:
                case UserAction.OkCancel:
                case UserAction.OpenDoor:
                case UserAction.ResetMemjetJetPower:
                    buttons = MessageBoxButton.OKCancel;
                    dialog.DefaultResult = MessageBoxResult.OK;
                    break;
                case UserAction.AdjustwithMeasurement:
                case UserAction.NonBlockingAdjustwithMeasurement:
                case UserAction.NonBlockingVisualInspection:
                    buttons = MessageBoxButton.OKCancel;
                    dialog.DefaultResult = MessageBoxResult.OK;
                    // For measurement and inspection prompts, the same action and the same prompt
                    // text as the previous poll mean this prompt was already shown once. None is
                    // returned so no dialog opens and nothing is sent.
                    if (acknowledgementRequired == _acknowledgementRequiredPrevious && UserPrompt == _userPromptPrevious)
                    {
                        Logger.Log(LogLevel.Debug, $"Entering {nameof(PromptForAcknowledgement)} when NonBlocking prompt already opened once for {nameof(UserPrompt)} = {UserPrompt}. Exiting method.");
                        return MessageBoxResult.None;
                    }
                    
                    break;
                case UserAction.YesNo:
                    buttons = MessageBoxButton.YesNoCancel;
                    dialog.DefaultResult = MessageBoxResult.Yes;
                    break;
            }

            string message = UserPrompt;
            // With no prompt text, the enum name is turned into words by CamelCaseConverter, so
            // the user still sees which action is requested.
            if (string.IsNullOrEmpty(message))
            {
                message = CamelCaseConverter.CamelCaseToFullString(acknowledgementRequired.ToString());
            }

            var messageBoxResult = MessageBoxResult.None;
            // Messages shorter than 1000 characters use the standard message box. For example, a
            // 1200-character prompt opens the 600 by 600 themed editor.
            if (message.Length < 1000)
            {
                var dialogConfiguration = new MessageBoxConfiguration
                {
                    Owner = Application.Current.MainWindow,
                    Buttons = buttons,
                    DefaultResult = dialog.DefaultResult,
                    Image = MessageBoxImage.Warning,
                    Message = message,
                    Title = "Acknowledgement required"
                };

                Logger.Log(LogLevel.Debug, "Raising dialog message " + message);
                messageBoxResult = _openSaveFileService.ShowMessageBox(dialogConfiguration);
            }
            else
            {
                // The editor gives no choice of buttons. Accepting it maps to OK, which sends
                // Continue. Closing it any other way maps to None, which sends nothing.
                if (OpenThemedEditor("Acknowledgement required", message))
                {
                    messageBoxResult = MessageBoxResult.OK;
                }
                else
                {
                    messageBoxResult = MessageBoxResult.None;
                }
            }

            return messageBoxResult;
        }

        public string MaintenanceSequence
        {
            get { return _maintenanceSequence; }
            private set
            {
                if (value == _maintenanceSequence) return;
                _maintenanceSequence = value;
                NotifyPropertyChanged();
            }
        }

        public string CurrentOperation
        {
            get { return _currentOperation; }
            private set
            {
                if (value == _currentOperation) return;
                _currentOperation = value;
                NotifyPropertyChanged();
            }
        }

        public string CurrentOperationAlias
        {
            get { return _currentOperationAlias; }
            private set
            {
                if (value == _currentOperationAlias) return;
                _currentOperationAlias = value;
                NotifyPropertyChanged();
            }
        }

        public string OperationStatus
        {
            get { return _operationStatus; }
            private set
            {
                if (value == _operationStatus) return;
                _operationStatus = value;
                NotifyPropertyChanged();
            }
        }

        public int CartridgesLicensed
        {
            get { return _cartridgesLicensed; }
            private set
            {
                if (value == _cartridgesLicensed) return;
                _cartridgesLicensed = value;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Assigned from every poll. A new array reference always notifies, and AlertCount follows
        /// from its length.
        /// </summary>
        public IAlert[] Alerts
        {
            get { return _alerts; }
            private set
            {
                if (value == _alerts) return;
                _alerts = value;
                NotifyPropertyChanged();
                // A null alert array counts as zero alerts.
                AlertCount = _alerts?.Length ?? 0;
            }
        }

        public int AlertCount
        {
            get { return _alertCount; }
            private set
            {
                if (value == _alertCount) return;
                _alertCount = value;
                NotifyPropertyChanged();
            }
        }

        public IPrintJob CurrentPrintJob
        {
            get { return _currentPrintJob; }
            private set
            {
                if (ReferenceEquals(value, _currentPrintJob)) return;
                _currentPrintJob = value;
                NotifyPropertyChanged();
            }
        }

        public IResumeStudioJob ResumeStudioJob
        {
            get { return _resumeStudioJob; }
            private set
            {
                if (ReferenceEquals(value, _resumeStudioJob)) return;
                _resumeStudioJob = value;
                NotifyPropertyChanged();
            }
        }

        public bool FlashResponseCode
        {
            get { return _flashResponseCode; }
            private set
            {
                if (value == _flashResponseCode) return;
                _flashResponseCode = value;
                NotifyPropertyChanged();
            }
        }

        public SolidColorBrush ResponseCodeForeground
        {
            get { return _responseCodeForeground; }
            private set
            {
                if (Equals(value, _responseCodeForeground)) return;
                _responseCodeForeground = value;
                NotifyPropertyChanged();
            }
        }

        public bool FlashAcknowledgementRequired
        {
            get { return _flashAcknowledgementRequired; }
            private set
            {
                if (value == _flashAcknowledgementRequired) return;
                _flashAcknowledgementRequired = value;
                NotifyPropertyChanged();
            }
        }

        public SolidColorBrush AcknowledgementRequiredForeground
        {
            get { return _acknowledgementRequiredForeground; }
            private set
            {
                if (Equals(value, _acknowledgementRequiredForeground)) return;
                _acknowledgementRequiredForeground = value;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Read live from the connection adapter on every access. Its changes reach the view
        /// through OnClientConnectionMonitorPropertyChanged.
        /// </summary>
        public int NumClientsConnected => _connectionAdapterAdapter.NumClientsConnected;


        /// <summary>
        /// Poll switches this between green and red on every cycle, giving a visible heartbeat of
        /// the poll loop.
        /// </summary>
        public Brush PollBrush
        {
            get { return _pollBrush; }
            set
            {
                _pollBrush = value; 
                NotifyPropertyChanged();

            }
        }

        /// <summary>
        /// Runs on the BackgroundWorker thread and polls about once a second until CancelAsync is
        /// called from Dispose. An exception thrown by Poll ends the loop, because nothing here
        /// catches it.
        /// </summary>
        private void PollThread(object sender, DoWorkEventArgs e)
        {
            if (!(sender is BackgroundWorker worker))
            {
                throw new InvalidOperationException("Sender is not BackgroundWorker");
            }

            while (!worker.CancellationPending)
            {
                if (worker.CancellationPending)
                {
                    e.Cancel = true;
                    return;
                }

                Poll();

                // The cycle time is this one-second sleep plus however long the adapter's Poll
                // takes. After cancellation is requested, the loop can still run for up to one
                // more cycle.
                System.Threading.Thread.Sleep(1000);
            }
        }

        /// <summary>
        /// Fetches one state snapshot from the adapter and copies it field by field into this
        /// object's properties. All of this runs on the poll thread, so any dispatcher work happens
        /// inside the setters.
        /// </summary>
        private void Poll()
        {
            IPrinterState printerState = _commandHandlerAdapter.Poll();

            // A null operation is shown as the text "None".
            CurrentOperation = printerState.CurrentOperation ?? None;
            // If the requested action or prompt differs from what is shown and a message-box
            // prompt is still open, CancelOrphanDialog closes it. This cycle then leaves
            // UserPrompt and AcknowledgementRequired unchanged. The dispatcher handler clears
            // _inDialog once that prompt returns, so a later poll applies the new values.
            if (!CancelOrphanDialog(printerState.AcknowledgementRequired, printerState.UserPrompt))
            {
                // The outgoing prompt is kept so that PromptForAcknowledgement can detect a
                // repeated non-blocking prompt. It must be saved before UserPrompt is overwritten.
                _userPromptPrevious = UserPrompt;
                UserPrompt = printerState.UserPrompt;
                SetAcknowledgementRequired(printerState.AcknowledgementRequired, printerState.CurrentOperationAlias);
            }
             
            // The alias is updated only after SetAcknowledgementRequired, which compares against
            // the alias from the previous poll. Moving this line earlier would stop a change of
            // alias alone from raising the prompt again.
            CurrentOperationAlias = printerState.CurrentOperationAlias;
            ApplicationState = printerState.ApplicationState;
            UpdateParameters = printerState.UpdateParameters;
            UpdateProperties = printerState.UpdateProperties;
            SelectFromList = printerState.SelectFromList;
            LoopFromList = printerState.LoopFromList;
            MaintenanceOperationData = printerState.MaintenanceOperationData;
            Alerts = printerState.Alerts;
            CurrentPrintJob = printerState.CurrentPrintJob;
            ResumeStudioJob = printerState.ResumeStudioJob;
            IsInstallerReady = printerState.IsInstallerReady;
            IsCycloneInitialized = printerState.IsCycloneInitialized;
            CurrentWorkingMode = printerState.CurrentWorkingMode;
            VirtualChannelAssociations = printerState.VirtualChannelAssociations;
            GenericPercentComplete = printerState.GenericPercentComplete;
            GenericSecondsLeft = printerState.GenericSecondsLeft;
            GenericEstimatedEndTime = printerState.GenericEstimatedEndTime;
            WizardName = printerState.WizardName;
            IsTranslationMode = printerState.IsTranslationMode;
            ServicePasswordToken = printerState.ServicePasswordToken;
            IsBitRunning = printerState.IsBitRunning;
            // Starts at green on the first poll, because the field is null, then alternates red
            // and green.
            PollBrush = _pollBrush == Brushes.Green ? Brushes.Red : Brushes.Green;
        }

        /// <summary>
        /// Assigns the action when it changes, or when it is unchanged but the operation alias has
        /// moved on. The second case re-runs the setter and prompts again for a new operation that
        /// needs the same kind of answer.
        /// </summary>
        private void SetAcknowledgementRequired(UserAction acknowledgementRequired,string alias)
        {
            if ((acknowledgementRequired != AcknowledgementRequired) ||
                (acknowledgementRequired == AcknowledgementRequired && alias != CurrentOperationAlias))
            {
                AcknowledgementRequired = acknowledgementRequired;
            }  
        }

        private void PrepareForMaintenance()
        {
            ResponseCode = _commandHandlerAdapter.PrepareForMaintenance(_selectedMaintenanceOperation);
        }

        /// <summary>
        /// Uses the flag computed by UpdatetUi: in ReadyToPrint the button sends Reset, and in any
        /// other state it sends the disable action.
        /// </summary>
        private void ReadyToPrintEvent()
        {
            ButtonAction buttonAction = _isReadyToPrint
                        ? (ButtonAction.Reset)
                        : (ButtonAction.MemjetDisable);

            ResponseCode = _commandHandlerAdapter.GlobalButtonEvent(buttonAction, "");
        }

        /// <summary>
        /// In ReadyToPrint or the disabled state the button sends the enable action. In every other
        /// state it asks to enter service mode.
        /// </summary>
        private void ServiceStateEvent()
        {
            ButtonAction buttonAction = _isServiceState
                ? (ButtonAction.MemjetEnable)
                : (ButtonAction.EnterServiceMode);

            ResponseCode = _commandHandlerAdapter.GlobalButtonEvent(buttonAction, "");
        }

        private void LaunchInstallerEvent()
        {
            ResponseCode = _commandHandlerAdapter.GlobalButtonEvent(ButtonAction.OpenInstallerWindow, "");
        }

        private void StartBitRound()
        {
            ResponseCode = _commandHandlerAdapter.StartBitRound();
        }

        private void Pause()
        {
            ResponseCode = _commandHandlerAdapter.Pause();
        }

        /// <summary>
        /// Sends Cancel with a false argument. Every dialog helper below also uses this method when
        /// its dialog is dismissed.
        /// </summary>
        private void Cancel()
        {
            ResponseCode = _commandHandlerAdapter.Cancel(false);
        }

        private void Continue()
        {
            ResponseCode = _commandHandlerAdapter.Continue();
        }

        private void Yes()
        {
            ResponseCode = _commandHandlerAdapter.Yes();
        }

        private void No()
        {
            ResponseCode = _commandHandlerAdapter.No();
        }

        private void Play()
        {
            ResponseCode = _commandHandlerAdapter.Play();
        }

        private void SetSuperUserPassword(string password)
        {
            ResponseCode = _commandHandlerAdapter.SetSuperUserPassword(password);
        }
        /// <summary>
        /// Sends the bound SignedPassword for validation, then fetches the token again so the view
        /// reflects the outcome without waiting for the next poll.
        /// </summary>
        private void ValidateSuperUserPassword()
        {
            ResponseCode = _commandHandlerAdapter.ValidateSuperUserPassword(SignedPassword);
            ServicePasswordToken = _commandHandlerAdapter.GetSuperUserPasswordToken();
        }

        private void SetUserSelection(string selection)
        {
            ResponseCode = _commandHandlerAdapter.SelectFromList(selection);
        }

        /// <summary>
        /// Sends only the labels of the items marked Selected, in list order. With nothing ticked,
        /// an empty array is sent.
        /// </summary>
        private void SetUserLoopFromListSelection(ObservableCollection<SelectLoopFromListItemViewModel> selectedItems)
        {
            var result = selectedItems.Where(item => item.Selected).Select(item => item.Label).ToArray();
            ResponseCode = _commandHandlerAdapter.LoopFromList(result);
        }

        /// <summary>
        /// Converts each edited parameter into a typed value keyed by the ParameterIDs member whose
        /// name matches the parameter name. All values are then sent in one adapter call.
        /// </summary>
        private void UpdateParameterValues(IParameter[] parameters)
        {
            var parameterValues = new List<IParameterValue>();
            foreach (var parameter in parameters)
            {
                // Enum.Parse throws ArgumentException when the name matches no ParameterIDs
                // member, so one unknown parameter aborts the whole update before anything is
                // sent.
                ParameterIDs parameterId = (ParameterIDs)Enum.Parse(typeof(ParameterIDs), parameter.Name);

                // The declared ValueType must agree with the runtime class, or
                // InvalidOperationException is thrown. A value type outside these four cases is
                // skipped without being sent.
                switch (parameter.ValueType)
                {
                    case ValueType.Boolean:
                        if (!(parameter is BooleanParameter boolParm))
                        {
                            throw new InvalidOperationException("parameter is not BooleanParameter");
                        }
                        parameterValues.Add(new BooleanParameterValue(parameterId, boolParm.Value));
                        break;
                    case ValueType.String:
                        if (!(parameter is StringParameter stringParm))
                        {
                            throw new InvalidOperationException("parameter is not StringParameter");
                        }
                        parameterValues.Add(new StringParameterValue(parameterId, stringParm.Value));
                        break;
                    case ValueType.Integer:
                        if (!(parameter is IntegerParameter intParm))
                        {
                            throw new InvalidOperationException("parameter is not IntegerParameter");
                        }
                        parameterValues.Add(new IntegerParameterValue(parameterId, intParm.Value));
                        break;
                    case ValueType.Float:
                        if (!(parameter is FloatParameter floatParm))
                        {
                            throw new InvalidOperationException("parameter is not FloatParameter");
                        }
                        parameterValues.Add(new FloatParameterValue(parameterId, floatParm.Value));
                        break;
                }
            }

            ResponseCode = _commandHandlerAdapter.UpdateParameters(parameterValues.ToArray());
        }

        /// <summary>
        /// Same conversion as UpdateParameterValues, but properties keep their name and description
        /// as strings instead of being mapped to an enum. Types outside the four cases are likewise
        /// dropped.
        /// </summary>
        private void UpdatePropertiesValues(ICoreValue[] properties)
        {
            var val = new List<IPropertyValue>();
            foreach (var property in properties)
            {
                switch (property.ValueType)
                {
                    case ValueType.Boolean:
                        {
                            if (!(property is BooleanCoreValue boolCoreValue))
                            {
                                throw new InvalidOperationException("property is not BooleanValue");
                            }
                            val.Add(new BooleanPropertyValue(property.Name, property.Description, boolCoreValue.Value));
                            break;
                        }
                    case ValueType.String:
                        {
                            if (!(property is StringCoreValue stringCoreValue))
                            {
                                throw new InvalidOperationException("property is not StringValue");
                            }
                            val.Add(new StringPropertyValue(property.Name, property.Description, stringCoreValue.Value));
                            break;
                        }
                    case ValueType.Integer:
                        {
                            if (!(property is IntegerCoreValue intCoreValue))
                            {
                                throw new InvalidOperationException("property is not IntegerValue");
                            }
                            val.Add(new IntegerPropertyValue(property.Name, property.Description, intCoreValue.Value));
                            break;
                        }
                    case ValueType.Float:
                        {
                            if (!(property is FloatCoreValue floatCoreValue))
                            {
                                throw new InvalidOperationException("property is not FloatValue");
                            }
                            val.Add(new FloatPropertyValue(property.Name, property.Description, floatCoreValue.Value));
                            break;
                        }
                }
            }

            ResponseCode = _commandHandlerAdapter.UpdateProperties(val.ToArray());
        }

        /// <summary>
        /// This and the next three handlers are the command targets that the selection dialogs
        /// execute. They forward the array or index unchanged.
        /// </summary>
        private void SelectChannels(bool[] selectedChannels)
        {
            ResponseCode = _commandHandlerAdapter.SelectChannels(selectedChannels);
        }

        private void SelectPrintheads(bool[] selectedPrintheads)
        {
            ResponseCode = _commandHandlerAdapter.SelectHeads(selectedPrintheads);
        }

        private void SelectSingleChannel(int selectedChannelIndex)
        {
            ResponseCode = _commandHandlerAdapter.SelectSingleChannel(selectedChannelIndex);
        }

        private void SelectSinglePrinthead(int selectedHeadIndex)
        {
            ResponseCode = _commandHandlerAdapter.SelectSingleHead(selectedHeadIndex);
        }

        /// <summary>
        /// Setting the flag to false and then true gives the binding a transition even when a flash
        /// is already running. The timer is restarted so the flash lasts a full two seconds from
        /// the latest response.
        /// </summary>
        private void FlashResponse()
        {
            FlashResponseCode = false;
            _flashResponseCodeTimer.Stop();
            FlashResponseCode = true;
            _flashResponseCodeTimer.Start();
        }

        /// <summary>
        /// Raised on a timer thread, not the dispatcher, and ends the flash started by
        /// FlashResponse.
        /// </summary>
        private void OnFlashResponseCodeTimerElapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            FlashResponseCode = false;
        }

        /// <summary>
        /// Rebuilds the list from the adapter, using an empty collection when it reports no names.
        /// SelectedMaintenanceOperation is left as it was, so it can name a sequence that is no
        /// longer listed.
        /// </summary>
        private void CreateMaintenaceSequenceList()
        {
            MaintenanceOperations = _maintenanceSequencesAdapter.SequenceNames != null ? new ObservableCollection<string>(_maintenanceSequencesAdapter.SequenceNames) : new ObservableCollection<string>();
            NotifyPropertyChanged(nameof(MaintenanceOperations));
        }

        /// <summary>
        /// Subscribed in the constructor and removed in Dispose.
        /// </summary>
        private void OnMaintenanceConfigurationChanged(object o, EventArgs e)
        {
            CreateMaintenaceSequenceList();
        }

        /// <summary>
        /// Called from CancelOrphanDialog on the poll thread to close an open acknowledgement
        /// prompt by its window caption.
        /// </summary>
        private void CancelDialogBox()
        {
            // While this flag is set, the dialog that gets closed returns without sending
            // Continue, Yes, No or Cancel to the printer. The flag is cleared again when a window
            // was found and sent WM_CLOSE, or when the open prompt returns.
            _ignoreResponseCode = true;
            string windowName = "Acknowledgement Required";
            IntPtr windowPtr = WindowsApiHelper.FindWindowByCaption(IntPtr.Zero, windowName);
            // A zero handle means no window with that caption was found. In that case the flag
            // stays set until the open prompt returns.
            if (windowPtr.ToInt32() != 0)
            {
                //Send message WM_CLOSE to windows
                WindowsApiHelper.SendMessage(windowPtr, WindowsApiHelper.WM_CLOSE, IntPtr.Zero, IntPtr.Zero);
                Logger.Log(LogLevel.Debug, "Canceled orphaned dialog box");
                _ignoreResponseCode = false;
            }
        }

        /// <summary>
        /// Shows the runtime values dialog for the properties from the last poll. Dismissing it
        /// sends Cancel. Accepting it calls the view model's Apply and then sends the same
        /// UpdateProperties array.
        /// </summary>
        private void EnterProperties()
        {
            DialogView dialog = _viewFactory.CreateEnterRuntimeValuesDialog();
            var viewModel = _viewModelFactory.CreateEnterRuntimeValuesViewModel(UpdateProperties);
            dialog.DataContext = viewModel;

            // ShowDialog returns a nullable bool, so both false and null are treated as a refusal.
            if (dialog.ShowDialog() != true)
            {
                Cancel();
            }
            else
            {
                viewModel.Apply();
                UpdatePropertiesCommand.Execute(UpdateProperties);
            }
        }

        /// <summary>
        /// Unlike EnterProperties, no Apply step runs. The UpdateParameters array handed to the
        /// dialog's view model is sent as it is once the dialog is accepted.
        /// </summary>
        private void EnterParameters()
        {
            DialogView dialog = _viewFactory.CreateEnterParametersDialog();
            dialog.DataContext = _viewModelFactory.CreateEnterParametersViewModel(UpdateParameters);

            if (dialog.ShowDialog() != true)
            {
                Cancel();
            }
            else
                UpdateParametersCommand.Execute(UpdateParameters);
        }

        /// <summary>
        /// Starts the dialog from the current SelectedChannels, then copies the user's choices back
        /// into that array by index before sending it. The dialog's list must not be longer than
        /// the six entries created in the constructor.
        /// </summary>
        private void SelectChannels()
        {
            DialogView dialog = _viewFactory.CreateSelectChannelsDialog();
            var viewModel = _viewModelFactory.CreateSelectedChannelsViewModel(SelectedChannels);
            dialog.DataContext = viewModel;

            if (dialog.ShowDialog() != true)
            {
                Cancel();
            }
            else
            {
                // Copying in place keeps the same array instance, so the next channel dialog opens
                // with these choices.
                for (int i = 0; i < viewModel.SelectedChannels.Count; i++)
                {
                    SelectedChannels[i] = viewModel.SelectedChannels[i].Selected;
                }

                SelectChannelsCommand.Execute(SelectedChannels);
            }
        }

        private void SelectPrintheads()
        {
            DialogView dialog = _viewFactory.CreateSelectPrintheadsDialog();
            var viewModel = _viewModelFactory.CreateSelectedPrintheadsViewModel(SelectedPrintheads);
            dialog.DataContext = viewModel;

            if (dialog.ShowDialog() != true)
            {
                Cancel();
            }
            else
            {
                for (int i = 0; i < viewModel.SelectedPrintheads.Count; i++)
                {
                    SelectedPrintheads[i] = viewModel.SelectedPrintheads[i].Selected;
                }

                SelectPrintheadsCommand.Execute(SelectedPrintheads);
            }
        }

        /// <summary>
        /// The chosen index comes from the dialog's view model and is sent only when the dialog is
        /// accepted; otherwise Cancel is sent.
        /// </summary>
        private void SelectSingleChannel()
        {
            DialogView dialog = _viewFactory.CreateSelectSingleChannelDialog();
            var viewModel = _viewModelFactory.CreateSelectedSingleChannelViewModel();
            dialog.DataContext = viewModel;

            if (dialog.ShowDialog() != true)
            {
                Cancel();
            }
            else
                SelectSingleChannelCommand.Execute(viewModel.SelectedChannelIndex);
        }

        private void SelectSinglePrinthead()
        {
            DialogView dialog = _viewFactory.CreateSelectSingleHeadDialog();
            var viewModel = _viewModelFactory.CreateSelectedSinglePrintheadViewModel();
            dialog.DataContext = viewModel;

            if (dialog.ShowDialog() != true)
            {
                Cancel();
            }
            else
                SelectSingleHeadCommand.Execute(viewModel.SelectedPrintheadIndex);
        }

        /// <summary>
        /// Offers the SelectFromList items from the last poll and sends the single chosen item as a
        /// string.
        /// </summary>
        private void SelectItemFromList()
        {
            var dialog = _viewFactory.CreateSelectableListDialog();
            var viewModel = _viewModelFactory.CreateSelectableListViewModel(SelectFromList);
            dialog.DataContext = viewModel;
            if (dialog.ShowDialog() != true)
            {
                Cancel();
            }
            else
            {
                // The cast reads the same view model object assigned two lines above.
                var result = ((SelectableListViewModel)dialog.DataContext).Selection;
                SetUserSelection(result);
            }
        }

        private void SelectLoopItmesFromList()
        {
            var dialog = _viewFactory.CreateMultiSelectableListDialog();
            var viewModel = _viewModelFactory.CreateMultiSelectableListViewModel(LoopFromList);
            dialog.DataContext = viewModel;
            if (dialog.ShowDialog() != true)
            {
                Cancel();
            }
            else
            {
                var result = ((MultiSelectableListViewModel)dialog.DataContext).SelectedItems;
                SetUserLoopFromListSelection(result);
            }
        }

        /// <summary>
        /// Shows text in a fixed 200 by 200 themed dialog and reports only whether it was accepted.
        /// </summary>
        private bool OpenThemedDialog(string title, string text)
        {
            var dialog = _viewFactory.CreateThemedDialog(title, 200, 200);
            dialog.DataContext = _viewModelFactory.CreateThemedDialogViewModel(text);
            return dialog.ShowDialog() == true;
        }

        /// <summary>
        /// Used by PromptForAcknowledgement for prompts of 1000 characters or more. Only a result
        /// of true counts as accepted.
        /// </summary>
        private bool OpenThemedEditor(string title, string text)
        {
            var dialog = _viewFactory.CreateThemedEditor(title, text, 600, 600);
            return dialog.ShowDialog() == true;
        }

        /// <summary>
        /// Forwards only the connected-client count. The name produced by nameof is
        /// "NumClientsConnected", which is also this class's property name, so bindings to
        /// NumClientsConnected refresh.
        /// </summary>
        private void OnClientConnectionMonitorPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName != nameof(_connectionAdapterAdapter.NumClientsConnected)) return;
            NotifyPropertyChanged(e.PropertyName);
        }

        /// <summary>
        /// Returns true only when the state has moved on and a prompt from PromptForAcknowledgement
        /// is still open. The poll then skips its prompt update for that cycle. Dialogs opened by
        /// the selection helpers do not set _inDialog, so they are never closed here.
        /// </summary>
        private bool CancelOrphanDialog(UserAction action, string userPrompt)
        {
            // Either a different action or different prompt text counts as a new request.
            if (action != AcknowledgementRequired || userPrompt != UserPrompt)
            {
                if (_inDialog)
                {
                    CancelDialogBox();
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Sets the migration source path only when the user confirms the dialog. The two filter
        /// entries differ only in their label.
        /// </summary>
        private void BrowseForMigrationSourceFile()
        {

            var openFileDialog = new OpenFileDialog
            {
                CheckFileExists = true,
                CheckPathExists = true,
                Filter = "Parameter database files (*.db)|*.db|DB files (*.db)|*.db|All files (*.*)|*.*",
                Title = "Select parameter database file ..."
            };

            if (openFileDialog.ShowDialog() == true)
            {
                MigrationSourceFilePath = openFileDialog.FileName;
            }

            // Refreshes the command predicates even when the dialog was cancelled, so
            // BeginMigration becomes available as soon as both paths are non-empty.
            UpdateBrowseCommands();
        }

        private void BrowseForDncFile()
        {

            var openFileDialog = new OpenFileDialog
            {
                CheckFileExists = true,
                CheckPathExists = true,
                Filter = "Do-Not-Copy files (*.txt)|*.txt|Text files (*.txt)|*.txt|All files (*.*)|*.*",
                Title = "Select parameters Do-Not-Copy text file ..."
            };

            if (openFileDialog.ShowDialog() == true)
            {
                DncFilePath = openFileDialog.FileName;
            }

            UpdateBrowseCommands();
        }

        /// <summary>
        /// Resumes a job by asking the adapter to prepare the maintenance sequence named
        /// "ResumeJob", rather than the sequence selected in the list.
        /// </summary>
        private void ResumeJob()
        {
            ResponseCode = _commandHandlerAdapter.PrepareForMaintenance("ResumeJob");
        }


        /// <summary>
        /// Sends the two paths last chosen through the browse dialogs. CanBeginMigration requires
        /// both to be non-empty and the state to be ReadyToPrint.
        /// </summary>
        private void BeginMigration()
        {
            ResponseCode = _commandHandlerAdapter.MigrateParameters(_migrationSourceFilePath, _dncFilePath);
        }

        private bool CanBrowseForMigrationSourceFile(object obj)
        {
            return ApplicationState == ApplicationState.ReadyToPrint;
        }

        private bool CanBrowseForDncFile(object obj)
        {
            return ApplicationState == ApplicationState.ReadyToPrint;
        }

        private bool CanBeginMigration(object obj)
        {
            return ApplicationState == ApplicationState.ReadyToPrint &&
                   !string.IsNullOrEmpty(_migrationSourceFilePath) &&
                   !string.IsNullOrEmpty(_dncFilePath);
        }

        /// <summary>
        /// Re-evaluates can-execute on the dispatcher because the state changes that call this run
        /// on the poll thread. A command still null has not been created by its getter yet, and it
        /// is skipped.
        /// </summary>
        private void UpdateBrowseCommands()
        {
            RunOnDispatcher(() =>
            {
                _browseForMigrationSourceFileCommand?.RaiseCanExecuteChanged();
                _browseForDncFileCommand?.RaiseCanExecuteChanged();
                _beginMigrationCommand?.RaiseCanExecuteChanged();
                _exportArchiveToZipFileCommand?.RaiseCanExecuteChanged();
                _errorShutdownCommand?.RaiseCanExecuteChanged();
                _resumeJobCommand?.RaiseCanExecuteChanged();
            }, DispatcherPriority.Normal);
        }

        /// <summary>
        /// Passes null to ExportData, and its result is not stored in ResponseCode.
        /// </summary>
        private void ExportToZip()
        {
            _commandHandlerAdapter.ExportData(null);
        }

        /// <summary>
        /// Disables its own command before calling the adapter. The flag is never cleared in this
        /// class, so the shutdown button stays disabled for the life of this view model.
        /// </summary>
        private void ErrorShutdown()
        {
            _errorShutdownPressed = true;
            RunOnDispatcher(() =>
            {
                _errorShutdownCommand.RaiseCanExecuteChanged();
            }, DispatcherPriority.Normal);

            _commandHandlerAdapter.ErrorShutdown();
        }

        private void ClearAlerts() 
        {
            _commandHandlerAdapter.ClearAllAlerts();
        }

        private void AcknowledgeBuzzer()
        {
            _commandHandlerAdapter.GlobalButtonEvent(ButtonAction.AcknowledgeBuzzer, "");
        }

        /// <summary>
        /// Sends the last typed speed to the selected pump. A magnitude above 2500 is reset to 0
        /// and shown, so -3000 sends 0 while 2500 is sent as is.
        /// </summary>
        private void MaterialPumpSpeed()
        {
            if (Math.Abs(LastSpeedCommand) > 2500)
            {
                LastSpeedCommand = 0;
                NotifyPropertyChanged(nameof(LastSpeedCommand));
            }
            _commandHandlerAdapter.MoveMaterialPump(SelectedPumpIndex, LastSpeedCommand);
        }

        private bool CanExportToZip(object obj)
        {
            return ApplicationState == ApplicationState.ReadyToPrint;
        }

        /// <summary>
        /// Allowed only in ReadyToPrint or the disabled state, and only until ErrorShutdown has
        /// been pressed once.
        /// </summary>
        private bool CanErrorShutdown(object obj)
        {
            return ((ApplicationState == ApplicationState.MemjetDisabled || ApplicationState == ApplicationState.ReadyToPrint) && !_errorShutdownPressed);
        }


        /// <summary>
        /// Requests cancellation of the poll worker. The loop ends at its next check, so a Poll
        /// already running still completes and assigns properties.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _pollThread?.CancelAsync();

                if (_connectionAdapterAdapter != null)
                {
                    _connectionAdapterAdapter.PropertyChanged -= OnClientConnectionMonitorPropertyChanged;
                }
            }

            base.Dispose(disposing);

            // The maintenance configuration handler is removed whatever the disposing argument,
            // after the base class has run its own disposal.
            _maintenanceSequencesAdapter.MaintenanceConfigurationUpdated -= OnMaintenanceConfigurationChanged;
        }

        public StopWizard StopWizard { get; }
        public bool IsLastOperation { get; }

        public string WizardName
        {
            get { return _wizardName; }
            set
            {
                if (value != _wizardName)
                {
                    _wizardName = value;
                    NotifyPropertyChanged();
                }
            }
        }

        public uint FirmwareUpdateProgressIndex { get;}
        public int? PrintHeadsSetTemperature { get;}
        public int? PrintHeadsAverageTemperature { get;}

        public string SystemState { get; }

        public object MaintenanceOperationDataObj { get; }
        public int GenericPercentComplete
        {
            get
            {
                return _genericPercentComplete;
            }

            set
            {
                if (value != _genericPercentComplete)
                {
                    _genericPercentComplete = value;
                    NotifyPropertyChanged();
                }
            }
        }
        public int GenericSecondsLeft
        {
            get
            {
                return _genericSecondsLeft;
            }

            set
            {
                if (value != _genericSecondsLeft)
                {
                    _genericSecondsLeft = value;
                    NotifyPropertyChanged();
                }
            }
        }
        public string GenericEstimatedEndTime
        {
            get
            {
                return _genericEstimatedEndTime;
            }
            set
            {
                if (value != _genericEstimatedEndTime)
                {
                    _genericEstimatedEndTime = value;
                    NotifyPropertyChanged();
                }
            }
        }
        /// <summary>
        /// Asks the adapter for valid pump ids on every read instead of caching them.
        /// </summary>
        public IList<int> PumpIndices => _commandHandlerAdapter.GetValidPumpIds();

        public int SelectedPumpIndex
        {
            get;
            set;
        }

        public int LastSpeedCommand
        {
            get;
            set;
        }

        /// <summary>
        /// Length of the response-code flash, used as the timer interval.
        /// </summary>
        private const int FlashResponseTimeMs = 2000;
        
        private readonly ICommandHandlerAdapter _commandHandlerAdapter;

        private readonly IOpenSaveFileService _openSaveFileService;
        private readonly IMaintenanceSequencesAdapter _maintenanceSequencesAdapter;
        private readonly IViewModelFactory _viewModelFactory;
        private readonly IViewFactory _viewFactory;
        private IConnectionAdapter _connectionAdapterAdapter;

        private readonly BackgroundWorker _pollThread;
        private ResponseCode _responseCode;
        private ApplicationState _applicationState;
        private UserAction _acknowledgementRequired;
        /// <summary>
        /// Holds the action from before the latest assignment, compared with the new one to
        /// suppress repeated non-blocking prompts.
        /// </summary>
        private UserAction _acknowledgementRequiredPrevious;

        private string _maintenanceSequence;
        private string _currentOperation;
        private string _currentOperationAlias;
        private string _operationStatus;
        private int _cartridgesLicensed;
        private IAlert[] _alerts;
        private IPrintJob _currentPrintJob;
        private IResumeStudioJob _resumeStudioJob;
        private string _signedPassword;
        private string _servicePasswordToken;

        private string _userPrompt;
        /// <summary>
        /// Holds the prompt text from the previous poll, saved in Poll just before UserPrompt is
        /// replaced.
        /// </summary>
        private string _userPromptPrevious;
        private SolidColorBrush _currentReadyToPrintBrush = new SolidColorBrush(Color.FromRgb(47, 47, 47));
        private SolidColorBrush _currentServiceButtonBrush = new SolidColorBrush(Color.FromRgb(47, 47, 47));
        /// <summary>
        /// Both flags are derived in UpdatetUi and decide which action the ready-to-print and
        /// service buttons send.
        /// </summary>
        private bool   _isReadyToPrint;
        private bool   _isServiceState;
        private bool _readyToPrintButtonEnabed;
        private string _readyToPrintButtonContext;
        private bool _serviceStateButtonEnabed;
        private string _serviceStateButtonContext;


        private string _selectedMaintenanceOperation;

        private DelegateCommand _prepareForMaintenanceCommand;
        private DelegateCommand _readyToPrintCommand;
        private DelegateCommand _serviceStateCommand;
        private DelegateCommand _launchInstallerCommand;
        private bool _isLaunchInstallerButtonEnable;
        private bool _isInstallerReady;
        private bool _isCycloneInitialized;

        private int _currentWorkingMode;
        private int[] _virtualChannelAssociations;
        private string _virtualChannelAssociationString;
        private int _genericPercentComplete;
        private int _genericSecondsLeft;
        private string _genericEstimatedEndTime;
        private string _wizardName;

        private bool _isTranslationMode;
        private bool _isBitRunning;

        private DelegateCommand _startBitRoundCommand;
        private DelegateCommand _pauseCommand;
        private DelegateCommand _cancelCommand;

        private DelegateCommand _continueCommand;
        private DelegateCommand _yesCommand;
        private DelegateCommand _noCommand;
        private DelegateCommand _playCommand;

        private DelegateCommand _validateSuperUserPasswordCommand;
        private DelegateCommand<IParameter[]> _updateParametersCommand;
        private DelegateCommand<ICoreValue[]> _updatePropertiesCommand;
        private DelegateCommand<bool[]> _selectChannelsCommand;
        private DelegateCommand<bool[]> _selectPrintheadsCommand;
        private DelegateCommand<int> _selectSingleChannelCommand;
        private DelegateCommand<int> _selectSinglePrintheadCommand;

        private IDelegateCommand _browseForMigrationSourceFileCommand;
        private IDelegateCommand _browseForDncFileCommand;
        private IDelegateCommand _beginMigrationCommand;
        private IDelegateCommand _exportArchiveToZipFileCommand;
        private IDelegateCommand _errorShutdownCommand;
        private IDelegateCommand _clearAlertCommand;
        private IDelegateCommand _acknowledgeBuzzerCommand;
        private IDelegateCommand _resumeJobCommand;
        private IDelegateCommand _materialPumpSpeedCommand;

        private bool _flashResponseCode;
        private bool _flashAcknowledgementRequired;
        private readonly System.Timers.Timer _flashResponseCodeTimer;
        private SolidColorBrush _responseCodeForeground;
        private SolidColorBrush _acknowledgementRequiredForeground;

        /// <summary>
        /// Shown as CurrentOperation when the printer reports no operation.
        /// </summary>
        private const string None = "None";
        private string _maintenanceOperationData;
        private Brush _pollBrush;
        private readonly SolidColorBrush _whiteBrush = new SolidColorBrush(Colors.White);
        private readonly SolidColorBrush _redBrush = new SolidColorBrush(Colors.Red);
        private readonly SolidColorBrush _blueBrush = new SolidColorBrush(Colors.CornflowerBlue);
        private readonly SolidColorBrush _readyToPrintBrush = new SolidColorBrush(Color.FromRgb(43, 172, 30));
        private readonly SolidColorBrush _idleBrush = new SolidColorBrush(Color.FromRgb(47, 47, 47));

        /// <summary>
        /// True while PromptForAcknowledgement's prompt is open. It is set on the dispatcher and
        /// read on the poll thread by CancelOrphanDialog.
        /// </summary>
        private bool _inDialog;

        /// <summary>
        /// Set by CancelDialogBox so that the prompt being closed sends no answer. It is cleared by
        /// the dispatcher handler once the prompt returns, or right away when a window was found
        /// and closed.
        /// </summary>
        private bool _ignoreResponseCode;
        private int _alertCount;
        private string _migrationSourceFilePath;
        private string _dncFilePath;
        /// <summary>
        /// Latched by ErrorShutdown and read by CanErrorShutdown to keep the shutdown command
        /// disabled after the first press.
        /// </summary>
        private bool _errorShutdownPressed;
    }
}
