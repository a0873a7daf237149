/*
 * Coordinates the printer application. It checks and holds the print, firmware-update,
 * maintenance, in-job maintenance, error, parameter and password managers, subscribes to their
 * events, and turns user commands (pause, cancel, global buttons, user responses) into
 * state-machine transitions. Printer status, door and power-button callbacks go onto one general
 * queue of a ManagerExecuter, and status work is then passed on through the central state changer.
 * Every change of the state machine's State property runs HandleStatusChanged, which enables or
 * disables the print, firmware and maintenance managers for that state and drives in-job
 * maintenance and pending prints from maintenance. Several private flags tie these handlers
 * together, so they must be read and cleared in the orders described below.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using static MTConnectCycloneAdapter.MTConnectCommon;
using Jaldetia.Common.Utilities.Logging;
using Common.Utilities;
using Common.Business.Interfaces.Managers;
using Common.Business.Interfaces.Configuration;
using Common.Business.Interfaces.Operations;
using Common.Business.Interfaces.StateMachines;
using Common.Business.Helpers;
using Common.Business.Interfaces.Sync;
using Common.Business.ManagersArgs;

using Common.Hardware;
using Common.Hardware.Configuration;
using Common.Hardware.Interfaces.Printer;
using Common.Services;

using Common.Services.Errors;
using Common.Services.Interfaces;
using Common.Services.Interfaces.Errors;


namespace Common.Business.Managers
{
    /// <summary>
    /// Acts as both the application-facing manager and a printer status client. The printer calls
    /// the overridden Update* methods, and each one only queues work, so the printer's caller is
    /// not held up by the state logic.
    /// </summary>
    public class ApplicationManager : ManagerBase, IApplicationManager, IPrinterStatusClient
    {
                
        /// <summary>
        /// Only entries with Enabled set are checked in OnUpdateDoors, and each entry's Index
        /// points into the printer's Safety.Doors list.
        /// </summary>
        readonly IList<DoorConfiguration> _doorConfigurations;        
        private IStateMachine _stateMachine;
        private IHeaterManager _heaterManager;
                private readonly IInJobMaintenanceManager _inJobMaintenanceManager;
        private readonly IPasswordManager _passwordManager;
        private readonly IErrorManager _errorManager;
                private readonly IParameterManager _parameterManager;
        private readonly IConfigurationZipper _configurationZipper;
                private IPrinter _printer;
        /// <summary>
        /// Backing field for DoorOpen; written only through that property's setter, so
        /// PropertyChanged fires only when the value actually flips.
        /// </summary>
        private bool _doorOpen;        
                /// <summary>
                /// Holds the last board update percentage reported by the firmware update manager,
                /// and 100 after a completed update on the zero hardware type.
                /// </summary>
                private uint _firmwareUpdateProgressIndex;
        
                /// <summary>
                /// Set by StartInJobMaintenance and cleared by ClearInJobMaintenance or
                /// StopInJobMaintenance; while set, OnInJobMaintenanceRequest refuses a second
                /// in-job maintenance request.
                /// </summary>
                private bool _inJobMaintenanceStarted;
        /// <summary>
        /// Set when the maintenance manager asks to print while the print manager is not
        /// ReadyToPrint; the next entry into Idle in HandleStatusChanged either starts that print
        /// or drops the request.
        /// </summary>
        private bool _printFromMaintenancePending;
        /// <summary>
        /// True from PrintFromMaintenance until the printer reports Idle outside idle-like states,
        /// a cancel clears it, or PrepareForMaintenance starts a new sequence; it stops a repeated
        /// PrintFromMaintenance notification from queueing the same print twice.
        /// </summary>
        private bool _printingFromMaintenance;
        private readonly ICentralStateChanger _stateChanger;
        /// <summary>
        /// Reflects doors 1 and 2 of the printer's safety list; when true, Cancel and
        /// LeaveMaintenanceState raise a door-open error instead of reinitializing axes and going
        /// to Idle.
        /// </summary>
        private bool _frontDoorOpen;
        /// <summary>
        /// Receives triggers on user cancel, start, service, in-job maintenance and upgrade; its
        /// CurrentProperties CanHandleError bit vetoes in-job maintenance.
        /// </summary>
        private readonly ITelnedexSolvatoFsm _systemDirector;
                private readonly HardwareType _printerHardwareType;

        protected IPrintManager PrintManager;
        protected IFirmwareUpdateManager FirmwareUpdateManager;
        protected IMaintenanceManager MaintenanceManager;
        /// <summary>
        /// GetSystemState shifts the current label into this field on every call, so some states
        /// can keep showing the label they followed.
        /// </summary>
        private string _previousSystemState = "None";
        private string _currentSystemState = "None";

        /// <summary>
        /// The three constants are maintenance sequence names passed to PrepareForMaintenance for
        /// leaving service, power-button shutdown and installer launch.
        /// </summary>
        private const string TELNEDEX_CHANGE_STATE_FROM_SERVICE_EMB_SEQ = "TELNEDEX Change state from Service";
        private const string TELNEDEX_POWER_BUTTON_SHUTDOWN = "TELNEDEX Power Button Shutdown";
        private const string TELNEDEX_LAUNCH_INSTALLER = "TELNEDEX Launch Installer";
        /// <summary>
        /// Source code and file name parsed by LaunchInstallerSequence; source 0 selects the
        /// regular installer path and any other value the USB path. The queue enum follows.
        /// </summary>
        private int _fileSourceOfInstall = 0;                                                                   private string _fileNameOfInstall;                                                       private enum ManagerQueues
        {
            GeneralMessageQueue,

            /// <summary>
            /// Kept last so its integer value equals the number of queues, which is 1, and is
            /// passed to ManagerExecuter as the queue count.
            /// </summary>
            NumOfQueues,
        }

        /// <summary>
        /// All three Update* callbacks share GeneralMessageQueue, so door, status and power-button
        /// work items are handled in the order they were queued.
        /// </summary>
        private readonly ManagerExecuter _managerExecuter;
        private readonly IAlertIndicationManager _alertIndicationManager;
        /// <summary>
        /// Each dependency except printerHardwareType and errorHandler is checked for null, and a
        /// print manager without a Printer is rejected, so every later member can use these fields
        /// without null checks until Dispose.
        /// </summary>
        public ApplicationManager(
                IStateMachine stateMachine, 
                IPrintManager printManager, 
                IFirmwareUpdateManager firmwareUpdateManager, 
                IMaintenanceManager maintenanceManager,
                IInJobMaintenanceManager inJobMaintenanceManager,
                IHeaterManager heaterManager, 
                IList<DoorConfiguration> doorConfigurations,
                IPasswordManager passwordManager, 
                IErrorManager errorManager,
                IParameterManager parameterManager, 
                IConfigurationZipper configurationZipper, 
                ICentralStateChanger centralStateChanger, 
                ITelnedexSolvatoFsm systemDirector, 
                HardwareType printerHardwareType, 
                IErrorHandler errorHandler, 
                IAlertIndicationManager alertIndicationManager)
                : base(errorHandler)
        {
            if (stateMachine == null)
                throw new ArgumentNullException("stateMachine");
                        if (printManager == null)
                throw new ArgumentNullException("printManager");
            // The printer is cached and registered as a status source below, so a null Printer is
            // refused here rather than failing later.
            if (printManager.Printer == null)
                throw new ArgumentException("PrintManager.Printer null"); if (firmwareUpdateManager == null)
                throw new ArgumentNullException("firmwareUpdateManager");
            if (maintenanceManager == null)
                throw new ArgumentNullException("maintenanceManager");
            if (inJobMaintenanceManager == null)
                throw new ArgumentNullException("inJobMaintenanceManager");
            if (heaterManager == null)
                throw new ArgumentNullException("heaterManager");
            if (doorConfigurations == null)
                throw new ArgumentNullException("doorConfigurations");
            if (passwordManager == null)
                throw new ArgumentNullException("passwordManager");
            if (errorManager == null)
                throw new ArgumentNullException("errorManager");
            if (parameterManager == null)
                throw new ArgumentNullException("parameterManager");
            if (configurationZipper == null)
                throw new ArgumentNullException("configurationZipper");
            if (centralStateChanger == null)
                throw new ArgumentNullException("centralStateChanger");
            if (systemDirector == null)
                throw new ArgumentNullException("systemDirector");
            if (alertIndicationManager == null)
                throw new ArgumentNullException("alertIndicationManager");

            _stateMachine = stateMachine;
            PrintManager = printManager;
            // _printer and PrintManager.Printer refer to the same object after construction;
            // methods below use either one.
            _printer = PrintManager.Printer;
            FirmwareUpdateManager = firmwareUpdateManager;
            MaintenanceManager = maintenanceManager;
            _inJobMaintenanceManager = inJobMaintenanceManager;
            _heaterManager = heaterManager;
            _doorConfigurations = doorConfigurations;
            _passwordManager = passwordManager;
            _errorManager = errorManager;
            _parameterManager = parameterManager;
            _configurationZipper = configurationZipper;
            _stateChanger = centralStateChanger;
            _systemDirector = systemDirector;
            _printerHardwareType = printerHardwareType;
            _alertIndicationManager = alertIndicationManager;

            // Subscriptions are made before registering with the printer, so handlers are in place
            // before the first status callback can arrive.
            _stateMachine.PropertyChanged += OnStateMachinePropertyChanged;
            PrintManager.PrintJobReceived += OnPrintJobReceived;
            PrintManager.MaintenanceStartup += OnStartupInMaintenance;
            PrintManager.InJobMaintenanceRequestAfterPedestalCompleted += OnInJobMaintenanceAfterPedestalRequest;
            PrintManager.IsNearInJobMaintenanceAfterPedestalCompletedIsRaised += OnIsNearInJobMaintenanceAfterPedestalCompletedRequest;
            MaintenanceManager.PropertyChanged += OnMaintenanceManagerPropertyChanged;
            _inJobMaintenanceManager.InJobMaintenanceRequest += OnInJobMaintenanceRequest;
            FirmwareUpdateManager.FirmwareUpdateManagerEventHandler += OnFirmwareUpdateManagerEvent;
            // Activation of a new primitive from the error manager and from the maintenance
            // manager goes to the same handler, which forwards it to the state machine.
            _errorManager.NewPrimitiveActivated += OnNewPrimitiveActivated;
            MaintenanceManager.NewPrimitiveActivated += OnNewPrimitiveActivated;

            // The class's full type name serves both as the executer's queue name and as
            // PrinterStatusClientName, so it must be set before the printer registration below.
            _registeredClassName = MethodBase.GetCurrentMethod().DeclaringType.FullName;
            _managerExecuter = new ManagerExecuter((int) ManagerQueues.NumOfQueues, _registeredClassName);
            // Registers this instance so the printer calls UpdatePrinterStatus, UpdateDoors and
            // UpdatePowerButtonPressed.
            _printer.RegisterToPrinterStatusClients(this);
            PrintManager.OnPrintManagerStatusChangedToIjm += OnPrintManagerChangeStateToIjm;
        }

        private readonly string _registeredClassName;
        public string PrinterStatusClientName
        {
            get { return _registeredClassName; }
        }

        /// <summary>
        /// Get the state of the internal state machine.
        /// </summary>
        public ApplicationState State
        {
            // Returns the enum's zero value when the state machine is null, which happens after
            // Dispose.
            get { return _stateMachine?.State ?? 0; }
        }

        /// <summary>
        /// Get the state as a string of the internal state machine.
        /// </summary>
        public string SystemState { get { return GetSystemState(); } }

        /// <summary>
        /// Get the Stop Wizard flags.
        /// </summary>
        public StopWizard StopWizard { get { return MaintenanceManager.StopWizard; } }

        /// <summary>
        /// Get is need to restart studio operation next after current one.
        /// </summary>
        public bool IsLastOperation
        {
            get
            {
                // True only when a last operation is flagged with no BIT running, or a print from
                // maintenance was cancelled, and the system is either Idle with the print manager
                // ReadyToPrint, or in ErrorBubble, or in service. Example: last operation set, BIT
                // off, Idle and ReadyToPrint gives true; the same flags while Printing give false.
                return ((MaintenanceManager.IsLastOperation && !IsBitRunning) || MaintenanceManager.IsPrintFromMaintenaceCanceled)  
                    && (!((State != ApplicationState.Idle || PrintManager.Status != PrintManagerStatus.ReadyToPrint) && State != ApplicationState.ErrorBubble) || State == ApplicationState.InServiceState);
            }
        }

        /// <summary>
        /// Get is BIT running.
        /// </summary>
        public bool IsBitRunning
        {
            get { return MaintenanceManager.IsBitRunning; }
        }

        /// <summary>
        /// Get if installer is ready to start.
        /// </summary>
        public bool IsInstallerReady
        {
            get { return FirmwareUpdateManager.IsInstallerReadyToLaunch; }
        }

        /// <summary>
        /// Get if Usb installer is ready to start.
        /// </summary>
        public bool IsUsbInstallerReady
        {
            get { return FirmwareUpdateManager.IsUsbInstallerReadyToLaunch; }
        }

        /// <summary>
        /// Check if Cylone have initialized in the system.
        /// </summary>
        public bool IsCycloneInitialized
        {
            get { return _stateMachine.IsCycloneInitialized; }
        }

        /// <summary>
        /// Updated only by GenerateWizardName when the UI sequence is a wizard; other sequences
        /// leave the previous name in place.
        /// </summary>
        public string WizardName { get; set; }
        
        public uint CurrentError
        {
            get { return _stateMachine.CurrentError; }
        }

        /// <summary>
        /// Set by the caller before Cancel; Cancel reads it to tell a user cancel from an error
        /// cancel and resets it to false near its end.
        /// </summary>
        public bool CancelledByUser { get; set; }

        /// <summary>
        /// Example: state Idle with no user or error cancel in process gives false, so cancel is
        /// allowed; state Printing with an error cancel in process gives true.
        /// </summary>
        public bool CancelDisabled
        {
            get
            {
                // Cancel is disabled in the pausing, paused, busy and post-print states, or
                // while a user cancel is already in process. It is always disabled during an error
                // cancel.
                return !(State != ApplicationState.Pausing && State != ApplicationState.Paused &&  
                        State != ApplicationState.Busy && State != ApplicationState.PostPrint &&                         
                        !_stateMachine.UserCancelInProcess) || 
                        _stateMachine.ErrorCancelInProcess;
            }
        }

        /// <summary>
        /// Closing is refused only in maintenance, firmware update and printing; all other states,
        /// including PrePrint and Paused, return true.
        /// </summary>
        public bool CanClose
        {
            get { return State != ApplicationState.Maintenance && State != ApplicationState.FirmwareUpdate && State != ApplicationState.Printing; }
        }

        /// <summary>
        /// True when at least one enabled configured door reports open; raises PropertyChanged only
        /// on change.
        /// </summary>
        public bool DoorOpen
        {
            get { return _doorOpen; }
            private set
            {
                if (value == _doorOpen)
                    return;

                _doorOpen = value;
                NotifyPropertyChanged();
            }
        }
        
        public uint FirmwareUpdateProgressIndex
        {
            get { return _firmwareUpdateProgressIndex; }
            private set
            {
                if (value == _firmwareUpdateProgressIndex)
                    return;

                _firmwareUpdateProgressIndex = value;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Get the current maintenance operation.
        /// </summary>
        public string CurrentMaintenanceSequence { get { return MaintenanceManager.CurrentMaintenanceSequence; } }

        public string CurrentMaintenanceSequenceForUI { get { return MaintenanceManager.CurrentMaintenanceSequenceForUI; } }

        public string CurrentMasterSequence { get { return MaintenanceManager.CurrentMasterSequence; } }

        public bool IsCancelEnable { get { return this.PrintManager.IsCancelEnable; } }

                                /// <summary>
                                /// Priority order: a running maintenance operation wins, then an
                                /// error-handling operation, and only then the state machine's own
                                /// operation.
                                /// </summary>
                                public IOperation CurrentOperation
        {
            get
            {
                if (MaintenanceManager.CurrentOperation != null)
                    return MaintenanceManager.CurrentOperation;
                if (_errorManager.CurrentOperation != null)
                    return _errorManager.CurrentOperation;

                return _stateMachine.CurrentOperation; 
            }
        }


        /// <summary>
        /// Get the current operation progress.
        /// </summary>
        public int GenericPercentComplete { get { return MaintenanceManager?.GenericProgress ?? -1; } }

        /// <summary>
        /// Get the estimated completion time of the current operation.
        /// </summary>
        public DateTime GenericEta { get { return MaintenanceManager?.GenericEstimatedCompletionTime ?? DateTime.Now - TimeSpan.FromSeconds(1); } }

        // USER INTERFACE METHODS
                public UserAction CurrentUserAction
        {
            get { return _stateMachine.CurrentUserAction; }
        }

        public string[] SelectFromList
        {
            get { return _stateMachine.SelectFromList; }
        }

        public string[] LoopFromList
        {
            get { return _stateMachine.LoopFromList; }
        }

        public IParameter[] UpdateParameters { get { return _stateMachine.UpdateParameters; } }

        public ICoreValue[] UpdateProperties { get { return _stateMachine.UpdateProperties; } }

        /// <summary>
        /// Null-conditional because the state machine field is cleared in Dispose.
        /// </summary>
        public string UserPrompt { get { return _stateMachine?.UserPrompt; } }

        public string[] UserPromptArgs { get { return _stateMachine?.UserPromptArgs; } }

        public string UpdateMaintenanceOperationData { get { return MaintenanceManager.UpdateMaintenanceOperationData; } }

        /// <summary>
        /// Register to printer status updates
        /// </summary>
        public void RegisterToPrinter()
        {
            // Registers this instance with the printer again; the constructor already does so
            // once.
            _printer.RegisterToPrinterStatusClients(this);
        }

        /// <summary>
        ///  Pause printing.
        /// </summary>
        public void Pause()
        {
            // Only PrePrint and Printing can move to Pausing; any other state is logged as an
            // error and ignored.
            switch (State)
            {
                case ApplicationState.PrePrint:
                case ApplicationState.Printing:
                    {
                        Logger.Log(LogLevel.Dbg, "Pause - switching to Pausing state");
                        _stateMachine.ChangeState(ApplicationState.Pausing);
                        return;
                    }
                default:
                    {
                        Logger.Log(LogLevel.Err, 
                                    $"Cannot execute Pause in current state: {State}");
                        return;
                    }
            }
        }

        /// <summary>
        /// Stop printing.
        /// </summary>
        public void EmergencyStop()
        {
            // Goes straight to the printer without any state-machine transition or flag change in
            // this class.
            PrintManager.Printer.EmergencyStop();            
        }

        /// <summary>
        ///  Cancel state of the system is printing middle blade.
        /// </summary>
        public void Cancel()
        {
            // Cancel runs in order: cancel a not-yet-printing job, wait for cancel to become
            // enabled, block new jobs and prepare the state machine, send the user-cancel trigger,
            // act per state, then reset user-cancel flags, clear parameter caches and allow jobs
            // again.
            Logger.Log(LogLevel.Dbg, 
                        $"Cancel - ApplicationState = {State}; PrintManagerStatus = {PrintManager.Status}; PrinterStatus = {_printer?.Status}; IsCancelEnable = {PrintManager.IsCancelEnable}; CancelledByUser = {CancelledByUser}; InMaintenance = {MaintenanceManager.InMaintenance}; PrintFromMaintenance = {MaintenanceManager.PrintFromMaintenance}; IsStopFromStudio = {PrintManager.IsStopFromStudio}");

            // The job cancel call runs first in every state because of left-to-right evaluation;
            // only outside PrePrintMaintenance and ReadyState does its success end Cancel early.
            if (PrintManager.CancelNotPrintingJobIfNeeded() &&
                State != ApplicationState.PrePrintMaintenance && State != ApplicationState.ReadyState)
            {
                CancelledByUser = false;
                Logger.Log(LogLevel.Dbg, "Cancel not printing Studio job - done.");
                return;
            }

            // While the print manager says cancel is not enabled, the method blocks on its ready
            // event; a timeout returns without cancelling and leaves CancelledByUser unchanged.
            if (!PrintManager.IsCancelEnable)
            {
                // in case of PlatterMovement not yet finished its job
                if (!PrintManager.IsCancelEnableReadyEvent().WaitOne(2000 * 1000)) // about 33m
                {
                    Logger.Log(LogLevel.Dbg, "Cancel - Disabled");
                    return;
                }
                Logger.Log(LogLevel.Dbg, "Cancel - Exit");
            }

            // Held under the print manager's job lock so a new job cannot be placed on board
            // between preparing the cancel and closing the gate; the gate reopens at the end of
            // this method.
            lock (PrintManager.PrintJobOnBoardLock)
            {
                _stateMachine.PrepareToCancel(true);
                PrintManager.AllowPrintJobOnBoard(false); // lock Canceling    
            }
            
            // Only a user cancel enqueues the director trigger and reports a canceled status to
            // the print manager.
            if (CancelledByUser)
            {               
                _systemDirector.EnqueueTrigger(TelnedexSolvatoTriggerId.ApplicationManagerRequestUserCancel);
                Logger.Log(LogLevel.Dbg,
                    $"MT CONNECT: UpdatePathProgramStatus : {MTConnectAdditionalStatuses.PrintCanceled}, CancelledByUser : {CancelledByUser}, PrintManager.IsStopFromStudio : {PrintManager.IsStopFromStudio} ");
                PrintManager.UpdatePathProgramStatus(MTConnectAdditionalStatuses.PrintCanceled);
            }


            Logger.Log(LogLevel.Dbg, "Cancel - " + State);

            switch (State)
            {
                // In maintenance, the print is cancelled only when it was started from
                // maintenance; LeaveMaintenanceState then cancels the maintenance sequence and
                // picks service or Idle.
                case ApplicationState.Maintenance:
                    if(MaintenanceManager.PrintFromMaintenance)
                        PrintManager.Cancel(!CancelledByUser);                    
                    LeaveMaintenanceState();
                    break;
                case ApplicationState.InJobMaintenance:
                    // The argument is the negation of CancelledByUser, so it is true when the
                    // cancel did not come from the user.
                    if (!PrintManager.Cancel(!CancelledByUser))            
                    {
                        Logger.Log(LogLevel.Err, "CancelPrint from IJM failed");
                    }
                    // In-job maintenance is cleared with resume set before forcing the state
                    // machine to Idle.
                    ClearInJobMaintenance(true);
                    _stateMachine.ChangeState(ApplicationState.Idle, null, true);                    
                    break;
                case ApplicationState.PrePrint:
                case ApplicationState.Printing:
                case ApplicationState.Pausing:
                case ApplicationState.Paused:
                case ApplicationState.PrintPauseConfigurationStarted:
                case ApplicationState.PostPrint:
                case ApplicationState.PrePrintMaintenance:
                case ApplicationState.ReadyState:
                    // Every print-related state, including the preparation states, cancels the
                    // print first and then deals with any maintenance that is running or printing.
                    if(!PrintManager.Cancel(!CancelledByUser))                    
                    {
                        Logger.Log(LogLevel.Err, "CancelPrint failed");
                    }
                    Logger.Log(LogLevel.Dbg, $"InMaintenance = {MaintenanceManager.InMaintenance}; PrintFromMaintenance = {MaintenanceManager.PrintFromMaintenance}");

                    // Maintenance running around the print is cancelled too, except during
                    // PostPrint, where only the canceled flag is set so IsLastOperation reports
                    // it.
                    if (MaintenanceManager.InMaintenance || MaintenanceManager.PrintFromMaintenance) // in case of canceling some maintenance
                    {
                        _printingFromMaintenance = false;

                        if (State == ApplicationState.PostPrint)
                        {
                            Logger.Log(LogLevel.Dbg, "PostPrint is running. prohibit to Cancel Operation Runner sequence during Post Print");

                            MaintenanceManager.IsPrintFromMaintenaceCanceled = true;

                            Logger.Log(LogLevel.Dbg, $"Updated special wizard last operation flag = {MaintenanceManager.IsPrintFromMaintenaceCanceled}");
                        }
                        else
                        {
                            if (!MaintenanceManager.Cancel(true, CancelledByUser))
                            {
                                Logger.Log(LogLevel.Err, "CancelMaintenance failed");
                            }
                        }
                    }
                    // Called for every print-related state, whether or not in-job maintenance was
                    // active.
                    ClearInJobMaintenance(true);

                    // State is read again here, after the cancel calls above may have moved the
                    // state machine on, so this block runs only if the system is still preparing
                    // to print.
                    if (State == ApplicationState.ReadyState || State == ApplicationState.PrePrintMaintenance)
                    {
                        // An open front door raises an error instead of unlocking the door and
                        // forcing Idle.
                        if (_frontDoorOpen)
                            MaintenanceManager.RaiseError(CycloneErrorsAlerts.AxesInitWithDoorOpen);
                        else
                        {
                            PrintManager.Printer.LockUnlockDoor(false);
                            _stateMachine.ChangeState(ApplicationState.Idle, null, true);
                        }
                    }
                    break;
                // Cancel during Busy and in service is logged and otherwise ignored; the common
                // reset steps below still run.
                case ApplicationState.Busy:
                    Logger.Log(LogLevel.Dbg, "Cancel by user is ignored!");
                    break;
                // A clean shutdown is cancelled by forcing a return to Idle with a true argument.
                case ApplicationState.ShutdownClean:
                    _stateMachine.ChangeState(ApplicationState.Idle, true, true);
                    break;
                case ApplicationState.Idle:
                    // In Idle, a job is cancelled only when the print manager reports it was
                    // stopped from the job sender.
                    if(PrintManager.IsStopFromStudio)
                    {
                        if (!PrintManager.Cancel(!CancelledByUser))      //for resumed job from feature IsStopFromStudio
                        {
                            Logger.Log(LogLevel.Err, "CancelPrint failed");
                        }
                    }
                    break;
                case ApplicationState.InServiceState:
                    Logger.Log(LogLevel.Dbg, "Cancel by user is ignored!");
                    break;
                default:
                    Logger.Log(LogLevel.Err, "Cancel - Nothing to cancel");
                    break;
            }

            // CancelledByUser is reset only after the switch, since several branches above pass it
            // on or negate it.
            if (CancelledByUser)
            {
                MaintenanceManager?.UserCancelRequested();
                CancelledByUser = false;
            }

            // Reset error/user cancel indicators.
            _stateMachine?.ResetUserCancelIndicators();
            // Parameter caches are cleared on every path that reaches this point, whatever the
            // state.
            _parameterManager.ClearCacheAllTables();
            PrintManager.AllowPrintJobOnBoard(true);
        }

        /// <summary>
        /// Enter MAINTENANCE state.
        /// </summary>
        /// <returns></returns>
        public bool EnterMaintenanceState()
        {
            // Maintenance can be entered only from Idle; otherwise false is returned with no state
            // change.
            if (State != ApplicationState.Idle)
            {
                Logger.Log(LogLevel.Err, 
                            $"Cannot enter maintenance state. Current ApplicationState = {State}");
                return false;
            }
            _stateMachine.ChangeState(ApplicationState.Maintenance);
            return true;
        }

        /// <summary>
        /// Leave MAINTENANCE state.
        /// </summary>
        /// <returns></returns>
        public bool LeaveMaintenanceState()
        {
            // Returns false only when not in Maintenance; the door-open path still returns true
            // although the state is not changed.
            Logger.Log(LogLevel.Dbg, "Leaving maintenance state");

            if (State != ApplicationState.Maintenance)
            {
                Logger.Log(LogLevel.Err,
                            $"Cannot leave maintenance state. Current ApplicationState = {State}");
                return false;
            }

            // A running sequence is cancelled first so the state change below does not leave
            // maintenance work active.
            if (MaintenanceManager.InMaintenance)
            {
                MaintenanceManager.Cancel(true, CancelledByUser);
            }

            // Service takes precedence over Idle when the maintenance manager reports the system
            // in service.
            if (MaintenanceManager.IsSystemInService)
            {
                _stateMachine.ChangeState(ApplicationState.InServiceState, null, true);
            }
            else
            {
                if (_frontDoorOpen)
                        MaintenanceManager.RaiseError(CycloneErrorsAlerts.AxesInitWithDoorOpen);
                else
                {
                        // The printer is reinitialized before the forced Idle transition, and the
                        // running-maintenance-service flag is cleared only on this path.
                        _printer.SystemInit();
                        _stateMachine.ChangeState(ApplicationState.Idle, null, true);
                        MaintenanceManager.IsRunningMaintenanceService = false;
                }
            }

            return true;
        }
        
        /// <summary>
        /// The name and index travel to the state machine as a tuple argument of the Maintenance
        /// transition; -99 is the default index when none is given.
        /// </summary>
        public void PrepareForMaintenance(string maintenanceOperation, int index = -99)
        {
            Logger.Log(LogLevel.Dbg, "PrepareForMaintenance (" + maintenanceOperation + ") - switching to maintenance state");
            // Both print-from-maintenance markers are reset so a new sequence starts with no
            // leftover print or canceled flag affecting IsLastOperation.
            _printingFromMaintenance = false;

            MaintenanceManager.IsPrintFromMaintenaceCanceled = false;

            Logger.Log(LogLevel.Dbg, $"Updated special wizard last operation flag = {MaintenanceManager.IsPrintFromMaintenaceCanceled}");

            _stateMachine.ChangeState(ApplicationState.Maintenance, new Tuple<string, int>(maintenanceOperation, index));
        }

        /// <summary>
        /// Actions with no matching case fall through the switch and are only logged.
        /// </summary>
        public void GlobalButtonEvent(ButtonAction action, string commandArgument = "")
        {
            Logger.Log(LogLevel.Dbg, $"GlobalButtonEvent ({action}, \"{commandArgument}\").");

            switch (action)
            {
                case ButtonAction.Start:
                    // The director trigger is enqueued before the state change in both Start and
                    // StartService.
                    _systemDirector.EnqueueTrigger(TelnedexSolvatoTriggerId.ApplicationManagerRequestStartReadyToPrint);
                    _stateMachine.ChangeState(ApplicationState.PrePrintMaintenance);
                    break;
                case ButtonAction.Stop:                    
                    Logger.Log(LogLevel.Dbg, "GlobalButtonEvent : Unlock the front door command before Idle state entering.");
                    // The door is unlocked before the Idle transition.
                    PrintManager.Printer.LockUnlockDoor(false);
                    _stateMachine.ChangeState(ApplicationState.Idle);                    
                    break;
                case ButtonAction.LaunchInstaller:
                    Logger.Log(LogLevel.Dbg, "GlobalButtonEvent: Launch installer with argument " + commandArgument);
                    // commandArgument must hold a source code and a file name separated by a
                    // colon.
                    LaunchInstallerSequence(commandArgument);                    
                    break;
                case ButtonAction.Play:
                    Logger.Log(LogLevel.Dbg, "GlobalButtonEvent: Play Printing");
                    PrintManager.Play();
                    break;
                case ButtonAction.StartService:
                {
                    Logger.Log(LogLevel.Dbg, "GlobalButtonEvent: Start Service State");
                    _systemDirector.EnqueueTrigger(TelnedexSolvatoTriggerId.ApplicationManagerStateService);
                    // The forced transition into service happens first; past fatal and
                    // needs-acknowledge errors are then cleared.
                    _stateMachine.ChangeState(ApplicationState.InServiceState, null, true);
                        
                    //clear past fatal errors or needs-acknowledge errors
                    _errorManager.ResetClientPreemptFatal();
                    _errorManager.ClearAllErrorsInServiceState();                        
                    break;
                }
                case ButtonAction.StopService:
                {
                    Logger.Log(LogLevel.Dbg, "GlobalButtonEvent: Stop Service State");
                    // Leaving service runs a maintenance sequence through the maintenance manager
                    // rather than changing state directly.
                    MaintenanceManager.PrepareForMaintenance(TELNEDEX_CHANGE_STATE_FROM_SERVICE_EMB_SEQ, false);
                    break;
                }
                case ButtonAction.RefreshInstallerVersion:
                    Logger.Log(LogLevel.Dbg, "GlobalButtonEvent: Refresh JobManager/Cyclone Installed Versions");
                    // Installed versions are fetched by the static helper before the firmware
                    // manager refreshes its own list.
                    InstallerMethods.RetrieveJoManagerAndCycloneVersion();
                    FirmwareUpdateManager.RefreshInstalledVersions();
                    break;
                case ButtonAction.AlertAcknowledge:
                    _alertIndicationManager.Acknowledge();
                    break;
                case ButtonAction.ServiceModeExit:
                    Logger.Log(LogLevel.Dbg, "User exited ServiceMode");
                    break;
                case ButtonAction.CancelPlatterMovement:
                    Logger.Log(LogLevel.Dbg, "GlobalButtonEvent: Cancel Platter Movement");
                    // Only sets the print manager's flag; stopping the platter is left to the
                    // print manager.
                    PrintManager.PlatterMovementCancelled = true;
                    break;
            }
        }

        private void LaunchInstallerSequence(string installerSourceAndFileName)
        {
            // Example: "1:pkg.zip" gives source 1 and name "pkg.zip"; input without a colon throws
            // IndexOutOfRangeException and a non-numeric source throws FormatException, both
            // before any state change.
            string[] filesParam = installerSourceAndFileName.Split(':');
            _fileSourceOfInstall = int.Parse(filesParam[0]);
            _fileNameOfInstall = filesParam[1];
            // Source and name stay in fields for LaunchPreSetInstallerCommand while the installer
            // maintenance sequence starts.
            PrepareForMaintenance(TELNEDEX_LAUNCH_INSTALLER);
        }

        public void LaunchPreSetInstallerCommand()
        {
            Logger.Log(LogLevel.Dbg, "Launch installer Command LaunchPreSetInstallerCommand");
            // Before any LaunchInstallerSequence call the source is 0 and the file name is null,
            // so the regular path is chosen with a null name.
            if (_fileSourceOfInstall == 0)
                LaunchInstallerCommand();
            else
                LaunchUsbInstallerCommand();
        }


        public void LaunchInstallerCommand()
        {
            Logger.Log(LogLevel.Dbg, "Launch installer Command with argument " + _fileNameOfInstall);
            // The stored file name is turned into a full path by the installer helper before
            // launch; the USB variant below uses the USB path helper.
            FirmwareUpdateManager.LaunchInstaller(InstallerMethods.RetrieveFilePathToInstall(_fileNameOfInstall));
        }
        

        public void LaunchUsbInstallerCommand()
        {
            Logger.Log(LogLevel.Dbg, "Launch USB installer Command with argument " + _fileNameOfInstall);
            FirmwareUpdateManager.LaunchInstaller(InstallerMethods.RetrieveFilePathToUsbInstall(_fileNameOfInstall));
        }

        public void HandleUserResponse(UserResponse response, object parameter = null)
        {
            Logger.Log(LogLevel.Dbg, $"HandleUserResponse({response})");
            // The same message goes to both the class logger and the unified logger.
            Common.UniLogger.Logging.UnifiedLogger.Log(LogLevel.Dbg, $"HandleUserResponse({response})");
            // A response the state machine rejects is only logged; no error reaches the caller.
            if (!_stateMachine.HandleUserResponse(response, parameter))
            {
                Logger.Log(LogLevel.Err, $"HandleUserResponse({response}) failed");
            }
        }

        public string GetSuperUserPasswordToken()
        {
            // The password token and its signature check are handled entirely by the password
            // manager.
            return _passwordManager.GetAdminPasswordToken();
        }

        public bool ValidateSuperUserPassword(string signedPassword)
        {
            Logger.Log(LogLevel.Dbg, "ValidateSuperUserPassword - validating superuser password");
            return _passwordManager.VerifySignature(signedPassword);
        }

        public IParameter GetParameter(ParameterIDs parameterType)
        {
            Logger.Log(LogLevel.Dbg, "GetParameter - " + parameterType.ToString());
            // This and the parameter getters below log the request and return the parameter
            // manager's result unchanged.
            return _parameterManager.GetParameter(parameterType);
        }

        public IParameterValue GetParameterValue(ParameterIDs parameterType)
        {
            Logger.Log(LogLevel.Dbg, "GetParameterValue - " + parameterType.ToString());
            return _parameterManager.GetParameterValue(parameterType);
        }

        public ICalibrationData[] GetCalibrationValues()
        {
            Logger.Log(LogLevel.Dbg, "GetCalibrationValues");
            return _parameterManager.GetCalibrations();
        }

        public IParameter[] GetParameters()
        {
            Logger.Log(LogLevel.Dbg, "GetParameters");
            return _parameterManager.GetParameters();
        }

        public ICounter[] GetCounters()
        {
            Logger.Log(LogLevel.Deb, "GetCounters");
            return _parameterManager.GetCounters();
        }

        public ResponseCode ResetCounters(ICounter[] counters)
        {
            Logger.Log(LogLevel.Deb, "ResetCounters");
            // Returns the parameter manager's response code unchanged.
            return _parameterManager.ResetCounterClearAlert(counters);
        }

        public IParameterValue[] GetParameterValues()
        {
            Logger.Log(LogLevel.Dbg, "GetParameterValues");
            return _parameterManager.GetParameterValues();
        }

        public IParameter[] GetParameters(Category category)
        {
            Logger.Log(LogLevel.Dbg, "GetParameters - " + category.ToString());
            return _parameterManager.GetParameters(category);
        }

        public IParameterValue[] GetParameterValues(Category category)
        {
            Logger.Log(LogLevel.Dbg, "GetParameterValues - " + category.ToString());
            return _parameterManager.GetParameterValues(category);
        }

        public IParameter[] GetParameters(Category category, SubCategory subCategory)
        {
            Logger.Log(LogLevel.Dbg, "GetParameters - " + category.ToString() + ", " + subCategory.ToString());
            return _parameterManager.GetParameters(category, subCategory);
        }

        public IParameterValue[] GetParameterValues(Category category, SubCategory subCategory)
        {
            Logger.Log(LogLevel.Dbg, "GetParameterValues - " + category.ToString() + ", " + subCategory.ToString());
            return _parameterManager.GetParameterValues(category, subCategory);
        }

        public void ClearIsLastOperation()
        {
            Logger.Log(LogLevel.Dbg, "ClearIsLastOperation");
            // Clears both flags read by IsLastOperation, so it returns false until one of them is
            // set again.
            MaintenanceManager.IsLastOperation = false;
            MaintenanceManager.IsPrintFromMaintenaceCanceled = false;
        }

        public IAlertActionData[] GetAlertActions()
        {
            Logger.Log(LogLevel.Dbg, "GetAlertActions");
            return _parameterManager.GetAlertActions();
        }


        public void ExportZipConfiguration(string outDirectory = null)
        {
            // A null or empty directory falls back to the local working directory root parameter.
            if (string.IsNullOrEmpty(outDirectory))
            {
                outDirectory = _parameterManager.GetStringValue(ParameterIDs.LocalWorkingDirectoryRootPath);
            }

            // The name carries the current date in MM-dd-yy format, so every export on one day
            // gets the same file name.
            string policyFileName = $"CycloneConfiguration-{DateTime.Now:MM-dd-yy}.zip";
            _configurationZipper.ZipAndSaveConfiguration(outDirectory, policyFileName);
        }

        /// <summary>
        /// All three managers start enabled and each state turns some off; the three SetEnabled
        /// calls at the end always run in the same order. An unlisted state throws before any of
        /// them runs.
        /// </summary>
        private void HandleStatusChanged()
        {
            bool enableManagerPrintManager = true;
            bool enableManagerFirmwareUpdateManager = true;
            bool enableManagerMaintenanceManager = true;
            switch (State)
            {
                case ApplicationState.Uninitialized:
                case ApplicationState.PowerUp:
                    enableManagerPrintManager = false;
                    enableManagerMaintenanceManager = false;
                    break;
                case ApplicationState.Idle:
                    //get out of injob
                    ClearInJobMaintenance(true);
                    // A print requested during maintenance starts on reaching Idle if still
                    // wanted; otherwise the pending request is dropped.
                    if (_printFromMaintenancePending)
                    {
                        if (MaintenanceManager.PrintFromMaintenance)
                            PrintFromMaintenance();
                        else
                            _printFromMaintenancePending = false;
                    }
                    break;
                case ApplicationState.Maintenance:
                case ApplicationState.InJobMaintenance:
                    enableManagerFirmwareUpdateManager = false;
                    break;
                case ApplicationState.PrePrint:
                    enableManagerFirmwareUpdateManager = false;
                    break;
                case ApplicationState.PostPrint:
                    enableManagerFirmwareUpdateManager = false;
                    break;
                case ApplicationState.Printing:
                    enableManagerFirmwareUpdateManager = false;
                    Logger.Log(LogLevel.Dbg, "ApplicationManager calling InitializeInJobMaintenance");
                    // Setting up in-job maintenance on entry to Printing also resets one left
                    // started, so a return to Printing after an in-job maintenance clears the
                    // started flag.
                    InitializeInJobMaintenance();
                    break;
                case ApplicationState.Pausing:
                    enableManagerFirmwareUpdateManager = false;
                    enableManagerMaintenanceManager = false;
                    break;
                case ApplicationState.Paused:
                    enableManagerFirmwareUpdateManager = false;
                    enableManagerMaintenanceManager = false;
                    break;
                case ApplicationState.PrintPauseConfigurationStarted:
                    enableManagerFirmwareUpdateManager = false;
                    enableManagerMaintenanceManager = false;
                    break;
                case ApplicationState.FirmwareUpdate:
                    enableManagerPrintManager = false;
                    enableManagerMaintenanceManager = false;
                    // The secondary board FPGA update is started on entry to FirmwareUpdate; an
                    // upgrade without board flashing is completed here too.
                    FirmwareUpdateManager.ExecuteSecondaryboardFpgaUpdate();
                    if (this.PrintManager.IsUpgradeWithoutBoardsFlash)
                    {
                        FirmwareUpdateManager.CompleteWithoutBoardsFlashCase();
                    }
                    break;
                case ApplicationState.ShutdownClean:
                    enableManagerPrintManager = false;
                    enableManagerFirmwareUpdateManager = false;
                    enableManagerMaintenanceManager = false;
                    break;
                case ApplicationState.ErrorBubble:
                    enableManagerPrintManager = false;
                    enableManagerMaintenanceManager = false;
                    break;
                case ApplicationState.Busy:
                    enableManagerFirmwareUpdateManager = false;
                    break;
                case ApplicationState.PrePrintMaintenance:
                case ApplicationState.ReadyState:
                    enableManagerFirmwareUpdateManager = false;
                    enableManagerMaintenanceManager = false;
                    break;
                case ApplicationState.PrintCompleted:
                    break;
                case ApplicationState.InServiceState:
                    enableManagerPrintManager = false;
                    break;
                default:
                    // Any state without a case, present or future, throws, so the SetEnabled calls
                    // below are skipped for it.
                    throw new InvalidOperationException("Unrecognized ApplicationState: " + State);
            }

            PrintManager.SetEnabled(enableManagerPrintManager);
            FirmwareUpdateManager.SetEnabled(enableManagerFirmwareUpdateManager);
            MaintenanceManager.SetEnabled(enableManagerMaintenanceManager);
        }

        /// <summary>
        /// The work is routed through _stateChanger.Dispatch, the same path OnUpdatePrinterStatus
        /// uses, instead of running in the event handler itself.
        /// </summary>
        private void OnMaintenanceManagerPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            _stateChanger.Dispatch(OnMaintenanceManagerPropertyChangedWork, sender, e);
        }

        private void OnMaintenanceManagerPropertyChangedWork(object sender, EventArgs e)
        {
            Logger.Log(LogLevel.Deb, "PropertyChanged; e.PropertyName = " + (e as PropertyChangedEventArgs)?.PropertyName);
            // Property names not listed are logged and ignored.
            switch ((e as PropertyChangedEventArgs)?.PropertyName)
            {
                case "CurrentMaintenanceSequenceForUI":
                    // The wizard name is updated before forwarding the notification so listeners
                    // read the new WizardName.
                    GenerateWizardName();
                    NotifyPropertyChanged((e as PropertyChangedEventArgs).PropertyName);
                    break;
                case "CurrentUserAction":
                    NotifyPropertyChanged((e as PropertyChangedEventArgs).PropertyName);
                    break;
                case "MaintenanceShutdown":
                    Logger.Log(LogLevel.Dbg, "Switching to shutdown state");
                    break;
                // Ignored when the flag turned off or a print from maintenance is already running;
                // otherwise the print starts now if the print manager is ReadyToPrint, or waits
                // for the next Idle.
                case "PrintFromMaintenance":
                    if (!MaintenanceManager.PrintFromMaintenance)
                        break;
                    if (_printingFromMaintenance)
                        break;
                    Logger.Log(LogLevel.Dbg, "Switching to PrePrint state");

                    if (PrintManager.Status == PrintManagerStatus.ReadyToPrint)
                        PrintFromMaintenance();
                    else
                        _printFromMaintenancePending = true;
                    break;
            }
        }

        private void GenerateWizardName()
        {
            // WizardName changes only when the UI sequence is a wizard sequence.
            if(MaintenanceManager.IsWizardSequence(CurrentMaintenanceSequenceForUI))
                WizardName = CurrentMaintenanceSequenceForUI;    
            
        }

        /// <summary>
        /// Only queues a work item; OnUpdatePrinterStatus runs later on the executer's general
        /// queue.
        /// </summary>
        public override void UpdatePrinterStatus()
        {
            ManagerArgsBase managerArgs = ManagerArgsBase.NoArgs;
            Action<ManagerArgsBase> onUpdatePrinterStatus = OnUpdatePrinterStatus;
            _managerExecuter.AddEventToQueue((int) ManagerQueues.GeneralMessageQueue, managerArgs,
                onUpdatePrinterStatus);
        }

        private void OnUpdatePrinterStatus(ManagerArgsBase args)
        {
            Logger.Log(LogLevel.Dbg,
                $"PropertyChanged: ApplicationState = {State}; PrintManagerStatus = {PrintManager.Status}; PrinterStatus = {_printer?.Status}");
            UniLogger.Logging.UnifiedLogger.Log(LogLevel.Dbg,
                $"StateChanged Printer: ApplicationState = {State}; PrintManagerStatus = {PrintManager.Status}; PrinterStatus = {_printer?.Status}");

            // The check runs inside a dispatched callback with the printer as sender and a
            // "Status" property change as arguments.
            _stateChanger.Dispatch((from, eArgs) =>
            {
                if (PrintManager?.Printer != null && PrintManager.Printer.Status == PrinterStatus.Idle)
                {
                    Logger.Log(LogLevel.Dbg,
                        $"PropertyChanged: ApplicationState = {State}; PrintManagerStatus = {PrintManager.Status}; PrinterStatus = {_printer?.Status}; printingFromMaintenance = {_printingFromMaintenance}; JobStopped = {PrintManager.JobStopped}; MaintenanceManager.PrintFromMaintenance = {MaintenanceManager.PrintFromMaintenance}");
                    // Acts only when the printer is Idle while the application is in a non-idle
                    // state other than the two preparation states and Busy.
                    if (State != ApplicationState.Idle &&
                        State != ApplicationState.PrePrintMaintenance &&
                        State != ApplicationState.ReadyState &&
                        State != ApplicationState.Busy)
                    {
                        // A stopped job forces Idle only for prints started from maintenance;
                        // other stopped jobs cause no transition here.
                        if (PrintManager.JobStopped)
                        {
                            Logger.Log(LogLevel.Dbg, "Job was stopped");

                            if (MaintenanceManager.PrintFromMaintenance)
                                _stateMachine.ChangeState(ApplicationState.Idle, null, true);
                        }
                        else if (_printingFromMaintenance)
                        {
                            // The printer went idle during a print from maintenance, so the system
                            // returns to Idle and the marker is cleared after the transition.
                            Logger.Log(LogLevel.Dbg, "Print from maintenance was stopped");
                            _stateMachine.ChangeState(ApplicationState.Idle);
                            _printingFromMaintenance = false;
                        }
                    }
                }
            }, _printer, new PropertyChangedEventArgs("Status"));
        }

        private void OnPrintManagerChangeStateToIjm(object sender, EventArgs e)
        {
            // The print manager's switch to in-job maintenance uses the same four-condition check
            // as the request handler.
            CheckIjmConditions();
        }

        public override void UpdateDoors()
        {
            ManagerArgsBase managerArgs = ManagerArgsBase.NoArgs;
            Action<ManagerArgsBase> onUpdateDoors = OnUpdateDoors;
            // Door handling is queued the same way as printer status.
            _managerExecuter.AddEventToQueue((int) ManagerQueues.GeneralMessageQueue, managerArgs, onUpdateDoors);
        }

        private void OnUpdateDoors(ManagerArgsBase args)
        {
            // The front door flag reads indexes 1 and 2 directly, whatever the door
            // configuration's Enabled flags say.
            if (_printer.Safety.Doors[1] || _printer.Safety.Doors[2])
            {
                _frontDoorOpen = true;
            }
            else
            {
                _frontDoorOpen = false;
            }

            // An empty door list means closed; otherwise only enabled configurations are checked
            // and an index past the reported list is skipped. Example: enabled indexes 0 and 3
            // with doors [false, false, true] gives DoorOpen false, while _frontDoorOpen is true
            // from door 2.
            if (!_printer.Safety.Doors.Any())
                DoorOpen = false;
            else
            {
                var doorConfigurations = _doorConfigurations.Where(c => c.Enabled);

                foreach (var doorConfiguration in doorConfigurations.ToList())
                {
                    var index = doorConfiguration.Index;
                    if (index < _printer.Safety.Doors.Count && _printer.Safety.Doors[index])
                    {
                        DoorOpen = true;
                        // Returns on the first open door found, so DoorOpen is set once per call.
                        return;
                    }
                }
                DoorOpen = false;
            }
        }

        public override void UpdatePowerButtonPressed()
        {
            ManagerArgsBase managerArgs = new ManagerArgsBase();
            Action<ManagerArgsBase> onUpdatePowerButtonPressed = OnUpdatePowerButtonPressed;
            // Power button handling uses the same general queue as status and door updates.
            _managerExecuter.AddEventToQueue((int) ManagerQueues.GeneralMessageQueue, managerArgs,
                onUpdatePowerButtonPressed);
        }

        private void OnUpdatePowerButtonPressed(ManagerArgsBase args)
        {
            // The shutdown path runs only when _printer exists and its PowerButtonPressed property
            // reads false when the queued item runs.
            if (_printer != null && !_printer.PowerButtonPressed)
            {
                Logger.Log(LogLevel.Dbg, "Power button pressed");
                switch (_stateMachine.State)
                {
                    case ApplicationState.Idle:
                    {
                        // PrepareForMaintenance runs on a separate task so the executer queue is
                        // not held up by it; faults are only logged.
                        Task.Run(() => { PrepareForMaintenance(TELNEDEX_POWER_BUTTON_SHUTDOWN); }).
                            ContinueWith(
                                t => LogException(t.Exception, "PrepareForMaintenance"), TaskContinuationOptions.OnlyOnFaulted);
                    }
                        break;
                    // In any state other than Idle the press is only logged.
                    default:
                        Logger.Log(LogLevel.Dbg, $"Power button shutdown is available only at Idle state; Current state: {_stateMachine.State}");
                        break;
                }
            }
        }

        private void OnStateMachinePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // A State change is forwarded to listeners before HandleStatusChanged enables or
            // disables managers; a new UserPrompt clears the last responses kept by the
            // maintenance and error managers.
            if(e.PropertyName == "State")
            {
                Logger.Log(LogLevel.Dbg,
                    $"PropertyChanged; ApplicationState = {State}; PrintManagerStatus = {PrintManager.Status}; PrinterStatus = {_printer?.Status}");

                NotifyPropertyChanged(e.PropertyName);

                HandleStatusChanged();
            }
            else if (e.PropertyName == "UserPrompt")
            {
                MaintenanceManager.ResetLastUserResponse();
                _errorManager.ResetLastUserResponse();
            }
        }

        private void OnPrintJobReceived(object sender, EventArgs e)
        {
            Logger.Log(LogLevel.Dbg, $"OnPrintJobReceived - start; IsResumedJob = {PrintManager.IsResumedJob}; InMaintenance = {MaintenanceManager.InMaintenance}; WaitingToRestartStudioPrintJob = {PrintManager.WaitingToRestartStudioPrintJob}; CancelledDuringReadyToPrint = {MaintenanceManager.CancelledDuringReadyToPrint}");

            // For a restarted job sent again from the job sender, the resumed case waits for the
            // ready-to-print maintenance, and a cancel during it skips PrePrint; a non-resumed job
            // just clears the restart flag.
            if (PrintManager.WaitingToRestartStudioPrintJob)
            {
                if (PrintManager.IsResumedJob)
                {
                    // Polls every 500 ms and blocks the thread that raised the event until
                    // maintenance ends.
                    while(MaintenanceManager.InMaintenance)
                    {
                        Logger.Log(LogLevel.Dbg, "OnPrintJobReceived; Waiting for ReadyToPrint sequence to finish");
                        Task.Delay(500).Wait();
                    }

                    if (MaintenanceManager.CancelledDuringReadyToPrint)
                    {
                        Logger.Log(LogLevel.Dbg, "OnPrintJobReceived; Cancel was received during ReadyToPrint state; Skip PrePrint;");
                        // The cancel flag is cleared here so the next received job is not skipped
                        // as well.
                        MaintenanceManager.CancelledDuringReadyToPrint = false;
                        return;
                    }
                }
                else
                    PrintManager.WaitingToRestartStudioPrintJob = false;
            }

           
            // In-print error counters are set up before the PrePrint transition.
            _errorManager.SetInPrintErrorCounters();

            Logger.Log(LogLevel.Dbg, "OnPrintJobReceived; Changing ApplicationState to PrePrint");
            // Every path that does not return early ends in PrePrint.
            _stateMachine.ChangeState(ApplicationState.PrePrint);            
        }

        private void OnStartupInMaintenance(object sender, StartupInMaintenanceEventArgs e)
        {
            // Up to 20 checks one second apart, about 20 seconds; if the print manager never
            // reaches a listed status, the startup sequence is not started and only retry counts
            // are logged.
            var retryCount = 0;
            do
            {                
                if (PrintManager.Status == PrintManagerStatus.Uninitialized || 
                    PrintManager.Status == PrintManagerStatus.ReadyToPrint ||
                        PrintManager.Status == PrintManagerStatus.Printing ||
                            PrintManager.Status == PrintManagerStatus.InMaintenance || 
                                PrintManager.Status == PrintManagerStatus.RunningBootRecipe)
                {
                    Task.Run(() =>
                    {
                        // The ErrorBubble check runs inside the task, so it uses the state at the
                        // time the task runs.
                        if (State != ApplicationState.ErrorBubble)
                        {
                            // Power up keeps the maintenance manager off, so it is switched on
                            // for the startup sequence, as for in-job maintenance.
                            MaintenanceManager.SetEnabled(true);
                            // The startup sequence's name and index are passed on unchanged.
                            PrepareForMaintenance(e.Name, e.Index);
                        }
                        else
                            Logger.Log(LogLevel.Dbg, $"Startup sequence cannot be started since ApplicationState = {State}. PrintManagerStatus = {PrintManager.Status}, PinterStatus = {_printer.Status}.");

                    }).ContinueWith(
                       t => LogException(t.Exception, "StartupInMaintenance"), TaskContinuationOptions.OnlyOnFaulted);

                    // Leaves the loop once the task is started; its result is not waited for.
                    break;
                }
                Logger.Log($"{nameof(ApplicationManager)} -> {nameof(OnStartupInMaintenance)} retry count: {++retryCount}");
                Task.Delay(1000).Wait();
            } while (retryCount < 20);
        }
        
        private void PrepareForInJobMaintenance(string maintenanceOperation)
        {
            // The "None" name is treated as no in-job sequence.
            if (maintenanceOperation == "None")
                return;

            // Any set CanHandleError bit in the director's properties means an error is being
            // handled, so in-job maintenance is not prepared.
            if ((_systemDirector.CurrentProperties & TelnedexSolvatoStateProperty.CanHandleError) != 0)
            {
                Logger.Log(LogLevel.Dbg, $"Newly detected error stopped {_inJobMaintenanceManager.InJobName} from preparing");
                return;
            }

            Logger.Log(LogLevel.Dbg, "PrepareForInJobMaintenance (" + maintenanceOperation + ") - switching to in-job maintenance state");
            // Pausing and Paused switch the maintenance manager off in HandleStatusChanged, so it
            // is switched on here before the InJobMaintenance transition.
            MaintenanceManager.SetEnabled(true);

            _systemDirector.EnqueueTrigger(TelnedexSolvatoTriggerId.ApplicationManagerPrepareForInJobMaintenance);
            // The sequence name is passed as the transition argument.
            _stateMachine.ChangeState(ApplicationState.InJobMaintenance, maintenanceOperation);
        }

        private void InitializeInJobMaintenance()
        {
            // Set up runs on every entry to Printing; the reset only when a previous in-job
            // maintenance was started.
            _inJobMaintenanceManager.SetupInJobMaintenance();
            if (_inJobMaintenanceStarted)
                StopInJobMaintenance();
        }

        private void StartInJobMaintenance()
        {
            if ((_systemDirector.CurrentProperties & TelnedexSolvatoStateProperty.CanHandleError) != 0)
            {
                Logger.Log(LogLevel.Dbg, $"Newly detected error stopped {_inJobMaintenanceManager.InJobName} from preparing");
                return;
            }

            // The started flag is set before the task runs, so a second request arriving in the
            // meantime is refused by OnInJobMaintenanceRequest.
            if (PrintManager.Status == PrintManagerStatus.InJobMaintenanceNeeded || 
                PrintManager.Status == PrintManagerStatus.Pausing)
            {
                _inJobMaintenanceStarted = true;
                Task.Run(() => { PrepareForInJobMaintenance(_inJobMaintenanceManager.InJobName); }).
                    ContinueWith(
                    t => LogException(t.Exception, "InJobMaintenance"), TaskContinuationOptions.OnlyOnFaulted);
            }
            else
            {
                Logger.Log(LogLevel.Dbg, $"Unexpected state {PrintManager.Status} detected in StartInJobMaintenance");
            }
        }

        private void ClearInJobMaintenance(bool resume)
        {
            // Cancels with the current CancelledByUser value, so a user cancel passes true through
            // to the in-job maintenance manager.
            _inJobMaintenanceManager?.Cancel(resume, CancelledByUser);
            _inJobMaintenanceStarted = false;
        }

        private void CheckIjmConditions()
        {
            Logger.Log(LogLevel.Dbg, $"CheckIjmConditions: PrintManager.Status = {PrintManager.Status}, Printer.Status = {_printer.Status}, State = {State}");
            // All four must hold: the print manager is pausing, the printer has paused, the
            // application is still Printing, and in-job maintenance is still needed.
            if (PrintManager.Status == PrintManagerStatus.Pausing 
                && _printer.Status == PrinterStatus.Paused
                && State == ApplicationState.Printing 
                && _inJobMaintenanceManager.IsInJobMaintenanceNeeded)
            {
                Logger.Log(LogLevel.Dbg, "StartInJobMaintenance ");
                StartInJobMaintenance();
            }
        }

        private void OnIsNearInJobMaintenanceAfterPedestalCompletedRequest(object sender, EventArgs e)
        {
            Logger.Log(LogLevel.Dbg, $"In Job Maintenance After Pedestal Completed: InJobMaintenanceManager.IsNearInJobMaintenanceAfterPedestal changed to {true}.");
            // Only the flag on the in-job maintenance manager is set.
            _inJobMaintenanceManager.IsNearInJobMaintenanceAfterPedestal = true;
        }

        private void OnInJobMaintenanceAfterPedestalRequest(object sender, InJobMaintenanceActionAfterPedestalCompletedEventArgs e)
        {
            Logger.Log(
                LogLevel.Dbg,
                $"LaunchJobMaintenanceAfterPedestal with sequence name {e.InJobMaintenanceSequenceName}");

            // The sequence name from the event is passed on unchanged.
            _inJobMaintenanceManager.LaunchInJobMaintenanceAfterPedestal(e.InJobMaintenanceSequenceName);
        }

        private async void OnInJobMaintenanceRequest(object sender, EventArgs e)
        {
            Logger.Log(LogLevel.Dbg, "*** OnInJobMaintenanceRequest was launched ***");
            // Refused when in-job maintenance already started or a print from maintenance is
            // running.
            if (_inJobMaintenanceStarted || MaintenanceManager.PrintFromMaintenance)
            {
                Logger.Log(
                    LogLevel.Err,
                    $"Cannot move to InJobMaintenance; _inJobMaintenanceStarted = {_inJobMaintenanceStarted}; PrintFromMaintenance = {MaintenanceManager.PrintFromMaintenance}");
                return;
            }

            if (PrintManager.Status == PrintManagerStatus.Printing)
            {
                // Near the end of the job no pause is made; the pending in-job maintenance is
                // cancelled with resume and user flags both true.
                if (!PrintManager.PrintJob.IsNearJobEnd())
                {
                    // After the awaited pause succeeds, the condition check decides whether in-job
                    // maintenance actually starts.
                    if (await PrintManager.PauseForInJobMaintenance())
                        CheckIjmConditions();
                    else
                        Logger.Log(LogLevel.Dbg, "Pause for InJobMaintenance failed or was canceled");                                                                
                }
                else
                {
                    Logger.Log(LogLevel.Dbg, "PrintJobModel IsNearToJobEnd");
                    _inJobMaintenanceManager.Cancel(true, true);
                }
            }
            else
            {
                Logger.Log(LogLevel.Err, $"Cannot move to InJobMaintenance because PrintManagerStatus is not Printing; Current PrintManagerStatus = {PrintManager.Status}");
            }
        }

        private void StopInJobMaintenance()
        {
            // Unlike ClearInJobMaintenance, this resets the in-job manager instead of cancelling
            // it.
            _inJobMaintenanceManager.Reset();
            _inJobMaintenanceStarted = false;
        }

        private static void LogException(AggregateException ex, string caller)
        {
            // Returns quietly when there is no exception.
            if (ex == null)
                return;

            Logger.Log(LogLevel.Err, "Exception thrown from " + caller);
            Logger.Log(ex);
        }

        public IInstallerVersionInfo[] GetInstallerVersionsInfo()
        {
            return FirmwareUpdateManager.GetInstallerVersionsInfo();
        }

        public IInstallerVersionInfo[] GetUsbInstallerVersionsInfo()
        {
            return FirmwareUpdateManager.GetUsbInstallerVersionsInfo();
        }

        private void OnFirmwareUpdateManagerEvent(object sender, FirmwareUpdateManagerEventArgs e)
        {
            switch (e.Status)
            {
                case FirmwareUpdateManagerStatus.FirmwarePackageState:
                    // Only a valid package moves the system into FirmwareUpdate; other package
                    // states are ignored.
                    if (e.PackageState == FirmwarePackageState.Valid)
                    {
                        Logger.Log(LogLevel.Dbg, "OnFirmwareUpdateManagerEvent started.");
                        _systemDirector.EnqueueTrigger(TelnedexSolvatoTriggerId.ReportUpgrade);
                        _stateMachine.ChangeState(ApplicationState.FirmwareUpdate);
                    }
                break;
                case FirmwareUpdateManagerStatus.HeadboardUpdateProgress:
                case FirmwareUpdateManagerStatus.MainboardUpdateProgress:
                case FirmwareUpdateManagerStatus.SecondaryboardUpdateProgress:
                    Logger.Log(LogLevel.Dbg, $"{e.Status}: {e.Progress}%");
                    // Progress from all three boards goes to the same field, so the value shows
                    // the latest report of whichever board sent it.
                    _firmwareUpdateProgressIndex = e.Progress;
                    break;
                case FirmwareUpdateManagerStatus.Completed:
                    Logger.Log(LogLevel.Dbg, "OnFirmwareUpdateManagerEvent completed.");
                    Logger.Log(LogLevel.Dbg, "Going to send Shut down sequence.");
                    // Only the zero hardware type runs the restart sequence here; other hardware
                    // types take no action on completion in this method.
                    bool isSolvato = _printerHardwareType != 0;
                    if (!isSolvato)
                    {
                        _firmwareUpdateProgressIndex = 100;
                        MaintenanceManager.PrepareForMaintenance(MaintenanceManager.RestartAfterInstallationSequence.UniqueName);

                        // When the printer's firmware image does not match and the registry option
                        // for different machine types reads 0, the force-restart option is set to
                        // 1.
                        if (_printer.IsFwImageMatch == false && 
                            UpgradeRegistryHelper.GetDifferentMachinesTypeUpgradeOptions() == 0)
                        {
                            Logger.Log(LogLevel.Dbg, $"SetForceRestartAfterUpgradeOptions to true, IsFwImageMatch is {_printer.IsFwImageMatch}");
                            UpgradeRegistryHelper.SetForceRestartAfterUpgradeOptions(1);
                        }
                    }
                    break;
            }
        }

        private void PrintFromMaintenance()
        {
            _printFromMaintenancePending = false;
            _printingFromMaintenance = true;
            // Both markers are updated even when no print file is set; only the job submission is
            // skipped.
            if (string.IsNullOrEmpty(MaintenanceManager.PrintJob))
            {
                Logger.Log(LogLevel.Err, "Called PrintFromMaintenance but no valid printfile found");
            }
            else
                PrintManager.SetNextPrintJob(MaintenanceManager.PrintJob, true);
        }

        /// <summary>
        /// Reading SystemState shifts the label history each time. Pausing-like states, Idle
        /// without ready print manager and printer, and Busy not following Idle, Preparing or Ready
        /// keep the previous label; for example Busy after "Printing" still returns "Printing".
        /// </summary>
        private string GetSystemState()
        {
            _previousSystemState = _currentSystemState;
            switch (State)
            {
                case ApplicationState.Idle:
                    if (PrintManager.Status == PrintManagerStatus.ReadyToPrint && _printer.Status == PrinterStatus.Idle)
                        _currentSystemState = "Idle";
                    break;
                case ApplicationState.ReadyState:
                    _currentSystemState = "Ready";
                    break;
                case ApplicationState.PrePrint:
                case ApplicationState.Printing:
                case ApplicationState.InJobMaintenance:
                case ApplicationState.PrintPauseConfigurationStarted:
                case ApplicationState.PostPrint:
                    _currentSystemState = "Printing";
                    break;
                case ApplicationState.Maintenance:
                case ApplicationState.PrePrintMaintenance:
                    _currentSystemState = "Preparing";
                    break;
                case ApplicationState.Pausing:
                case ApplicationState.Paused:
                case ApplicationState.PrintStopConfigurationStarted:
                case ApplicationState.PrintCompleted:
                        break;
                case ApplicationState.Busy:
                    // Busy shows only after an idle or preparing label, so a busy step during
                    // printing keeps showing "Printing".
                    if (_previousSystemState == "Idle" || _previousSystemState == "Preparing" || _previousSystemState == "Ready")
                        _currentSystemState = "Busy"; 
                    break;
                case ApplicationState.ErrorBubble:
                    _currentSystemState = "Error";
                    break;
                case ApplicationState.InServiceState:
                    _currentSystemState = "Service";
                    break;
                case ApplicationState.PowerUp:
                    _currentSystemState = "Power Up";
                    break;
                case ApplicationState.FirmwareUpdate:
                    if (this.PrintManager.IsUpgradeWithoutBoardsFlash)
                        _currentSystemState = "Software Upgrade";
                    else
                        _currentSystemState = "Firmware Upgrade";
                    break;
                case ApplicationState.ShutdownClean:
                    _currentSystemState = "Shutdown";
                    break;
                default:
                    _currentSystemState = "None";
                    break;
            }

            return _currentSystemState;
        }

        private void OnNewPrimitiveActivated(object sender, NewPrimitiveActivatedEventArgs newPrimitiveActivatedEventArgs)
        {
            Logger.Log(LogLevel.Dbg, "OnNewPrimitiveActivated called");
            // Primitives activated by the error manager and by the maintenance manager both reach
            // the state machine here.
            _stateMachine.HandleNewPrimitiveActivated(newPrimitiveActivatedEventArgs);
        }

        public IPrinterState CallPrinterStatePoll(Func<IPrinterState> poll)
        {
            // Polling is delegated to the state machine, which decides how the poll function is
            // called.
            return _stateMachine.CallPrinterStatePoll(poll);
        }

        protected override void Dispose(bool disposing)
        {
            // Handlers are detached before each object is disposed, and the fields are set to null
            // so that State then reads as the zero value; the in-job maintenance manager is only
            // unsubscribed, not disposed.
            if (disposing)
            {
                if (_stateMachine != null)
                {
                    _stateMachine.PropertyChanged -= OnStateMachinePropertyChanged;
                    _stateMachine = null;
                }

                if (_printer != null)
                {
                    // Removing this client before disposing the printer stops status callbacks
                    // into a half-disposed manager.
                    _printer.RemoveFromPrinterStatusClients(this);
                    _printer.Dispose();
                    _printer = null;
                }

                if (PrintManager != null)
                {
                    PrintManager.PrintJobReceived -= OnPrintJobReceived;
                    PrintManager.MaintenanceStartup -= OnStartupInMaintenance;
                    PrintManager.InJobMaintenanceRequestAfterPedestalCompleted -= OnInJobMaintenanceAfterPedestalRequest;
                    PrintManager.IsNearInJobMaintenanceAfterPedestalCompletedIsRaised -= OnIsNearInJobMaintenanceAfterPedestalCompletedRequest;
                    PrintManager.Dispose();
                    PrintManager = null;
                }
                if(FirmwareUpdateManager != null)
                {
                    FirmwareUpdateManager.FirmwareUpdateManagerEventHandler -= OnFirmwareUpdateManagerEvent;
                    FirmwareUpdateManager.Dispose();
                    FirmwareUpdateManager = null;
                }

                if (MaintenanceManager != null)
                {
                    MaintenanceManager.PropertyChanged -= OnMaintenanceManagerPropertyChanged;
                    MaintenanceManager.Dispose();
                    MaintenanceManager = null;
                }  
                
                if (_inJobMaintenanceManager != null)
                {
                    _inJobMaintenanceManager.InJobMaintenanceRequest -= OnInJobMaintenanceRequest;
                }

                if (_heaterManager != null)
                {
                    _heaterManager.Dispose();
                    _heaterManager = null;
                }
            }
            base.Dispose(disposing);
        }


        #region MTConnect


        /// <summary>
        /// Must be called before GetConnectivityInfo, which uses the stored adapter manager.
        /// </summary>
        public void SetMTConnectAdapterManager(IMTConnectAdapterManager mtConnectAdapterManager)
        {
            _mtConnectAdapterManager = mtConnectAdapterManager;
        }

        public IConnectivityInfo GetConnectivityInfo()
        {
            return _mtConnectAdapterManager.GetConnectivityInfo();
        }


        /// <summary>
        /// Set only through SetMTConnectAdapterManager; null until then.
        /// </summary>
        private IMTConnectAdapterManager _mtConnectAdapterManager;

        #endregion
    }
}
