/*
 * Presents the printer's main board as one model object. Public commands become factory-built
 * messages that go out through Send, which serializes plain traffic and allows only one async
 * command to be outstanding at a time. Replies arrive through the message router and the board's
 * async-response event. OnMessageRouterResourceReceived dispatches each resource by type and
 * queues system status for a background thread, which creates or updates printheads, heaters,
 * fans, axes and other parts. Two timers poll system and cartridge status, and changes reach
 * listeners through property events and through registered printer and printer-status clients.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Common.Hardware.Devices;
using Common.Hardware.Interfaces.Devices;
using Common.Hardware.Interfaces.Factories;
using Common.Hardware.Interfaces.Messages;
using Common.Hardware.Interfaces.Printer;
using Common.Hardware.Interfaces.Resources;
using Common.Hardware.Messages;
using Common.Hardware.Printer;
using Common.Hardware.Resources;
using Common.Services;
using Common.Services.Errors;
using Common.Services.Interfaces.Errors;
using Common.UniLogger.Logging;
using Common.Utilities;
using Newtonsoft.Json.Linq;
using Jaldetia.Common.Utilities;
using Jaldetia.Common.Utilities.Events;
using Jaldetia.Common.Utilities.Helpers.Interfaces;
using Jaldetia.Common.Utilities.Interfaces;
using Jaldetia.Common.Utilities.Logging;
using JsonConstants = Common.Hardware.Json;

namespace Common.Hardware.Printer
{
    /// <summary>
    /// Most setters here are private and change only when a firmware resource or a command applies
    /// a new value. Each setter returns early when the new value equals the old one, so listeners
    /// are told only about real changes.
    /// </summary>
    public class Printer : Jaldetia.Common.Utilities.MVVM.DisposableModelBase, IPrinter, IInitializable, IPrinterStatusMonitor, IThetaEncoderErrorReporter
    {
        private enum ManagerQueues
        {
            GeneralMessageQueue = 0,
            NumOfQueues
        }

        /// <summary>
        /// Time in seconds that Send waits for an earlier async command to finish. After that, the
        /// next async command is sent anyway.
        /// </summary>
        private const int MaxCommandTimeSeconds = 20;
        private const int EncoderErrorDataSize = 125;        // Size of data buffer for Theta encoder error events.
        private const int  JsonMsgTimeoutMs = 10000;         // Timeout in ms for waiting for regular (non-data-transfer) messages.   

        /// <summary>
        /// Wired to the error handler in the constructor. It is raised for any resource that
        /// carries a non-zero error code and by RaiseMismatchWarning.
        /// </summary>
        private event EventHandler<ErrorEventArgs> Error;

        /// <summary>
        /// Generic change feed that carries the property name together with its new value, so
        /// listeners need not read the value back from this object.
        /// </summary>
        public event EventHandler<PropertyChangedWithValueEventArgs> WithValuePropertyChanged;
        public event EventHandler<PropertyChangedWithValueEventArgs> PreHeaterPropertyChanged;
        /// <summary>
        /// The per-channel feeds add the channel number, which comes from the closure built when
        /// that printhead or block heater was created.
        /// </summary>
        public event EventHandler<PropertyChangedWithValueWithChannelEventArgs> PrintheadPropertyChanged;
        public event EventHandler<PropertyChangedWithValueWithChannelEventArgs> BlockHeaterPropertyChanged;
        public event EventHandler<PropertyChangedWithValueEventArgs> PressVacPropertyChanged;
        public event EventHandler<PropertyChangedWithValueEventArgs> SafetyPropertyChanged;

        private readonly IHardwareFactory _hardwareFactory;
        private readonly IMessageFactory _messageFactory;

        /// <summary>
        /// Printheads are created once, from the first system status that lists them. After that
        /// they are only updated in place, matched by channel.
        /// </summary>
        private readonly IList<IPrinthead> _printheads;
        /// <summary>
        /// Holds one flag per printhead, appended in the loop that creates printheads, and all
        /// flags start true. SetBlockAutofill writes these flags and turns them into the
        /// level-sense enable mask. A firmware parameter reply rewrites them from the mask it
        /// reports.
        /// </summary>
        private readonly IList<bool> _levelSenseChannelsEnabled;
        private readonly IList<IChannelHeater> _blockHeaters;
        private readonly IList<IEnvironment> _environments;
        private readonly IList<IFan> _fans;
        /// <summary>
        /// Created on the first cartridge status, with one entry per cartridge in the
        /// configuration's cartridge list. Later statuses update the entries by position.
        /// </summary>
        private ICartridgeLevel[] _materialsCabinet;
        /// <summary>
        /// Holds the last array returned by FillingRestrictionsDelegate, where a true entry blocks
        /// filling on that channel or pump. It stays null until the delegate has been called at
        /// least once.
        /// </summary>
        private bool[] _fillingRestrictions;
        private bool _isMaterialsCabinetInitialized;
        private readonly IList<IRgbLedStrip> _rgbLedStrips;

        /// <summary>
        /// Plain messages serialize on _sendLock and async ones on _sendAsyncLock.
        /// _waitForAsyncIdLock keeps Send's update of the in-progress flag from interleaving with
        /// the clear in OnAsyncResponseReceived.
        /// </summary>
        private readonly object _sendLock = new object();
        private readonly object _sendAsyncLock = new object();
        private readonly object _waitForAsyncIdLock = new object();

        private readonly IHeater _preHeater;
        private readonly IPressVac _pressVac;
        private readonly WasteLoadCellCalibration _wasteLoadCellCalibration;
        private readonly EnvironmentSettingsInfo _environmentSettingsInfo;
        
        private readonly IMainUvStatus _mainUvStatus;
        private readonly ISSLedStatus _ssLedStatus;
        private readonly ISafety _safety;
        private readonly IMaintenance _maintenance;

        private bool _isInitialized;
        /// <summary>
        /// Set by Reset so that IsConnected reads false until the main board raises its next
        /// IsConnected change, which clears it again.
        /// </summary>
        private bool _isReset;
        private IMainBoard _mainBoard;

        private TimeSpan _printTime;
        /// <summary>
        /// Print time is the stored database time plus the growth of the firmware's printing
        /// counter since a base token. These two fields hold that base pair, and UpdatePrintTime
        /// moves them when the counter goes backwards.
        /// </summary>
        private TimeSpan _initDbPrintTime = TimeSpan.Zero;
        private int _initFwPrintTimeInSec = 0;
        private TimeSpan _onTime;
        private long _printedTravels;
        private long _lastPrintedTravel;
        private long _numWipes;

        private readonly IList<IAxisStatus> _axisStatuses;

        /// <summary>
        /// Fixed table from a firmware pump type and its per-type index to the waste pump id.
        /// UpdatePumpOrder uses it to place each non-material entry of the pump order list.
        /// </summary>
        private IDictionary<ValueTuple<PumpType, uint>, WetWasteAndMaterialPumpId> _fwPumpOrderToPumpIdDefinition;
        /// <summary>
        /// Filled from the pump order response, in both directions, with each waste pump's position
        /// in that response's list.
        /// </summary>
        private IDictionary<WetWasteAndMaterialPumpId, uint> _wastePumpIdToPumpIndex;
        private IDictionary<uint, WetWasteAndMaterialPumpId> _pumpIndexToWastePumpId;
        /// <summary>
        /// The key is (channel, cartridge index). The value is (the pump's position in the firmware
        /// list, a factor of 1 or -1 that the debug log prints as speed).
        /// </summary>
        private IDictionary<ValueTuple<uint, uint>, ValueTuple<uint, float>> _fwMaterialPumpMap;
        /// <summary>
        /// Holds the position of every material-pump entry in the pump order list. A position is
        /// recorded even when its channel or cartridge fails the later checks.
        /// </summary>
        private HashSet<int>  _fwValidMaterialPump;

        private PrinterStatus _status;
        private bool _powerButtonPressed;
        private bool _bofaIsInstalled;
        private bool _cabinetFloodOk;
        private bool _rollerBathIsInPlace;
        private bool _isForceRestart;

        private float _scaleWeight;
        private bool _scaleSimulatedHardware;

        private HeaterState _heaterState;
        private IVersionResource _version;

        private IMachineConfiguration _machineConfiguration;

        private MachineType _machineType;

        private MachineType _installedDBmachineType;

        private bool _asyncCommandInProgress;

        /// <summary>
        /// Shared by all instances. It supplies the firmware half of the static error table and the
        /// client-preempt fatal error code.
        /// </summary>
        private static readonly ErrorHeaderDecoder ErrorHeaderDecoder = new ErrorHeaderDecoder(false);

        private readonly IErrorHandler _errorHandler;

        private ITimer _statusTimer;
        private ITimer _cartridgesStatusTimer;

        private IHeadboardInfoResource _headboardInfo;
        private IList<IHeadSerialNumberResource> _headSerialNumberResource;
        private IList<IPrintheadInfoResource> _printheadInfoList;
        /// <summary>
        /// PrintheadInfoRead enqueues each requested head index here. Every info reply dequeues
        /// one, so an out-of-range reply can be reported against the head that was asked for.
        /// </summary>
        private ConcurrentQueue<int> _printHeadInfoRequestList = new ConcurrentQueue<int>();
        private int _currentSwathsPerSlice = 200;
        /// <summary>
        /// Set by the invalid-packet and JSON-timeout handlers. The next status or cartridge poll
        /// sends a single stop-loggers message and clears the flag.
        /// </summary>
        private bool _stopFwUsbMemoryLoggers;

        private EnvironmentControlState _environmentControlState;

        /// <summary>
        /// Producer and consumer pair: the router thread enqueues status resources and signals, and
        /// the status thread drains the queue. The event is created signaled, so the thread's first
        /// wait returns at once.
        /// </summary>
        private ConcurrentQueue<ISystemStatusResource> _systemUpdateStatusQueue = new ConcurrentQueue<ISystemStatusResource>();
        private AutoResetEvent _systemStatusUpdated = new AutoResetEvent(true);
        /// <summary>
        /// Signaled each time a version response arrives, and VersionStabilization waits on it. It
        /// is also created signaled, so the first wait does not block.
        /// </summary>
        private AutoResetEvent _versionStabilization = new AutoResetEvent(true);
        /// <summary>
        /// Manual-reset events handed out to callers. Once set they stay set, so a caller that
        /// starts waiting later returns at once.
        /// </summary>
        private readonly ManualResetEvent _printHeadsReady = new ManualResetEvent(false);
        private readonly ManualResetEvent _printHeadsSerialNumberReady = new ManualResetEvent(false);
        private bool _missingNozzlesMaxExceeded;
        private bool _uvReady;

        private bool _timerOperationExpired;
        private TimeSpan _timerOperationTimeout;
        private DateTime _timerOperationSetTime;

        private int _lastBlockStatus = (int)MbStatus.StatusValid;

        /// <summary>
        /// Volatile because the status thread reads it in its loop condition while Dispose writes
        /// it from another thread.
        /// </summary>
        private volatile bool _isDisposing;
        private bool _isUpgradeStage;

        /// <summary>
        /// Allocated on the first counters list whose length matches the expected pump count. Later
        /// lists are copied into it position by position.
        /// </summary>
        private uint[] _countersPumpsBuffer;
        private bool _isWasteAmountForWizard;
        private bool _wiperCalibrationIsValid;
        private bool _cleaningWizardOverdue;
        private long _travelIdToPause;
        private bool _isStartedFwUpdate;
        private bool _isFwImageMatch;

        /// <summary>
        /// Printer clients are always notified while holding a lock on their set. Status clients
        /// are notified over a ToList copy of theirs.
        /// </summary>
        private readonly HashSet<IPrinterClient> _printerClients;
        private readonly HashSet<IPrinterStatusClient> _printerStatusClients;
        private readonly ManualResetEvent _versionResponseArrived;
        private readonly HardwareType _printerHardwareType;
        /// <summary>
        /// Becomes true only when MachineConfiguration is assigned. Until then, a new connection
        /// triggers just a version request and the stabilization task.
        /// </summary>
        private bool _isOnlyVersionRequestGot;
        private Restrictions _restrictions;
        private readonly FanThresholdsMap _fanThresholdsMap;
        /// <summary>
        /// The firmware version timestamp and the threshold it must reach before a version response
        /// is fully processed. VersionStabilization treats the gap between them as milliseconds to
        /// sleep.
        /// </summary>
        private readonly int _fwVersionStabilizationTime;
        private int _fwVersionTimeStamp;
        /// <summary>
        /// Handshake for AppendTravels. The travel-append resource stores the result and signals,
        /// and the waiting call reads the result after the signal.
        /// </summary>
        private AutoResetEvent _travelAppendSuccessUpdated;
        private bool _travelAppendSuccess;

        /// <summary>
        /// Builds the printer's parts, subscribes to the main board, the router, the parts and the
        /// polling timers, starts the status thread and connects to the main board.
        /// </summary>
        public Printer(IMainBoard mainBoard, IMessageFactory messageFactory, IMessageRouter messageRouter,
            IHardwareFactory hardwareFactory, IEnumerable<Interfaces.Configuration.IRgbLedStripConfiguration> rgbLedStripConfigurations,
            IErrorHandler errorHandler, ITimer statusTimer, ITimer cartridgesStatusTimer, TimeSpan storedPrintTime,
            TimeSpan storedUvOnTime, TimeSpan storedUvEquivalentOnTime, bool isUpgradeStage, HardwareType printerHardwareType,
            FanThresholdsMap fanThresholdsMap, int fwVersionStabilizationTime, MachineType installedDBMachineType)
        {
            // Every required dependency is checked before anything is wired, so a missing one
            // fails construction with nothing subscribed or started.
            _mainBoard = mainBoard ?? throw new ArgumentNullException(nameof(mainBoard));
            _messageFactory = messageFactory ?? throw new ArgumentNullException(nameof(messageFactory));
            MessageRouter = messageRouter ?? throw new ArgumentNullException(nameof(messageRouter));
            _hardwareFactory = hardwareFactory ?? throw new ArgumentNullException(nameof(hardwareFactory));
            _errorHandler = errorHandler ?? throw new ArgumentNullException(nameof(errorHandler));
            _statusTimer = statusTimer ?? throw new ArgumentNullException(nameof(statusTimer));
            _cartridgesStatusTimer = cartridgesStatusTimer ?? throw new ArgumentNullException(nameof(cartridgesStatusTimer));
            _fanThresholdsMap = fanThresholdsMap ?? throw new ArgumentNullException(nameof(fanThresholdsMap));
            // The stored print time seeds both the visible value and the base that UpdatePrintTime
            // adds firmware seconds to.
            _printTime = storedPrintTime;
            _initDbPrintTime = storedPrintTime;
            _isUpgradeStage = isUpgradeStage;
            _printerHardwareType = printerHardwareType;
            _fwVersionStabilizationTime = fwVersionStabilizationTime;
            _installedDBmachineType = installedDBMachineType;

            // These lists stay empty until the first system status arrives. The Update methods
            // detect an empty list and create the parts then.
            _printheads = new List<IPrinthead>();
            _levelSenseChannelsEnabled = new List<bool>();
            _blockHeaters = new List<IChannelHeater>();
            _environments = new List<IEnvironment>();
            _fans = new List<IFan>();
            _axisStatuses = new List<IAxisStatus>();
            // LED strips come from configuration rather than firmware status, so they exist from
            // construction. SetEnvironmentLedStrips addresses them by their Index.
            _rgbLedStrips = rgbLedStripConfigurations.Select(strip => _hardwareFactory.CreateRgbLedStrip(strip.Name, strip.Index)).ToList();
            _preHeater = _hardwareFactory.CreateHeater();
            _pressVac = _hardwareFactory.CreatePressVac();
            _mainUvStatus = _hardwareFactory.CreateMainUvStatus(storedUvOnTime, storedUvEquivalentOnTime);
            _ssLedStatus = _hardwareFactory.CreateSSLedStatus();
            _safety = _hardwareFactory.CreateSafety();
            _maintenance = _hardwareFactory.CreateMaintenance();
            _wasteLoadCellCalibration = new WasteLoadCellCalibration();
            _environmentSettingsInfo = new EnvironmentSettingsInfo();
            _printerClients = new HashSet<IPrinterClient>();
            _printerStatusClients = new HashSet<IPrinterStatusClient>();
            _versionResponseArrived = new ManualResetEvent(false);
            _travelAppendSuccessUpdated = new AutoResetEvent(false);
            UpdateLock = new object();
            // The pump tables must exist before any pump-order or status resource arrives, because
            // both paths read them.
            CreatePumpOrderDictionaries();

            // All handlers are attached before the status thread starts and before the main board
            // is initialized, so responses produced during initialization reach them.
            Error += _errorHandler.OnError;
            MessageRouter.ResourceReceived += OnMessageRouterResourceReceived;
            _mainBoard.PropertyChanged += OnMainBoardPropertyChanged;
            _mainBoard.AsyncResponseReceived += OnAsyncResponseReceived;
            _mainBoard.FirmwareUpdateEventHandler += OnFirmwareUpdateReceived;
            _mainBoard.InvalidPacketReceived += OnInvalidPacketReceived;
            _mainBoard.JsonResponseTimeoutHandler += OnJsonResponseTimeout;
            _preHeater.PropertyChanged += OnPreHeaterPropertyChanged;
            _pressVac.PropertyChanged += OnPressVacPropertyChanged;
            _safety.PropertyChanged += OnSafetyPropertyChanged;
            _maintenance.PropertyChanged += OnMaintenancePropertyChanged;
            _statusTimer.Elapsed += OnStatusTimerElapsed;
            _cartridgesStatusTimer.Elapsed += OnCartridgesStatusTimerElapsed;

            // Runs UpdateStatusLoop on a background thread, which does not keep the process alive
            // and ends once IsDisposing is set and the event is signaled.
            new Thread(UpdateStatusLoop) { IsBackground = true, Name = "Printer status" }.Start();
            // If the board was already initialized, InitMainboard uninitializes it first. Here it
            // starts the board's connection.
            InitMainboard();
        }

        /// <summary>
        /// Stops the polling and the status thread and lets go of the main board.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Set first, so that Send refuses new messages from this point and the status loop
                // sees the flag on its next check.
                IsDisposing = true;
                // Wakes the status thread if it is blocked on the event, so it can read the flag
                // and return.
                _systemStatusUpdated.Set();
                // The timers are stopped directly here, without the one-interval wait that
                // StopPollingForStatus adds.
                _statusTimer.Stop();
                _cartridgesStatusTimer.Stop();
                MessageRouter.ResourceReceived -= OnMessageRouterResourceReceived;
                _mainBoard.PropertyChanged -= OnMainBoardPropertyChanged;
                _mainBoard.AsyncResponseReceived -= OnAsyncResponseReceived;
                // Uninitialize returns at once when the board was never initialized.
                Uninitialize();
            }
            base.Dispose(disposing);
        }

        public Restrictions Restrictions
        {
            get { return _restrictions; }            
        }      
        /// <summary>
        /// Board revisions below 6 add the older-board flag. For example, revision 5 adds it and
        /// revision 6 or higher leaves the flags as they were. Nothing in this class removes the
        /// flag once it is set.
        /// </summary>
        private void setMainboardRestrictions(int mainboardRev)
        {
            if (mainboardRev < 6)
            {      
               // Mainboards No.1 & No.2 need the wizards to be activated
               _restrictions |= Restrictions.MAINBOARD_IS_MB2_OR_MB1_NO_VERSION;               
            }
        }

        /// <summary>
        /// The set ignores duplicates, so registering the same client twice has no effect. Taking
        /// the lock means registration waits for any printer-client notification loop that is
        /// running.
        /// </summary>
        public void RegisterToPrinterClients(IPrinterClient client)
        {
            lock (_printerClients)
            {
                Logger.Log(LogLevel.Info, "--------- Class name: " + client.PrinterClientName + " --------");
                _printerClients.Add(client);
            }           
        }
        /// <summary>
        /// Status-client notifications loop over a copy of the set, so a change made during a
        /// notification does not disturb that loop.
        /// </summary>
        public void RegisterToPrinterStatusClients(IPrinterStatusClient client)
        {
            Logger.Log(LogLevel.Info, "--------- Class name: " + client.PrinterStatusClientName + " --------");
            _printerStatusClients.Add(client);
        }
        public void RemoveFromPrinterClients(IPrinterClient client)
        {
            lock (_printerClients)
            {
                Logger.Log(LogLevel.Info, "--------- Class name: " + client.PrinterClientName + " --------");
                _printerClients.Remove(client);
            }
        }
        public void RemoveFromPrinterStatusClients(IPrinterStatusClient client)
        {
            Logger.Log(LogLevel.Info, "--------- Class name: " + client.PrinterStatusClientName + " --------");
            _printerStatusClients.Remove(client);
        }

        /// <summary>
        /// The three RollerWastePump rows differ only in their firmware index, which is how a pump
        /// order entry picks among them.
        /// </summary>
        private void CreatePumpOrderDictionaries()
        {
            _fwPumpOrderToPumpIdDefinition = new Dictionary<ValueTuple<PumpType, uint>, WetWasteAndMaterialPumpId>
            {
                {new ValueTuple<PumpType, uint>(PumpType.ServiceStationWastePump, 0), WetWasteAndMaterialPumpId.WastePump0 },
                {new ValueTuple<PumpType, uint>(PumpType.RollerWastePump, 0), WetWasteAndMaterialPumpId.WastePump1 },  // Pump ID 0, index 0: Roller Bath
                {new ValueTuple<PumpType, uint>(PumpType.RollerWastePump, 1), WetWasteAndMaterialPumpId.WastePump2 },  // Pump ID 1, index 1: Aux 1
                {new ValueTuple<PumpType, uint>(PumpType.RollerWastePump, 2), WetWasteAndMaterialPumpId.WastePump3 },  // Pump ID 2, index 2: Aux 2 
            };
            // Left empty here. UpdatePumpOrder fills them when the firmware's pump order arrives.
            _wastePumpIdToPumpIndex = new Dictionary<WetWasteAndMaterialPumpId, uint>();
            _pumpIndexToWastePumpId = new Dictionary<uint, WetWasteAndMaterialPumpId>();

            _fwMaterialPumpMap = new Dictionary<ValueTuple<uint, uint>, ValueTuple<uint, float>>();
            _fwValidMaterialPump = new HashSet<int>();
        }

        /// <summary>
        /// Removes and returns the oldest stored encoder-error buffer, or null when the history is
        /// empty. UpdateThetaEncoderErrorEvents keeps at most 100 buffers.
        /// </summary>
        public ushort[] GetThetaEncoderErrorReport()
        {
            ushort[] result;
            if (!_thetaEncoderErrorBufferHistory.TryDequeue(out result))
            {
                return null;
            }
            return result;
        }

        public bool IsConnected
        {
            // Reads false after Reset even while the board link is still up, and stays false until
            // the board's next IsConnected change.
            get { return _mainBoard != null && _mainBoard.IsConnected && !_isReset; }
        }

        public bool DuringReconnection
        {
            get { return _mainBoard != null && _mainBoard.DuringReconnection; }
        }

        public bool IsFwImageMatch
        {
            get { return _isFwImageMatch; }
        }

        /// <summary>
        /// True while the firmware holds an accepted async command. Send sets it from the returned
        /// async id, and OnAsyncResponseReceived clears it.
        /// </summary>
        public bool AsyncCommandInProgress
        {
            get { return _asyncCommandInProgress; }
            private set
            {
                if (value == _asyncCommandInProgress) return;
                _asyncCommandInProgress = value;
                Logger.Log(LogLevel.Debug, $"Change AsyncCommandInProgress = {_asyncCommandInProgress}");
                NotifyPropertyChanged();
                // Listeners get both the standard PropertyChanged and the value-carrying event, in
                // that order.
                WithValuePropertyChanged?.RaiseEvent(this, new PropertyChangedWithValueEventArgs("AsyncCommandInProgress", value));
            }
        }

        public IMessageRouter MessageRouter { get; }

        public IVersionResource Version
        {
            get { return _version; }
            private set
            {
                // This is a reference comparison, so a new resource object always counts as a
                // change even when its content is equal.
                if (ReferenceEquals(value, _version)) return;
                _version = value;
                // BoardRevision goes through Convert.ToInt32 before the restriction check. For
                // example, "5" adds the older-board flag.
                if (value != null && value.BoardRevision != null)
                {
                    Logger.Log(LogLevel.Info, "Setting mainboard revision: " + value.BoardRevision);
                    setMainboardRestrictions(Convert.ToInt32(value.BoardRevision));
                }
                NotifyPropertyChanged();
                WithValuePropertyChanged?.RaiseEvent(this, new PropertyChangedWithValueEventArgs("Version", value));
            }
        }

        public IMachineConfiguration MachineConfiguration
        {
            get { return _machineConfiguration; }
            set
            { 
                // Assigning a configuration also sets _isOnlyVersionRequestGot. That switches the
                // next connection from the version-only path to the full start-up sequence in
                // SendMessagesOnConnectivityChange.
                if (ReferenceEquals(value, _machineConfiguration)) return;
                _machineConfiguration = value;
                _isOnlyVersionRequestGot = true;
                NotifyPropertyChanged();  
            }
        }

        public MachineType MachineType
        {
            // Reads the field that RetrieveMachineTypeByVersion writes directly.
            get { return _machineType; }
            private set
            {
                if (value == _machineType) return;
                NotifyPropertyChanged();
            }
        }

        public PrinterStatus Status
        {
            get { return _status; }
            private set
            {
                // Status clients are told before the standard and value-carrying property events.
                // Each is told over a copy of the client set.
                if (value == _status) return;
                _status = value;
                Logger.Log(LogLevel.Info, $"Chasing after the bug Printer.Status - _printer.Status :{_status}");
                // ToList copies the set, so a client that registers or unregisters from inside its
                // callback does not break the loop.
                foreach(IPrinterStatusClient client in _printerStatusClients.ToList())   
                    client.UpdatePrinterStatus();
                NotifyPropertyChanged();
                WithValuePropertyChanged?.RaiseEvent(this, new PropertyChangedWithValueEventArgs("Status", value));
                Logger.Log(LogLevel.Info, "Chasing after the bug - NotifyPropertyChanged");
            }
        }

        public bool BofaIsInstalled
        {
            get { return _bofaIsInstalled; }
            private set
            {
                if (value == _bofaIsInstalled) return;
                _bofaIsInstalled = value;
                UnifiedLogger.Log(LogLevel.Debug, $"ProAero installed: {_bofaIsInstalled}");
                NotifyPropertyChanged();
                WithValuePropertyChanged?.RaiseEvent(this, new PropertyChangedWithValueEventArgs("BofaIsInstalled", value));
            }
        }

        public bool RollerBathIsInPlace
        {
            get { return _rollerBathIsInPlace; }
            private set
            {
                if (value == _rollerBathIsInPlace) return;
                _rollerBathIsInPlace = value;
                // Only some flags, such as this one, are also pushed to status clients. Others,
                // like CabinetFloodOk, raise only PropertyChanged.
                foreach(IPrinterStatusClient client in _printerStatusClients.ToList())   
                    client.UpdateRollerBathIsInPlace();
                NotifyPropertyChanged();
                WithValuePropertyChanged?.RaiseEvent(this, new PropertyChangedWithValueEventArgs("RollerBathIsInPlace", value));
            }
        }

        public bool CabinetFloodOk
        {
            get { return _cabinetFloodOk; }
            private set
            {
                if (value == _cabinetFloodOk) return;
                _cabinetFloodOk = value;
                Logger.Log(LogLevel.Debug, $"Cabinet Flood Ok: {_cabinetFloodOk}");
                NotifyPropertyChanged();
            }
        }

        public float ScaleWeight
        {
            get { return _scaleWeight; }
            private set
            {
                // This is an exact float comparison, so any change in the reported reading,
                // however small, raises a notification.
                if (value == _scaleWeight) return;
                _scaleWeight = value;
                NotifyPropertyChanged();
            }
        }

        public bool ScaleSimulatedHardware
        {
            get { return _scaleSimulatedHardware; }
            private set
            {
                if (value == _scaleSimulatedHardware) return;
                _scaleSimulatedHardware = value;
                NotifyPropertyChanged();
            }
        }

        public bool PowerButtonPressed
        {
            get { return _powerButtonPressed; }
            private set
            {
                if (value == _powerButtonPressed) return;
                _powerButtonPressed = value;
                foreach(IPrinterStatusClient client in _printerStatusClients.ToList())   
                    client.UpdatePowerButtonPressed();
                NotifyPropertyChanged();
                WithValuePropertyChanged?.RaiseEvent(this, new PropertyChangedWithValueEventArgs("PowerButtonPressed", value));
            }
        }

        public bool MissingNozzlesMaxExceeded
        {
            get { return _missingNozzlesMaxExceeded; }
            private set
            {
                if (value == _missingNozzlesMaxExceeded) return;
                _missingNozzlesMaxExceeded = value;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Public setter methods let outside code set flags whose property setters are private,
        /// with the same check that skips notification when nothing changes.
        /// </summary>
        public void SetMissingNozzlesMaxExceeded(bool value)
        {
            MissingNozzlesMaxExceeded = value;
        }

        public bool WiperCalibrationIsValid
        {
            get { return _wiperCalibrationIsValid; }
            private set
            {
                if (value == _wiperCalibrationIsValid) return;
                _wiperCalibrationIsValid = value;
                NotifyPropertyChanged();
            }
        }

        public void SetWiperCalibrationIsValid(bool value)
        {
            WiperCalibrationIsValid = value;
        }

        public bool CleaningWizardOverdue
        {
            get { return _cleaningWizardOverdue; }
            private set
            {
                if (value == _cleaningWizardOverdue) return;
                _cleaningWizardOverdue = value;
                NotifyPropertyChanged();
            }
        }

        public void SetCleaningWizardOverdue(bool value)
        {
            CleaningWizardOverdue = value;
        }

        /// <summary>
        /// Set from outside this class. WetWastePump refuses any mode other than stop while it is
        /// true.
        /// </summary>
        public bool IsWasteLoadCellDisconnected { get; set; }

        /// <summary>
        /// WetWastePump reads Slope and Offset from this object before starting any pump.
        /// </summary>
        public IWasteLoadCellCalibration WasteLoadCellCalibration
        {
            get { return _wasteLoadCellCalibration; }
        }

        public IEnvironmentSettingsInfo EnvironmentSettingsInfo
        {
            get { return _environmentSettingsInfo; }
        }

        public HeaterState HeaterState
        {
            get { return _heaterState; }
            private set
            {
                if (value == _heaterState) return;
                _heaterState = value;
                NotifyPropertyChanged();
            }
        }

        public bool UvReady
        {
            get { return _uvReady; }
            private set
            {
                if (value == _uvReady) return;
                _uvReady = value;
                NotifyPropertyChanged();
            }
        }

        public IMainBoard MainBoard
        {
            get { return _mainBoard; }
        }

        public IPressVac PressVac
        {
            get { return _pressVac; }
        }

        public IHeater Preheater
        {
            get { return _preHeater; }
        }

        public ISafety Safety
        {
            get { return _safety; }
        }

        public IMaintenance Maintenance
        {
            get { return _maintenance; }
        }

        public IList<IChannelHeater> BlockHeaters
        {
            get { return _blockHeaters; }
        }

        public IList<IPrinthead> Printheads
        {
            get { return _printheads; }
        }

        public IList<IEnvironment> Environments
        {
            get { return _environments; }
        }

        public IList<IFan> Fans
        {
            get { return _fans; }
        }

        public ICartridgeLevel[] MaterialsCabinet
        {
            get { return _materialsCabinet; }
        }

        public IList<IAxisStatus> AxisStatuses
        {
            get { return _axisStatuses; }
        }

        public IList<IRgbLedStrip> RgbLedStrips
        {
            get { return _rgbLedStrips; }
        }

        public IMainUvStatus MainUvStatus
        {
            get { return _mainUvStatus; }
        }

        public ISSLedStatus SsLedStatus
        {
            get { return _ssLedStatus; }
        }

        public ushort[] ThetaEncoderErrorBuffer
        {
            get { return _thetaEncoderErrorBuffer; }
        }

        public uint[] CountersPumpsBuffer
        {
            get { return _countersPumpsBuffer; }
        }

        public IDictionary<uint, Error> ErrorTable
        {
            get { return _errorTable; }
        }

        public uint ClientPreemptFatalErrorCode
        {
            // Taken from the shared decoder, so every instance reports the same code.
            get { return ErrorHeaderDecoder.ClientPreemptFatalErrorCode; }
        }

        public WetWasteAndMaterialPumpId GetPumpIdFromPumpIndex(uint pumpIndex)
        {
            // An unknown index returns WastePump0 and logs an error. The table is empty until a
            // pump order response arrives, so every lookup before then takes that path.
            WetWasteAndMaterialPumpId pumpId = WetWasteAndMaterialPumpId.WastePump0;
            if (!_pumpIndexToWastePumpId.TryGetValue(pumpIndex, out pumpId))
                Logger.Log(LogLevel.Error, $"Cannot find pump id for received pump index {pumpIndex}. Use {pumpId} as a default.");
            return pumpId;
        }

        public uint GetWastePumpIndexFromPumpId(WetWasteAndMaterialPumpId pumpId)
        {
            // An unknown id returns index 0 and logs an error. Before a pump order response, every
            // id takes that path.
            uint pumpIndex = 0;
            if (!_wastePumpIdToPumpIndex.TryGetValue(pumpId, out pumpIndex))
                Logger.Log(LogLevel.Error, $"Cannot find pump index for received pump id {pumpId}. Use {pumpIndex} as a default.");
            return pumpIndex;
        }

        public TimeSpan PrintTime
        {
            get { return _printTime; }
            private set
            {
                if (value == _printTime) return;
                _printTime = value;
                NotifyPropertyChanged();
                WithValuePropertyChanged?.RaiseEvent(this, new PropertyChangedWithValueEventArgs("PrintTime", value));
            }
        }

        public TimeSpan InitDbPrintTime
        {
            get { return _initDbPrintTime; }
            set
            {
                if (value == _initDbPrintTime) return;
                _initDbPrintTime = value;
            }
        }

        /// <summary>
        /// Adds the firmware seconds counted since the base token to the base time. For example,
        /// with a base of 100 s and a first token of 50, the result is 100 s, and a later token of
        /// 60 gives 110 s.
        /// </summary>
        private void UpdatePrintTime(int printTimeToken, bool isFirstUpdate)
        {
            // The first call of a connection makes its token the base, so the first result equals
            // the stored database time.
            if (isFirstUpdate)
                _initFwPrintTimeInSec = printTimeToken;            

            TimeSpan newPrintTime = _initDbPrintTime + TimeSpan.FromSeconds(printTimeToken - _initFwPrintTimeInSec);
            // If the result would move backwards, as when the firmware counter restarts, the base
            // moves to the last shown time and the current token. For example, shown 110 s and
            // token 5 stores 55 s for this call, then token 15 gives 110 + 10 = 120 s.
            if (_printTime > newPrintTime)
            { 
                _initDbPrintTime = _printTime;
                _initFwPrintTimeInSec = printTimeToken;
            }
            // Writes the field directly, so no property-change event is raised for print time
            // here.
            _printTime = newPrintTime;            
        }

        public bool IsMaterialsCabinetInitialized
        {
            get { return _isMaterialsCabinetInitialized; }
            private set
            {
                if (value == _isMaterialsCabinetInitialized) return;
                _isMaterialsCabinetInitialized = value;
                // Status clients are told only on the false-to-true change. CreateCartridgeObjects
                // makes that change once.
                foreach(IPrinterStatusClient client in _printerStatusClients.ToList())   
                    client.UpdateIsMaterialsCabinetInitialized();
                NotifyPropertyChanged();
            }
        }

        public TimeSpan OnTime
        {
            get { return _onTime; }
            private set
            {
                if (value == _onTime) return;
                _onTime = value;
                foreach(IPrinterStatusClient client in _printerStatusClients.ToList())   
                    client.UpdateOnTime();
                NotifyPropertyChanged();
                WithValuePropertyChanged?.RaiseEvent(this, new PropertyChangedWithValueEventArgs("OnTime", value));
            }
        }

        public long PrintedTravels
        {
            get { return _printedTravels; }
            private set
            {
                if (value == _printedTravels) return;
                _printedTravels = value;
                NotifyPropertyChanged();
                WithValuePropertyChanged?.RaiseEvent(this, new PropertyChangedWithValueEventArgs("PrintedTravels", value));
            }
        }

        public long LastPrintedTravel
        {
            get { return this._lastPrintedTravel; }
            private set
            {
                if (value == _lastPrintedTravel) return;
                _lastPrintedTravel = value;
                NotifyPropertyChanged();
            }
        }

        public long TravelIdToPause
        {
            get { return _travelIdToPause; }
            private set
            {
                if (value == _travelIdToPause) return;
                _travelIdToPause = value;
                NotifyPropertyChanged();
            }
        }

        public int LastBlockStatus
        {
            get { return _lastBlockStatus; }
            private set
            {
                if (value == _lastBlockStatus) return;
                _lastBlockStatus = value;
                NotifyPropertyChanged();
            }
        }

        public void SetLastBlockStatus(int value)
        {
            LastBlockStatus = value;
        }

        public bool IsWasteAmountForWizard
        {
            get { return _isWasteAmountForWizard; }
            private set
            {
                if (value == _isWasteAmountForWizard) return;
                _isWasteAmountForWizard = value;
                NotifyPropertyChanged();
            }
        }

        public void SetIsWasteAmountForWizard(bool value)
        {
            IsWasteAmountForWizard = value;
        }

        public long NumWipes
        {
            get { return _numWipes; }
            private set
            {
                if (value == _numWipes) return;
                _numWipes = value;
                foreach(IPrinterStatusClient client in _printerStatusClients.ToList())   
                    client.UpdateNumWipes();
                NotifyPropertyChanged();
                WithValuePropertyChanged?.RaiseEvent(this, new PropertyChangedWithValueEventArgs("NumWipes", value));
            }
        }

        /// <summary>
        /// Copied from each system status. While it is true, the status loop skips part updates,
        /// and cartridge and printhead-info resources are dropped.
        /// </summary>
        public bool RunningBootloader { get; private set; }

        public event EventHandler<ParameterEventArgs> ParametersReceived;

        /// <summary>
        /// When set, the pump and autofill commands fetch a fresh restriction array through it
        /// before deciding. When it is null, they use the last array fetched.
        /// </summary>
        public GetFillingRestrictionsDelegate FillingRestrictionsDelegate { get; set; }

        public bool IsInitialized
        {
            get { return _isInitialized; }
            private set
            {
                if (value == _isInitialized) return;
                _isInitialized = value;
                NotifyPropertyChanged();
            }
        }

        public EnvironmentControlState EnvironmentControlState
        {
            get { return _environmentControlState; }
            private set
            {
                if (value == _environmentControlState) return;
                _environmentControlState = value;
                NotifyPropertyChanged();
            }
        }

        public IHeadboardInfoResource HeadboardInfo
        {
            get { return _headboardInfo; }
            private set
            {
                // The comparison is by content through IsEqual, and the first value is always
                // stored. Printer clients are told only when the info differs.
                if (_headboardInfo != null && _headboardInfo.IsEqual(value))
                    return;

                _headboardInfo = value;
                lock (_printerClients)
                {
                    foreach (IPrinterClient client in _printerClients)
                    {
                        client.UpdateOnHeadboardInfo();
                    }
                }
            }
        }

        public IList<IHeadSerialNumberResource> HeadSerialNumber
        {
            get { return _headSerialNumberResource; }
            // OnMessageRouterResourceReceived edits the list in place rather than going through
            // this setter.
            set
            {
                if (_headSerialNumberResource != null && _headSerialNumberResource == value)
                    return;

                _headSerialNumberResource = value;
            }
        }

        private void InitMainboard()
        {
            ThrowOnDisposed();
            // Makes a second call start from a clean board state instead of initializing twice.
            if (IsInitialized)
                Uninitialize();
            Logger.Log(LogLevel.Trace, "Initializing.");
            _mainBoard.Initialize();
            IsInitialized = true;
        }

        /// <summary>
        /// Only resends the start-up messages, and only while the board is connected. Otherwise the
        /// IsConnected change handler sends them once the connection comes up.
        /// </summary>
        public void Initialize()
        {
            if (_mainBoard.IsConnected)
            {
                SendMessagesOnConnectivityChange();
            }
        }

        public void Uninitialize()
        {
            // Guarded by IsInitialized, so repeated calls and the call from Dispose are harmless.
            if (!IsInitialized) return;
            Logger.Log(LogLevel.Trace, "Uninitializing.");
            _mainBoard.Uninitialize();
            IsInitialized = false;
        }

        public void SystemInit()
        {
            // Skipped quietly when the printer is neither connected nor reconnecting. Send repeats
            // the same check.
            if (!IsConnected && !DuringReconnection) return;
            Logger.Log("Sending SystemInit");
            var message = _messageFactory.CreateSystemInitMessage();
            Send(message);
        }

        public void UpdateVersion()
        {
            if (!IsConnected && !DuringReconnection) return;
            Logger.Log(LogLevel.Debug, "Sending Version message request.");
            Send(_messageFactory.CreateGetUtilsVersionMessage());
        }

        /// <summary>
        /// Also skipped once a firmware update has started. The reply comes back as a parameter
        /// resource and updates PrintedTravels and NumWipes through SetParameters(resource).
        /// </summary>
        public void UpdateUsage()
        {
            if (!(IsConnected || DuringReconnection) || _isStartedFwUpdate) return;
            var parametersList = new JArray
            {
                "system.printed_travels",
                "system.on_time_seconds",
                "maint.num_wipes_current_wiper",
            };
            Send(_messageFactory.CreateParameterGetMessage(parametersList));
        }

        public void JobPrepare(PrintJobData printJobData)
        {
            Logger.Log(LogLevel.Debug, $"Sending PrintPrepare with {printJobData}");
            // Clears the append result, then pulses the event. An AppendTravels call that is still
            // waiting is released and returns false, and the Reset closes the event again if
            // nobody was waiting.
            _travelAppendSuccess = false;
            _travelAppendSuccessUpdated.Set();
            _travelAppendSuccessUpdated.Reset();
            var message = _messageFactory.CreatePrintPrepareMessage(printJobData);
            Send(message);
        }

        public void JobCancel()
        {
            Logger.Log("Sending PrintCancel");
            var message = _messageFactory.CreatePrintCancelMessage();
            Send(message);
        }

        public void JobStart()
        {
            Logger.Log("Sending PrintStart");
            var message = _messageFactory.CreatePrintStartMessage();
            Send(message);
        }

        public void JobEnd()
        {
            Logger.Log("Sending PrintEnd");
            var message = _messageFactory.CreatePrintEndMessage();
            Send(message);
        }

        public void JobExtendTravelTimeout()
        {
            Logger.Log("Sending ExtendTravelTimeout");
            var message = _messageFactory.CreateExtendTravelTimeoutMessage();
            Send(message);
        }

        public void EnterMaintenanceState()
        {
            Logger.Log("Moving printer to maintenance state");
            Send(_messageFactory.CreatePrintMaintenanceMessage());
        }

        /// <summary>
        /// Leaving maintenance sends the same message as SystemInit, but without SystemInit's
        /// connection check, so Send alone decides whether it goes out.
        /// </summary>
        public void LeaveMaintenanceState()
        {
            Logger.Log("Moving printer to idle state");
            Send(_messageFactory.CreateSystemInitMessage());
        }

        public void EnterInJobMaintenanceState()
        {
            Logger.Log("Moving printer to in-job maintenance state");
            Send(_messageFactory.CreatePrintInJobMaintenanceMessage());
        }

        public void EnterErrorState()
        {
            Logger.Log("Moving printer to error state");
            Send(_messageFactory.CreateSystemErrorMessage());
        }

        public void SetCurrentSwathsPerSlice(int numSwaths)
        {
            Logger.Log($"Setting num swaths to {numSwaths}");
            // The value is kept locally as well as sent to the firmware.
            _currentSwathsPerSlice = numSwaths;
            Send(_messageFactory.CreatePrintCurrentNumSwathsMessage(numSwaths));
        }

        /// <summary>
        /// Blocking call. It locks the event so only one append waits at a time, sends the travels,
        /// then waits up to 30 s for the travel-append resource. A timeout counts as failure, and
        /// when Send skips the message no reply comes, so the call returns false after the full 30
        /// s.
        /// </summary>
        public bool AppendTravels(TravelList travels)
        {
            lock (_travelAppendSuccessUpdated)
            {
                Logger.Log("Sending " + travels.Count.ToString());
                // Reset before sending, so a signal left over from an earlier reply is not taken
                // as this one's reply.
                _travelAppendSuccessUpdated.Reset();
                Send(_messageFactory.CreatePrintTravelsMessage(travels));
                if (_travelAppendSuccessUpdated.WaitOne(30000))
                {
                    return _travelAppendSuccess;
                }
                Logger.Log(LogLevel.Error, "Travel append response timed out, assuming failure");
                return false;
            }
        }

        public void UpdateIsStartedFwUpdate()
        {
            // Sets only the flag, without the polling stop and reconnect that
            // EnterFirmwareUpdateState performs. No code in this class clears the flag again.
            _isStartedFwUpdate = true;
        }

        public void EnterFirmwareUpdateState()
        {
            // Set first, so the cartridge timer, cartridge resources and UpdateUsage stop acting
            // before polling is stopped.
            _isStartedFwUpdate = true;
            Logger.Log($"Stop StopPollingForCartridgesStatus and StopPollingForStatus. _IsStartedFwUpdate = {_isStartedFwUpdate}");
            // Each stop blocks the caller for one timer interval.
            StopPollingForStatus();
            // Status clients get a final end-of-update call with the last flag true, the same call
            // the status loop makes for bootloader status.
            foreach (IPrinterStatusClient client in _printerStatusClients.ToList())
                client.PrinterStatusUpdateEnded(0, false, true);
            StopPollingForCartridgesStatus();
            Logger.Log("Sending enter firmware update state");
            var message = _messageFactory.CreateEnterFirmwareUpdateStateMessage();
            Send(message);
            // The reconnect is requested only after the update-state message has been handed to
            // the board.
            _mainBoard.Reconnect();
        }

        public void DisableMainboardUsb()
        {
            Logger.Log("Disconnecting mainboard device");
            _mainBoard.DisableUsb();
        }

        public void ReenablePolling()
        {
            // Restarts both timers, which EnterFirmwareUpdateState and PollForUSBDetach stop.
            StartPollingForStatus();
            StartPollingForCartridgesStatus();
        }

        public void UpdateFirmware(byte[] firmwareBytes)
        {
            Logger.Log("Sending firmware data");
            var message = _messageFactory.CreateFirmwareUploadMessage(firmwareBytes);
            Send(message);
        }

        public void StartUpgradeSecondaryBoard()
        {
            Logger.Log(LogLevel.Debug, "Sending start upgrade to secondary board");
            // Needs MachineConfiguration to be assigned, because the secondary board's JSON
            // constant is read from it. The same holds for the other secondary-board commands.
            var message = _messageFactory.CreateStartUpgradeSecondaryBoardMessage(_machineConfiguration.SecondaryBoardJsonConstant);
            Send(message);
        }

        public void EndUpgradeSecondaryBoard()
        {
            Logger.Log(LogLevel.Debug, "Sending end upgrade to secondary board");
            var message = _messageFactory.CreateEndUpgradeSecondaryBoardMessage(_machineConfiguration.SecondaryBoardJsonConstant);
            Send(message);
        }

        public void WriteSecondaryBoardPacket(string fpgaImage)
        {
            var message = _messageFactory.CreateWriteSecondaryBoardPacketMessage(fpgaImage, _machineConfiguration.SecondaryBoardJsonConstant, true);
            Send(message);
        }

        public void UpdateMainboardFpgaImage(byte[] fpgaImageBytes)
        {
            Logger.Log(LogLevel.Debug, "Sending main board FPGA image");
            Send(_messageFactory.CreateMainBoardFpgaUploadMessage(fpgaImageBytes));
        }

        public void UpdateBootloader(byte[] bootloaderBytes)
        {
            Logger.Log(LogLevel.Debug, "Sending bootloader image");
            Send(_messageFactory.CreateBootloaderUploadMessage(bootloaderBytes));
        }

        public void Reset()
        {
            Logger.Log("Reseting board");
            var message = _messageFactory.CreateUtilsResetMessage();
            // The reset is sent before the flag is set, so this message still passes Send's
            // connection check.
            Send(message);
            _isReset = true;
            // Listeners see IsConnected become false straight away, without waiting for the board
            // to drop the link.
            NotifyPropertyChanged(nameof(IsConnected));
            WithValuePropertyChanged?.RaiseEvent(this, new PropertyChangedWithValueEventArgs("IsConnected", IsConnected));
        }

        public void SetBuzzerSound(bool isOn)
        {
            Send(_messageFactory.CreateUtilsSetBuzzer(isOn));
        }

        public void ResetError(uint error)
        {
            // Warning codes log at Info and other codes at Debug. The code prints as eight hex
            // digits, so 255 becomes 0x000000ff.
            Logger.Log(ErrorEvaluator.IsWarning(error) ? LogLevel.Info : LogLevel.Debug, "Resetting error #" + ToHex(error));
            var message = _messageFactory.CreateResetErrorMessage(error);
            Send(message);
        }

        public int ClearActiveErrors()
        {
            Logger.Log("Resetting all active errors");
            var message = _messageFactory.CreateClearActiveErrorsMessage();
            // Returns whatever Send returns, which is -1 when the message was skipped.
            return Send(message);
        }

        public bool SetParameters(IList<KeyValuePair<ParameterIDs, object>> parameters)
        {
            var sent = false;
            var values = new Dictionary<string, object>();
            foreach (var parameter in parameters)
            {
                // Each ParameterIDs name maps to a firmware key through a public field of
                // JsonConstants with the same name. Names without such a field are skipped without
                // a log.
                var name = GetJsonConstant(parameter.Key.ToString());
                if (name != string.Empty)
                {
                    try
                    {
                        Logger.Log($"Setting firmware parameter {name} to {parameter.Value}");
                        // Dictionary.Add throws on a repeated key, so the catch keeps the first
                        // value and logs the duplicate.
                        values.Add(name, parameter.Value);
                    }
                    catch (ArgumentException)
                    {
                        Logger.Log(LogLevel.Error, "Duplicate key: " + name);
                    }
                }
            }
            // All values go out in one message. The result only tells whether a message was built,
            // and it is true even when Send then skips it.
            if (values.Any())
            {
                sent = true;
                Send(_messageFactory.CreateParameterSetMessage(values));
            }
            return sent;
        }

        public void GetParameters(IList<ParameterIDs> parameters)
        {
            var parametersList = new JArray();
            foreach (var parameter in parameters)
            {
                var name = GetJsonConstant(parameter.ToString());
                if (name != string.Empty)
                {
                    parametersList.Add(name);
                }
            }
            // Sends nothing when no name maps. There is no connection check here beyond the one
            // inside Send.
            if (parametersList.Any())
                Send(_messageFactory.CreateParameterGetMessage(parametersList));
        }

        public void GetParameter(ParameterIDs parameter)
        {
            if (!IsConnected && !DuringReconnection) return;
            // Unlike GetParameters, an unmapped name throws here, but only once the connection
            // check has passed.
            var name = GetJsonConstant(parameter.ToString());
            if (string.IsNullOrEmpty(name))
                throw new ArgumentException("parameter");
            Logger.Log(LogLevel.Trace, "Getting parameter " + name);
            var parametersList = new JArray { name };
            Send(_messageFactory.CreateParameterGetMessage(parametersList));
        }

        public void UpdateFwCounters()
        {
        }

        public bool SetCounters(IList<KeyValuePair<CounterIDs, object>> counters)
        {
            var sent = false;
            var values = new Dictionary<string, object>();
            foreach (var counter in counters)
            {
                // Counters resolve through the CounterIDs overload, which tries every enum name
                // that shares the counter's value.
                var name = GetJsonConstant(counter.Key);
                if (name != string.Empty)
                {
                    try
                    {
                        Logger.Log($"Setting firmware counter {name} to {counter.Value}");
                        values.Add(name, counter.Value);
                    }
                    catch (ArgumentException)
                    {
                        Logger.Log(LogLevel.Error, "Duplicate key: " + name);
                    }
                }
            }
            if (values.Any())
            {
                sent = true;
                Send(_messageFactory.CreateParameterSetMessage(values));
            }
            return sent;
        }

        public void GetCounters(IList<CounterIDs> counters)
        {
        }

        public void GetCounter(CounterIDs counter)
        {
            if (!IsConnected && !DuringReconnection) return;
            // An unmapped counter throws, but only once the connection check has passed. The reply
            // arrives as a parameter resource.
            var name = GetJsonConstant(counter);
            if (string.IsNullOrEmpty(name))
                throw new ArgumentException("counter");
            Logger.Log(LogLevel.Trace, "Getting parameter " + name);
            var parametersList = new JArray { name };
            Send(_messageFactory.CreateParameterGetMessage(parametersList));
        }

        public void SaveParameters()
        {
            if (!IsConnected && !DuringReconnection) return;
            Logger.Log(LogLevel.Trace, "Saving Parameters");
            Send(_messageFactory.CreateParameterSaveMessage());
        }

        public void SetCartridgeActive(int channel, int cartridge)
        {
            var message = _messageFactory.CreateCartridgeSetActiveMessage(channel, cartridge, false);
            Send(message);
        }

        public void HeadSetLocation(int headIndex, int location)
        {
            var message = _messageFactory.CreateHeadSetLocationMessage(headIndex, location, false);
            Send(message);
        }

        public void ExecuteTclScript(string command)
        {
            // Encoding.ASCII replaces every non-ASCII character with '?' before the bytes reach
            // the message.
            var commandBytes = Encoding.ASCII.GetBytes(command);
            Send(_messageFactory.CreateExecuteTclScriptMessage(commandBytes));
        }

        public void AbortTclScript()
        {
            Send(_messageFactory.CreateTclAbortMessage());
        }

        public void ExecuteJsonCommand(string command)
        {
            var commandBytes = Encoding.ASCII.GetBytes(command);
            Send(_messageFactory.CreateExecuteJsonCommandMessage(commandBytes));
        }

        public int PurgeAsync(TimeSpan buildDuration, TimeSpan dwellDuration)
        {
            Logger.Log("Purging");
            // Returns the async id from Send. Completion arrives later through
            // OnAsyncResponseReceived, and a second async command sent before then waits in Send.
            // The other Async methods follow the same pattern.
            return Send(_messageFactory.CreateMaintenancePurge(buildDuration, dwellDuration, true));
        }

        public int InitMaintAsync()
        {
            Logger.Log("Init Maint");
            return Send(_messageFactory.CreateMaintenanceInit(true));
        }

        public int MaintMoveToSSAsync()
        {
            Logger.Log("Maint Move to SS");
            return Send(_messageFactory.CreateMaintenanceMoveToSs(true));
        }

        public int MaintMoveToWipeInAsync()
        {
            Logger.Log("Maint Move to WipeIn");
            return Send(_messageFactory.CreateMaintenanceMoveToWipeIn(true));
        }

        public int MoveThetaAbsAsync(int speedUrps, int delayMs)
        {
            Logger.Log($"Maint  Move Theta abs: speed in [microrps] = {speedUrps}, delay [millisecs] = {delayMs}");
            return Send(_messageFactory.CreateMoveThetaAbsAsync(speedUrps, delayMs, true));
        }

        public void ServiceStationLed(bool enable)
        {
            Logger.Log($"Maint Service Station Led: enable = {enable}");
            // The local LED state is updated before sending, so it changes even when Send skips
            // the message.
            SetSsLedData(enable);
            Send(_messageFactory.CreateServiceStationLedMessage(enable));
        }

        private bool SetSsLedData(bool enable)
        {
            // Returns the value just assigned, the same enable flag.
            return SsLedStatus.Enabled = enable;
        }

        public int MaintWipeAsync(int speed)
        {
            Logger.Log("Maint Wipe");
            return Send(_messageFactory.CreateMaintenanceWipe(speed, true));
        }

        public int MaintWipeInAsync(int speed)
        {
            Logger.Log("Maint WipeIn");
            return Send(_messageFactory.CreateMaintenanceWipeIn(speed, true));
        }

        public int InitAxisAsync(Axis axis)
        {
            Logger.Log($"Init {axis}");
            UnifiedLogger.Log($"Init {axis}");
            return Send(_messageFactory.CreateInitAxisMessage(axis, true));
        }

        public int MoveAxisAsync(Axis axis, float position, int speed)
        {
            Logger.Log($"Moving {axis} to position {position}");
            UnifiedLogger.Log($"Moving {axis} to position {position}");
            return Send(_messageFactory.CreateMoveAxisMessage(axis, position, speed, true));
        }

        public void AbortMoveAxis(Axis axis)
        {
            Logger.Log($"Abort move axis {axis}");
            Send(_messageFactory.CreateAbortMoveAxisMessage(axis));
        }

        public void EmergencyStop()
        {
            Logger.Log("Perform Emergency stop");
            Send(_messageFactory.CreateEmergencyStopMessage());
        }

        public void MotionPlanEnd(int lastTravelId, float zAxisMoveMicrons)
        {
            Logger.Log($"Send motion plan end to Fw: lastTravelId= {lastTravelId}, zAxisMoveMicrons= {zAxisMoveMicrons}");
            UnifiedLogger.Log($"Send motion plan end to Fw: lastTravelId= {lastTravelId}, zAxisMoveMicrons= {zAxisMoveMicrons}");
            Send(_messageFactory.CreateMotionPlanEndMessage(lastTravelId, zAxisMoveMicrons));
        }

        public void BofaEnable(bool enable)
        {
            Logger.Log($"Send bofa enable : = {enable} ");
            Send(_messageFactory.CreateEnableBofaMessage(enable));
        }

        public int SpinAxisAsync(Axis axis, float rps)
        {
            // Any speed within 0.0001 of zero is rejected. For example, 0.00005 throws while -0.5
            // spins the axis in reverse, and stopping goes through StopSpinAxisAsync instead.
            if (Math.Abs(rps) < 0.0001)
                throw new ArgumentException("rps");
            Logger.Log($"Setting axis {axis} RPS to {rps}");
            UnifiedLogger.Log($"Setting axis {axis} RPS to {rps}");
            return Send(_messageFactory.CreateSpinAxisMessage(axis, rps, true));
        }

        public int StopSpinAxisAsync(Axis axis)
        {
            Logger.Log($"Stopping spinning axis {axis}");
            UnifiedLogger.Log($"Stopping spinning axis {axis}");
            return Send(_messageFactory.CreateStopSpinAxisMessage(axis, true));
        }

        public int AbortSpinAxisAsync(Axis axis)
        {
            Logger.Log($"Abort spinning axis {axis}");
            UnifiedLogger.Log($"Abort spinning axis {axis}");
            return Send(_messageFactory.CreateAbortSpinAxisMessage(axis, true));
        }

        public int WaitAxisAsync(Axis axis)
        {
            Logger.Log($"Waiting for axis {axis} operation to complete");
            UnifiedLogger.Log($"Waiting for axis {axis} operation to complete");
            return Send(_messageFactory.CreateWaitAxisMessage(axis, true));
        }

        public void GetAxisStatus(Axis axis)
        {
            Logger.Log($"Getting axis {axis} status");
            Send(_messageFactory.CreateGetAxisStatusMessage(axis));
        }

        public int FireAll(bool[] channels, int frequenceHz, int numFires, int durationMs)
        {
            // The log counts the true entries, and a null array logs an empty count rather than
            // failing.
            Logger.Log($"Fire All on {channels?.Count(isOn => isOn)} channel(s), freq = {frequenceHz}, numFires = {numFires}, durationMs = {durationMs}");
            return Send(_messageFactory.CreateMaintenanceFireAll(channels, frequenceHz, numFires, durationMs, true));
        }

        public void ConfigurePressVac(bool enable)
        {
            Logger.Log("Setting PressVac enabled to " + enable);
            UnifiedLogger.Log("Setting PressVac enabled to " + enable);
            Send(_messageFactory.CreateEnablePressvacMessage(enable, false));
        }

        public void RetractMaterial(int channel, int numSteps)
        {
            Logger.Log($"Setting RetractMaterial for channel {channel} ({numSteps} steps)");
            Send(_messageFactory.CreateRetractMaterialMessage(channel, numSteps));
        }

        public void EnablePumpChannel(int channel, int bay)
        {
            // Restrictions are refreshed when the delegate is set. Otherwise the last fetched
            // array is used, and it must already exist.
            if (FillingRestrictionsDelegate != null)
            {
                _fillingRestrictions = FillingRestrictionsDelegate();
                Logger.Log("Restrictions Channels: " + string.Join(", ", _fillingRestrictions));
            }
            // A channel flagged true in the restrictions is skipped without a warning.
            if (!_fillingRestrictions[channel])
            {
                Logger.Log($"Setting Enable for bay {bay} and channel {channel}");
                Send(_messageFactory.CreateEnablePumpChannelSetMessage(channel, bay));
            }
        }

        public void SetBlockAutofill(bool[] channels)
        {
            // The array length must match the configured channel count exactly, so 4 channels need
            // exactly 4 flags.
            if (channels.Length != _machineConfiguration.NumberOfChannels)
                throw new ArgumentOutOfRangeException("channels");
            Logger.Log("Updating refill on all channels: " + string.Join(", ", channels));
            if (FillingRestrictionsDelegate != null)
            {
                _fillingRestrictions = FillingRestrictionsDelegate();
                Logger.Log("Restrictions Channels: " + string.Join(", ", _fillingRestrictions));
                // Restricted channels only produce a warning here. Their requested flags are still
                // copied below.
                for (int i = 0; i < _machineConfiguration.NumberOfChannels; i++)
                {
                    if (channels[i] && _fillingRestrictions[i])
                        Logger.Log(LogLevel.Warning, $"Tried to fill cartridge {i} but failed due to Material Manager's restriction on it");
                }
            }
            // Writes into the per-printhead flag list, which needs at least channels.Length
            // entries. Printheads must therefore have been created by a system status first.
            for (int i = 0; i < channels.Length; i++)
                _levelSenseChannelsEnabled[i] = channels[i];
            Logger.Log("Updated with restriction channels: " + string.Join(", ", _levelSenseChannelsEnabled));
            // Masks.CreateMask turns the flags into the integer sent as mds.ls.enable_mask.
            // SetParameters(resource) parses the same key back when the firmware reports it.
            var mask = Masks.CreateMask(_levelSenseChannelsEnabled.ToArray());
            Logger.Log($"mask = {mask}");
            var values = new Dictionary<string, object> { { "mds.ls.enable_mask", mask } };
            Send(_messageFactory.CreateParameterSetMessage(values));
        }

        public void SetHeaterSetpoints(int blockMilliDegC, int preheatMilliDegC)
        {
            // Both setpoints are in thousandths of a degree C, so 65000 means 65 degrees C.
            Logger.Log($"Setting block heater setpt to {blockMilliDegC}, preheat to {preheatMilliDegC}");
            UnifiedLogger.Log($"Setting block heater setpt to {blockMilliDegC}, preheat to {preheatMilliDegC}");
            Send(_messageFactory.CreateSetHeaterSetpointsMessage(blockMilliDegC, preheatMilliDegC));
        }

        public List<ValueTuple<int, int>> GetOutOfRangeLevelSensors(int minValue, int maxValue)
        {
            var outOfRange = new List<ValueTuple<int, int>>();
            foreach (var printhead in _printheads)
            {
                // The bounds are inclusive. With a minimum of 10 and a maximum of 90, levels 9 and
                // 91 are reported while 10 and 90 are not.
                if (printhead.MaterialReservoirStatus.Level < minValue || printhead.MaterialReservoirStatus.Level > maxValue)
                {
                    outOfRange.Add(new ValueTuple<int, int>(printhead.MaterialReservoirStatus.Channel, printhead.MaterialReservoirStatus.Level));
                }
            }
            return outOfRange;
        }

        public void SendSimulatedError()
        {
            Send(_messageFactory.CreateJsonRequest("error", "simulated_error", JsonMethod.Post));
        }

        public float MaxHeatersCurrentTemperature
        {
            get
            {
                // Starts at 0 and skips the preheater, so when every reading is negative the
                // result is 0.
                float maxTemperature = 0f;
                foreach (var heater in _blockHeaters)
                {
                    if (maxTemperature < heater.CurrentTemperature)
                        maxTemperature = heater.CurrentTemperature;
                }
                foreach (var printhead in _printheads)
                {
                    if (maxTemperature < printhead.Heater.CurrentTemperature)
                        maxTemperature = printhead.Heater.CurrentTemperature;
                }
                return maxTemperature;
            }
        }

        public float MinHeatersCurrentTemperature
        {
            get
            {
                // Starts from the preheater reading, so unlike the maximum, the minimum includes
                // the preheater.
                float minTemperature = _preHeater.CurrentTemperature;
                foreach (var heater in _blockHeaters)
                {
                    if (minTemperature > heater.CurrentTemperature)
                        minTemperature = heater.CurrentTemperature;
                }
                foreach (var printhead in _printheads)
                {
                    if (minTemperature > printhead.Heater.CurrentTemperature)
                        minTemperature = printhead.Heater.CurrentTemperature;
                }
                return minTemperature;
            }
        }

        public void SetWasteCuringDuty(int sideDuty, int topDuty)
        {
            UnifiedLogger.Log($"Set Waste led duty, side[{sideDuty}], top[{topDuty}]");
            Send(_messageFactory.CreateWasteLedDuty(sideDuty, topDuty));
        }

        public void AlongWasteCure(int ledDuty, int durationMs)
        {
            Logger.Log("Doing along waste cure");
            // Clients hear that curing is starting before the side LEDs turn on.
            lock (_printerClients)
            {
                foreach (IPrinterClient client in _printerClients)
                {
                    Logger.Log(LogLevel.Debug, "------------- AlongWasteCure  -------");
                    client.UpdateAlongWasteCuringStarting();
                }
            }
            // Turns the side duty on, blocks the calling thread for durationMs, then sets it to 0.
            // The top value of -1 is passed as is to the message factory.
            SetWasteCuringDuty(ledDuty, -1);
            Thread.Sleep(durationMs);
            SetWasteCuringDuty(0, -1);
        }

        public void FreezeWaste(int ledDuty, int durationMs)
        {
            Logger.Log("Doing freeze waste");
            // The mirror of AlongWasteCure: the side duty stays 0 while the top duty runs for
            // durationMs and then drops to 0. No clients are told.
            SetWasteCuringDuty(0, ledDuty);
            Thread.Sleep(durationMs);
            SetWasteCuringDuty(0, 0);
        }

        public int PostPrintUvScanning(float boundingRMin, float boundingRMax, float uvIntensity, float uvLedLength, int uvScanningNumRevs, float uvScanningPlatterDecrement)
        {
            Logger.Log(LogLevel.Debug, $"BoundingRMin = {boundingRMin}, BoundingRMax = {boundingRMax}, UvIntensity = {uvIntensity}, UvLedLength = {uvLedLength}, UvScanningNumRevs = {uvScanningNumRevs}, UvScanningPlatterDecrement = {uvScanningPlatterDecrement}");
            return Send(_messageFactory.CreatePostPrintUvScanning(boundingRMin, boundingRMax, uvIntensity, uvLedLength, uvScanningNumRevs, uvScanningPlatterDecrement, true));
        }

        public int AirBlast(int pressureMilliPsi, int buildSpeed, int buildTimeoutMs, int purgeTimeMs, int purgeSpeed, int recoverSpeed, uint atmosValveMs, uint recoverMilliPsi, uint finalSwitchMs)
        {
            return Send(_messageFactory.CreateAirBlast(pressureMilliPsi, buildSpeed, buildTimeoutMs, purgeTimeMs, purgeSpeed, recoverSpeed, atmosValveMs, recoverMilliPsi, finalSwitchMs, true));
        }

        public int AirBlastFinalize()
        {
            return Send(_messageFactory.CreateAirBlastFinalize(true));
        }

        public void WriteHeadboardReg(uint address, uint value)
        {
            Send(_messageFactory.CreateWriteHeadboardRegMessage(address, value));
        }

        public int PowerDown(uint timeout, bool movePrintheadToSs)
        {
            Logger.Log(LogLevel.Debug, $"PowerDown with  PowerDown = {timeout} , movePrintheadToSs = {movePrintheadToSs}");
            return Send(_messageFactory.CreatePowerDownMessage(true, timeout, movePrintheadToSs));
        }

        public int PowerCycle(bool isPowerCycleRestricted, uint timeout, bool movePrintheadToSs)
        {
            Logger.Log(LogLevel.Debug, $"PowerCycle with  isPowerCycleRestricted = {isPowerCycleRestricted} , timeout = {timeout}, movePrintheadToSs = {movePrintheadToSs}");
            // When power cycling is restricted, the call becomes a power-down with the same
            // timeout and move flag.
            if (isPowerCycleRestricted)
                return PowerDown(timeout, movePrintheadToSs);
            return Send(_messageFactory.CreatePowerCycleMessage(true, timeout, movePrintheadToSs));
        }

        public void ReadHeadboardReg(int address)
        {
            Send(_messageFactory.CreateReadHeadboardRegMessage(address));
        }

        public void ClearHdbSpiInterrupts()
        {
            Send(_messageFactory.CreateClearHeadboardSpiInterruptsMessage());
        }

        public int SetHeadboardVpp(int head, int milliVolts)
        {
            return Send(_messageFactory.CreateSetHeadboardVppMessage(head, milliVolts, true));
        }

        public void SetHeadboardWaveform(int head, int numPulses, int fall1TenNs, int dwell1TenNs, int delay1TenNs, int width2TenNs, int mn2TenNs, int hin2TenNs, int statesDelayTenNs)
        {
            Send(_messageFactory.CreateSetHeadboardWaveformMessage(head, numPulses, fall1TenNs, dwell1TenNs, delay1TenNs, width2TenNs, mn2TenNs, hin2TenNs, statesDelayTenNs, false));
        }

        public int LockUnlockDoor(bool lockDoor)
        {
            var action = lockDoor ? "lock" : "unlock";
            UnifiedLogger.Log("Send " + action + " to the door");
            return Send(_messageFactory.CreateLockUnlockDoorMessage(lockDoor, true));
        }

        public void SetMainUvIntensity(int intensity)
        {
            UnifiedLogger.Log("Set UV intensity " + intensity);
            Send(_messageFactory.CreateSetMainUvIntensityMessage(intensity, false));
        }

        public void SetHeaterState(int state)
        {
            Send(_messageFactory.CreateSetHeaterStateMessage(state, false));
        }

        public void SetLevelSenseState(MdsLevelSenseState state)
        {
            Send(_messageFactory.CreateSetLevelSenseStateMessage((int)state, false));
        }

        public void DisableAxis(Axis axis)
        {
            Logger.Log("Disabling Axis " + axis);
            UnifiedLogger.Log("Disabling Axis " + axis);
            Send(_messageFactory.CreateDisableAxisMessage(axis, false));
        }

        public int CalibrateVacuum()
        {
            return Send(_messageFactory.CreateCalibrateVacuumMessage(true));
        }

        public int CalibratePressure()
        {
            return Send(_messageFactory.CreateCalibratePressureMessage(true));
        }

        public int CalibrateBlockFloodDetector()
        {
            return Send(_messageFactory.CreateCalibrateBlockFloodMessage(true));
        }

        public void SetEnvironmentControlState(EnvironmentControlState state)
        {
            Logger.Log($"SetEnvironmentControlState to {state}");
            // The local state changes before sending, so it is updated even when Send skips the
            // message.
            EnvironmentControlState = state;
            Send(_messageFactory.CreateSetEnvironmentControlStateMessage(state, false));
        }

        public void SetEnvironmentZoneFanDutyCycle(int zone, int dutyCycle)
        {
            Send(_messageFactory.CreateSetEnvironmentZoneFanDutyCycleMessage(zone, dutyCycle, false));
        }

        public void SetFanDutyCycle(int fan, int dutyCycle)
        {
            Logger.Log($"Set Fan {fan} duty cycle to {dutyCycle}");
            UnifiedLogger.Log($"Set Fan {fan} duty cycle to {dutyCycle}");
            Send(_messageFactory.CreateSetFanDutyCycleMessage(fan, dutyCycle, false));
        }

        public void SetEnvironmentLedStrips(int stripMask, int red, int green, int blue)
        {
            foreach (var strip in RgbLedStrips)
            {
                // Shift binds tighter than &, so each strip tests its own bit. For example, mask 5
                // (binary 101) updates strips 0 and 2 and leaves strip 1.
                if ((stripMask & 1 << strip.Index) == 0)
                    continue;
                strip.Red = red;
                strip.Green = green;
                strip.Blue = blue;
                UnifiedLogger.Log($"Set environment led strip {strip.Index} to R{red} G{green} B{blue} RGB={strip.RgbValue}");
            }
            // One message carries the whole mask, so the firmware receives the same mask that was
            // applied locally.
            Send(_messageFactory.CreateSetEnvironmentLedsMessage(stripMask, red, green, blue, false));
        }

        public void LevelSenseMovePump(int pump, int steps)
        {
            if (FillingRestrictionsDelegate != null)
            {
                _fillingRestrictions = FillingRestrictionsDelegate();
                Logger.Log("Restrictions Channels: " + string.Join(", ", _fillingRestrictions));
            }
            // Indexed by pump here, where EnablePumpChannel indexes by channel. A true entry skips
            // the move without a warning.
            if (!_fillingRestrictions[pump])
            {
                Logger.Log($"LevelSenseMovePump for channel {pump}, steps {steps}");
                Send(_messageFactory.CreateLevelSenseMovePumpMessage(pump, steps, true));
            }
        }

        public void MovePump(int pumpId, int speed)
        {
            Logger.Log($"MovePump for pumpId {pumpId}, speed {speed} (mrps)");
            UnifiedLogger.Log($"MovePump for pumpId {pumpId}, speed {speed} (mrps)");
            Send(_messageFactory.CreateMovePumpMessage(pumpId, speed, false));
        }

        public void PressvacPumpSpin(float rps)
        {
            UnifiedLogger.Log($"Vacuum pump speed set {rps} Rps");
            Send(_messageFactory.CreateSpinPressvacPumpMessage(rps, true));
        }

        public void PressvacSetValve(int valve, bool on)
        {
            var state = on ? bool.TrueString : bool.FalseString;
            UnifiedLogger.Log($"Vacuum valve {valve} turn {state}");
            Send(_messageFactory.CreateSetValveMessage(valve, on, true));
        }

        public int CalibrateCartridgeLevelSensors()
        {
            return Send(_messageFactory.CreateCalibrateCartridgeLevelSensorsMessage(true));
        }

        public int CalibrateCartridgeNeedles()
        {
            return Send(_messageFactory.CreateCalibrateCartridgeNeedlesMessage(true));
        }

        public int HeadboardBitSerDes(int numberOfRWCycles)
        {
            Logger.Log($"HeadboardBitSerDes {numberOfRWCycles}");
            return Send(_messageFactory.CreateHeadboardBitSerDesMessage(numberOfRWCycles, true));
        }

        public void PrintheadInfoRead(int head)
        {
            // Enqueued before sending, so replies pair with requests in the order they were made.
            _printHeadInfoRequestList.Enqueue(head);
            Logger.Log(LogLevel.Debug, $"Request info for PH {head}");
            Send(_messageFactory.CreatePrintHeadInfoReadMessage(head, false));
        }

        public void PrintheadSerialNumberRead(int head)
        {
            Send(_messageFactory.CreatePrintHeadSerialNumberMessage(head, false));
        }

        public void HeadboardInfoRead()
        {
            Send(_messageFactory.CreateHeadboardInfoReadMessage(false));
        }

        public void PrintheadInfoSetInstalledDate(int head)
        {
            // The date is the current Unix timestamp taken at call time.
            Send(_messageFactory.CreatePrintHeadInfoSetInstallDateMessage(head, UnixTimeConverter.GetCurrentUnixTimestamp(), false));
        }

        public void PrintheadInfoSetRemovedDate(int head)
        {
            Send(_messageFactory.CreatePrintHeadInfoSetReplacedDateMessage(head, UnixTimeConverter.GetCurrentUnixTimestamp(), false));
        }

        public void PrintheadInfoUpdateMaterialLog(int channel, int materialId)
        {
            Send(_messageFactory.CreatePrintHeadInfoSetCurrentMaterialMessage(channel, materialId, UnixTimeConverter.GetCurrentUnixTimestamp(), false));
        }

        public void PrintheadInfoUpdateSingleDropVppLog(int channel, float vppVolts)
        {
            // Volts become whole millivolts, rounded. For example, 21.4 V is sent as 21400 and
            // 1.2346 V as 1235.
            Send(_messageFactory.CreatePrintHeadInfoUpdateVppCalMessage(channel, true, (int)Math.Round(vppVolts * 1000f), UnixTimeConverter.GetCurrentUnixTimestamp(), false));
        }

        public void PrintheadInfoUpdateDoubleDropVppLog(int channel, float vppVolts)
        {
            Send(_messageFactory.CreatePrintHeadInfoUpdateVppCalMessage(channel, false, (int)Math.Round(vppVolts * 1000f), UnixTimeConverter.GetCurrentUnixTimestamp(), false));
        }

        public void GetActiveErrors()
        {
            Logger.Log("Calling GetActiveErrors");
            Send(_messageFactory.CreateGetActiveErrorsMessage());
        }

        public void RaiseActiveErrors()
        {
            Logger.Log("Calling RaiseActiveErrors");
            Send(_messageFactory.CreateRaiseActiveErrorsMessage());
        }

        public IPrintheadInfoResource GetPrintheadInfo(int slot)
        {
            // Returns null for a slot with no info yet. Before any printhead info has arrived the
            // list itself is null, and FirstOrDefault then throws ArgumentNullException.
            return _printheadInfoList.FirstOrDefault(info => info.Location == slot);
        }

        public void GetAllParameters()
        {
            Send(_messageFactory.CreateParameterGetAllMessage());
        }

        public int SetPositionCompensationTables(Axis axis, string jsonAxisData)
        {
            return Send(_messageFactory.CreateSetAxisPositionCompensationTables(axis, jsonAxisData));
        }

        public int GetPositionCompensationTables(Axis axis)
        {
            return Send(_messageFactory.CreateGetAxisPositionCompensationTables(axis));
        }

        public void SendTravelDoneSyncMessage()
        {
            Logger.Log("Calling TravelDoneSync");
            Send(_messageFactory.CreateGetTravelDoneSyncMessage());
        }

        public void ResetLastPrintedTravel()
        {
            // LastPrintedTravel rises again from travel-done resources. Sync resources only move
            // it forward.
            LastPrintedTravel = 0;
            TravelIdToPause = -1;
        }
        
        public bool IsResearchPackageLicensed { get; set; }

        /// <summary>
        /// The single send path for every command. It returns -1 when the message is skipped or the
        /// board object is disposed, and otherwise the async id that the board's Send reports.
        /// </summary>
        private int Send(IMessage message)
        {
            try
            {
                // Checked before taking any lock, so a disconnected or disposing printer returns
                // at once.
                if (!(IsConnected || DuringReconnection) || IsDisposing)
                {
                    Logger.Log(LogLevel.Warning, $"Don't send since Printer Connected = {IsConnected}, DuringReconnection = {DuringReconnection}, Disposing = {IsDisposing}");
                    return -1;
                }
                // The null check comes after the connection check, so a null message while
                // disconnected returns -1 instead of throwing.
                if (message == null)
                    throw new ArgumentNullException(nameof(message));

                // Only JSON request messages marked Async take the async path. Every other message
                // goes through the plain lock.
                var isAsync = (message as IJsonRequestMessage)?.Async ?? false;
                // The separate locks mean a plain message never queues behind an async command
                // that is waiting for its predecessor.
                var sendLock = isAsync ? _sendAsyncLock : _sendLock;
                lock (sendLock)
                {
                    // A second async command waits for the first one's reply for up to
                    // MaxCommandTimeSeconds and then goes out regardless.
                    if (isAsync && AsyncCommandInProgress)
                    {
                        // Checked again because the connection or disposal state may have changed
                        // while this thread waited for the lock.
                        if (!(IsConnected || DuringReconnection) || IsDisposing)
                        {
                            Logger.Log(LogLevel.Warning, $"Don't send since Printer Connected = {IsConnected}, DuringReconnection = {DuringReconnection}, Disposing = {IsDisposing}");
                            return -1;
                        }
                        WaitUntilAsyncCommandComplete(TimeSpan.FromSeconds(MaxCommandTimeSeconds));
                    }

                    int asyncId;
                    bool sent;
                    if (isAsync)
                    {
                        // This lock is held across the board send and the flag update. A fast
                        // reply blocks on the same lock in OnAsyncResponseReceived, so it cannot
                        // clear the flag before the flag is set.
                        lock (_waitForAsyncIdLock)
                        {
                            _mainBoard.Send(message, out sent, out asyncId);
                            // An id of zero or less leaves the flag false, so a rejected async
                            // command does not make the next one wait.
                            AsyncCommandInProgress = asyncId > 0;
                        }
                    }
                    else
                    {
                        _mainBoard.Send(message, out sent, out asyncId);
                    }
                    return asyncId;
                }
            }
            catch (ObjectDisposedException)
            {
                // The board can be disposed underneath this object, and that case returns the same
                // -1 as a skipped send.
                Logger.Log(LogLevel.Error, "Object has been disposed");
                return -1;
            }
        }

        private void WaitUntilAsyncCommandComplete(TimeSpan timeToWait)
        {
            if (!AsyncCommandInProgress) return;
            Logger.Log(LogLevel.Debug, "Waiting for previous async command to complete...");
            // Uses wall-clock time and checks every 100 ms, so a 20 s limit means about 200
            // checks. When it runs out, the method logs and returns, and the caller sends anyway.
            var deadline = DateTime.Now + timeToWait;
            while (AsyncCommandInProgress)
            {
                Task.Delay(100).Wait();
                if (deadline <= DateTime.Now)
                    break;
            }
            if (!AsyncCommandInProgress)
                Logger.Log(LogLevel.Debug, "Async command complete");
            else
                Logger.Log(LogLevel.Error, "Timeout waiting for async command to complete");
        }

        private void StartPollingForStatus()
        {
            _statusTimer.Start();
        }

        private void StartPollingForCartridgesStatus()
        {
            _cartridgesStatusTimer.Start();
        }

        private void StopPollingForStatus()
        {
            _statusTimer.Stop();
            // Blocks the caller for one timer interval after stopping, in milliseconds, so an
            // interval of 500 holds the caller for half a second.
            Task.Delay(TimeSpan.FromMilliseconds(_statusTimer.Interval)).Wait();
        }

        private void StopPollingForCartridgesStatus()
        {
            _cartridgesStatusTimer.Stop();
            Task.Delay(TimeSpan.FromMilliseconds(_cartridgesStatusTimer.Interval)).Wait();
        }

        #region Messaging

        private string ToHex(uint value)
        {
            // Formats as eight lower-case hex digits, so 3054 becomes 0x00000bee.
            return $"0x{value:x8}";
        }

        private void OnMessageRouterResourceReceived(object sender, ResourceEventArgs<IResource> e)
        {
            // One resource can match several of the checks below, and they run in order. Early
            // returns in the cartridge, version, active-error and printhead-info branches also
            // skip the error check at the end.
            var systemStatusResource = e.Resource as ISystemStatusResource;
            if (systemStatusResource != null)
            {
                // Only queues the status. The status thread does the work, so the router thread is
                // not held up by part updates.
                UpdateStatus(systemStatusResource);
            }

            var cartridgesStatusResource = e.Resource as ICartridgesStatusResource;
            if (cartridgesStatusResource != null)
            {
                // Cartridge data is dropped while running the bootloader, once a firmware update
                // has started, or when the firmware image does not match the machine type.
                if (RunningBootloader || _isStartedFwUpdate || !_isFwImageMatch)
                    return;
                UpdateCartridgesStatus(cartridgesStatusResource);
            }

            var pumpOrderResource = e.Resource as IUtilsPumpOrderResource;
            if (pumpOrderResource != null)
            {
                UpdatePumpOrder(pumpOrderResource);
            }

            var headBoardVersion = String.Empty;
            if (e.Resource is IVersionResource)
            {
                // Version is assigned before the stabilization gate, so the property and the board
                // restrictions update even for a response that the gate stops.
                Version = e.Resource as IVersionResource;
                _fwVersionTimeStamp = Convert.ToInt32(Version.TimeStamp);
                Logger.Log(LogLevel.Debug, $"Version response TimeStamp {_fwVersionTimeStamp}, Version response MachineTypeFw {Version.MachineTypeFw} FwVersionStabilizationTime {_fwVersionStabilizationTime}");
                // Wakes VersionStabilization, which compares the timestamp just stored against the
                // threshold.
                _versionStabilization.Set();
                // A response with both an empty machine type and a -1 timestamp skips the gate.
                // Any other response stops here while its timestamp is below the threshold, so
                // with a threshold of 5000, a timestamp of 3000 returns and 6000 continues.
                if ((Version.MachineTypeFw != String.Empty) || (_fwVersionTimeStamp != -1)) //Old version was without machine type and timestamp or in simulation time stamp equal -1
                {
                    if (_fwVersionTimeStamp < _fwVersionStabilizationTime)
                    {
                      return;
                    }
                }

                // Each headboard byte is written as two hex digits, so values 10, 11, 12 and 255
                // give 0A-0B-0C_VFF.
                headBoardVersion = headBoardVersion + Version.Headboard.Day.ToString("X2") + "-";
                headBoardVersion = headBoardVersion + Version.Headboard.Month.ToString("X2") + "-";
                headBoardVersion = headBoardVersion + Version.Headboard.Year.ToString("X2") + "_";
                headBoardVersion = headBoardVersion + "V" + Version.Headboard.Version.ToString("X2");

                // The machine type and the image match are settled before clients hear that a
                // version arrived.
                RetrieveMachineTypeByVersion();

                foreach (IPrinterStatusClient client in _printerStatusClients.ToList())  
                     client.UpdateGotVersion();

                var versionInfo = $"ProjectName = {Version.ProjectName}, MachineTypeFw = {Version.MachineTypeFw}, Head board version = {headBoardVersion}, Firmware version = {Version.FirmwareVersion}, Main board FPGA version = {Version.MainBoardFpgaVersion}, EXB version = {Version.ExpansionBoardVersion}, Secondary board version = {Version.CurrentSecondaryBoard}, Main board hardware revision = {Version.BoardRevision}, Head board hardware revision = {Version.Headboard.AssemblyVersion}";
                Logger.Log(LogLevel.Debug, versionInfo);
                UnifiedLogger.Log(versionInfo);
                // Reset followed by Set leaves the manual event signaled. Current waiters are
                // released and later waiters return at once.
                _versionResponseArrived.Reset();
                _versionResponseArrived.Set();
            }

            if (e.Resource is IPrintTravelDoneResource)
            {
                var travelDone = e.Resource as IPrintTravelDoneResource;
                if (travelDone != null)
                {
                    // Clients get the travel id and platter position before LastPrintedTravel
                    // changes. A plain travel-done resource may move that value backwards.
                    lock (_printerClients)
                    {
                        foreach (IPrinterClient client in _printerClients)
                        {
                            client.UpdateTravelDone(travelDone.TravelId, travelDone.PlatterPosition);
                        }
                    }
                    LastPrintedTravel = travelDone.TravelId;                   
                }
            }

            if (e.Resource is IPrintTravelDoneSyncResource)
            {
                var travelDoneSync = e.Resource as IPrintTravelDoneSyncResource;
                if (travelDoneSync != null)
                {
                    lock (_printerClients)
                    {
                        foreach (IPrinterClient client in _printerClients)
                        {
                            client.UpdateTravelDoneSync(travelDoneSync.TravelId, travelDoneSync.PlatterPosition);
                        }
                    }
                    // Sync only moves the marker forward, so with 40 stored, a sync for travel 35
                    // leaves 40.
                    if (LastPrintedTravel < travelDoneSync.TravelId)
                        LastPrintedTravel = travelDoneSync.TravelId;
                }
            }

            if (e.Resource is IMainBoardTravelQueueEmptyResource)
            {
                var mainBoardTravelQueueEmpty = e.Resource as IMainBoardTravelQueueEmptyResource;
                lock (_printerClients)
                {
                    foreach (IPrinterClient client in _printerClients)
                    {
                        client.UpdateMainBoardTravelQueueEmpty();
                    }
                }
            }

             if (e.Resource is IMechPlatterMoveZResource)
            {
                var mechPlatterzMove = e.Resource as IMechPlatterMoveZResource;
                if (mechPlatterzMove != null)
                {
                    lock (_printerClients)
                    {
                        foreach (IPrinterClient client in _printerClients)
                        {
                            client.UpdateMechPlatterMoveZ(mechPlatterzMove.PlatterPosition);
                        }
                    }                    
                }
            }
                     
            if (e.Resource is ILastTravelBeforeIjmResource)
            {               
                var newTravelIdToPause = e.Resource as ILastTravelBeforeIjmResource;
                if (newTravelIdToPause != null)
                {
                    // Clients are told the travel id before TravelIdToPause is stored.
                    lock (_printerClients)
                    {
                        foreach (IPrinterClient client in _printerClients)
                        {
                            client.UpdateLastTravelBeforeIjm(newTravelIdToPause.TravelId);
                        }
                    }
                    TravelIdToPause = newTravelIdToPause.TravelId;                   
                }
            }

            if (e.Resource is IParameterValueResource)
            {
                Logger.Log(LogLevel.Info, "~~~ Parameter value resource received from FW");
                // Local state from the values, such as level-sense flags and counters, is updated
                // first, then ParametersReceived is raised, then printer clients are told.
                SetParameters(e.Resource as IParameterValueResource);
                ParametersReceived.RaiseEvent(this, new ParameterEventArgs((e.Resource as IParameterValueResource).Values));

                lock (_printerClients)
                {
                    foreach (IPrinterClient client in _printerClients)
                    {
                        client.UpdateParameterReceive((e.Resource as IParameterValueResource).Values);
                    }
                }
            }

            if (e.Resource is IActiveFirmwareErrorsResource)
            {
                var activeErrorsTable = (e.Resource as IActiveFirmwareErrorsResource).ErrorTable;
                // With a table present, clients are told and the handler returns, so the
                // resource's own Error field is not raised. A null table falls through to the
                // later checks.
                if (activeErrorsTable != null)
                {
                    lock (_printerClients)
                    {
                        foreach (IPrinterClient client in _printerClients)
                        {
                            client.UpdateActiveErrorReady(activeErrorsTable);
                        }
                    }
                    return;
                }
            }

            if (e.Resource is IHeadboardInfoResource)
            {
                Logger.Log(LogLevel.Debug, "Got Hdb Info Resource!");
                HeadboardInfo = e.Resource as IHeadboardInfoResource;          
            }

            if (e.Resource is IHeadSerialNumberResource)
            {
                Logger.Log(LogLevel.Debug, "Got Hdb Serial number!");
                var serialNumberInfo = e.Resource as IHeadSerialNumberResource;
                // Created on the first serial-number reply.
                if (_headSerialNumberResource == null)
                {
                    _headSerialNumberResource = new List<IHeadSerialNumberResource>();
                    Logger.Log(LogLevel.Debug, "New _headSerialNumberResource!");
                }
                // A head not yet in the list is appended. A known head's entry is replaced at the
                // position given by its HeadIndex.
                var listItem = _headSerialNumberResource.FirstOrDefault(info => info.HeadIndex == serialNumberInfo.HeadIndex);
                if (listItem == null)
                {
                    Logger.Log(LogLevel.Debug, $"listItem is null for {serialNumberInfo.HeadIndex}");
                    _headSerialNumberResource.Add(serialNumberInfo);
                    Logger.Log(LogLevel.Debug, $"num of items  {_headSerialNumberResource.Count}");
                }
                else
                {
                    _headSerialNumberResource[listItem.HeadIndex] = serialNumberInfo;
                    Logger.Log(LogLevel.Debug, $"Update _headSerialNumberResource for head  {serialNumberInfo.HeadIndex}");
                    Logger.Log(LogLevel.Debug, $"num of items  {_headSerialNumberResource.Count}");
                }

                // Signals once the list holds one entry per configured head, such as 4 of 4, and
                // needs MachineConfiguration to be set. After that, each later serial reply
                // signals again, because the count stays equal.
                if (_headSerialNumberResource.Count == this._machineConfiguration.NumberOfHeads)
                {
                    Logger.Log(LogLevel.Debug, $"num of items  {_headSerialNumberResource.Count} , _printHeadsSerialNumberReady");
                    Logger.Log(LogLevel.Debug,
                        "EEPROM HEADS S/N " + string.Join(", ", this._headSerialNumberResource.Select(headInfo => headInfo.SerialNumbers)));

                    foreach (IPrinterStatusClient client in _printerStatusClients.ToList())   
                        client.UpdateGotPrintHeadsSerialNumber();

                    // Unblock the waiting (if any) for print heads serial numbers arrival

                    _printHeadsSerialNumberReady.Reset();
                    _printHeadsSerialNumberReady.Set();
                }
            }

            if (e.Resource is IPrintheadInfoResource)
            {
                // Printhead info is dropped while the bootloader runs, and that return also skips
                // the error check at the end.
                if (RunningBootloader)
                    return;
                Logger.Log(LogLevel.Trace, "Got Printhead Info Resource!");
                var headInfo = e.Resource as IPrintheadInfoResource;
                if (_printheadInfoList == null)
                    _printheadInfoList = new List<IPrintheadInfoResource>();
                
                int requestedPhIndex;
                // Pairs this reply with the oldest outstanding request. When the queue is empty,
                // requestedPhIndex keeps its default of 0.
                if (_printHeadInfoRequestList.TryDequeue(out requestedPhIndex))
                {
                    Logger.Log(LogLevel.Debug, $"Expected info for PH {requestedPhIndex}");
                }
                else
                {
                    Logger.Log(LogLevel.Debug, $"Info for a PH arrived, but was not registered");
                }

                // Valid locations run from 0 to NumberOfHeads minus 1.
                if (headInfo.Location >= _machineConfiguration.NumberOfHeads || headInfo.Location < 0)
                {
                    Logger.Log(LogLevel.Error, $"Received info for PH {headInfo.Location}");
                    // The corruption error is raised unless the firmware reports machine type 0,
                    // and an empty machine type counts as raising.
                    if ((Version.MachineTypeFw == string.Empty) || (Convert.ToInt32(Version.MachineTypeFw) != 0))
                    {
                        // The requested index picks which head's error is raised. With 4 heads, a
                        // request for 2 raises entry 2, while a request for 7 falls back to entry
                        // 0.
                        int errorHandlingIndex = (requestedPhIndex < 0 || requestedPhIndex >= _machineConfiguration.NumberOfHeads) ? 0 : requestedPhIndex;
                        _errorHandler.OnError(this, new ErrorEventArgs(CycloneErrorsAlerts.PrintheadDataCorrupted[errorHandlingIndex].Code));
                    }
                }
                else
                {
                    // A new location is added and an existing one replaced only when its content
                    // differs. Clients are told about the location in both cases.
                    var currentHead = _printheadInfoList.FirstOrDefault(p => p.Location == headInfo.Location);
                    if (currentHead == null)
                    {
                        _printheadInfoList.Add(headInfo);
                        lock (_printerClients)
                        {
                            foreach (IPrinterClient client in _printerClients)
                            {
                                client.UpdatePrintHeadInfo(headInfo.Location);
                            }
                        }
                    }
                    else if (!currentHead.IsEqual(headInfo))
                    {
                        _printheadInfoList[_printheadInfoList.IndexOf(currentHead)] = headInfo;
                        lock (_printerClients)
                        {
                            foreach (IPrinterClient client in _printerClients)
                            {
                                client.UpdatePrintHeadInfo(headInfo.Location);
                            }
                        }
                    }
                }
            }

            if (e.Resource is IAxisTablesResource)
            {
                var axisCompensationTablesReceived = e.Resource as IAxisTablesResource;
                // Tables with no JSON data are not passed on.
                if (axisCompensationTablesReceived.JsonTableData != null)
                {
                    lock (_printerClients)
                    {
                        foreach (IPrinterClient client in _printerClients)
                        {
                            client.UpdateAxisCompensationTableReceived(axisCompensationTablesReceived.JsonTableData);
                        }
                    }
                }
            }
            if (e.Resource is ITravelAppendResource)
            {
                // Stores the result before signaling, so AppendTravels reads the value that
                // belongs to this reply.
                _travelAppendSuccess = (e.Resource as ITravelAppendResource).IsSuccessful;
                _travelAppendSuccessUpdated.Set();
            }
            // Any resource type with a non-zero error code reaches the error handler through the
            // Error event, unless an earlier branch returned.
            if (e.Resource.Error != 0 )
            {
                ErrorData[] errors = new ErrorData[1];
                errors[0] = new ErrorData(e.Resource.Error);
                Error.RaiseEvent(this, new ErrorEventArgs(errors));
            }

        }

        private bool IsDisposing
        {
            get { return _isDisposing; }
            set
            {
                if (value == _isDisposing) return;
                _isDisposing = value;
                NotifyPropertyChanged();
            }
        }

        private void SetParameters(IParameterValueResource resource)
        {
            // The firmware mask is parsed back into per-channel flags. Masks.ParseMask must return
            // at least as many bits as there are printhead flags, or this throws
            // InvalidOperationException.
            if (resource.Values.ContainsKey("mds.ls.enable_mask"))
            {
                var value = resource.Values["mds.ls.enable_mask"];
                // The casts assume the values arrive boxed as long. A boxed value of any other
                // type makes the unboxing throw.
                var mask = (int)(long)value;
                var bits = Masks.ParseMask(mask);
                if (bits.Length < _levelSenseChannelsEnabled.Count)
                    throw new InvalidOperationException("Invalid mask: " + value);
                for (int i = 0; i < _levelSenseChannelsEnabled.Count; i++)
                {
                    _levelSenseChannelsEnabled[i] = bits[i];
                }
            }
            if (resource.Values.ContainsKey("system.printed_travels"))
            {
                var value = resource.Values["system.printed_travels"];
                // These setters raise change events and tell status clients only when the value
                // actually changes.
                PrintedTravels = (long)value;
            }
            if (resource.Values.ContainsKey("maint.num_wipes_current_wiper"))
            {
                var value = resource.Values["maint.num_wipes_current_wiper"];
                NumWipes = (long)value;
            }
            

        }

        private void OnMainBoardPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "IsConnected":
                    // Any IsConnected change clears the reset flag. During a reconnection the
                    // connection handling is skipped, but listeners are still told.
                    _isReset = false;
                    if (!_mainBoard.DuringReconnection)
                        HandleMainBoardConnectionChanged();
                    NotifyPropertyChanged(e.PropertyName);
                    WithValuePropertyChanged?.RaiseEvent(this, new PropertyChangedWithValueEventArgs(e.PropertyName, IsConnected));
                    break;
                default:
                    break;
            }
        }

        private void OnSafetyPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                // Only a door change tells status clients and raises PropertyChanged. Lock changes
                // reach only SafetyPropertyChanged.
                case "Doors":
                    foreach (IPrinterStatusClient client in _printerStatusClients.ToList())   
                        client.UpdateDoors();
                    NotifyPropertyChanged(e.PropertyName);
                    SafetyPropertyChanged?.RaiseEvent(this, new PropertyChangedWithValueEventArgs(e.PropertyName, _safety.Doors));
                    break;
                case "LockPowered":
                    SafetyPropertyChanged?.RaiseEvent(this, new PropertyChangedWithValueEventArgs(e.PropertyName, _safety.LockPowered));
                    break;
                case "LockActive":
                    SafetyPropertyChanged?.RaiseEvent(this, new PropertyChangedWithValueEventArgs(e.PropertyName, _safety.LockActive));
                    break;
                default:
                    break;
            }
        }

        private void OnMaintenancePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "ServiceStationOpen":
                    // Status clients are told first. The value-carrying event then sends false
                    // when Maintenance is null.
                    foreach (IPrinterStatusClient client in _printerStatusClients.ToList())   
                        client.UpdateServiceStationOpen();
                    NotifyPropertyChanged(e.PropertyName);
                    WithValuePropertyChanged?.RaiseEvent(this, new PropertyChangedWithValueEventArgs(e.PropertyName, this.Maintenance?.ServiceStationOpen ?? false));
                    break;
                default:
                    break;
            }
        }

        private void OnBlockHeaterPropertyChanged(object sender, PropertyChangedEventArgs e, int channel)
        {
            // The heater is found again by channel on every change, and the channel comes from the
            // closure made at creation.
            var heater = _blockHeaters.FirstOrDefault(p => p.Channel == channel);
            switch (e.PropertyName)
            {
                case "CurrentTemperature":
                    BlockHeaterPropertyChanged?.RaiseEvent(this, new PropertyChangedWithValueWithChannelEventArgs(e.PropertyName, heater.CurrentTemperature, channel));
                    break;
                case "SetTemperature":
                    BlockHeaterPropertyChanged?.RaiseEvent(this, new PropertyChangedWithValueWithChannelEventArgs(e.PropertyName, heater.SetTemperature, channel));
                    break;
                case "Pwm":
                    BlockHeaterPropertyChanged?.RaiseEvent(this, new PropertyChangedWithValueWithChannelEventArgs(e.PropertyName, heater.Pwm, channel));
                    break;
                case "AtTemperature":
                    BlockHeaterPropertyChanged?.RaiseEvent(this, new PropertyChangedWithValueWithChannelEventArgs(e.PropertyName, heater.AtTemperature, channel));
                    break;
                default:
                    break;
            }
        }

        private void OnPreHeaterPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "CurrentTemperature":
                    PreHeaterPropertyChanged?.RaiseEvent(this, new PropertyChangedWithValueEventArgs(e.PropertyName, _preHeater.CurrentTemperature));
                    break;
                case "SetTemperature":
                    PreHeaterPropertyChanged?.RaiseEvent(this, new PropertyChangedWithValueEventArgs(e.PropertyName, _preHeater.SetTemperature));
                    break;
                case "Pwm":
                    PreHeaterPropertyChanged?.RaiseEvent(this, new PropertyChangedWithValueEventArgs(e.PropertyName, _preHeater.Pwm));
                    break;
                case "AtTemperature":
                    PreHeaterPropertyChanged?.RaiseEvent(this, new PropertyChangedWithValueEventArgs(e.PropertyName, _preHeater.AtTemperature));
                    break;
                default:
                    break;
            }
        }

        private void OnPrintheadPropertyChanged(object sender, PropertyChangedEventArgs e, int channel)
        {
            // The printhead is looked up by the channel captured at creation. Its reservoir and
            // heater properties are republished under the same names.
            var printhead = _printheads.FirstOrDefault(p => p.Channel == channel);
            switch (e.PropertyName)
            {
                case "CurrentTemperature":
                    PrintheadPropertyChanged?.RaiseEvent(this, new PropertyChangedWithValueWithChannelEventArgs(e.PropertyName, printhead.Heater.CurrentTemperature, channel));
                    break;
                case "SetTemperature":
                    PrintheadPropertyChanged?.RaiseEvent(this, new PropertyChangedWithValueWithChannelEventArgs(e.PropertyName, printhead.Heater.SetTemperature, channel));
                    break;
                case "Pwm":
                    PrintheadPropertyChanged?.RaiseEvent(this, new PropertyChangedWithValueWithChannelEventArgs(e.PropertyName, printhead.Heater.Pwm, channel));
                    break;
                case "AtTemperature":
                    PrintheadPropertyChanged?.RaiseEvent(this, new PropertyChangedWithValueWithChannelEventArgs(e.PropertyName, printhead.Heater.AtTemperature, channel));
                    break;
                case "Status":
                    PrintheadPropertyChanged?.RaiseEvent(this, new PropertyChangedWithValueWithChannelEventArgs(e.PropertyName, printhead.Status, channel));
                    break;
                case "IsFull":
                    PrintheadPropertyChanged?.RaiseEvent(this, new PropertyChangedWithValueWithChannelEventArgs(e.PropertyName, printhead.MaterialReservoirStatus.IsFull, channel));
                    break;
                case "Level":
                    PrintheadPropertyChanged?.RaiseEvent(this, new PropertyChangedWithValueWithChannelEventArgs(e.PropertyName, printhead.MaterialReservoirStatus.Level, channel));
                    break;
                case "Threshold":
                    PrintheadPropertyChanged?.RaiseEvent(this, new PropertyChangedWithValueWithChannelEventArgs(e.PropertyName, printhead.MaterialReservoirStatus.Threshold, channel));
                    break;
                case "PumpSpeedSps":
                    PrintheadPropertyChanged?.RaiseEvent(this, new PropertyChangedWithValueWithChannelEventArgs(e.PropertyName, printhead.MaterialReservoirStatus.PumpSpeedSps, channel));
                    break;
                case "PumpTurnOnCounter":
                    PrintheadPropertyChanged?.RaiseEvent(this, new PropertyChangedWithValueWithChannelEventArgs(e.PropertyName, printhead.MaterialReservoirStatus.PumpTurnOnCounter, channel));
                    break;
                case "PumpContent":
                    PrintheadPropertyChanged?.RaiseEvent(this, new PropertyChangedWithValueWithChannelEventArgs(e.PropertyName, printhead.MaterialReservoirStatus.PumpContent, channel));
                    break;
                default:
                    break;
            }
        }

        private void OnPressVacPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "Enabled":
                    PressVacPropertyChanged?.RaiseEvent(this, new PropertyChangedWithValueEventArgs(e.PropertyName, _pressVac.Enabled));
                    break;
                case "CurrentLevel":
                    PressVacPropertyChanged?.RaiseEvent(this, new PropertyChangedWithValueEventArgs(e.PropertyName, _pressVac.CurrentLevel));
                    break;
                case "CurrentPressurePsi":
                    PressVacPropertyChanged?.RaiseEvent(this, new PropertyChangedWithValueEventArgs(e.PropertyName, _pressVac.CurrentPressurePsi));
                    break;
                case "SetLevel":
                    PressVacPropertyChanged?.RaiseEvent(this, new PropertyChangedWithValueEventArgs(e.PropertyName, _pressVac.SetLevel));
                    break;
                case "ValveStatus":
                    PressVacPropertyChanged?.RaiseEvent(this, new PropertyChangedWithValueEventArgs(e.PropertyName, _pressVac.ValveStatus));
                    break;
                case "PumpRps":
                    PressVacPropertyChanged?.RaiseEvent(this, new PropertyChangedWithValueEventArgs(e.PropertyName, _pressVac.PumpRps));
                    break;
                case "BlockFloodSensorReading":
                    PressVacPropertyChanged?.RaiseEvent(this, new PropertyChangedWithValueEventArgs(e.PropertyName, _pressVac.BlockFloodSensorReading));
                    break;
                default:
                    break;
            }
        }

        private void OnAsyncResponseReceived(object sender, MessageEventArgs<IJsonResponseMessage> e)
        {
            // Only a response whose method is Async and whose async flag is set clears the
            // in-progress flag. Every response still reaches the clients.
            if (e.Message.Method == JsonMethod.Async && e.Message.Async)
            {
                // Same lock as in Send, so this clear cannot come before Send has recorded the
                // command's id.
                lock (_waitForAsyncIdLock)
                {
                    AsyncCommandInProgress = false;
                }
            }
          
            // This only logs the outcome, and the result is not used here.
            AsyncMessageSucceeded(e.Message);
            lock (_printerClients)
            {
                // All completion calls run before any error-check call. Both loops work on copies
                // while holding the client-set lock.
                foreach (IPrinterClient client in _printerClients.ToList())
                {
                    client.UpdateAsyncMessageComplete(e.Message.AsyncId, e.Message.Response);
                }

                foreach (IPrinterClient client in _printerClients.ToList())
                {
                    client.UpdateCheckForError(e.Message.Resource, e.Message.Action, e.Message.Method, e.Message.Response, e.Message.Error);
                }
            }
        }

        private static bool AsyncMessageSucceeded(IJsonResponseMessage asyncResponse)
        {
            // Success means a response exists and its error code is 0. A null response and any
            // non-zero code both log at Trace and return false.
            if (asyncResponse == null)
            {
                Logger.Log(LogLevel.Trace, "No response, message failed");
                return false;
            }
            if (asyncResponse.Error == 0) return true;

            Logger.Log(LogLevel.Trace, $"Json response error: {asyncResponse.Error}, async message failed");
            return false;
        }


        private void HandleMainBoardConnectionChanged()
        {
            if (_mainBoard == null) return;
            // Connected leads to the start-up messages, and disconnected leads to stopping polls
            // and clearing state.
            if (_mainBoard.IsConnected)
            {
                SendMessagesOnConnectivityChange();
            }
            else
            {
                Logger.Log(LogLevel.Debug, $"Status of printer is: {_status}");
                // During an upgrade or firmware update, the detach work runs on the calling thread
                // and finishes before this returns. Otherwise it runs on the thread pool, which
                // keeps the event-raising thread from blocking for two timer intervals.
                if (_isUpgradeStage || _isStartedFwUpdate)
                {
                    PollForUSBDetach();
                }
                else
                {
                    Task.Run(() => PollForUSBDetach());
                }
            }                
        }

        private void PollForUSBDetach()
        {
            // Each stop waits one interval before status and version are cleared.
            StopPollingForStatus();
            StopPollingForCartridgesStatus();
            Status = PrinterStatus.BoardNotConnected;
            Logger.Log(LogLevel.Debug, "Version is null.");
            // Clearing Version also notifies listeners with null. A later version response sets it
            // again.
            Version = null;

        }

        private void SendMessagesOnConnectivityChange()
        {
            // Three start-up paths: during a firmware update only status polling resumes; with a
            // configuration, the full sequence runs; without one, only the version is asked for.
            if (_isStartedFwUpdate)
            {
                // On application start + FW update - show FW image Update is needed BEFORE BootLoader is detected - hence the addition below
                Send(_messageFactory.CreateGetSystemStatusMessage());
                StartPollingForStatus();
            }
            else if (_isOnlyVersionRequestGot)
            {
                // Full start-up: version, pump order, system status, cartridge status when the
                // image does not match, both timers, usage counters, then active errors.
                Logger.Log(LogLevel.Debug, "Sending versions message request.");
                Send(_messageFactory.CreateGetUtilsVersionMessage());
                // The pump order is not requested during an upgrade stage, so the pump tables stay
                // as they were.
                if (!_isUpgradeStage)
                
                {
                    Logger.Log(LogLevel.Debug, "Sending pump order message request.");
                    Send(_messageFactory.CreateGetUtilsPumpOrderMessage());
                }

                Send(_messageFactory.CreateGetSystemStatusMessage());
                if (!_isFwImageMatch) //In case image match get cartridges get status in "UpdateStatus"
                    Send(_messageFactory.CreateGetCartridgesStatusMessage());
                StartPollingForStatus();
                StartPollingForCartridgesStatus();

                var parametersList = new JArray
                {
                   "system.on_time_seconds",
                   "system.printed_travels",
                };
                Send(_messageFactory.CreateParameterGetMessage(parametersList));

                GetActiveErrors();              
            }
            else
            {
                // The stabilization task starts before the version request, so it is already
                // waiting when the first response signals.
                Logger.Log(LogLevel.Debug, "Start VersionStabilization Task");
                Task.Run(() => {VersionStabilization(); });
                Logger.Log(LogLevel.Debug, $"Sending versions message request. _isOnlyVersionRequestGot - {_isOnlyVersionRequestGot}");
                Send(_messageFactory.CreateGetUtilsVersionMessage());
            }
        }

        private void UpdateStatus(ISystemStatusResource statusResource)
        {
            // Enqueue comes before Set, so the woken thread always finds the resource in the
            // queue.
            _systemUpdateStatusQueue.Enqueue(statusResource);
            _systemStatusUpdated.Set();
        }

        private void UpdateStatusLoop()
        {
            // Stays true until the first status that updates the parts, so the print-time base
            // comes from that status.
            bool isFirstUpdate = true;
            while (!_isDisposing)
            {
                // Wakes on each signal. Several signals before a wake collapse into one, and the
                // inner loop drains every queued status anyway.
                _systemStatusUpdated.WaitOne();
                if (_isDisposing)
                {
                    return;
                }
                ISystemStatusResource statusResource;
                // Every queued status is applied in arrival order, so a burst of statuses produces
                // one full pass per resource.
                while (_systemUpdateStatusQueue.TryDequeue(out statusResource))
                {
                    Status = statusResource.Status;
                    RunningBootloader = statusResource.RunningBootloader;
                    // In the bootloader only the status and this flag change. Status clients get
                    // the end call with the last flag true.
                    if (RunningBootloader)
                    {
                        foreach (IPrinterStatusClient client in _printerStatusClients.ToList())   
                            client.PrinterStatusUpdateEnded(statusResource.Timestamp, statusResource.IsFwTimestampSupported, true);
                    }
                    else
                    {
                        HeaterState = statusResource.HeaterState;
                        PowerButtonPressed = statusResource.PowerButtonPressed;
                        OnTime = TimeSpan.FromSeconds(statusResource.OnTime);
                        BofaIsInstalled = statusResource.BofaIsInstalled;
                        RollerBathIsInPlace = statusResource.RollerBathIsInPlace;
                        CabinetFloodOk = statusResource.CabinetFloodOk;
                        ScaleWeight = statusResource.ScaleWeight;
                        ScaleSimulatedHardware = statusResource.ScaleSimulatedHardware;

                        // Every key read below must be present in status.printer for the update to
                        // complete.
                        var printerObject = statusResource.JObject["status"]["printer"];

                        // In an upgrade stage the parts are not touched, but status clients still
                        // get the end call.
                        if (_isUpgradeStage)
                        {
                            foreach (IPrinterStatusClient client in _printerStatusClients.ToList())   
                                client.PrinterStatusUpdateEnded(statusResource.Timestamp, statusResource.IsFwTimestampSupported, true);
                        }
                        else
                        {
                            // This lock is shared with UpdateCartridgesStatus, so cartridge
                            // updates never interleave with part updates. It is public, so outside
                            // code can hold it for a consistent read.
                            lock (UpdateLock)
                            {                           

                                UpdatePrintheads(printerObject["printheads"].ToArray());
                                UpdateBlockHeaters(printerObject["blockheaters"].ToArray());
                                UpdateEnvironments(printerObject["environment"].ToArray());
                                UpdateFans(printerObject["fans"].ToArray());
                                UpdateAxisStatuses(printerObject["axes"].ToArray());
                                // An indication of 0 passes null data, so a new buffer id then
                                // stores an all-zero buffer.
                                UpdateThetaEncoderErrorEvents(printerObject["encoder_event_buffer_id"].Value<sbyte>(), printerObject["encoder_event_indication"].Value<uint>() == 0 ? null : printerObject["encoder_event_buffer"].ToArray());
                                UpdatePumpsCountersData(printerObject["pump_counters"].ToArray());

                                UpdatePrintTime(printerObject["printing_time"].Value<int>(), isFirstUpdate);

                                _preHeater.Update(printerObject["preheater"]);
                                _pressVac.Update(printerObject["pressvac"]);
                                _safety.Update(printerObject["safety"]);
                                _maintenance.Update(printerObject["maintenance"]);
                                _mainUvStatus.Update(printerObject["main_uv"]);
                                // Compares against the previous value only to decide whether to
                                // log. UvReady raises its own change event.
                                bool uvReadyPrevValue = UvReady;
                                UvReady = _mainUvStatus.Ready;
                                if (uvReadyPrevValue != UvReady)
                                {
                                    Logger.Log(LogLevel.Debug, $"UvReady current status: {UvReady} ");
                                }

                                // Clients hear last, after every part has been updated, with the
                                // last flag false.
                                foreach (IPrinterStatusClient client in _printerStatusClients.ToList())
                                {
                                    client.PrinterStatusUpdateEnded(statusResource.Timestamp, statusResource.IsFwTimestampSupported, false);
                                }

                            }
                            // Cleared only after a full update. Bootloader and upgrade-stage
                            // statuses do not use up the first-token base.
                            isFirstUpdate = false;
                        }
                    }
                }
            }
        }

        private void UpdateCartridgesStatus(ICartridgesStatusResource cartridgesStatusResource)
        {
            // The cartridges list is read before the upgrade check, so a resource without it fails
            // even during an upgrade.
            var cartridgeStatusList = cartridgesStatusResource.CartridgesStatus["cartridges"];

            if (_isUpgradeStage)
                return;

            lock (UpdateLock)
            {
                UpdateCartridges(cartridgeStatusList.ToArray());
            }
        }

        private void UpdatePrintheads(IList<JToken> printheadList)
        {
            // The first list creates the printheads. Later lists are matched by channel, and a
            // printhead missing from the list is updated with null.
            if (_printheads.Count == 0)
            {               
                CreatePrintheadHeaterObjects(printheadList);
            }
            else
            {
                // Locks the printhead list itself, so outside code holding that lock sees no
                // update halfway through.
                lock (Printheads)
                {
                    foreach (var printhead in _printheads)
                    {
                        var printheadStatus = printheadList.FirstOrDefault(p => (int)p["channel"] == printhead.Channel);
                        printhead.Update(printheadStatus);
                    }
                }
            }
        }

        private Dictionary<IPrinthead, PropertyChangedEventHandler> _printheadsPropertyChangedEventHandlers;

        private void CreatePrintheadHeaterObjects(IEnumerable<JToken> printheadList)
        {
            Logger.Log(LogLevel.Info, $"CreatePrintheadHeaterObjects printhead , numof heads = {printheadList.Count()}");
            _printheadsPropertyChangedEventHandlers = new Dictionary<IPrinthead, PropertyChangedEventHandler>();

            foreach (var printheadValue in printheadList)
            {
                var printhead = _hardwareFactory.CreatePrinthead(printheadValue);              

                _printheads.Add(printhead);

                // Each iteration declares its own printhead variable, so each handler carries its
                // own channel. Handlers are kept by printhead in the dictionary.
                var printheadPropertyChangedHandler = new PropertyChangedEventHandler((sender, e) => OnPrintheadPropertyChanged(sender, e, printhead.Channel));
                _printheadsPropertyChangedEventHandlers[printhead] = printheadPropertyChangedHandler;
                printhead.PropertyChanged += printheadPropertyChangedHandler;
                // Each printhead adds one level-sense flag, starting enabled. This is the list
                // that SetBlockAutofill and the mask parser index by channel.
                _levelSenseChannelsEnabled.Add(true);
            }
            foreach (IPrinterStatusClient client in _printerStatusClients.ToList())   
                client.UpdatePrintheads();
           
            NotifyPropertyChanged(nameof(Printheads));
            WithValuePropertyChanged?.RaiseEvent(this, new PropertyChangedWithValueEventArgs(nameof(Printheads), _printheads));

            // Releases anyone waiting for printheads, and the event stays set from then on.
            _printHeadsReady.Reset();
            _printHeadsReady.Set();
        }

        private void UpdateBlockHeaters(IList<JToken> heaterList)
        {
            if (_blockHeaters.Count == 0)
            {
                CreateBlockHeaterObjects(heaterList);
            }
            else
            {
                // Heaters are updated by position, so each list must hold at least as many entries
                // as the first one, in the same order.
                for (var i = 0; i < _blockHeaters.Count; ++i)
                {
                    _blockHeaters[i].Update(heaterList[i]);
                }
            }
        }
        private Dictionary<IChannelHeater, PropertyChangedEventHandler> _blockHeaterPropertyChangedEventHandlers;

        private void CreateBlockHeaterObjects(IEnumerable<JToken> heaterList)
        {
            _blockHeaterPropertyChangedEventHandlers = new Dictionary<IChannelHeater, PropertyChangedEventHandler>();

            var index = 0;
            foreach (var heaterValue in heaterList)
            {
                // The position in the first list is passed to the factory as the heater's index.
                var blockHeater = _hardwareFactory.CreateHeater(index++, heaterValue);
                _blockHeaters.Add(blockHeater);

                var blockHeaterPropertyChangedHandler = new PropertyChangedEventHandler((sender, e) => OnBlockHeaterPropertyChanged(sender, e, blockHeater.Channel));
                _blockHeaterPropertyChangedEventHandlers[blockHeater] = blockHeaterPropertyChangedHandler;
                blockHeater.PropertyChanged += blockHeaterPropertyChangedHandler;
            }
            foreach (IPrinterStatusClient client in _printerStatusClients.ToList())   
                client.UpdateBlockHeaters();
            
            NotifyPropertyChanged(nameof(BlockHeaters));
            WithValuePropertyChanged?.RaiseEvent(this, new PropertyChangedWithValueEventArgs(nameof(BlockHeaters), _blockHeaters));
        }

        private void UpdateEnvironments(IList<JToken> environmentList)
        {
            if (_environments.Count == 0)
            {
                CreateEnvironmentObjects(environmentList);
            }
            else
            {
                // Environments are updated by position, so each list must hold at least as many
                // entries as the first one, in the same order.
                for (var i = 0; i < _environments.Count; ++i)
                {
                    _environments[i].Update(environmentList[i]);
                }
            }
        }

        private void CreateEnvironmentObjects(IEnumerable<JToken> environmentList)
        {
            var index = 0;
            foreach (var environmentValue in environmentList)
            {
                _environments.Add(_hardwareFactory.CreateEnvironment(index++, environmentValue));
            }
            NotifyPropertyChanged(nameof(Environments));             
        }

        private void UpdateFans(IList<JToken> fanList)
        {
            if (_fans.Count == 0)
            {
                CreateFanObjects(fanList);
            }
            else
            {
                // Fans are updated by position, so each list must hold at least as many entries as
                // the first one, in the same order.
                for (var i = 0; i < _fans.Count; ++i)
                {
                    _fans[i].Update(fanList[i]);
                }
            }
        }

        private void CreateFanObjects(IEnumerable<JToken> fanList)
        {
            var index = 0;
            foreach (var fanValue in fanList)
            {
                //Fan id could be changed in GUI, so_fanRelationMap use should be changed according to new Id. Before update Fan.Id value according to relation map we
                //Should be access  fanThresholdRelation  of _fanThresholdsMap[index] , where index is Fan's original Id.
                if (!_fanThresholdsMap.ContainsKey(index))
                {
                    Logger.Log(LogLevel.Error, $"Fan id {index} is not found in slopes/intercepts map for lower/upper thresholds calculations. Use (0,0,0,0).");
                    _fans.Add(_hardwareFactory.CreateFan(index, fanValue, "Unknown", 0, 0, 0, 0));
                }
                else
                _fans.Add(_hardwareFactory.CreateFan(index, fanValue,
                    _fanThresholdsMap[index].FanDescription,
                    _fanThresholdsMap[index].LowerThresholdsSlope, _fanThresholdsMap[index].LowerThresholdsIntercept,
                    _fanThresholdsMap[index].UpperThresholdsSlope, _fanThresholdsMap[index].UpperThresholdsIntercept));
                ++index;
            }
            NotifyPropertyChanged(nameof(Fans));
        }

        private void UpdateCartridges(IList<JToken> cartridgeList)
        {
            // The first status creates the cartridges. Later ones update them by position for the
            // configured count, so each list must hold at least that many entries.
            if (!_isMaterialsCabinetInitialized)
            {
                CreateCartridgeObjects(cartridgeList);
            }
            else
            {
                for (var i = 0; i < _machineConfiguration.CartridgeList.Length; ++i)
                {
                    _materialsCabinet[i].Update(cartridgeList[i]);
                }
            }
            // Status clients are told after every cartridge status, including the first one that
            // creates the cartridges.
            foreach (IPrinterStatusClient client in _printerStatusClients.ToList())   
                client.UpdateCartridgeUpdate();
            NotifyPropertyChanged("CartridgeUpdate");
        }

        private void CreateCartridgeObjects(IList<JToken> cartridgeList)
        {
            // Sized by the configuration, so the first status must list at least that many
            // cartridges.
            _materialsCabinet = new ICartridgeLevel[_machineConfiguration.CartridgeList.Length];
            for (var i = 0; i < _machineConfiguration.CartridgeList.Length; ++i)
            {
                var cartridge = _hardwareFactory.CreateCartridge(cartridgeList[i], i);
                _materialsCabinet[i] = cartridge;
            }
          
            IsMaterialsCabinetInitialized = true;

            NotifyPropertyChanged(nameof(MaterialsCabinet));
        }

        private void UpdateAxisStatuses(IList<JToken> axisStatusList)
        {
            if (_axisStatuses.Count == 0)
            {
                CreateAxisStatusObjects(axisStatusList);
            }
            else
            {
                // Axes are updated by position, so each list must hold at least as many entries as
                // the first one, in the same order.
                for (var i = 0; i < _axisStatuses.Count; ++i)
                {
                    _axisStatuses[i].Update(axisStatusList[i]);
                }
            }
        }

        private void UpdateThetaEncoderErrorEvents(sbyte bufferId, IList<JToken> data)
        {
            // Only a new buffer id stores data. The id starts at -1, so the first id reported
            // other than -1 always counts, and an id repeated across statuses is stored once.
            if (bufferId == _lastThetaErrorBufferId)
                return;

            _lastThetaErrorBufferId = bufferId;
            // A new array is made for each new id, so buffers already queued for
            // GetThetaEncoderErrorReport are never overwritten.
            _thetaEncoderErrorBuffer = new ushort[EncoderErrorDataSize];
            if (data != null)
            {
                for (var i = 0; i < _thetaEncoderErrorBuffer.Length; i++)
                {
                    _thetaEncoderErrorBuffer[i] = data.ElementAtOrDefault(i).Value<ushort>();
                }
            }
            _thetaEncoderErrorBufferHistory.Enqueue(_thetaEncoderErrorBuffer);
            // Holds at most 100 buffers: once a 101st arrives, the oldest is dropped.
            if (_thetaEncoderErrorBufferHistory.Count > 100)
            {
                _thetaEncoderErrorBufferHistory.TryDequeue(out _);
            }
            NotifyPropertyChanged(nameof(ThetaEncoderErrorBuffer));
        }

        private void UpdatePumpOrder(IUtilsPumpOrderResource utilsPumpOrderResource)
        {
            // A failed reply changes none of the pump tables.
            if (!utilsPumpOrderResource.IsSuccessful)
            {
                Logger.Log(LogLevel.Error, $"Received UtilsPumpOrder message with FW error: {utilsPumpOrderResource.Error}");
                return;
            }

            // pumpIndex is the entry's position in the firmware list. It grows for every entry
            // handled without an early return, valid or not.
            uint pumpIndex = 0;
            foreach (var pumpOrder in utilsPumpOrderResource.PumpOrderList)
            {
                try
                {
                    var pumpType = (PumpType)(int)pumpOrder["type"];
                    var index = (uint)pumpOrder["index"];
                    var channel = (uint)pumpOrder["dst"];
                    WetWasteAndMaterialPumpId pumpId;
                    if (pumpType == PumpType.MaterialPump)
                    {
                        // Recorded before validation, so an entry with a bad channel or cartridge
                        // still counts toward MaterialPumpCount and the expected counter total.
                        _fwValidMaterialPump.Add((int)pumpIndex);
                        var cartridgesPerChannel = _machineConfiguration.AllCartridgesPerChannelList;
                        // Every defined CartridgeIndex value is a candidate index.
                        var cartridgeIndexes = Array.ConvertAll((CartridgeIndex[])Enum.GetValues(typeof(CartridgeIndex)), item => (uint)item);
                        if (channel >= cartridgesPerChannel.Count)
                        {
                            Logger.Log(LogLevel.Error, $"Received wrong channel {channel} ('dst') in UtilsPumpOrder message from FW");
                        }
                        else if (!cartridgeIndexes.Contains(index))
                        {
                            Logger.Log(LogLevel.Error, $"Received wrong cartridge index {index} ('index') in UtilsPumpOrder message from FW");
                        }
                        else if (!cartridgesPerChannel[(int)channel].Contains((CartridgeIndex)index))
                        {
                            Logger.Log(LogLevel.Error, $"Received cartridge index {index} ('index') connected to channel {channel} ('dst') in UtilsPumpOrder message from FW, but it is not connected in this machine");
                        }
                        else
                        {
                            // The pump gets factor 1 for its own cartridge. For example, entry 3
                            // with channel 1 and index 0 gives (1,0) mapped to (3,1), and if
                            // channel 1 also holds index 1, (1,1) maps to (3,-1).
                            _fwMaterialPumpMap[new ValueTuple<uint, uint>(channel, index)] = new ValueTuple<uint, float>(pumpIndex, 1f);
                            if (cartridgeIndexes.Contains(index + 1) && cartridgesPerChannel[(int)channel].Contains((CartridgeIndex)(index + 1)))
                            {
                                // The neighbour gets -1 only when no entry already claims it. A
                                // later entry for that cartridge itself still overwrites it with
                                // its own pump.
                                if (!_fwMaterialPumpMap.ContainsKey(new ValueTuple<uint, uint>(channel, index + 1)))
                                    _fwMaterialPumpMap[new ValueTuple<uint, uint>(channel, index + 1)] = new ValueTuple<uint, float>(pumpIndex, -1f);
                            }
                        }
                    }
                    else if (_fwPumpOrderToPumpIdDefinition.TryGetValue(new ValueTuple<PumpType, uint>(pumpType, index), out pumpId))
                    {
                        // Waste pumps are recorded in both tables. The same pump id reported again
                        // moves to its newer position.
                        _pumpIndexToWastePumpId[pumpIndex] = pumpId;
                        _wastePumpIdToPumpIndex[pumpId] = pumpIndex;
                    }
                    else
                    {
                        // An unknown type stops parsing of the remaining entries and skips the
                        // summary log. Entries already handled stay in the tables, and the tables
                        // are never cleared between replies.
                        Logger.Log(LogLevel.Error, $"Received unknown pump Type {pumpType} and Index {index} in UtilsPumpOrder message from FW");
                        return;
                    }
                }
                catch (Exception ex)
                {
                    Logger.Log(LogLevel.Error, "Exception when parsing of FW UtilsPumpOrder message. FW sent wrong values.");
                    Logger.Log(ex);
                    return;
                }
                pumpIndex++;
            }

            Logger.Log(LogLevel.Debug, "Received material pumps order:");
            Logger.Log(LogLevel.Debug, "------------------------------");
            foreach (var pair in _fwMaterialPumpMap)
            {
                Logger.Log(LogLevel.Debug, $"CartridgeIndex = {pair.Key.Item2}, channel = {pair.Key.Item1} => pumpIndex = {pair.Value.Item1}, speed = {pair.Value.Item2}");
            }
            Logger.Log(LogLevel.Debug, "------------------------------");
        }

        public bool MaterialPumpExists(int pumpId)
        {
            // Checks by position in the firmware pump order list, not by cartridge.
            return _fwValidMaterialPump.Contains(pumpId);
        }

        public int MaterialPumpCount()
        {
            return _fwValidMaterialPump.Count();
        }

        private void UpdatePumpsCountersData(IList<JToken> data)
        {
            if (data != null)
            {
                // The expected count is known waste pumps plus material pumps, so 4 waste and 6
                // material pumps need 10 counters. Before any pump order arrives, both are 0.
                var expectedCount = _pumpIndexToWastePumpId.Count + _fwValidMaterialPump.Count();
                if (data.Count != expectedCount)
                {
                    Logger.Log(LogLevel.Error, $"Received wrong number of Pumps Counters ({data.Count}) from FW while it should be {expectedCount}. Ignore.");
                    return;
                }
                if (_countersPumpsBuffer == null)
                {
                    // Allocated once at the first accepted size. Later lists are copied into the
                    // same array.
                    _countersPumpsBuffer = new uint[data.Count];
                }
                for (var i = 0; i < _countersPumpsBuffer.Length; i++)
                {
                    _countersPumpsBuffer[i] = data.ElementAtOrDefault(i).Value<uint>();
                }
            }
            // Raised even when data is null, but not when the count is wrong.
            NotifyPropertyChanged(nameof(CountersPumpsBuffer));
        }

        private void CreateAxisStatusObjects(IEnumerable<JToken> axisStatusList)
        {
            foreach (var axisValue in axisStatusList)
            {
                _axisStatuses.Add(_hardwareFactory.CreateAxisStatus(axisValue));
            }
            NotifyPropertyChanged(nameof(AxisStatuses));
        }

        /// <summary>
        /// Starts at -1 so that the first real buffer id counts as a change.
        /// </summary>
        private sbyte _lastThetaErrorBufferId = -1;
        private ushort[] _thetaEncoderErrorBuffer = null;
        private ConcurrentQueue<ushort[]> _thetaEncoderErrorBufferHistory = new ConcurrentQueue<ushort[]>();

        /// <summary>
        /// Looks up a public field of JsonConstants whose name equals the enum name and returns its
        /// string value. Returns empty when there is no such field, which callers treat as unknown.
        /// </summary>
        /// <summary>
        /// Every name of the counter is tried, since an aliased counter may print under another of
        /// its names.
        /// </summary>
        private string GetJsonConstant(CounterIDs counter)
        {
            return Enum.GetNames(typeof(CounterIDs)).Where(n => Enum.Parse(typeof(CounterIDs), n).Equals(counter))
                .Select(GetJsonConstant).FirstOrDefault(n => !string.IsNullOrEmpty(n)) ?? string.Empty;
        }

        private string GetJsonConstant(string name)
        {
            // Scans the public fields of JsonConstants on every call and matches the name with
            // case sensitivity. The field's value is returned as a string.
            var field = typeof(JsonConstants).GetFields().FirstOrDefault(f => f.Name == name);
            if (field != null)
            {
                return (string)field.GetValue(field);
            }
            return string.Empty;
        }

        private void OnStatusTimerElapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            // Exceptions are logged and swallowed, so one failed poll does not affect the next
            // tick.
            try
            {
                UpdateStatus();
            }
            catch (Exception ex)
            {
                Logger.Log(LogLevel.Error, "Error polling status");
                Logger.Log(ex);
            }
        }

        private void UpdateStatus()
        {
            if (!IsConnected && !DuringReconnection)
                return;

            // The status request goes first. A pending stop-loggers request then follows once and
            // is cleared.
            Send(_messageFactory.CreateGetSystemStatusMessage());
            if (_stopFwUsbMemoryLoggers)
            {
                Send(_messageFactory.CreateUtilsStopUsbMemoryLoggersMessage());
                _stopFwUsbMemoryLoggers = false;
            }
        }

        private void OnCartridgesStatusTimerElapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            try
            {
                // Skipped during a firmware update or an image mismatch. UpdateCartridgesStatus
                // checks both again together with the connection.
                if (_isStartedFwUpdate || !_isFwImageMatch)
                {
                    return;
                }

                UpdateCartridgesStatus();
            }
            catch (Exception ex)
            {
                Logger.Log(LogLevel.Error, "Error polling cartridges status");
                Logger.Log(ex);
            }

        }

        private void UpdateCartridgesStatus()
        {
            if ((IsConnected || DuringReconnection) && (!_isStartedFwUpdate) && _isFwImageMatch)
            {
                Send(_messageFactory.CreateGetCartridgesStatusMessage());
                if (_stopFwUsbMemoryLoggers)
                {
                    Send(_messageFactory.CreateUtilsStopUsbMemoryLoggersMessage());
                    _stopFwUsbMemoryLoggers = false;
                }
            }
        }

        private void OnFirmwareUpdateReceived(object sender, FirmwareUpdateEventArgs e)
        {
            lock (_printerClients)
            {
                foreach (IPrinterClient client in _printerClients)
                {
                    client.UpdateFirmwareUpdate(e);
                }
            }
        }

        private void OnInvalidPacketReceived(object sender, EventArgs e)
        {
           // The next status or cartridge poll sends the stop-loggers message once.
           _stopFwUsbMemoryLoggers = true;
        }

        private void OnJsonResponseTimeout(object sender, EventArgs e)
        {
            _stopFwUsbMemoryLoggers = true;
        }

        #endregion

        #region Maintenance Commands

        public int WetWastePump(int wetWastePumpMode, int wetWastePumpId, TimeSpan pumpTimeout, bool enableDutyCycle)
        {
            // Any mode other than stop is refused while the load cell is disconnected. The error
            // goes to the handler and the call returns -1, like a skipped send.
            if (wetWastePumpMode != (int)WetWastePumpModes.Stop && IsWasteLoadCellDisconnected)
            {
                Logger.Log(LogLevel.Debug, "Error: Waste Load Cell is disconnected! Cannot activate waste pumps.");
                _errorHandler.OnError(this, new ErrorEventArgs(CycloneErrorsAlerts.WasteLoadCellDisconnectedError.Code));
                return -1;
            }

            // An uncalibrated load cell is refused too. For example, slope 0.005 with offset 0 is
            // refused, while slope 0.005 with offset 3 or slope 1.2 with offset 0 is allowed.
            if ((wetWastePumpMode != (int)WetWastePumpModes.Stop) && (this.WasteLoadCellCalibration != null) && CheckSlopeZero(this.WasteLoadCellCalibration.Slope) && (this.WasteLoadCellCalibration.Offset == 0))
            {
                Logger.Log(LogLevel.Debug, $"Error: Waste Load Cell Calibration is needed! Cannot activate waste pumps.");
                _errorHandler.OnError(this, new ErrorEventArgs(CycloneErrorsAlerts.WasteLoadCellIsNotCalibratedError.Code));
                return -1;
            }

            UnifiedLogger.Log($"WetWastePump: Pump mode= {wetWastePumpMode}, Pump Id = {wetWastePumpId}, Pump Timeout = {(int)pumpTimeout.TotalMilliseconds} ms, async = {true}");
            // Always sent as async, so it waits in Send behind any outstanding async command.
            return Send(_messageFactory.CreateWetWastePumpAsyncMessage(wetWastePumpMode, wetWastePumpId, pumpTimeout, true, enableDutyCycle));
        }
        private bool CheckSlopeZero(float slope)
        {
            // Any slope at or below 0.01 counts as zero, negative slopes included.
            return slope <= 0.01;
        }
		
		/// <summary>
		/// Shared by the status and cartridge updates. Outside code can take it to read parts while
		/// no update runs.
		/// </summary>
		public object UpdateLock { get; private set; }

        public ManualResetEvent IsHeadsReadyEvent()
        {
            // The event is set when printheads are first created, and stays set.
            return _printHeadsReady;
        }

        private ManualResetEvent IsHeadsSerialNumberInformationReadyEvent()
        {
            return _printHeadsSerialNumberReady;
        }

        public ManualResetEvent IsVersionResponseArrived()
        {
            // The event is set by each version response that passes the stabilization gate, and
            // stays set.
            return _versionResponseArrived;
        }

        #endregion

        public void EnteringScheduledIJM()
        {
            Logger.Log(LogLevel.Debug, "Send scheduled in-job maintenance request to printer.");
            Send(_messageFactory.CreateSchduledIJMMessage());
        }

        public void RaiseMismatchWarning()
        {
             // Goes through the same private Error event as resource errors, so the error handler
             // receives it.
             Error.RaiseEvent(this, new ErrorEventArgs(CycloneErrorsAlerts.ErrorsMismatchBetweenFwAndConfig.Code));
        }

        public ManualResetEvent IsHeadsSerialNumberReadyEvent()
        {
            return IsHeadsSerialNumberInformationReadyEvent();
        }

        public bool TimerOperationExpired
        {
            get { return _timerOperationExpired; }
            private set
            {
                if (value == _timerOperationExpired) return;
                _timerOperationExpired = value;
                Logger.Log(LogLevel.Debug, $"TimerOperationExpired changed to {_timerOperationExpired}");
                NotifyPropertyChanged();
            }
        }

        public void SetTimerOperation(TimeSpan timeout)
        {
            // Stores the timeout and the start time. CheckTimerOperationExpired measures from that
            // time.
            _timerOperationTimeout = timeout;
            Logger.Log(LogLevel.Debug, $"TimerOperation: timeout was set to = {_timerOperationTimeout}");
            TimerOperationExpired = false;
            _timerOperationSetTime = DateTime.Now;
        }

        public void ResetTimerOperation()
        {
            // Restarts the clock but keeps the timeout last given to SetTimerOperation.
            TimerOperationExpired = false;
            _timerOperationSetTime = DateTime.Now;
        }

        public void CheckTimerOperationExpired()
        {
            // Uses wall-clock time. For example, with a 10 s timeout, 12 s elapsed sets the flag,
            // while exactly 10 s does not.
            TimeSpan timeElapsed = DateTime.Now - _timerOperationSetTime;
            Logger.Log(LogLevel.Debug, $"TimerOperation: time elapsed since last SetTime = {timeElapsed}");
            if (timeElapsed > _timerOperationTimeout)
            {
                TimerOperationExpired = true;
            }
            else
            {
                TimerOperationExpired = false;
            }
        }

        Dictionary<PrinterStatus, List<PrinterStatus>> printerStatusDict;

        private void InitPrinterStatusDict()
        {
             printerStatusDict = new Dictionary<PrinterStatus, List<PrinterStatus>>();        
             printerStatusDict.Add(PrinterStatus.BoardNotConnected, new List<PrinterStatus>() { PrinterStatus.Idle });
             printerStatusDict.Add(PrinterStatus.PowerUp, new List<PrinterStatus>() { PrinterStatus.Idle,
                          PrinterStatus.Maintenance,  PrinterStatus.FirmwareUpdate, PrinterStatus.Error });
             printerStatusDict.Add(PrinterStatus.Idle, new List<PrinterStatus>() { PrinterStatus.Maintenance,  PrinterStatus.PrePrint, PrinterStatus.FirmwareUpdate,
                          PrinterStatus.Error, PrinterStatus.BoardNotConnected });
             printerStatusDict.Add(PrinterStatus.Maintenance, new List<PrinterStatus>() { PrinterStatus.Idle, PrinterStatus.PrePrint, PrinterStatus.Error });
             printerStatusDict.Add(PrinterStatus.DeprecatedPaused, new List<PrinterStatus>() { });
             printerStatusDict.Add(PrinterStatus.PrePrint, new List<PrinterStatus>() { PrinterStatus.InJobMaintenance, PrinterStatus.Warning, PrinterStatus.Printing,
                          PrinterStatus.PostPrint, PrinterStatus.Error });
             printerStatusDict.Add(PrinterStatus.Printing, new List<PrinterStatus>() { PrinterStatus.PostPrint, PrinterStatus.Warning, PrinterStatus.InJobMaintenance,
                          PrinterStatus.Error });
             printerStatusDict.Add(PrinterStatus.PostPrint, new List<PrinterStatus>() { PrinterStatus.Idle, PrinterStatus.Error });
             printerStatusDict.Add(PrinterStatus.Error, new List<PrinterStatus>() { PrinterStatus.Maintenance });
             printerStatusDict.Add(PrinterStatus.FirmwareUpdate, new List<PrinterStatus>() { PrinterStatus.FirmwareUpdateComplete, PrinterStatus.Error });
             printerStatusDict.Add(PrinterStatus.InJobMaintenance, new List<PrinterStatus>() { PrinterStatus.PrePrint, PrinterStatus.PostPrint, PrinterStatus.Error });
             printerStatusDict.Add(PrinterStatus.Warning, new List<PrinterStatus>() { PrinterStatus.InJobMaintenance, PrinterStatus.PostPrint, PrinterStatus.Error });
             printerStatusDict.Add(PrinterStatus.FirmwareUpdateComplete, new List<PrinterStatus>() { });
        }
        private void IsValidTransition( PrinterStatus nextStatus)
        {
          List<PrinterStatus> nextStatusList;
          if (printerStatusDict.TryGetValue(Status, out nextStatusList))
          {
              if (nextStatusList.Contains(nextStatus))
                  Logger.Log(LogLevel.Debug, "PrinterStatus - Valid transition");
              else
                  Logger.Log(LogLevel.Debug, "PrinterStatus - Invalid transition");
          }
          else
          {
              Logger.Log(LogLevel.Debug, "Invalid key");
          }
        }

        public bool[] GetChannelsArray(bool oddChannels, bool evenChannels, int errorId = -1)
        {
            // With 4 channels and only odd channels asked for, the result is F, T, F, T, and both
            // flags give all true.
            var arr = new bool[_machineConfiguration.NumberOfChannels];
            var isErrorChannel = errorId != -1;
            var isValidChannel = errorId >= 0 && errorId < _machineConfiguration.NumberOfChannels;
            // Any errorId other than -1 must be a valid channel, so -2 or 4 with 4 channels
            // throws.
            if (isErrorChannel && !isValidChannel)
                throw new ArgumentException("invalid errorId");
            // A valid errorId selects only that channel and ignores the odd and even flags. For
            // example, errorId 2 gives F, F, T, F.
            if (isErrorChannel && isValidChannel)
            {
                arr[errorId] = true;
            }
            else
            {
                for (int i = 0; i < _machineConfiguration.NumberOfChannels; i++)
                {
                    if (oddChannels && (i % 2 != 0))
                    {
                        arr[i] = true;
                    }
                    if (evenChannels && (i % 2 == 0))
                    {
                        arr[i] = true;
                    }
                }
            }
            return arr;
        }

        private MachineType ConvertTmbBoardToMachinType(int tmbBoard)
        {
            Logger.Log(LogLevel.Debug, $"Tmb Board = {tmbBoard}");
            // Only two board codes map to machine types. Every other code, listed or not, returns
            // unrecognizable.
            switch ((TmbBoard) tmbBoard)
            {
                case TmbBoard.TmbBoardSolvato: return MachineType.eAdamGen3;
                case TmbBoard.TmbBoardSolvato4KG: return MachineType.eAdamGen3_4KG;
                case TmbBoard.TmbBoardArbel: break;
                case TmbBoard.TmbUnrecognizable: break;
               
            }
            return MachineType.MachineTypeUnrecognizable;
        }

        private void RetrieveMachineTypeByVersion()
        {
            // Any exception in here is swallowed, which leaves _machineType and _isFwImageMatch as
            // they were set before it.
            try
            {
                Logger.Log(LogLevel.Debug,  $"MachineTypeFw = {Version.MachineTypeFw}," +
                                            $" Version.BoardRevision = {Convert.ToInt32(Version.BoardRevision)}," +
                                            $" Version.DaughterBoardType = {Convert.ToInt32(Version.DaughterBoardType)}," +
                                            $" Version.Tmb.Board = {Convert.ToInt32(Version.Tmb.Board)}, " +
                                            $" Version.DaughterBoardVersion.Version = {Version.DaughterBoardVersion.Version}," +
                                            $" Version.Tmb.Version = {Version.Tmb.Version}");
                // Starts from a default so that every path below leaves a defined type.
                _machineType = MachineType.eAdamGen3;
                // Firmware that reports no machine type uses the board revision and the daughter
                // board. Otherwise the reported number decides.
                if (Version.MachineTypeFw == String.Empty)  
                {
                    Logger.Log(LogLevel.Debug, "Old logic ");
                    // A board revision of 6 or more with daughter board type 1 decides directly.
                    // Any other board falls back to the TMB board code.
                    if (Convert.ToInt32(Version.BoardRevision) >= 6 && Convert.ToInt32(Version.DaughterBoardType) ==1)
                    {
                        _machineType = MachineType.eArbel;
                    }
                    else
                    {
                        _machineType = ConvertTmbBoardToMachinType(Convert.ToInt32(Version.Tmb.Board)); 
                    }
                }
                else 
                {
                    Logger.Log(LogLevel.Debug, "New logic : " + Version.MachineTypeFw);
                    // Reported values 1, 2 and 3 select three machine types, and anything else is
                    // unrecognizable.
                    if (Convert.ToInt32(Version.MachineTypeFw) == 1)
                    {
                        _machineType = MachineType.eArbel;
                    }
                    else if (Convert.ToInt32(Version.MachineTypeFw) == 2)
                    {
                        _machineType = MachineType.eAdamGen3;
                    }
                    else if (Convert.ToInt32(Version.MachineTypeFw) == 3)
                    {
                        _machineType = MachineType.eAdamGen3_4KG;
                    }
                    else 
                    {
                        _machineType = MachineType.MachineTypeUnrecognizable;
                    }
                }
                
                
                // Simulated hardware overrides whatever the firmware reported.
                if(_printerHardwareType == HardwareType.SimulatedSolvato)
                {
                    _machineType = MachineType.eAdamGen3;
                }
                else if(_printerHardwareType == HardwareType.SimulatedArbel)
                {
                    _machineType = MachineType.eArbel;
                }
                else if (_printerHardwareType == HardwareType.SimulatedSolvato4KG)
                {
                    _machineType = MachineType.eAdamGen3_4KG;
                }

                // The secondary board version comes from the daughter board for one type and from
                // the TMB for the other two.
                if (_machineType == MachineType.eArbel)
                {
                    Version.CurrentSecondaryBoard = Version.DaughterBoardVersion.Version;
                }
                else if(_machineType == MachineType.eAdamGen3 || _machineType == MachineType.eAdamGen3_4KG)
                {
                    Version.CurrentSecondaryBoard = Version.Tmb.Version;
                }
                else 
                {
                    // For an unrecognized type, the type installed in the database decides first.
                    // Only then do the board readings decide.
                    if (_installedDBmachineType == MachineType.eArbel)
                        Version.CurrentSecondaryBoard = Version.DaughterBoardVersion.Version;
                    else if (_installedDBmachineType == MachineType.eAdamGen3 || _installedDBmachineType == MachineType.eAdamGen3_4KG)
                        Version.CurrentSecondaryBoard = Version.Tmb.Version;
                    else
                    {
                        if ((Convert.ToInt32(Version.BoardRevision) >= 6 && Convert.ToInt32(Version.DaughterBoardType) == 1) || Version.Tmb.Board == MaxCommandTimeSeconds.ToString())
                        {
                            Version.CurrentSecondaryBoard = Version.DaughterBoardVersion.Version;
                        }
                        else
                        {
                            Version.CurrentSecondaryBoard = Version.Tmb.Version;
                        }
                    }
                }

                // The lower-cased enum name must equal ProjectName exactly. The result gates
                // cartridge polling and the handling of cartridge resources.
                _isFwImageMatch = _machineType.ToString().ToLower() == Version.ProjectName;
                Logger.Log(LogLevel.Debug, $"IsFwImageMatch - {_isFwImageMatch}");
                Logger.Log(LogLevel.Debug, $"Machine type according the FW version is = {_machineType}. Secondary board - {Version.CurrentSecondaryBoard}");
            }
            catch { }
        }

        private void VersionStabilization()
        {
            // The event starts signaled, so the first wait returns at once. Later waits block
            // until a version response sets it.
            _versionStabilization.WaitOne();
            Logger.Log(LogLevel.Debug, $"VersionStabilization: released AutoResetEvent _versionStabilization. _fwVersionTimeStamp {_fwVersionTimeStamp}");
            // A timestamp of -1 skips the wait entirely. Otherwise the gap is slept in
            // milliseconds: with a threshold of 5000 and a timestamp of 3200, the task sleeps 1800
            // ms and then asks for the version again.
            if (_fwVersionTimeStamp != -1) //In case of simulation the time stamp equals -1 and no stabilization is needed
            {
                //wait for TimeStamp
                if (_fwVersionTimeStamp < _fwVersionStabilizationTime)
                {
                    //wait _fwVersionStabilizationTime - TimeStamp
                    int delay = _fwVersionStabilizationTime - _fwVersionTimeStamp;
                    Thread.Sleep(delay);
                    Logger.Log(LogLevel.Debug, $"Sending version message request after delay for stabilization. Delay time {delay}");
                    Send(_messageFactory.CreateGetUtilsVersionMessage());
                }
            }
        }

        public int HeaterEnable(int heaterId, bool isEnable)
        {
            // Sent without the async flag, so it returns whatever id the board reports for a plain
            // message, or -1 when skipped.
            return Send(_messageFactory.CreateHeaterEnableMessage(heaterId, isEnable, false));
        }

        public bool AllChannelsMaterialReservoirIsFull
        {
            get
            {
                // Sized by the configured channels, and slots not filled by a printhead stay
                // false. Zero channels gives an empty array, and All then returns true.
                var allChannelsAreFull = new bool[_machineConfiguration.NumberOfChannels];
                var i = 0;
                foreach (var printhead in Printheads)
                {
                    allChannelsAreFull[i++] = printhead.MaterialReservoirStatus.IsFull;
                }
                Logger.Log(LogLevel.Debug, string.Join(", ", allChannelsAreFull) ?? "");
                return allChannelsAreFull.All(x => x);
            }
        }

        public bool AllChannelsHeaterAtTemperature
        {
            get
            {
                // Sized by the configured channels, and slots not filled by a printhead stay
                // false. Zero channels gives an empty array, and All then returns true.
                var allChannelsAreAtTemperature = new bool[_machineConfiguration.NumberOfChannels];
                var i = 0;
                foreach (var printhead in Printheads)
                {
                    allChannelsAreAtTemperature[i++] = printhead.Heater.AtTemperature;
                }
                Logger.Log(LogLevel.Debug, string.Join(", ", allChannelsAreAtTemperature) ?? "");
                return allChannelsAreAtTemperature.All(x => x);
            }
        }

        public bool AnyChannelMaterialReservoirIsFull
        {
            // False when no printheads exist yet.
            get { return Printheads.Any(printhead => printhead.MaterialReservoirStatus.IsFull); }
        }
        public bool AnyChannelIsOverHeated
        {
            get { return Printheads.Any(printhead => printhead.Heater.OverHeated); }
        }

        public bool WasteLevelTooHighForBootAfter
        {
            get
            {
                // Strictly greater, so a level exactly at the configured maximum does not count as
                // too high.
                return (Maintenance.WasteContainerLevelPercent > _machineConfiguration.MaxWasteLevelForBootAfterShutDown);
            }
        }

        public IDictionary<ValueTuple<uint, uint>, ValueTuple<uint, float>> FwMaterialPumpMap
        {
            get
            {
                return _fwMaterialPumpMap;
            }
        }

        public bool AnyPumpIsConnectedToSeveralCartridges
        {
            get
            {
                if (FwMaterialPumpMap == null)
                    return false;

                // True when any pump position backs more than one key. For example, (1,0) mapped
                // to (3,1) and (1,1) mapped to (3,-1) share pump 3.
                var pumpIndexList = FwMaterialPumpMap.Values.Select(pair => pair.Item1);
                var groups = pumpIndexList.GroupBy(pumpIndex => pumpIndex);
                var pumpIndexesConnectedToSeveralCartridges = groups.Any(g => g.Count() > 1);

                return pumpIndexesConnectedToSeveralCartridges;
            }
        }

        public bool IsForceRestart
        {
            get { return _isForceRestart; }
            // Plain flag with no change notification, unlike most properties here.
            set { _isForceRestart = value; }
        }

        /// <summary>
        /// Static, so every instance shares one table. It stays null until CreateErrorTable runs.
        /// </summary>
        public static IDictionary<uint, Error> _errorTable { get; private set; }

        public static void CreateErrorTable()
        {
            // Each call builds a fresh table. Codes must be unique across both sources, because
            // Dictionary.Add throws on a repeated code.
            _errorTable = new Dictionary<uint, Error>();

            LoadCycloneErrors();
            LoadFwErrors();
        }

        private static void LoadCycloneErrors()
        {
            foreach (var error in CycloneErrorsAlerts.Errors)
            {
                // These codes are loaded before the firmware codes. A firmware code that repeats
                // one of them throws during LoadFwErrors.
                _errorTable.Add(error.Code, error);
            }
        }

        private static void LoadFwErrors()
        {
            foreach (var pair in ErrorHeaderDecoder.ErrorTable)
            {
                _errorTable.Add(pair);
            }
        }
    }
}
