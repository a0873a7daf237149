using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Threading;
using Common.Business.Helpers;
using Common.Business.Interfaces.Factories;
using Common.Business.Interfaces.Managers;
using Common.Business.Interfaces.Misc;
using Common.Business.Interfaces.Models.PrintJobs;
using Common.Business.Interfaces.Models;
using Common.Business.Interfaces.Operations;
using Common.Business.Interfaces.Sync;
using Common.Business.Interfaces.Wrappers;
using Common.DataAccess.Interfaces;
using Common.Hardware;
using Common.Hardware.Interfaces.Printer;
using Common.Hardware.Messages;
using Common.Services;
using Common.Services.Errors;
using Common.Services.Interfaces.Errors;
using Common.Services.Utilities;
using Jaldetia.Common.Utilities.Events;
using Jaldetia.Common.Utilities.Helpers;
using Common.UniLogger.Logging;
using Jaldetia.Common.Utilities.Logging;
using Jaldetia.Common.Utilities.Subscription;
using Common.Business.Interfaces.StateMachines;
using Common.Services.Interfaces;
using Common.Business.Models;
using Jaldetia.Devices.Interfaces;
using StudioApi;
using Common.UniLogger.Operations;

namespace Common.Business.Managers
{
    internal partial class PrintManager : ManagerBase, IPrintManager, IAlertSubscriber, IPrintManagerPrimitiveApi,
        IPrinterClient, IPrinterStatusClient, IPrintControllerClient, IPrinterComponentClient
    {
        #region Type and constant definitions 

        public const int FpgaFifoAligment = 256;
        public const byte FpgaPaddingByte = 0xFF;
        public const int FpgaBlockSize = 256;
        public const int TmbVersionShift = 16;
        private const int FlashPageSizeFpga = 256;

        #endregion


        #region Fields

        private readonly IPrintController _printController;
        private readonly IPrintJobRepository _repository;
        private readonly IModelFactory _modelFactory;
        private readonly ITravelMonitor _travelMonitor;
        private readonly IPlanParserFactory _planParserFactory;
        private readonly TimeSpan _printStartTimeout;
        private readonly TimeSpan _pauseCancelTimeout;
        private readonly TimeSpan _resourceReadTimeout;
        private readonly ISlice2TravelsWrapper _slice2TravelsWrapper;
        private readonly IShutdownStateRepository _shutDownStateRepository;
        private readonly IParameterManager _parameterManager;
        private readonly IMaintenanceDataManager _maintenanceDataManager;
        private readonly IMaintenanceOperationDataManager _maintenanceOperationDataManager;
        private readonly IMaterialManager _materialManager;
        private readonly IJobQueueManager _jobQueueManager;
        private IQuavaVioWrapper _quavaVioWrapper;
        private readonly int _travelBufferSize;
        private readonly object _statusLock;
        private readonly object _waitLock;
        private PrintManagerStatus _status;
        private uint _printJobId;
        private string _printJobName;
        private PrintJobSummary _printJobSummary;
        private string _printFileError;
        private uint _resumableJobId;
        private bool _canPause;
        private bool _waitingUntilMainBoardPrinting;
        private bool _cancelWaitUntilMainBoardPrinting;
        private bool _jobInProgress;
        private bool _isPaused;
        private bool _errorPending;
        private long _dbRecordId;
        private string _dbJobName;
        private IList<ICartridgeBatch> _cartridgeBatches;
        private PreviousServiceState _previousServiceState;
        private IEnumerable<IAlert> _currentAlerts;
        private readonly bool _handleErrors;
        private bool _cancelFromError;
        private int _jobRestartTravelId;
        private int _studioRestartSliceId;
        private float _restartJobPlatterPositionMicrons;
        private int _knockCountForCurrJob;
        private int _knockCountForCurrJobAtStart;
        private int[] _timeoutCountForCurrentJob;
        private int _thetaStallForCurrentJob;
        private int _thetaStallForCurrentJobAtStart;
        private int _thetaEncoderErrorForCurrentJob;
        private int _thetaEncoderErrorForCurrentJobAtStart;
        private float _airSliceOffsetForCurrJob;

        private readonly ICentralStateChanger _stateChanger;
        private PrintJobMetadata _printJobMetadata;
        private IErrorManager _errorManager;
        private bool _cancelledBySliceToTravelError;

        private readonly ITelnedexSolvatoFsm _systemDirector;

        private readonly ManualResetEvent _cancelEnableReady;
        const float MinPlatterSpeedRpsDefault = 0.33f;

        #endregion

        #region Printing Preconditions Mask

        private uint _printingPreconditionsMaskPrevious;
        private uint _printingPreconditionsMask;
        private readonly object _printingPreconditionsLock;
        private readonly uint _printingPreconditionsDoorValue;
        private readonly uint _printingPreconditionsTopCoverValue;
        private readonly uint _printingPreconditionsSsBucketValue;
        private readonly uint _printingPreconditionsRollerBathValue;
        private bool _jobStopped;
        private bool _allTravelsPrinted;

        #endregion Printing Preconditions Mask

        #region Print Manager Status

        private Dictionary<PrintManagerStatus, List<PrintManagerStatus>> _printManagerStatusDictionary;

        #endregion Print Manager Status

        #region WithValuePropertyChanged

        public event EventHandler<PropertyChangedWithValueEventArgs> WithValuePropertyChanged;

        #endregion WithValuePropertyChanged

        #region PathExecutionDataChanged
        public event EventHandler<PathExecutionDataChangedEventArgs> PathExecutionDataChanged;

        #endregion WithValuePropertyChanged

        #region WrapperEventHandlers
        private PrintTravelData _travelData;
        private PrintJobDataInfo _jobDataInfo;

        #endregion Wrapper EventHandlers

        #region Additional Fields

        private int _lastTravelBeforeIjm;
        private readonly HRWStatus _hrwStatus;
        private readonly ManagerExecuter _managerExecuter;
        private readonly string _registeredClassName;
        private readonly WetHOWStatus _wetHOWStatus;
        private readonly WetHOWData _wetHOWData;
        private readonly IMachineConfiguration _machineConfiguration;
        private readonly int _numChannels;
        private readonly int _numCartridge;
        private readonly int _maxChannelNum;
        private bool _dataSavedSuccessfully;
        private bool _inputPathValid;
        private bool _inTest;
        private SaferTimer _waitForLastTravelBeforeIjmTimer;
        private const int MaxNumOfIjmStartsDueToTimeoutInJob = 6;
        private int _startsOfIjmDueToTimeoutCount;
        private bool _flexPrintMode;
        private bool _isToughLoaded;
        private bool _switchVirtualChannelsConfigurationDone;
        private readonly ManualResetEvent _startPrintJobAllowedWakeup;
        private bool _plannedStopCompleted;
        private float _platterPositionTrayHeightAdjustment;
        private bool _platterMovementCancelled;
        private bool _successfullyFinishedTrayHeightAdjustment;
        private uint _rollerRotationsCounterBeforeTrayMoving;
        private bool _isMeasurementOKTrayHeightAdjustment;
        private int _maxThresholdPlatterPositionTrayHeightAdjustment;
        private int _minThresholdPlatterPositionTrayHeightAdjustment;
        private int _maxFinalThresholdPlatterPositionTrayHeightAdjustment;
        private IPrintJobModel _printJob;

        #endregion Additional Fields

        #region Class Ctor and Disposer

        public PrintManager(IPrinter printer,
                            IHeaterManager heaterManager,
                            int travelBufferSize,
                            IPrintController printController,
                            IPrintJobRepository repository,
                            IModelFactory modelFactory,
                            ITravelMonitor travelMonitor,
                            IPlanParserFactory planParserFactory,
                            TimeSpan printStartTimeout,
                            TimeSpan pauseCancelTimeout,
                            TimeSpan resourceReadTimeout,
                            IErrorHandler errorHandler,
                            ISlice2TravelsWrapper slice2TravelsWrapper,
                            IShutdownStateRepository shutDownStateRepository,
                            IParameterManager parameterManager,
                            IMaintenanceDataManager maintenanceDataManager,
                            IMaintenanceOperationDataManager maintenanceOperationDataManager,
                            IMaterialManager materialManager,
                            ICentralStateChanger centralStateChanger,
                            ITelnedexSolvatoFsm systemDirector,
                            IMachineConfiguration machineConfiguration,
                            IJobQueueManager jobQueueManager,
                            IQuavaVioWrapper quavaVioService)
            : base(errorHandler)
        {
            if (printer == null) throw new ArgumentNullException("printer");
            if (heaterManager == null) throw new ArgumentNullException("heaterManager");
            if (printController == null) throw new ArgumentNullException("printController");
            if (repository == null) throw new ArgumentNullException("repository");
            if (modelFactory == null) throw new ArgumentNullException("modelFactory");
            if (travelMonitor == null) throw new ArgumentNullException("travelMonitor");
            if (planParserFactory == null) throw new ArgumentNullException("planParserFactory");
            // Each timeout must be at least one whole second; shorter values throw.
            if (printStartTimeout.TotalSeconds < 1) throw new ArgumentOutOfRangeException("printStartTimeout");
            if (pauseCancelTimeout.TotalSeconds < 1) throw new ArgumentOutOfRangeException("pauseCancelTimeout");
            if (resourceReadTimeout.TotalSeconds < 1) throw new ArgumentOutOfRangeException("resourceReadTimeout");
            if (slice2TravelsWrapper == null) throw new ArgumentNullException("slice2TravelsWrapper");
            if (shutDownStateRepository == null) throw new ArgumentNullException("shutDownStateRepository");
            if (parameterManager == null) throw new ArgumentNullException("parameterManager");
            if (maintenanceDataManager == null) throw new ArgumentNullException("maintenanceDataManager");
            if (maintenanceOperationDataManager == null) throw new ArgumentNullException("maintenanceOperationDataManager");
            if (materialManager == null) throw new ArgumentNullException("materialManager");
            if (centralStateChanger == null) throw new ArgumentNullException("centralStateChanger");
            if (systemDirector == null) throw new ArgumentNullException("systemDirector");
            if (machineConfiguration == null) throw new ArgumentNullException("machineConfiguration");
            if (jobQueueManager == null) throw new ArgumentNullException("jobQueueManager");
            if (quavaVioService == null) throw new ArgumentNullException("quavaVioService");

            Printer = printer;
            // Registration with the main board happens before the remaining fields are assigned,
            // so callbacks arriving early can see a partly built instance.
            Printer.MainBoard.RegisterToMainBoardClients(this);

            _stateChanger = centralStateChanger;

            // Starts signalled, so starting a print job is allowed until something resets this
            // event.
            _startPrintJobAllowedWakeup = new ManualResetEvent(true);
            _switchVirtualChannelsConfigurationDone = false;

            HeaterManager = heaterManager;
            HeaterManager.PropertyChanged += OnHeaterManagerPropertyChanged;

            _travelBufferSize = travelBufferSize;
            _printController = printController;
            _printController.PrintControllerClient = this;
            _printController.FirmwareUpdateEventHandler += OnHeadboardFirmwareUpdateEvent;
            _repository = repository;
            _modelFactory = modelFactory;
            _travelMonitor = travelMonitor;
            _planParserFactory = planParserFactory;
            _printStartTimeout = printStartTimeout;
            _pauseCancelTimeout = pauseCancelTimeout;
            _resourceReadTimeout = resourceReadTimeout;
            _quavaVioWrapper = quavaVioService;
            _quavaVioWrapper.PrintJobSubmitted += OnPrintJobSubmitted;
            _slice2TravelsWrapper = slice2TravelsWrapper;
            _shutDownStateRepository = shutDownStateRepository;
            _parameterManager = parameterManager;
            _maintenanceDataManager = maintenanceDataManager;
            _maintenanceOperationDataManager = maintenanceOperationDataManager;
            _materialManager = materialManager;
            _systemDirector = systemDirector;
            _jobQueueManager = jobQueueManager;

            _statusLock = new object();
            _waitLock = new object();
            // -1 means no travel has been recorded as the last one before in-job maintenance.
            _lastTravelBeforeIjm = -1;

            //Add handler to switch between virtual channels configuration to define only needed channels in Head Board
            _materialManager.VirtualChannelConfiguration.MaterialToHeadMapChanged += OnMaterialToHeadMapChange;

            _waitForLastTravelBeforeIjmTimer = new SaferTimer(false);
            _waitForLastTravelBeforeIjmTimer.Elapsed += OnWaitForLastTravelBeforeIjmTimer;

            // The stored integer is treated as a flag: any non-zero value means true.
            IsOriginalPreprintPlatterPositionChanged = _parameterManager.GetIntegerValue(ParameterIDs.IsOriginalPreprintPlatterPositionChanged, false) != 0;

            Printer.IsResearchPackageLicensed = _parameterManager.GetBooleanValue(ParameterIDs.IsResearchPackageLicensed, false);
            Logger.Log(LogLevel.Info,$"Init ResearchPackageIsLicensed = {Printer.IsResearchPackageLicensed}");

            InitPrintManagerStatusDict();
            // The status dictionary is built first because ChangeStatus may consult status rules;
            // at construction StateMachine is still null, so this transition is always applied.
            ChangeStatus(PrintManagerStatus.Unknown);
            _currentAlerts = new IAlert[] { };
            // Printing errors are handled unless this parameter is set; when it is set,
            // PrinterOffline is always false.
            _handleErrors = !_parameterManager.GetBooleanValue(ParameterIDs.IgnorePrintingErrorsComm3A, false);
            _cancelledBySliceToTravelError = false;
            // Starts unsignalled; waiters obtained through IsCancelEnableReadyEvent block until it
            // is set.
            _cancelEnableReady = new ManualResetEvent(false);
            IsCancelEnable = true;
            IsEnterFirmwareUpdateState = false;
            WiperContactAngleValue = _parameterManager.GetIntegerValue(ParameterIDs.WiperContactAngle, false);
            _printingPreconditionsMaskPrevious = 0;
            _printingPreconditionsMask = 0;
            _printingPreconditionsLock = new object();
            // Door, top cover, solvent bucket and roller bath each own one bit of the
            // preconditions mask (bits 20 to 23), so they can be set and cleared independently
            // with UpdatePrintingPreconditionsMask.
            _printingPreconditionsDoorValue = 0x00100000u;
            _printingPreconditionsTopCoverValue = 0x00400000u;
            _printingPreconditionsRollerBathValue = 0x00800000u;
            _printingPreconditionsSsBucketValue = 0x00200000u;

            _travelData = null;
            _jobDataInfo = null;
            _hrwStatus = new HRWStatus(parameterManager);
            LastPrintBoundingRMin = _parameterManager.GetFloatValue(ParameterIDs.PrintJobBoundingRMin, false);
            LastPrintBoundingRMax = _parameterManager.GetFloatValue(ParameterIDs.PrintJobBoundingRMax, false);
            _machineConfiguration = machineConfiguration;
            _numCartridge = _machineConfiguration.CartridgeList.Length;
            _numChannels = _machineConfiguration.NumberOfChannels;
            _maxChannelNum = _machineConfiguration.MaxChannelsNum;
            IsUpgradeWithoutBoardsFlash = false;

            CollectServiceDataWizardStatus = CollectServiceDataStatus.NotStarted;

            _wetHOWStatus = new WetHOWStatus(parameterManager);
            _wetHOWData = new WetHOWData(parameterManager,_machineConfiguration);

            _dataSavedSuccessfully = false;
            _inputPathValid = false;

            // The class name is used as the client name for printer and status registration and as
            // the executer's queue name.
            _registeredClassName = MethodBase.GetCurrentMethod().DeclaringType.FullName;
            // A single queue, so work submitted through this executer runs one item at a time.
            _managerExecuter = new ManagerExecuter(1, _registeredClassName);
            Logger.Log(LogLevel.Info, $"--------- PrintManager_managerExecuter created, Num of queues: {1} --------");

            // Registers this instance globally as IPrintManager before Initialize has run, so
            // lookups can reach it uninitialised.
            Common.Utilities.InterfaceRepository.Add(typeof(IPrintManager), this);
        }

        #endregion Class Ctor and Disposer

        #region IPrinter Interface Implementation

        public string PrinterStatusClientName => _registeredClassName;

        public string PrinterClientName => _registeredClassName;

        public event EventHandler<FirmwareUpdateEventArgs> FirmwareUpdateEventHandler;

        #endregion IPrinter Interface Implementation

        #region IPrintManager Members

        public event EventHandler PrintJobReceived;

        public event EventHandler PrintJobParsed;

        public event EventHandler PrintJobArrived;

        public event EventHandler PrintJobCancelled;

        public event EventHandler<StartupInMaintenanceEventArgs> MaintenanceStartup;

        public event EventHandler<InJobMaintenanceActionAfterPedestalCompletedEventArgs> InJobMaintenanceRequestAfterPedestalCompleted;

        public event EventHandler IsNearInJobMaintenanceAfterPedestalCompletedIsRaised;

        public event EventHandler OnPrintManagerStatusChangedToIjm;

        public void RegisterToPrinter()
        {
            Printer.RegisterToPrinterClients(this);
            Printer.RegisterToPrinterStatusClients(this);
        }

        public bool HeadBoardConnected => _printController.IsConnected;

        public IResumeStudioJob ResumeStudioJob { get; private set; }

        public IMaintenanceManager MaintenanceManager { get; set; }

        public IStateMachine StateMachine { get; set; }

        public bool IsStopFromStudio { get; set; }

        public bool IsCancelEnable { get;private set; }

        private bool CancelWasSelected { get; set; }

        public bool IsEnterFirmwareUpdateState { get; }

        public IPrintJobModel PrintJob 
        { 
            get 
            { 
                return _printJob; 
            } 
            private set 
            { 
                // Reference comparison; assigning the same job again raises no change
                // notifications.
                if (_printJob == value) 
                    return;
                _printJob = value;
                // These values are all derived from PrintJob, so listeners are told about each of
                // them when the job is replaced.
                SendWithValuePropertyChanged(nameof(PercentComplete));
                SendWithValuePropertyChanged(nameof(TimeRemaining));
                SendWithValuePropertyChanged(nameof(LastPrintedTravelId));
                SendWithValuePropertyChanged(nameof(PlatterPositionMicrons));
            }
        }
            
        public float LastPrintBoundingRMin { get; private set; }

        public float LastPrintBoundingRMax { get; private set; }

        /// <summary>
        /// Progress is truncated, not rounded: 99.9 percent reports as 99. With no job it reports
        /// 0.
        /// </summary>
        public int PercentComplete => PrintJob != null ? (int)PrintJob.PercentComplete : 0;

        /// <summary>
        /// TimeRemaining from the job is taken as seconds; no job gives zero.
        /// </summary>
        public TimeSpan TimeRemaining => PrintJob != null ? TimeSpan.FromSeconds(PrintJob.TimeRemaining) : TimeSpan.Zero;

        /// <summary>
        /// Evaluated on each read; throws if ErrorManagerReference was never set while error
        /// handling is enabled.
        /// </summary>
        public bool PrinterOffline => _handleErrors && ErrorManagerReference.CurrentErrorInProcessCode() != 0;

        public int WiperContactAngleValue { get; set; }

        public bool PrePrintSequenceCompleted { get; private set; }

        public int LastPrintedTravelId => PrintJob == null ? 0 : PrintJob.LastPrintedTravelIdForDisplay;

        public IClearAlert Alerts { get; set; }

        public bool IsSecondaryBoardLoading { get; set; }

        public bool IsUpgradeWithoutBoardsFlash { get; set; }
        
        public CollectServiceDataStatus CollectServiceDataWizardStatus { get; set; }
        
        public IHRWStatus HrwStatus => _hrwStatus;

        public IWetHOWStatus WetHOWStatus => _wetHOWStatus;

        public IWetHOWData WetHOWData => _wetHOWData;

        public bool JobStopped 
        {
            get { return _jobStopped; }
            set
            {
                if (value == _jobStopped)
                    return;
                _jobStopped = value;
                Logger.Log(LogLevel.Info, $"JobStopped changed to {_jobStopped}.");
            }
        }

        public object PrintJobOnBoardLock { get; private set; } = new object();

        [Description("After running RecoverPrintJob primitive, indication of possible resume job")]
        public bool WaitingToRestartStudioPrintJob { get; set; }

        [Description("true if the printjob is resumed.")]
        public bool IsResumedJob { get; private set; }

        public bool InputPathValid { get { return _inputPathValid; } set { if (_inputPathValid == value) return; _inputPathValid = value; } }

        public bool DataSavedSuccessfully { get { return _dataSavedSuccessfully; } set { if (_dataSavedSuccessfully == value) return; _dataSavedSuccessfully = value; } }

        public PrintManagerStatus Status
        {
            get
            {
                return _status;
            }
            private set
            {
                if (value == _status) return;
                _status = value;
                Logger.Log(LogLevel.Info, $"PrintManagerStatus changed to {_status}.");
                // Raised with an empty first argument and the property name second; listeners of
                // WithValuePropertyChanged also receive the new value.
                NotifyPropertyChanged("", nameof(Status));
                WithValuePropertyChanged?.RaiseEvent(this, new PropertyChangedWithValueEventArgs(nameof(Status), value));
            }
        }

        public uint PrintingPreconditionsMask
        {
            get
            {
                return _printingPreconditionsMask;
            }

            private set
            {
                // The previous value is captured before the equality check, so after any
                // assignment the previous mask equals the current one when nothing changed;
                // UpdatePrintingPreconditionsMask relies on this to log only real changes.
                _printingPreconditionsMaskPrevious = _printingPreconditionsMask;
                if (value == _printingPreconditionsMask) return;
                _printingPreconditionsMask = value;
                NotifyPropertyChanged("", nameof(PrintingPreconditionsMask));
            }
        }

        public uint ResumableJobId
        {
            get { return _resumableJobId; }
            set
            {
                if (value == _resumableJobId) return;
                _resumableJobId = value;
                Logger.Log(LogLevel.Info, $"ResumableJobId changed to {_resumableJobId}.");
            }
        }

        public string PrintFileError
        {
            get
            {
                return _printFileError;
            }
            private set
            {
                if (value == _printFileError) return;
                _printFileError = value;
                NotifyPropertyChanged("", nameof(PrintFileError));
                WithValuePropertyChanged?.RaiseEvent(this, new PropertyChangedWithValueEventArgs(nameof(PrintFileError), _printFileError));
            }
        }

        public string CurrentPrintMode
        {
            get { return _materialManager?.CurrentWorkingMode.ToString(); }
        }

        public bool JobInProgress
        {
            get { return _jobInProgress; }
            private set
            {
                if (value == _jobInProgress) return;
                _jobInProgress = value;
                Logger.Log(LogLevel.Info, $"JobInProgress changed to {_jobInProgress}.");
                NotifyPropertyChanged("", nameof(JobInProgress));
                // Uses the literal name rather than nameof; renaming the property will not update
                // this event name.
                WithValuePropertyChanged?.RaiseEvent(this, new PropertyChangedWithValueEventArgs("JobInProgress", value));
            }
        }

        /// <summary>
        /// determine if PrintManager is in the process of preparing for print (user clicked "Start")
        /// </summary>
        public bool PreparingJob { get; set; }

        private bool CanPause
        {
            get { return _canPause; }
            set
            {
                if (_canPause == value) return;
                _canPause = value;
                Logger.Log(LogLevel.Info, $"CanPause changed to {_canPause}.");
                NotifyPropertyChanged("", nameof(CanPause));
            }
        }

        public bool IsPaused
        {
            get { return _isPaused; }
            set
            {
                if (_isPaused == value) return;
                _isPaused = value;
                Logger.Log(LogLevel.Info, $"IsPaused changed to {_isPaused}.");
                NotifyPropertyChanged("", nameof(IsPaused));
                WithValuePropertyChanged?.RaiseEvent(this, new PropertyChangedWithValueEventArgs(nameof(IsPaused), value));
            }
        }

        public bool ErrorPending
        {
            get { return _errorPending; }
            set
            {
                if (value == _errorPending) return;
                _errorPending = value;
                Logger.Log(LogLevel.Info, $"ErrorPending changed to {_errorPending}.");
                NotifyPropertyChanged("", nameof(ErrorPending));
                WithValuePropertyChanged?.RaiseEvent(this, new PropertyChangedWithValueEventArgs(nameof(ErrorPending), value));
            }
        }

        /// <summary>
        /// Hands out the shared event itself; callers that Set or Reset it change the state seen by
        /// every other waiter.
        /// </summary>
        public ManualResetEvent IsCancelEnableReadyEvent()
        {
            Logger.Log(LogLevel.Info, "IsCancelEnableReadyEvent");

            return _cancelEnableReady;
        }

        public bool IsPausingState => StateMachine != null && StateMachine.State == ApplicationState.Pausing;
        
        public IPrinter Printer { get; private set; }

        public IHeaterManager HeaterManager { get; private set; }

        public IDictionary<uint, Error> ErrorTable { get { return Printer.ErrorTable; } }

        public bool AllTravelsPrinted
        {
            get { return _allTravelsPrinted; }
            private set
            {
                if (value == _allTravelsPrinted)
                    return;
                _allTravelsPrinted = value;
                Logger.Log(LogLevel.Info, $"AllTravelsPrinted changed to {_allTravelsPrinted}.");
            }
        }

        public int TravelIdMismatchCount { get; set; }

        public IErrorManager ErrorManagerReference
        {
            get { return _errorManager; }
            set
            {
                if (value == _errorManager)
                    return;
                _errorManager = value;
            }
        }

        #endregion IPrintManager Members
        #region Public Methods

        /// <summary>
        /// Calling Initialize again first uninitialises. If the print controller fails to
        /// initialise the method returns early without calling base.Initialize, so IsInitialized
        /// stays false and the per-channel and batch state are not created.
        /// </summary>
        public override void Initialize()
        {
            ThrowOnDisposed();
            if (IsInitialized) Uninitialize();

            Logger.Log(LogLevel.Info, "Initializing printer and printController.");
            Printer.Initialize();
            _printController.Initialize();

            if (!_printController.IsInitialized)
            {
                Logger.Log(LogLevel.Error, "Failed to initialize print controller");
                return;
            }

            // One timeout counter per channel; sized from the machine configuration, so a channel
            // count of zero gives an empty array.
            _timeoutCountForCurrentJob = new int[_numChannels];

            InitS2T();

            _cartridgeBatches = new List<ICartridgeBatch>();
            base.Initialize();
        }
        public override void Uninitialize()
        {
            if (!IsInitialized) return;
            ThrowOnDisposed();

            // Status is reset under the status lock so it cannot interleave with other status
            // updates guarded by the same lock.
            lock (_statusLock)
            {
                ChangeStatus(PrintManagerStatus.Unknown);
            }

            Logger.Log(LogLevel.Info, "Uninitializing printer and printController.");
            Printer.Uninitialize();
            _printController.Uninitialize();

            // The batch list is set to null, so any use of it before the next Initialize throws.
            _cartridgeBatches.Clear();
            _cartridgeBatches = null;

            base.Uninitialize();
        }

        /// <summary>
        /// Only "Standard" is normalised, matched case-insensitively; any other mode string is
        /// returned unchanged, including its casing.
        /// </summary>
        private string ValidateUpperLowerCase(string newMode)
        {
            // Standard is a special case and the only one requiring a lower case letter
            if (string.Compare("Standard", newMode, StringComparison.OrdinalIgnoreCase) == 0)
            {
                return "Standard";
            }
            else
            {
                return newMode;
            }
        }

        #endregion Public Methods

        #region Printing Preconditions Mask

        /// <summary>
        /// OrEqual sets the bits of value; to clear a bit, pass its complement with AndEqual, e.g.
        /// AndEqual with ~0x00100000u clears the door bit and keeps the rest.
        /// </summary>
        public void UpdatePrintingPreconditionsMask(BitwiseOperator op, uint value)
        {
            lock (_printingPreconditionsLock)
            {
                switch (op)
                {
                    case BitwiseOperator.OrEqual:
                        PrintingPreconditionsMask |= value;
                        break;
                    case BitwiseOperator.AndEqual:
                        PrintingPreconditionsMask &= value;
                        break;
                }
            }

            // Read outside the lock, so a concurrent update can make this comparison see a mixed
            // pair; it only decides whether to log.
            if (_printingPreconditionsMaskPrevious != PrintingPreconditionsMask)
                Logger.Log(LogLevel.Info, $"PrintingPreconditionsMask = {PrintingPreconditionsMask.ToHex()}; op = {op.ToString()}; value = {value.ToHex()}");
        }

        /// <summary>
        /// The status changes only when the state machine permits it; a refused request is logged
        /// as a request and otherwise dropped silently, with no exception or return value.
        /// </summary>
        private void ChangeStatus(PrintManagerStatus nextStatus, bool permission = false)
        {
            var logLevel = LogLevel.Info;
            Logger.Log(logLevel, $"Request to change PrintManagerStatus from {Status} to {nextStatus}");
            var isTransitionAllowed = true;
            // With no state machine every transition is allowed.
            if (StateMachine != null)               // In unit tests there is no FSM
                isTransitionAllowed = StateMachine.IsPermittedToChangeState(permission);
            if (isTransitionAllowed)
            {
                Status = nextStatus;
                logLevel = LogLevel.Info;
                UnifiedLogger.Log(logLevel, $"StateChanged PrintManager: ApplicationState = {StateMachine?.State}; PrintManagerStatus = {Status}; PrinterStatus = {Printer?.Status}");
            }
        }
        #endregion Printing Preconditions Mask

        #region Platter Position 

        public float PlatterPositionMicrons 
        {
            get
            {
                // Without a job the position reads as zero and writes are discarded.
                return PrintJob?.PlatterPositionMicrons ?? 0f;
            }
            private set
            {
                if (PrintJob != null)
                    PrintJob.PlatterPositionMicrons = value;
            } 
        }

        public float CurrentPlatterAbsolutePositionMicrons { get; private set; }
        public void UpdateAlerts(IEnumerable<IAlert> currentAlerts)
        {
            // Stores the caller's sequence as given, so later changes to that collection are seen
            // here.
            _currentAlerts = currentAlerts;
        }
        #endregion Platter Position
    }
}
