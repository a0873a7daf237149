/*
 * Builds the print manager and keeps its status in step with the printer. The constructor checks
 * and stores its collaborators, subscribes to heater-manager property changes, headboard
 * firmware-update events, print-job submissions and, when present, material-to-head map changes,
 * then seeds the locks, flags, precondition bit values and message executer. UpdatePrinterStatus
 * runs under the status lock and turns each printer status into either a print-manager status
 * change or a follow-up action, such as preparing for print, completing a post-print cancel or
 * handling an error. A transition table, built once in the constructor, lists the statuses each
 * status may move to, and IsValidTransition checks a proposed move against it by logging only.
 * Several read-only properties compare current heater and environment temperatures with thresholds
 * read from the parameter manager on every call, and three threshold properties raise change
 * notifications only when their value really changes.
 */
using Common.Business.Helpers;
using Common.Business.Interfaces;
using Common.Business.Interfaces.Factories;
using Common.Business.Interfaces.Managers;
using Common.Business.Interfaces.Models;
using Common.Business.Interfaces.Models.PrintJobs;
using Common.Business.Interfaces.Operations;
using Common.Business.Interfaces.Sync;
using Common.Business.Interfaces.StateMachines;
using Common.Business.Interfaces.Wrappers;
using Common.Business.JobManagement;
using Common.Business.Messages;
using Common.Business.Messages.Requests;
using Common.Business.Models;
using Common.Business.StateMachines;
using Common.DataAccess.Interfaces;
using Common.Hardware;
using Common.Hardware.Configuration;
using Common.Hardware.Devices;
using Common.Hardware.Interfaces;
using Common.Hardware.Interfaces.Chronologic;
using Common.Hardware.Interfaces.Printer;
using Common.Hardware.Messages;
using Common.Services;
using Common.Services.Configuration;
using Common.Services.Interfaces;
using static MTConnectCycloneAdapter.MTConnectCommon;
using Common.Services.Interfaces.Errors;
using Jaldetia.Common.Utilities.Events;
using Jaldetia.Common.Utilities.Interfaces;
using Jaldetia.Common.Utilities.Logging;
using Jaldetia.Devices.Exceptions;
using Studio2.Core;
using Studio2.Core.Data.Model.Paths;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Path = Studio2.Core.Data.Model.Paths.Path;

namespace Common.Business.Managers;

/// <summary>
///     The print manager is responsible for providing operations for managing the top level state of the printer.
/// </summary>
internal partial class PrintManager : ManagerBase, IPrintManager
{
    /// <summary>
    /// Groups the level-sense, heater and environment-control states so the three can be held
    /// together as one value.
    /// </summary>
    private class PreviousServiceState
    {
        public MdsLevelSenseState LevelSenseState { get; set; }
        public HeaterState HeaterState { get; set; }
        public EnvironmentControlState EnvironmentMode { get; set; }
    }

    /// <summary>
    /// True when every printhead heater reads strictly below the PrintManagerHeaterTempMinimum
    /// parameter. The parameter is fetched on every read, so a changed value takes effect at once,
    /// and the per-heater results are logged at trace level before they are combined with All.
    /// </summary>
    public bool AllChannelsHeaterCurrentTempLessThan
    {
        get
        {
            // Get whether a specific value is true for each temp. Value is true if the temp should be considered valid.
            bool[] heaterTempsValid = new bool[_numChannels];
            int target = _parameterManager.GetIntegerValue(ParameterIDs.PrintManagerHeaterTempMinimum);

            int i = 0;
            // The index i fills the array in the same order as Printer.Printheads, so entry n of
            // the logged list belongs to the nth printhead.
            foreach (IPrinthead ph in Printer.Printheads)
            {
                heaterTempsValid[i++] = ph.Heater.CurrentTemperature < target;
            }

            Logger.Log(LogLevel.Trace, string.Join(", ", heaterTempsValid) ?? "");

            bool all = heaterTempsValid.All(x => x);
            return all;
        }
    }

    /// <summary>
    /// True when every printhead heater lies strictly inside the open interval set by the
    /// initial-channel minimum and maximum parameters. For example, with a minimum of 30 and a
    /// maximum of 60, a reading of 45 passes, while 30 or 60 fails because both comparisons are
    /// strict.
    /// </summary>
    public bool AllChannelsHeaterCurrentTempInRange
    {
        get
        {
            // Get whether a specific value is true for each temp. Value is true if the temp should be considered valid.
            bool[] heaterTempsValid = new bool[_numChannels];
            int initialChannelMinimum = _parameterManager.GetIntegerValue(ParameterIDs.PrintManagerInitialChannelHeaterTempMinimum);
            int initialChannelMaximum = _parameterManager.GetIntegerValue(ParameterIDs.PrintManagerInitialChannelHeaterTempMaximum);

            int i = 0;
            foreach (IPrinthead ph in Printer.Printheads)
            {
                heaterTempsValid[i++] = ph.Heater.CurrentTemperature > initialChannelMinimum &&
                                         ph.Heater.CurrentTemperature < initialChannelMaximum;
            }

            Logger.Log(LogLevel.Trace, string.Join(", ", heaterTempsValid) ?? "");

            bool all = heaterTempsValid.All(x => x);
            return all;
        }
    }

    /// <summary>
    /// Unlike the heater checks, this combines with Any, so it is true as soon as one environment
    /// reads below the environment minimum temperature. The array is sized from
    /// Printer.Environments.Count, the same collection the loop walks, and with no environments the
    /// result is false.
    /// </summary>
    public bool AnyEnvironmentsCurrentTempLessThan
    {
        get
        {
            // Get whether a specific value is true for each temp. Value is true if the temp should be considered valid.
            bool[] envTempsValid = new bool[Printer.Environments.Count];
            int target = _parameterManager.GetIntegerValue(ParameterIDs.PrintManagerEnvironmentMinimumTemperature);

            int i = 0;
            foreach (IEnvironment env in Printer.Environments)
            {
                envTempsValid[i++] = env.CurrentTemperature < target;
            }

            Logger.Log(LogLevel.Trace, string.Join(", ", envTempsValid) ?? "");

            bool any = envTempsValid.Any(x => x);
            return any;
        }
    }

    /// <summary>
    /// Has the same shape as AllChannelsHeaterCurrentTempLessThan, but the threshold comes from a
    /// float parameter. A fractional limit such as 37.5 is therefore compared as it stands rather
    /// than read as an integer.
    /// </summary>
    public bool AllBitInitialChannelsHeaterCurrentTempLessThan
    {
        get
        {
            // Get whether a specific value is true for each temp. Value is true if the temp should be considered valid.
            bool[] heaterTempsValid = new bool[_numChannels];
            float target =
                _parameterManager.GetFloatValue(ParameterIDs
                    .BitInitialChannelHeaterTemperatureToPassTestMinimumTemperature);

            int i = 0;
            foreach (IPrinthead ph in Printer.Printheads)
            {
                heaterTempsValid[i++] = ph.Heater.CurrentTemperature < target;
            }

            Logger.Log(LogLevel.Trace, string.Join(", ", heaterTempsValid) ?? "");

            bool all = heaterTempsValid.All(x => x);
            return all;
        }
    }

    /// <summary>
    /// Uses strictly greater-than against the float maximum parameter, so a heater sitting exactly
    /// on the threshold does not pass and makes the whole result false.
    /// </summary>
    public bool AllBitInitialChannelsHeaterCurrentTempGreaterThan
    {
        get
        {
            // Get if the heaters are over specified temperature. Value is true if the temp should be considered valid.
            bool[] heaterTempsValid = new bool[_numChannels];
            float target =
                _parameterManager.GetFloatValue(ParameterIDs
                    .BitInitialChannelHeaterTemperatureToPassTestMaximumTemperature);

            int i = 0;
            foreach (IPrinthead ph in Printer.Printheads)
            {
                heaterTempsValid[i++] = ph.Heater.CurrentTemperature > target;
            }

            Logger.Log(LogLevel.Trace, string.Join(", ", heaterTempsValid) ?? "");

            bool all = heaterTempsValid.All(x => x);
            return all;
        }
    }

    #region MaxThresholdPlatterPositionTrayHeightAdjustment

    /// <summary>
    /// The setter ignores a write equal to the current value, so logging and the property-change
    /// notification happen only on a real change. Listeners can therefore rely on each notification
    /// meaning a new value.
    /// </summary>
    public int MaxThresholdPlatterPositionTrayHeightAdjustment
    {
        get { return _maxThresholdPlatterPositionTrayHeightAdjustment; }
        set
        {
            if (value == _maxThresholdPlatterPositionTrayHeightAdjustment) return;
            _maxThresholdPlatterPositionTrayHeightAdjustment = value;
            Logger.Log(LogLevel.Trace,
                $"MaxThresholdPlatterPositionTrayHeightAdjustment changed to {_maxThresholdPlatterPositionTrayHeightAdjustment}.");
            NotifyPropertyChanged(string.Empty, nameof(MaxThresholdPlatterPositionTrayHeightAdjustment));
        }
    }

    #endregion MaxThresholdPlatterPositionTrayHeightAdjustment

    #region MaxFinalThresholdPlatterPositionTrayHeightAdjustment

    /// <summary>
    /// Uses the same change-only guard: an equal write neither logs nor notifies.
    /// </summary>
    public int MaxFinalThresholdPlatterPositionTrayHeightAdjustment
    {
        get { return _maxFinalThresholdPlatterPositionTrayHeightAdjustment; }
        set
        {
            if (value == _maxFinalThresholdPlatterPositionTrayHeightAdjustment) return;
            _maxFinalThresholdPlatterPositionTrayHeightAdjustment = value;
            Logger.Log(LogLevel.Trace,
                $"MaxFinalThresholdPlatterPositionTrayHeightAdjustment changed to {_maxFinalThresholdPlatterPositionTrayHeightAdjustment}.");
            NotifyPropertyChanged(string.Empty, nameof(MaxFinalThresholdPlatterPositionTrayHeightAdjustment));
        }
    }

    #endregion MaxFinalThresholdPlatterPositionTrayHeightAdjustment

    #region MinThresholdPlatterPositionTrayHeightAdjustment

    /// <summary>
    /// Uses the same change-only guard as the two maximum thresholds, so repeated equal writes
    /// raise no notification.
    /// </summary>
    public int MinThresholdPlatterPositionTrayHeightAdjustment
    {
        get { return _minThresholdPlatterPositionTrayHeightAdjustment; }
        set
        {
            if (value == _minThresholdPlatterPositionTrayHeightAdjustment) return;
            _minThresholdPlatterPositionTrayHeightAdjustment = value;
            Logger.Log(LogLevel.Trace,
                $"MinThresholdPlatterPositionTrayHeightAdjustment changed to {_minThresholdPlatterPositionTrayHeightAdjustment}.");
            NotifyPropertyChanged(string.Empty, nameof(MinThresholdPlatterPositionTrayHeightAdjustment));
        }
    }

    #endregion MinThresholdPlatterPositionTrayHeightAdjustment

    /// <summary>
    /// Parse a string containing comma-separated ints and int ranges indicated by a dash.
    /// </summary>
    private static int[] ExtractNumbers(string inputStr)
    {
        // Null or empty input yields null rather than an empty array, so callers must check for
        // null. Input made only of pieces that do not parse, such as "a,b", yields an empty array
        // instead.
        if (string.IsNullOrEmpty(inputStr))
            return null;

        List<int> numbers = new List<int>();
        var splits = inputStr.Split(',');
        foreach (var split in splits)
        {
            // A piece containing a dash is read as an inclusive range. Example: "1,3-5,x" gives 1,
            // then 3, 4 and 5, and drops "x", returning [1,3,4,5]. A piece that splits into more
            // than two parts, or whose halves do not both parse, is skipped without error.
            if (split.Contains("-"))
            {
                string[] extrema = split.Split('-');
                int rangeStart, rangeEnd;
                if (extrema.Length == 2 && int.TryParse(extrema[0], out rangeStart) &&
                    int.TryParse(extrema[1], out rangeEnd))
                {
                    // Both ends of the range are included. A reversed range such as "5-3" adds
                    // nothing because the loop condition fails at once, and duplicates from
                    // overlapping pieces are kept.
                    for (int i = rangeStart; i <= rangeEnd; i++)
                    {
                        numbers.Add(i);
                    }
                }
            }
            else
            {
                // int.TryParse with its default number style accepts leading and trailing spaces,
                // so "1, 2" yields both 1 and 2.
                if (int.TryParse(split, out var number))
                {
                    numbers.Add(number);
                }
            }
        }

        return numbers.ToArray();
    }

    /// <summary>
    /// The last member, NumOfQueues, is not a queue but the count of the members before it, here 1.
    /// It is passed to ManagerExecuter as the number of queues, so any new queue must be added
    /// above it.
    /// </summary>
    enum ManagerQueues
    {
        GeneralMessageQueue,
        NumOfQueues
    }

    /// <summary>
    /// PrintManager constructor
    /// </summary>
    /// <param name="printer">The printer device</param>
    /// <param name="heaterManager">The heater manager</param>
    /// <param name="travelBufferSize">The buffer size</param>
    /// <param name="quavaVioWrapper">The wrapper for GCode RPC operations</param>
    /// <param name="printController">The print controller for sending travels to the printer</param>
    /// <param name="repository">The repository for specifying</param>
    /// <param name="modelFactory">The factory for creating models</param>
    /// <param name="travelMonitor">The traveling monitor</param>
    /// <param name="planParserFactory">The plan parser factory </param>
    /// <param name="printStartTimeout">The print start timeout</param>
    /// <param name="pauseCancelTimeout">The pause and timeout</param>
    /// <param name="resourceReadTimeout">The resource read timeout</param>
    /// <param name="errorHandler">The error handler</param>
    /// <param name="slice2TravelsWrapper">The Wrapper for Slice2Travels operations</param>
    /// <param name="shutDownStateRepository">The repository for Shutdown state information</param>
    /// <param name="parameterManager">The parameter manager</param>
    /// <param name="maintenanceDataManager">The maintenance data manager instance for logging level data</param>
    /// <param name="maintenanceOperationDataManager">The maintenance data manager instance for logging sys operation progress</param>
    /// <param name="materialManager">The material manager</param>
    /// <param name="centralStateChanger">The central state changer object for calling central to change state.</param>
    /// <param name="systemDirector">Reference to the SystemDirectorHsm</param>
    /// <param name="machineConfiguration">Machine configuration reference.</param>
    public PrintManager(
        IPrinter printer,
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
        IQuavaVioWrapper quavaVioWrapper,
        bool InTest):base(errorHandler)
    {
        // Every reference dependency checked here is checked before any field is set or any event
        // is subscribed. A null argument therefore fails construction before any handler is
        // attached to the other objects.
        if(printer is null) throw new ArgumentNullException("printer");
        if(heaterManager is null) throw new ArgumentNullException("heaterManager");
        if(printController is null) throw new ArgumentNullException("printController");
        if(repository is null) throw new ArgumentNullException("repository");
        if(modelFactory is null) throw new ArgumentNullException("modelFactory");
        if(travelMonitor is null) throw new ArgumentNullException("travelMonitor");
        if(planParserFactory is null) throw new ArgumentNullException("planParserFactory");
        // Timeouts under one whole second are rejected. TotalSeconds is fractional, so 999 ms
        // (0.999) fails and exactly 1000 ms passes.
        if(printStartTimeout.TotalSeconds < 1) throw new ArgumentOutOfRangeException("printStartTimeout");
        if(pauseCancelTimeout.TotalSeconds < 1) throw new ArgumentOutOfRangeException("pauseCancelTimeout");
        if(resourceReadTimeout.TotalSeconds < 1) throw new ArgumentOutOfRangeException("resourceReadTimeout");
        if(quavaVioWrapper is null) throw new ArgumentNullException("quavaVioWrapper");
        if(slice2TravelsWrapper is null) throw new ArgumentNullException("slice2TravelsWrapper");
        if(shutDownStateRepository is null) throw new ArgumentNullException("shutDownStateRepository");
        if(parameterManager is null) throw new ArgumentNullException("parameterManager");
        if(maintenanceDataManager is null) throw new ArgumentNullException("maintenanceDataManager");
        if(maintenanceOperationDataManager is null) throw new ArgumentNullException("maintenanceOperationDataManager");
        if(materialManager is null) throw new ArgumentNullException("materialManager");
        if(centralStateChanger is null) throw new ArgumentNullException("centralStateChanger");
        if(systemDirector is null) throw new ArgumentNullException("systemDirector");
        if(machineConfiguration is null) throw new ArgumentNullException("machineConfiguration");

        Printer = printer;
        _stateChanger = centralStateChanger;
        HeaterManager = heaterManager;
        // Each event subscription made in the constructor stores a delegate to this instance in
        // the publisher. The heater manager, print controller and RPC wrapper therefore keep this
        // manager reachable for as long as they live and stay subscribed.
        HeaterManager.PropertyChanged += OnHeaterManagerPropertyChanged;
        _travelBufferSize = travelBufferSize;
        _printController = printController;
        _printController.FirmwareUpdateEventHandler += OnHeadboardFirmwareUpdateEvent;
        _repository = repository;
        _modelFactory = modelFactory;
        _travelMonitor = travelMonitor;
        _planParserFactory = planParserFactory;
        _printStartTimeout = printStartTimeout;
        _pauseCancelTimeout = pauseCancelTimeout;
        _resourceReadTimeout = resourceReadTimeout;
        _quavaVioWrapper = quavaVioWrapper;
        _quavaVioWrapper.PrintJobSubmitted += OnPrintJobSubmitted;
        _slice2TravelsWrapper = slice2TravelsWrapper;
        _shutDownStateRepository = shutDownStateRepository;
        _parameterManager = parameterManager;
        _maintenanceDataManager = maintenanceDataManager;
        _maintenanceOperationDataManager = maintenanceOperationDataManager;
        _materialManager = materialManager;
        _systemDirector = systemDirector;
        // _statusLock is the monitor that UpdatePrinterStatus holds for the whole of its status
        // mapping.
        _statusLock = new object();
        _waitLock = new object();
        _lastTravelBeforeIjm = -1;

        // The material-to-head map subscription is optional. When the material manager has no
        // virtual channel configuration, no handler is attached and this manager does not see map
        // changes.
        if (_materialManager.VirtualChannelConfiguration != null)
            _materialManager.VirtualChannelConfiguration.MaterialToHeadMapChanged += OnMaterialToHeadMapChange;

        // The transition table is filled here, before any status check can run, because
        // IsValidTransition reads it.
        InitPrintManagerStatusDict();
        _currentAlerts = Array.Empty<IAlert>();
        _cancelledBySliceToTravelError = false;
        // Created unsignalled, so any wait on this event blocks until something sets it.
        _cancelEnableReady = new ManualResetEvent(false);
        IsCancelEnable = true;
        IsEnterFirmwareUpdateState = false;                // Indicate the attempt to enter update firmware state

        // Each precondition value is a single bit for the mask: door is bit 20 (1048576), SsBucket
        // bit 21, top cover bit 22 and roller bath bit 23. Both the current and previous masks
        // start at zero, with no bit set.
        _printingPreconditionsMaskPrevious = 0;
        _printingPreconditionsMask = 0;
        _printingPreconditionsLock = new object();
        _printingPreconditionsDoorValue = 1u << 20;
        _printingPreconditionsTopCoverValue = 1u << 22;
        _printingPreconditionsRollerBathValue = 1u << 23;
        _printingPreconditionsSsBucketValue = 1u << 21;
        _travelData = null;
        _jobDataInfo = null;

        _machineConfiguration = machineConfiguration;
        // Channel counts are read from the machine configuration once, here. The
        // heater-temperature properties size their arrays with _numChannels.
        _numChannels = _machineConfiguration.NumberOfChannels;
        _maxChannelNum = _machineConfiguration.MaxChannelsNum;

        // The executer receives NumOfQueues, which the enum makes 1, together with the registered
        // class name.
        _managerExecuter = new ManagerExecuter((int)ManagerQueues.NumOfQueues, _registeredClassName);
        Logger.Log(LogLevel.Trace, "--------- PrintManager_managerExecuter created, Num of queues: 2 --------");

        _dataSavedSuccessfully = false;
        _inputPathValid = false;
        _inTest = InTest;
    }

    /// <summary>
    /// Replaces PrintJob only when the manager was built with InTest true; otherwise the call does
    /// nothing.
    /// </summary>
    public void MaterialToHeadMapTest(IPrintJobModel printJobModel)
    {
        if (_inTest) PrintJob = printJobModel;
    }

/// <summary>
/// Raises PathExecutionDataChanged with data item hPthT and the given status. The handler is copied
/// to a local first, so an unsubscribe on another thread between the check and the call cannot
/// leave a null delegate. With no subscribers, ?. skips the raise.
/// </summary>
public void UpdatePathProgramStatus(MTConnectCycloneAdapter.MTConnectCommon.MTConnectAdditionalStatuses status)
    {
        PathExecutionDataChangedEventArgs eventArgs =
            new PathExecutionDataChangedEventArgs(MTConnectCycloneAdapter.MTConnectCommon.DataItemIds.hPthT, status);

        EventHandler<PathExecutionDataChangedEventArgs> evt = PathExecutionDataChanged;

        evt?.RaiseEvent(this, eventArgs);
    }

    /// <summary>
    /// Maps the printer's current status to the print manager's status while holding _statusLock,
    /// so two notifications cannot interleave their status changes. The sender and event args are
    /// ignored and Printer.Status is read directly, so the status at the time of the call decides
    /// the branch. An unmapped printer status throws ArgumentOutOfRangeException.
    /// </summary>
    private void UpdatePrinterStatus(object from, EventArgs eArgs)
        {
            lock (_statusLock)
            {
                switch (Printer.Status)
                {
                    case PrinterStatus.Disabled:
                        ChangeStatus(PrintManagerStatus.Disabled, false);
                        break;
                    case PrinterStatus.Waiting:
                        ChangeStatus(PrintManagerStatus.Waiting, false); // Special case: this transition needs to be allowed from any state.
                        break;
                    case PrinterStatus.Idle:
                        HandlePrinterIdle();
                        break;
                    case PrinterStatus.PrePrint:
                        StateMachine.SetCriticalSection(false); // Critical sections are on for the majority of the PrintManager Status pre-print to complete.
                        // When the job was stopped, PrePrint does nothing more: there is no status
                        // change and no preparation.
                        if (JobStopped)
                        {
                            break; //Print manager will return to ready.
                        }

                        if (Status != PrintManagerStatus.Printing)
                        {
                            if (ErrorPending == false)
                            {
                                Logger.Log(LogLevel.Trace,
                                    "UpdatePrinterStatus changed to PrePrint - Calling PrepareForPrint");
                                // PrepareForPrint runs on the thread pool, so this method releases
                                // _statusLock without waiting for it. Stop is enabled right after
                                // the task is queued, not after preparation ends.
                                Task.Run(() => { PrepareForPrint(); });
                            }
                            else
                            {
                                Logger.Log(LogLevel.Trace,
                                    $"UpdatePrinterStatus changed to PrePrint, but ErrorPending = {ErrorPending}, don't call PrepareForPrint");
                            }
                            EnableStop(true); // The printer will pause when printer transitions to PrePrint
                        }
                        else
                        {
                            // Reaching PrePrint while already Printing moves the manager back to
                            // ReadyToPrint instead of preparing again.
                            Logger.Log(LogLevel.Trace,
                                "PrinterStatus changed to PrePrint; PrintManagerStatus is Printing; Moving to ReadyToPrint.");
                            ChangeStatus(PrintManagerStatus.ReadyToPrint, false);
                        }
                        break;
                    case PrinterStatus.Printing:
                        ChangeStatus(PrintManagerStatus.Printing, false);
                        break;
                    case PrinterStatus.PostPrint:
                        // In PostPrint, print state is cleared only when pausing is no longer
                        // possible, and a pending post-print cancel is then completed. Both can
                        // happen in the same call.
                        if (CanPause == false) //Clear Pause state
                        {
                            ClearPrintState();
                        }

                        if (Status == PrintManagerStatus.AttemptingPostPrintCancel)
                        {
                            CompletePostPrintCancel();
                        }
                        break;
                    case PrinterStatus.Buzzing:
                        ChangeStatus(PrintManagerStatus.PauseInProgress, true);
                        break;
                    case PrinterStatus.JobMaintenance:
                        ChangeStatus(PrintManagerStatus.OfflineMaintenance, false);
                        break;
                    case PrinterStatus.InOfflineMaintenance:
                        ChangeStatus(PrintManagerStatus.InOfflineMaintenance, false);
                        break;
                    case PrinterStatus.Error:
                        StateMachine.SetCriticalSection(false); // Avoid failures to transition to idle by abnormal job shutdown.
                        // When _handleErrors is false, the job is cancelled before the status
                        // moves to Error. The print job is then marked in error and its
                        // maintenance record closed with Error status, and in-print error counters
                        // are reset whether or not a job existed.
                        if (!_handleErrors)
                        {
                            Cancel(true);
                        }
                        ChangeStatus(PrintManagerStatus.Error, true);

                        PrintJob?.Error();
                        if (PrintJob != null) ClosePrintJobDataRecord(MaintenanceDbStatus.Error);

                        _errorManager.ClearInPrintErrorCounters();
                        break;                   
                    case PrinterStatus.Stopping:
                        HandlePrinterInJobMaintenance();
                        break;
                    case PrinterStatus.InJoBMaintenanceArmed:
                        StateMachine.SetCriticalSection(false); // Avoid failures to transition to idle by abnormal job shutdown.
                        ChangeStatus(PrintManagerStatus.StoppingArmed, true);
                        break;
                    default:
                        throw new ArgumentOutOfRangeException("Status");

                }
            }
        }

    /// <summary>
    /// Looks up the allowed targets for the current Status and logs whether nextStatus is among
    /// them. It only writes a trace line and returns nothing, so the check cannot itself block a
    /// transition. A status with no entry in the table logs "Invalid key".
    /// </summary>
    private void IsValidTransition(Common.Hardware.PrintManagerStatus nextStatus)
    {
        if (_printManagerStatusDictionary.TryGetValue(Status, out List<Common.Hardware.PrintManagerStatus> values))
        {
            // Check if the target value is in the list
            if (values.Contains(nextStatus))
                Logger.Log(LogLevel.Trace, "PrintManagerStatus - Valid transition");
            else
                Logger.Log(LogLevel.Trace, "PrintManagerStatus - Invalid transition");
        }
        else
        {
            Logger.Log(LogLevel.Trace, "Invalid key");
        }


    }

    /// <summary>
    /// Each key is a current status, and its list holds the statuses it may move to. Disabled,
    /// PrintCompleted, Error and InOfflineMaintenance have empty lists, so any move out of them
    /// logs as invalid. Dictionary.Add throws ArgumentException if a key is added twice, so each
    /// status may appear only once.
    /// </summary>
    private void InitPrintManagerStatusDict()
    {
        _printManagerStatusDictionary =
            new Dictionary<Common.Hardware.PrintManagerStatus, List<Common.Hardware.PrintManagerStatus>>();

        // Unknown lists itself, so staying in Unknown logs as a valid transition.
        _printManagerStatusDictionary.Add(PrintManagerStatus.Unknown,
            new List<Common.Hardware.PrintManagerStatus>
            {
                PrintManagerStatus.Unknown,
                PrintManagerStatus.Waiting,
                PrintManagerStatus.Idle

            });

        _printManagerStatusDictionary.Add(PrintManagerStatus.Disabled,
            new List<Common.Hardware.PrintManagerStatus>
            {

            });

        _printManagerStatusDictionary.Add(PrintManagerStatus.Waiting,
            new List<Common.Hardware.PrintManagerStatus>
            {
                PrintManagerStatus.Idle

            });

        // From Idle the only listed moves are PrePrint and PauseInProgress. Idle itself is
        // reachable from Unknown, Waiting, AttemptingPostPrintCancel, InJobMaintenance and
        // PauseInProgress.
        _printManagerStatusDictionary.Add(PrintManagerStatus.Idle,
            new List<Common.Hardware.PrintManagerStatus>
            {
                PrintManagerStatus.PrePrint,
                PrintManagerStatus.PauseInProgress

            });

        // Example: from PrePrint, a move to ReadyToPrint logs as valid, but a move to Printing
        // does not, because Printing appears only in the ReadyToPrint and StoppingArmed lists.
        _printManagerStatusDictionary.Add(PrintManagerStatus.PrePrint,
            new List<Common.Hardware.PrintManagerStatus>
            {
                PrintManagerStatus.PrintReAttempt,
                PrintManagerStatus.ReadyToPrint,
                PrintManagerStatus.AttemptingPostPrintCancel

            });

        _printManagerStatusDictionary.Add(PrintManagerStatus.PrintReAttempt,
            new List<Common.Hardware.PrintManagerStatus>
            {
                PrintManagerStatus.ReadyToPrint

            });

        _printManagerStatusDictionary.Add(PrintManagerStatus.ReadyToPrint,
            new List<Common.Hardware.PrintManagerStatus>
            {
                PrintManagerStatus.Printing,
                PrintManagerStatus.InJobMaintenance,
                PrintManagerStatus.AttemptingPostPrintCancel

            });

        _printManagerStatusDictionary.Add(PrintManagerStatus.Printing,
            new List<Common.Hardware.PrintManagerStatus>
            {
                PrintManagerStatus.WaitingForStop,
                PrintManagerStatus.InJobMaintenance,
                PrintManagerStatus.AttemptingPostPrintCancel,
                PrintManagerStatus.StoppingArmed

            });

        _printManagerStatusDictionary.Add(PrintManagerStatus.AttemptingPostPrintCancel,
            new List<Common.Hardware.PrintManagerStatus>
            {
                PrintManagerStatus.Idle,
                PrintManagerStatus.InJobMaintenance

            });

        _printManagerStatusDictionary.Add(PrintManagerStatus.WaitingForStop,
            new List<Common.Hardware.PrintManagerStatus>
            {
                PrintManagerStatus.InJobMaintenance
            });

        // InJobMaintenance has the widest set of targets, and its list is the only one that
        // includes Error.
        _printManagerStatusDictionary.Add(PrintManagerStatus.InJobMaintenance,
            new List<Common.Hardware.PrintManagerStatus>
            {
                PrintManagerStatus.PrePrint,
                PrintManagerStatus.ReadyToPrint,
                PrintManagerStatus.AttemptingPostPrintCancel,
                PrintManagerStatus.Idle,
                PrintManagerStatus.Error

            });

        _printManagerStatusDictionary.Add(PrintManagerStatus.PrintCompleted,
            new List<Common.Hardware.PrintManagerStatus>
            {

            });

        _printManagerStatusDictionary.Add(PrintManagerStatus.Error,
            new List<Common.Hardware.PrintManagerStatus>
            {

            });

        _printManagerStatusDictionary.Add(PrintManagerStatus.PauseInProgress,
            new List<Common.Hardware.PrintManagerStatus>
            {
                PrintManagerStatus.PrePrint,
                PrintManagerStatus.Idle

            });

        _printManagerStatusDictionary.Add(PrintManagerStatus.OfflineMaintenance,
            new List<Common.Hardware.PrintManagerStatus>
            {
                PrintManagerStatus.InOfflineMaintenance

            });

        // StoppingArmed may go back to Printing as well as on to WaitingForStop.
        _printManagerStatusDictionary.Add(PrintManagerStatus.StoppingArmed,
            new List<Common.Hardware.PrintManagerStatus>
            {
                PrintManagerStatus.Printing,
                PrintManagerStatus.WaitingForStop

            });

        _printManagerStatusDictionary.Add(PrintManagerStatus.InOfflineMaintenance,
            new List<Common.Hardware.PrintManagerStatus>
            {

            });
    }
}
