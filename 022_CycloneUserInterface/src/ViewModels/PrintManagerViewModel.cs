/*
 * Exposes print-manager and printer adapter state to the print view and turns the view's print
 * commands into adapter calls. The constructor resolves four adapters from InterfaceRepository and
 * subscribes to their change events, and Dispose removes those subscriptions. Adapter property
 * changes are forwarded under matching property names. Status, async-command and application-state
 * changes re-evaluate which commands are enabled. Starting a print sets LoadingFile, which blocks
 * a second start until the adapter's PrintJobParsed event clears it. Command actions run on the
 * thread pool, and command-availability updates are pushed back through the dispatcher.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using Common.Business;
using Common.CommandClient.Interfaces;
using Common.Hardware;
using Common.Hardware.Interfaces.Printer;
using Common.Services;
using Common.Services.Models;
using Common.Utilities;
using Common.Utilities.Settings;
using Jaldetia.Common.Utilities.Helpers;
using Jaldetia.Common.Utilities.Logging;
using Jaldetia.Common.Utilities.MVVM;
using Cyclone.UserInterface.Interfaces;
using Cyclone.UserInterface.Interfaces.Dock;
using Cyclone.UserInterface.ViewModels.Dock;

namespace Cyclone.UserInterface.ViewModels
{
    /// <summary>
    /// Most read-only properties below read straight from an adapter on every get, so values are
    /// live; the view learns of changes only through the PropertyChanged events this class
    /// forwards.
    /// </summary>
    internal class PrintManagerViewModel : NonCloseablePaneViewModelBase, IPrintManagerViewModel, IDisposable
    {
        /// <summary>
        /// Source of job status, progress, wet-waste data and the error flag; its events drive most
        /// notifications and command refreshes here.
        /// </summary>
        private readonly IPrintManagerAdapter _printManagerAdapter;
        /// <summary>
        /// Supplies printer connectivity, heater and printhead lists, and AsyncCommandInProgress,
        /// which gates browse, start and stop.
        /// </summary>
        private readonly IPrinterAdapter _printerAdapter;
        /// <summary>
        /// Only its State property is used: it gates browse and start, and changes to it refresh
        /// every command including emergency stop.
        /// </summary>
        private readonly IStateMachineAdapter _stateReporterAdapter;
        /// <summary>
        /// Decides through CanExecute whether pause, resume and emergency stop are allowed, and
        /// carries out those three actions.
        /// </summary>
        private readonly ICommandHandlerAdapter _commandHandlerAdapter;

        /// <summary>
        /// Path handed to SetNextPrintJob; while it is null or empty the start command stays
        /// disabled.
        /// </summary>
        private string _printerFilePath;
        /// <summary>
        /// True from the moment a start is requested until PrintJobParsed fires; while set,
        /// CanStartPrinting returns false.
        /// </summary>
        private bool _loadingFile;
        
        // commands
        private IDelegateCommand _browseForPrinterFileCommand;
        /// <summary>
        /// Like the browse command above, each command field is created lazily by its ICommand
        /// property and stays null until the view first reads it.
        /// </summary>
        private IDelegateCommand _startPrintingCommand;
        private IDelegateCommand _stopPrintingCommand;
        private IDelegateCommand _pausePrintingCommand;
        private IDelegateCommand _resumePrintingCommand;
        private IDelegateCommand _emergencyStopCommand;

        /// <summary>
        /// Throws NullReferenceException if any of the four adapters is missing from
        /// InterfaceRepository, so the adapter fields are non-null for any constructed instance;
        /// subscriptions are made only after all four are resolved.
        /// </summary>
        public PrintManagerViewModel() : base("PrintManagerViewModel", "PrintManager", "PrintManager")
        {
            _printManagerAdapter = InterfaceRepository.Get<IPrintManagerAdapter>();
            if (_printManagerAdapter == null) throw new NullReferenceException(nameof(_printManagerAdapter));
            _printerAdapter = InterfaceRepository.Get<IPrinterAdapter>();
            if (_printerAdapter == null) throw new NullReferenceException(nameof(_printerAdapter));
            _stateReporterAdapter = InterfaceRepository.Get<IStateMachineAdapter>();
            if (_stateReporterAdapter == null) throw new NullReferenceException(nameof(_stateReporterAdapter));
            _commandHandlerAdapter = InterfaceRepository.Get<ICommandHandlerAdapter>();
            if (_commandHandlerAdapter == null) throw new NullReferenceException(nameof(_commandHandlerAdapter));

            _printManagerAdapter.PropertyChanged += OnPrintManagerPropertyChanged;
            _printerAdapter.PropertyChanged += OnPrinterPropertyChanged;
            _printManagerAdapter.PrintJobParsed += OnPrintJobParsed;

            _stateReporterAdapter.PropertyChanged += OnStateReporterPropertyChanged;
        }

        /// <summary>
        /// Detaches the four handlers added by the constructor so the adapters stop calling into
        /// this view model.
        /// </summary>
        public void Dispose()
        {
            if (_printManagerAdapter != null)
            {
                if (_printerAdapter != null) _printerAdapter.PropertyChanged -= OnPrinterPropertyChanged;
                _printManagerAdapter.PrintJobParsed -= OnPrintJobParsed;
                _printManagerAdapter.PropertyChanged -= OnPrintManagerPropertyChanged;
            }

            if (_stateReporterAdapter != null)
            {
                _stateReporterAdapter.PropertyChanged -= OnStateReporterPropertyChanged;
            }
        }

        #region IPrintManagerViewModel members

        public string PrinterFilePath
        {
            get => _printerFilePath;

            set
            {
                // Equal assignments return early, so no notification or command refresh occurs.
                if (value == _printerFilePath) return;
                _printerFilePath = value;
                NotifyPropertyChanged();
                // The start command depends on the path being non-empty, so its availability is
                // re-evaluated on each change.
                _startPrintingCommand.RaiseCanExecuteChanged();
            }
        }

        public PrintManagerStatus Status => _printManagerAdapter.Status;

        public IList<IPrinthead> Printheads => _printerAdapter.Printheads;

        public IList<IChannelHeater> BlockHeaters => _printerAdapter.BlockHeaters;

        public IHeater Preheater => _printerAdapter.Preheater;

        public bool PrinterIsConnected => _printerAdapter.IsConnected;

        public HeatersReadyStatus AreHeatersReady => _printManagerAdapter.AreHeatersReady;

        public int LastPrintedTravelId => _printManagerAdapter.LastPrintedTravelId;

        public float PlatterPositionMicrons => _printManagerAdapter.PlatterPositionMicrons;

        public string PrintFileError => _printManagerAdapter?.PrintFileError;

        public double PercentComplete => _printManagerAdapter?.PercentComplete ?? 0;

        public TimeSpan TimeRemaining => _printManagerAdapter?.TimeRemaining ?? TimeSpan.Zero;

        public bool WetWasteInPlace => _printManagerAdapter?.WetWasteInfo.WetWasteInPlace ?? false;

        public bool WasteLoadCellDisconnected => _printManagerAdapter?.WetWasteInfo.WasteLoadCellDisconnected ?? false;

        public int WetWasteWeightInPercent => _printManagerAdapter?.WetWasteInfo.WetWasteWeightInPercent ?? 0;

        public int WetWasteWeight => _printManagerAdapter?.WetWasteInfo.WetWasteWeight ?? 0;

        public int LoadCellAtoD => _printManagerAdapter?.WetWasteInfo.LoadCellAtoD ?? 0;

        public int RollerPumpStatus => _printManagerAdapter?.WetWasteInfo.RollerPumpStatus ?? 0;

        public int ServiceStationPumpStatus => _printManagerAdapter?.WetWasteInfo.ServiceStationPumpStatus ?? 0;

        /// <summary>
        /// Builds a new one-element list wrapping the adapter's current WetWasteInfo on every read,
        /// so each forwarded WetWasteInfo notification gives the bound view a fresh snapshot.
        /// </summary>
        public IList<WetWasteInfoModel> WetWasteInfo => new List<WetWasteInfoModel>() 
        {
            new WetWasteInfoModel(_printManagerAdapter?.WetWasteInfo)
        };

        public int TimeoutErrorCount => _printManagerAdapter?.TimeoutErrorCount ?? 0;         

        public bool LoadingFile
        {
            get => _loadingFile;

            set
            {
                if (_loadingFile == value) return;
                _loadingFile = value;
                NotifyPropertyChanged();
                // Goes through the dispatcher because LoadingFile is also cleared from the
                // adapter's PrintJobParsed handler.
                RunOnDispatcher(() =>
                    {
                        _startPrintingCommand?.RaiseCanExecuteChanged();
                    },
                    DispatcherPriority.Normal);
            }
        }

        /// <summary>
        /// Each command pairs an action with its Can predicate; the predicates are re-queried when
        /// the update helpers raise CanExecuteChanged.
        /// </summary>
        public ICommand BrowseForPrinterFileCommand => _browseForPrinterFileCommand 
                                                       ?? (_browseForPrinterFileCommand = new DelegateCommand(BrowseForPrinterFile, CanBrowseForPrinterFile));

        public ICommand StartPrintingCommand => _startPrintingCommand
                                                ?? (_startPrintingCommand = new DelegateCommand(StartPrinting, CanStartPrinting));

        public ICommand StopPrintingCommand => _stopPrintingCommand 
                                               ?? (_stopPrintingCommand = new DelegateCommand(StopPrinting, CanStopPrinting));

        public ICommand PausePrintingCommand => _pausePrintingCommand
                                                ?? (_pausePrintingCommand = new DelegateCommand(PausePrinting, CanPausePrinting));

        public ICommand ResumePrintingCommand => _resumePrintingCommand
                                                 ?? (_resumePrintingCommand = new DelegateCommand(ResumePrinting, CanResumePrinting));

        /// <summary>
        /// Within this class its CanExecuteChanged is raised only from UpdateEmergencyButton, which
        /// runs on application State changes, not on print-manager status changes.
        /// </summary>
        public ICommand EmergencyStopCommand => _emergencyStopCommand
                                                ?? (_emergencyStopCommand = new DelegateCommand(EmergencyStop, CanEmergencyStop));

        #endregion

        #region Command delegates

        /// <summary>
        /// All four conditions must hold: printer online, no asynchronous printer command running,
        /// print status Ready and application state NotReady.
        /// </summary>
        private bool CanBrowseForPrinterFile(object obj)
        {
            return _printManagerAdapter != null
                   && !_printManagerAdapter.PrinterOffline
                   && !_printerAdapter.AsyncCommandInProgress
                   && _printManagerAdapter.Status == PrintManagerStatus.Ready
                   && _stateReporterAdapter.State == ApplicationState.NotReady;
        }

        private void BrowseForPrinterFile()
        {
        }

        /// <summary>
        /// Same gates as browsing minus the offline check, plus a non-empty path and no load
        /// already in progress; for example, with a path set and status Ready, a pending
        /// LoadingFile still returns false. Each evaluation writes a debug log entry.
        /// </summary>
        private bool CanStartPrinting(object obj)
        {
            Logger.Log(LogLevel.Debug, $"(_printerAdapter.AsyncCommandInProgress {_printerAdapter.AsyncCommandInProgress}");
            return !string.IsNullOrEmpty(PrinterFilePath)
                   && !_printerAdapter.AsyncCommandInProgress
                   && _printManagerAdapter.Status == PrintManagerStatus.Ready
                   && _stateReporterAdapter.State == ApplicationState.NotReady
                   && !_loadingFile;
        }

        private void StartPrinting()
        {
            // Set before the task starts so the start button disables at once and a second click
            // cannot queue another job.
            LoadingFile = true;
            // The second argument is true when the previous job finished with status
            // PrintCompleted; Status is read when the task runs, not at the moment of the click.
            Task.Run(() => _printManagerAdapter.SetNextPrintJob(_printerFilePath, Status == PrintManagerStatus.PrintCompleted));
        }

        /// <summary>
        /// Stop is allowed in any print status, as long as no asynchronous printer command is
        /// running and no error is pending.
        /// </summary>
        private bool CanStopPrinting(object obj)
        {
            return !_printerAdapter.AsyncCommandInProgress && !IsHandlingError();
        }
        
        private void StopPrinting()
        {
            Task.Run(() => _printManagerAdapter.Cancel());
        }

        /// <summary>
        /// Pause needs the job to be printing or heating, and the command handler must also permit
        /// PrintPauseCommand.
        /// </summary>
        private bool CanPausePrinting(object obj)
        {
            return (CurrentlyPrinting || CurrentlyHeating)
                   && _commandHandlerAdapter.CanExecute(CommandType.PrintPauseCommand);
        }

        private void PausePrinting()
        {
            Task.Run(() => _commandHandlerAdapter.Pause());
        }

        /// <summary>
        /// Resume relies on the adapter's IsPaused flag rather than Status, together with
        /// PrintContinueCommand being permitted.
        /// </summary>
        private bool CanResumePrinting(object obj)
        {
            return Paused
                   && _commandHandlerAdapter.CanExecute(CommandType.PrintContinueCommand);
        }

        private void ResumePrinting()
        {
            Task.Run(() => _commandHandlerAdapter.Continue());
        }
        
        private bool CanEmergencyStop(object obj)
        {
            return _commandHandlerAdapter.CanExecute(CommandType.EmergencyStopCommand);
        }

        /// <summary>
        /// As with the other actions, the adapter call runs on the thread pool, so the click
        /// handler returns without waiting for it.
        /// </summary>
        private void EmergencyStop()
        {
            Task.Run(() => _commandHandlerAdapter.EmergencyStop());
        }

        #endregion

        #region Hardware events

        /// <summary>
        /// Logs printer status changes, then maps printer property names onto this view model's
        /// properties.
        /// </summary>
        private void OnPrinterPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(_printerAdapter.Status))
            {
                Logger.Log(LogLevel.Debug, $"PropertyChanged; PrinterStatus = {_printerAdapter?.Status}");
            }

            switch (e.PropertyName)
            {
                // The adapter's IsConnected surfaces here as PrinterIsConnected, so the name is
                // translated rather than forwarded.
                case nameof(_printerAdapter.IsConnected):
                    NotifyPropertyChanged(nameof(PrinterIsConnected));
                    break;
                // These names match this view model's properties, so the event name is re-raised
                // unchanged.
                case nameof(_printerAdapter.Preheater):
                case nameof(_printerAdapter.Printheads):
                case nameof(_printerAdapter.BlockHeaters):
                    NotifyPropertyChanged(e.PropertyName);
                    break;
                // Browse, start and stop all test AsyncCommandInProgress, so its changes refresh
                // the status-based commands.
                case nameof(_printerAdapter.AsyncCommandInProgress):
                    UpdateStatusBasedCommands(); 
                    break;
            }
        }

        private void OnWetWasteManagerPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            NotifyPropertyChanged(nameof(WetWasteInfo));
        }

        /// <summary>
        /// Names not listed are dropped; listed names are re-raised unchanged for the view.
        /// </summary>
        private void OnPrintManagerPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                // Status feeds every status-based predicate, so commands are refreshed along with
                // forwarding the change.
                case nameof(_printManagerAdapter.Status):
                case nameof(_printManagerAdapter.JobInProgress):
                    UpdateStatusBasedCommands();
                    NotifyPropertyChanged(e.PropertyName); // forward the event
                    break;
                case nameof(_printManagerAdapter.PrintFileError):
                case nameof(_printManagerAdapter.PercentComplete):
                case nameof(_printManagerAdapter.TimeRemaining):
                case nameof(_printManagerAdapter.LastPrintedTravelId):
                case nameof(_printManagerAdapter.PlatterPositionMicrons):
                case nameof(_printManagerAdapter.AreHeatersReady):
                case nameof(_printManagerAdapter.WetWasteInfo):
                case nameof(_printManagerAdapter.TimeoutErrorCount):
                    NotifyPropertyChanged(e.PropertyName); // forward the event
                    break;
            }
        }

        /// <summary>
        /// Ends the loading period begun by StartPrinting; the LoadingFile setter then re-queries
        /// the start command.
        /// </summary>
        private void OnPrintJobParsed(object sender, EventArgs e)
        {
            LoadingFile = false;
        }

        #endregion

        #region Helpers

        /// <summary>
        /// Null-safe status checks used by the pause and resume predicates.
        /// </summary>
        private bool CurrentlyPrinting => _printManagerAdapter?.Status == PrintManagerStatus.Printing;

        private bool CurrentlyHeating => _printManagerAdapter?.Status == PrintManagerStatus.Heating;

        private bool Paused => _printManagerAdapter != null && _printManagerAdapter.IsPaused;

        /// <summary>
        /// A State change can alter browse, start and emergency-stop availability, so both refresh
        /// helpers run.
        /// </summary>
        private void OnStateReporterPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(IStateMachineAdapter.State))
            {
                UpdateStatusBasedCommands();
                UpdateEmergencyButton();
            }
        }
        
        /// <summary>
        /// Adapter events may arrive off the UI thread, so CanExecuteChanged is raised through the
        /// dispatcher. Commands the view has not bound yet are skipped.
        /// </summary>
        private void UpdateStatusBasedCommands()
        {
            RunOnDispatcher(() =>
                {
                    _browseForPrinterFileCommand?.RaiseCanExecuteChanged();
                    _startPrintingCommand?.RaiseCanExecuteChanged();
                    _stopPrintingCommand?.RaiseCanExecuteChanged();
                    _pausePrintingCommand?.RaiseCanExecuteChanged();
                    _resumePrintingCommand?.RaiseCanExecuteChanged();
                }, 
                DispatcherPriority.Normal);
        }

        private void UpdateEmergencyButton()
        {
            RunOnDispatcher(() =>
                {
                    _emergencyStopCommand?.RaiseCanExecuteChanged();
                }, 
                DispatcherPriority.Normal);
        }

        /// <summary>
        /// Reads the adapter's ErrorPending flag; while it is true the stop command is disabled.
        /// </summary>
        private bool IsHandlingError()
        {
            return _printManagerAdapter.ErrorPending;
        }

        #endregion
    }
}
