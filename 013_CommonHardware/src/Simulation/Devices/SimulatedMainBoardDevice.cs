/*
 * Simulates a main board that takes bytes through Write and answers through Send, while letting a
 * simulator change its hardware inputs through properties. Write has a packet builder turn the
 * bytes into packets and collects them in _packets until the final packet of a message arrives. It
 * then either drops the batch, sends a canned firmware-update reply, or joins the packets into one
 * message and passes it to Send. Property setters for simulated hardware state notify only on a
 * real change, and many also push an async status response. The constructor sets defaults and
 * starts the subsystem loops before ServiceStationOpen, which reads _maintenance, is assigned.
 */
using Common.Hardware.Builders;
using Common.Hardware.Converters;
using Common.Hardware.Devices;
using Common.Hardware.Helpers;
using Common.Hardware.Interfaces.Builders;
using Common.Hardware.Interfaces.Messages;
using Common.Hardware.Messages;
using Common.Hardware.Simulation.Interfaces;
using Common.Services;
using Common.UniLogger;
using Newtonsoft.Json.Linq;
using Jaldetia.Common.Utilities;
using Jaldetia.Common.Utilities.Events;
using Jaldetia.Common.Utilities.Helpers;
using Jaldetia.Common.Utilities.Helpers.Interfaces;
using Jaldetia.Common.Utilities.Logging;
using Jaldetia.Common.Utilities.MVVM;
using Jaldetia.Devices.Common;
using Jaldetia.Devices.Common.Interfaces;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace Common.Hardware.Simulation.Devices
{
    public partial class SimulatedMainBoardDevice : DisposableModelBase, ISimulatedMainBoardDevice
    {
        /// <summary>
        /// The constructor assigns this value to PrintSpeedScaleFactor, replacing the field
        /// initialiser of 1.
        /// </summary>
        const float PrintSpeedScaleFactorDefault = 2f;
        /// <summary>
        /// 320 lies inside the wet-waste range set by the next two constants, 312 to 1178 A2D
        /// counts.
        /// </summary>
        const int WasteLoadCellA2DDefault = 320;
        const int WetWasteMinWeightInA2D = 312;
        const int WetWasteMaxWeightInA2D = 1178;
        const int LoadCellDisconnectedThresholdA2D = 60;
        const float TempTolerance = 0.05f;
        const float EnvTempTolerance = 0.1f;
        const int NumberOfBlockHeaters = 2;
        const int NumberOfEnvironments = 5;
        const int NumberOfFans = 7;
        const int NumberOfDoors = 7;
        const float StartTemperature = 24f;
        const float PrintheadSetTemperatureDefault = 70f;
        const float PreheaterSetTemperatureDefault = 65f;
        const float BlockHeaterSetTemperatureDefault = 65f;
        const float EnvironmentSetTemperatureDefault = 35f;
        const long InitialPlatterPositionMicronsDefault = 196000L;
        const int LevelSenseMovePumpSpeed = 1000;
        const int LoadCellA2DNoCartridge = 550;

        readonly bool _isLoaded;
        readonly object _sendLock;
        readonly SimulatedDeviceMonitor _deviceMonitor;
        readonly ISimulatedFirmwareErrors _simulatedFirmwareErrors;
        readonly object _writeLock;
        readonly IPacketBuilder _packetBuilder;
        readonly BlockingCollection<TravelInfo> _travelIds;
        readonly DateTime _initialOnTime;
        readonly int _bayCount;
        readonly int _cartridgeCount;
        readonly int _channelCount;
        readonly MachineType _machineType;
        bool _isConnected;
        bool _isReadingData;
        byte _packetNumber;
        PrinterStatus _status;
        /// <summary>
        /// Holds the packets of the message now being received; every branch of Write that handles
        /// a final packet clears it, so the next message starts empty.
        /// </summary>
        readonly IList<IPacket> _packets;
        CancellationTokenSource _cancellationTokenSource;
        int _currentNumSwaths;
        HeaterState _heaterState;
        Heater _preheater;
        Heater[] _blockHeaters;
        ITimer _tempTimer;
        readonly string _simulatedFwCartridgesFilePath;
        FwCartridge[] _fwCartridgesData;
        int[] _fwCartridgesInUseChannels;
        Environment[] _environments;
        Fan[] _fans;
        ITimer _environmentTimer;
        Maintenance _maintenance;
        ITimer _maintenanceTimer;
        PressVac _pressVac;
        ITimer _pressVacTimer;
        Safety _safety;
        ITimer _printheadTimer;
        Printhead[] _printheads;
        PumpStatus[] _pumpsStatuses;
        Dictionary<WastePumpIds_ForCyclone, WastePumpStatus> _wastePumpsStatuses;
        /// <summary>
        /// Static, so every simulated board instance shares one async id counter.
        /// </summary>
        static int _asyncId;
        /// <summary>
        /// The async_id each async request's sync reply was given, so its completion carries the
        /// same id however many requests came in between.
        /// </summary>
        static readonly ConditionalWeakTable<IJsonMessage, StrongBox<int>> _requestAsyncIds = new ConditionalWeakTable<IJsonMessage, StrongBox<int>>();
        TimeSpan _travelDoneDelay;
        TimeSpan _travelDoneWhenPlatterMovementDelay;
        TimeSpan _platterMovementDelay;
        long _travelsCompleted;
        long _printTimeSeconds;
        float _platterPositionMicrons;
        long _wipesCompleted;
        bool _powerButtonPressed;
        bool _bofaIsInstalled;
        int _pumpCounterTriggerInterval;
        int _pumpCounterTriggerCount;
        SimAxisStatus _zAxisStatus;
        SimAxisStatus _platterAxisStatus;
        SimAxisStatus _printheadAxisStatus;
        SimAxisStatus _uvAxisStatus;
        SimAxisStatus _serviceStationAxisStatus;
        SimAxisStatus _rollerAxisStatus;
        EnvironmentControlState _environmentState;
        /// <summary>
        /// Last firmware upload percent that was logged; Write logs only when the percent rises
        /// above it and resets it to 0 after sending the firmware update reply.
        /// </summary>
        uint _lastFwUpgadeProgress;
        int _numberOfPumps;
        bool _isBuzzing;
        bool IsLastTravelBeforeIjmResponseNeeded;
        int LastTravelIdBeforeIjm;
        readonly object _sendingTravelsLock = new object();
        readonly object _responseLock = new object();
        string _phConnectionMask = string.Empty;
        string _dtbConnectionMask = string.Empty;
        string _tmbConnectionMask = string.Empty;
        string _daughterBoardType = string.Empty;
        readonly object _sendingLastTravelBeforeIjmLock = new object();
        (int travelId, float platterAbsolutePosition) _lastPrintedTravelData = (0, 0f);

        public SimulatedMainBoardDevice(IDeviceMonitor deviceMonitor, string simulatedFwCartridgesFilePath, MachineType machineType, int bayCount, int cartridgeCount, int channelCount, ISimulatedFirmwareErrors simulatedFirmwareErrors, PrinterStatus status = PrinterStatus.PowerUp)
        {
            // The as cast leaves this null for any monitor that is not a SimulatedDeviceMonitor,
            // and the interface's fire methods then do nothing.
            _deviceMonitor = deviceMonitor as SimulatedDeviceMonitor;
            _writeLock = new object();
            _packetBuilder = new PacketBuilder();
            _sendLock = new object();
            _travelIds = new BlockingCollection<TravelInfo>();
            _packets = new List<IPacket>();

            // These four assignments equal the field values already in place, so their setters
            // return early and raise nothing.
            PowerButtonPressed = false;
            BofaIsInstalled = false;
            RollerBathIsInPlace = true;
            CabinetFloodOk = true;
            // Both backing fields start at 0, so these two assignments do change the values, and
            // each one pushes an async status response during construction.
            SystemOnTime = 1;
            SystemPrintTime = 2;
            PrintSpeedScaleFactor = PrintSpeedScaleFactorDefault;

            _initialOnTime = DateTime.Now;
            _status = status;
            _simulatedFirmwareErrors = simulatedFirmwareErrors;
            _simulatedFwCartridgesFilePath = simulatedFwCartridgesFilePath;
            _machineType = machineType;
            _bayCount = bayCount;
            _cartridgeCount = cartridgeCount;
            _channelCount = channelCount;

            // The start calls run in this fixed order, and all of them finish before the flags and
            // ServiceStationOpen below are set.
            StartPollingBulkIn();
            StartUpdatingTemperatures();
            StartUpdatingFwCartridges();
            StartUpdatingEnvironments();
            StartUpdatingMaintenance();
            CreateWastePumpsStatusesStorage();
            // Empty until the pump order is asked for, so a status before it lists no pumps.
            CreatePumpsStatusesStorage();
            StartUpdatingPressVac();
            StartUpdatingSafety();
            StartPrintheadSimulation();
            StartUpdatingAxisStatus();

            // Writing the field directly sets the UV-ready default without raising PropertyChanged
            // or WithValuePropertyChanged.
            _mainUvReady = true;
            _environmentState = EnvironmentControlState.Automatic;
            _isLoaded = true;
            // ServiceStationOpen reads and writes _maintenance, so it is assigned only after
            // StartUpdatingMaintenance has run.
            ServiceStationOpen = false;
            IsLastTravelBeforeIjmResponseNeeded = false;
            LastTravelIdBeforeIjm = -1;
        }

        public event EventHandler<DataEventArgs> DataAvailable;
        public event EventHandler Timeout;
        public event EventHandler<PropertyChangedWithValueEventArgs> WithValuePropertyChanged;

        public PrinterStatus PendingStatus { get; private set; }

        /// <summary>
        /// A change raises both PropertyChanged and WithValuePropertyChanged with the new bool;
        /// IsReadingData raises only PropertyChanged.
        /// </summary>
        public bool IsConnected { get { return _isConnected; } private set { if (value == _isConnected) return; _isConnected = value; this.NotifyPropertyChanged(); WithValuePropertyChanged?.RaiseEvent(this, new PropertyChangedWithValueEventArgs(nameof(IsConnected), value)); } }
        public bool IsReadingData { get { return _isReadingData; } private set { if (value == _isReadingData) return; _isReadingData = value; this.NotifyPropertyChanged(); } }

        public void Connect()
        {
            // Connect and Disconnect throw once the object is disposed, and they only flip
            // IsConnected.
            ThrowOnDisposed();
            IsConnected = true;
        }

        public void Disconnect()
        {
            ThrowOnDisposed();
            IsConnected = false;
        }

        /// <summary>
        /// Sets only the reading flag; the constructor calls it so IsReadingData starts true.
        /// </summary>
        public void StartPollingBulkIn()
        {
            IsReadingData = true;
        }

        public void StopPollingBulkIn()
        {
            IsReadingData = false;
        }

        public void LogDataPacketHistory()
        {
            // Nothing to do
        }

        public bool LogDataPackets { get; set; }

        public bool Write(ICollection<byte> data)
        {
            // A null result means the builder has not yet received a full packet, so the bytes are
            // acknowledged with true and nothing is stored.
            IPacket packet = _packetBuilder.Build(data.ToList());
            if (packet == null) return true;  // message just being built, no action for now
            _packets.Add(packet);
            // The status is captured before a final firmware packet can start a task that changes
            // _status, so the firmware branch below tests the status as it was when this write
            // began.
            var statusAtWrite = _status;

            // Sequence is zero-based, so a packet is the last one when Sequence + 1 equals Total;
            // for example, with Total 5 the packet with Sequence 4 ends the message.
            bool isLastPacket = _packets.Count > 0 && packet.Sequence + 1 == packet.Total;

            if (packet.Format == MessageFormat.Firmware)
            {
                // Create progress messages every percent, about 100 total
                var intervalPercent = 1;
                // Integer division gives the number of packets per percent, at least 1; with Total
                // 1000 this is 10, so Sequence 250 gives 25%, and with Total 50 it is 1, so the
                // percent equals the sequence.
                var packetsPerProgressIntervalPercent = Math.Max(1, packet.Total / (100 / intervalPercent));
                var progressPercent = (uint)packet.Sequence / packetsPerProgressIntervalPercent;
                if (progressPercent > _lastFwUpgadeProgress)
                {
                    // Blocks the writing thread for about a millisecond each time the percent
                    // rises.
                    Task.Delay(1).Wait();
                    _lastFwUpgadeProgress = (uint)progressPercent;
                    Logger.Log(LogLevel.Info, $"Fimware image upload progress: {_lastFwUpgadeProgress}");
                }

                // The status changes on a pool thread, so a caller reading the status right after
                // the final packet may still see the old value.
                if (packet.Sequence == packet.Total - 1)
                {
                    Task.Run(() =>
                        {
                            _status = PrinterStatus.FirmwareUpdateComplete;
                        });
                }
            }

            // Are we done?
            if (!isLastPacket) return true;

            // In most cases, the packet is only meant to set the connection and has no other meaning
            bool containsDataOfInterest = _packets.Any(p => p.Size > 1);
            // Packets of at most one byte are dropped without a reply, and _packets is cleared
            // on this path.
            if (!containsDataOfInterest)
            {
                _packets.Clear();
                return true;
            }
            // Firmware update data can come in two packets, one with the factory reset request,
            // the other with the firmware update data.
            // Note: the assumption is made that the reset command (quick delete) is coming before
            // the firmware data.
            else if (statusAtWrite == PrinterStatus.FirmwareUpdate && _packets.Count > 3 && _packets[3].Format == MessageFormat.Firmware)
            {
                // Simulate sending a firmware updating response
                {
                    // The reply is a Firmware-format received message whose payload is the ASCII
                    // text of this string.
                    var json = "firmware_update_status";
                    var jsonBytes = Encoding.ASCII.GetBytes(json);
                    Send(new Message(MessageFormat.Firmware, MessageDirection.Received, jsonBytes.ToList()));
                }

                _packets.Clear();
                // Resetting the progress means the next firmware upload logs again from its first
                // percent.
                _lastFwUpgadeProgress = 0;

                return true;
            }

            // In the usual path all collected packets are combined into one message, and the list
            // is cleared before sending so the reply does not depend on stale packets.
            var message = Message.FromPackets(_packets);
            _packets.Clear();
            Send(message);

            return true;
        }

        public bool PowerButtonPressed
        {
            get { return _powerButtonPressed; }
            set
            {
                if (_powerButtonPressed == value) return;

                _powerButtonPressed = value;
                NotifyPropertyChanged();
                // A zero delay asks for the status response at once, so the host sees the new
                // input state; the other hardware flags below follow the same pattern.
                SendAsyncStatusResponse(TimeSpan.Zero);
            }
        }

        public bool BofaIsInstalled
        {
            get { return _bofaIsInstalled; }
            set
            {
                if (_bofaIsInstalled == value) return;

                _bofaIsInstalled = value;
                NotifyPropertyChanged();
                SendAsyncStatusResponse(TimeSpan.Zero);
            }
        }

        /// <summary>
        /// Initialised to true so that the constructor's assignment of true changes nothing.
        /// </summary>
        bool _rollerBathIsInPlace = true;
        public bool RollerBathIsInPlace
        {
            get { return _rollerBathIsInPlace; }
            set
            {
                if (_rollerBathIsInPlace == value) return;

                _rollerBathIsInPlace = value;
                NotifyPropertyChanged();
                WithValuePropertyChanged?.RaiseEvent(this, new PropertyChangedWithValueEventArgs(nameof(RollerBathIsInPlace), value));
                SendAsyncStatusResponse(TimeSpan.Zero);
            }
        }

        bool _cabinetFloodOk = true;
        public bool CabinetFloodOk
        {
            get { return _cabinetFloodOk; }
            set
            {
                if (_cabinetFloodOk == value) return;

                _cabinetFloodOk = value;
                NotifyPropertyChanged();
                SendAsyncStatusResponse(TimeSpan.Zero);
            }
        }


        public bool ServiceStationOpen
        {
            get { return _maintenance.ServiceStationOpen; }
            set
            {
                if (_maintenance.ServiceStationOpen == value) return;

                _maintenance.ServiceStationOpen = value;
                NotifyPropertyChanged();
                WithValuePropertyChanged?.RaiseEvent(this, new PropertyChangedWithValueEventArgs(nameof(ServiceStationOpen), value));  
                SendAsyncStatusResponse(TimeSpan.Zero);
            }
        }

        public float ScaleWeight
        {
            get { return _scaleWeight; }
            set
            {
                // An update is skipped when Equals7DigitPrecision treats the old and new floats as
                // equal, so tiny float differences raise no events; the axis positions and
                // PrintSpeedScaleFactor use the same test.
                if (_scaleWeight.Equals7DigitPrecision(value)) return;

                _scaleWeight = value;
                WithValuePropertyChanged?.RaiseEvent(this, new PropertyChangedWithValueEventArgs(nameof(ScaleWeight), value));
                NotifyPropertyChanged();
            }
        }
        float _scaleWeight;

        public bool ScaleSimulatedHardware
        {
            get { return _scaleSimulatedHardware; }
            set
            {
                if (_scaleSimulatedHardware == value) return;

                _scaleSimulatedHardware = value;
                NotifyPropertyChanged();
                WithValuePropertyChanged?.RaiseEvent(this, new PropertyChangedWithValueEventArgs(nameof(ScaleSimulatedHardware), value));
            }
        }

        bool _scaleSimulatedHardware;

        public int SystemOnTime
        {
            get { return _systemOnTime; }
            set
            {
                if (_systemOnTime == value) return;

                _systemOnTime = value;
                NotifyPropertyChanged();
                SendAsyncStatusResponse(TimeSpan.Zero);
            }
        }

        public int SystemPrintTime
        {
            get { return _systemPrintTime; }
            set
            {
                if (_systemPrintTime == value) return;

                _systemPrintTime = value;
                NotifyPropertyChanged();
                SendAsyncStatusResponse(TimeSpan.Zero);
            }
        }

        int _systemOnTime;
        int _systemPrintTime;


        public float PhAxisPosition
        {
            get { return _phAxisPosition; }
            private set
            {
                if (_phAxisPosition.Equals7DigitPrecision(value)) return;

                _phAxisPosition = value;
                NotifyPropertyChanged();
                WithValuePropertyChanged?.RaiseEvent(this, new PropertyChangedWithValueEventArgs(nameof(PhAxisPosition), value));
            }
        }
        float _phAxisPosition;

        public float ZAxisPosition
        {
            get { return _zAxisPosition; }
            private set
            {
                if (_zAxisPosition.Equals7DigitPrecision(value)) return;

                _zAxisPosition = value;
                NotifyPropertyChanged();
                WithValuePropertyChanged?.RaiseEvent(this, new PropertyChangedWithValueEventArgs(nameof(ZAxisPosition), value));
            }
        }
        float _zAxisPosition;

        public float UvAxisPosition
        {
            get { return _uvAxisPosition; }
            private set
            {
                if (_uvAxisPosition.Equals7DigitPrecision(value)) return;

                _uvAxisPosition = value;
                NotifyPropertyChanged();
                WithValuePropertyChanged?.RaiseEvent(this, new PropertyChangedWithValueEventArgs(nameof(UvAxisPosition), value));
            }
        }
        float _uvAxisPosition;

        public float ServiceStationAxisPosition
        {
            get { var test = _serviceStationAxisPosition; return test; }
            private set
            {
                if (_serviceStationAxisPosition.Equals7DigitPrecision(value)) return;

                _serviceStationAxisPosition = value;
                NotifyPropertyChanged();
                WithValuePropertyChanged?.RaiseEvent(this, new PropertyChangedWithValueEventArgs(nameof(ServiceStationAxisPosition), value));
            }
        }
        float _serviceStationAxisPosition;

        /// <summary>
        /// These properties keep their state in _maintenance rather than in their own fields; only
        /// WasteContainerPresent and WasteLoadCellA2D also raise WithValuePropertyChanged.
        /// </summary>
        public bool WasteContainerPresent { get { return _maintenance.WasteContainerPresent; } set { if (_maintenance.WasteContainerPresent == value) return; _maintenance.WasteContainerPresent = value; NotifyPropertyChanged(); WithValuePropertyChanged?.RaiseEvent(this, new PropertyChangedWithValueEventArgs(nameof(WasteContainerPresent), value)); } }
        public bool WetWasteContainerFull { get { return _maintenance.WetWasteContainerFull; } set { if (_maintenance.WetWasteContainerFull == value) return; _maintenance.WetWasteContainerFull = value; NotifyPropertyChanged(); } }
        public bool WetWasteContainerSync { get { return _maintenance.WetWasteContainerSync; } set { if (_maintenance.WetWasteContainerSync == value) return; _maintenance.WetWasteContainerSync = value; NotifyPropertyChanged(); } }
        public bool WetWasteDoorOpen { get { return _maintenance.WetWasteDoorOpen; } set { if (_maintenance.WetWasteDoorOpen == value) return; _maintenance.WetWasteDoorOpen = value; NotifyPropertyChanged(); } }
        public int WasteLoadCellA2D { get { return _maintenance.WetWasteLoadcell; } set { if (_maintenance.WetWasteLoadcell == value) return;  _maintenance.WetWasteLoadcell = value; NotifyPropertyChanged(); WithValuePropertyChanged?.RaiseEvent(this, new PropertyChangedWithValueEventArgs(nameof(WasteLoadCellA2D), value)); } }

        bool _mainUvEnabled;
        public bool MainUvEnabled
        {
            get { return _mainUvEnabled; }
            private set
            {
                if (_mainUvEnabled == value) return;

                // When the value changes, the firmware log message is queued before the field is
                // stored; an unchanged value sends no log message.
                SendLogMessage(FirmwareLogLevel.Info, $"Setting Main UV enable {value}");
                _mainUvEnabled = value;
                NotifyPropertyChanged();
            }
        }
        int _mainUvIntensity;
        public int MainUvIntensity
        {
            get { return _mainUvIntensity; }
            private set
            {
                if (_mainUvIntensity == value) return;

                SendLogMessage(FirmwareLogLevel.Info, $"Setting Main UV intensity to {value}");
                _mainUvIntensity = value;
                NotifyPropertyChanged();
            }
        }
        bool _mainUvReady;
        public bool MainUvReady
        {
            get { return _mainUvReady; }
            set
            {
                if (_mainUvReady == value) return;

                _mainUvReady = value;
                NotifyPropertyChanged();
                WithValuePropertyChanged?.RaiseEvent(this, new PropertyChangedWithValueEventArgs(nameof(MainUvReady), value));
            }
        }
        int _mainUvWorkTime;
        public int MainUvWorkTime
        {
            get { return _mainUvWorkTime; }
            set
            {
                if (_mainUvWorkTime == value) return;

                _mainUvWorkTime = value;
                NotifyPropertyChanged();
            }
        }
        int _mainUvDose;
        public int MainUvDose
        {
            get { return _mainUvDose; }
            set
            {
                if (_mainUvDose == value) return;

                _mainUvDose = value;
                NotifyPropertyChanged();
            }
        }
        bool _interlockEngerized;
        public bool InterlockEngaged
        {
            get { return _interlockEngerized; }
            private set
            {
                if (_interlockEngerized == value) return;

                _interlockEngerized = value;
                NotifyPropertyChanged();
                WithValuePropertyChanged?.RaiseEvent(this, new PropertyChangedWithValueEventArgs(nameof(InterlockEngaged), value));
            }
        }

        public int WasteLedDutySide { get { return _maintenance.WasteLedDutyCycleSides; } private set { if (_maintenance.WasteLedDutyCycleSides == value) return; _maintenance.WasteLedDutyCycleSides = value; NotifyPropertyChanged(); WithValuePropertyChanged?.RaiseEvent(this, new PropertyChangedWithValueEventArgs(nameof(WasteLedDutySide), value)); } }
        public int WasteLedDutyTop { get { return _maintenance.WasteLedDutyCycleTop; } private set { if (_maintenance.WasteLedDutyCycleTop == value) return; _maintenance.WasteLedDutyCycleTop = value; NotifyPropertyChanged(); WithValuePropertyChanged?.RaiseEvent(this, new PropertyChangedWithValueEventArgs(nameof(WasteLedDutyTop), value)); } }

        /// <summary>
        /// Returns the live array from _safety, so callers see later door changes, and writes to it
        /// bypass the change events that UpdateDoors raises.
        /// </summary>
        public bool[] Doors => _safety.DoorsOpen;
        public FwCartridge[] FwCartridges => _fwCartridgesData;

        public float PrintSpeedScaleFactor
        {
            get { return _printSpeedScaleFactor; }
            set
            {
                if (_printSpeedScaleFactor.Equals7DigitPrecision(value)) return;

                _printSpeedScaleFactor = value;
                NotifyPropertyChanged();
                WithValuePropertyChanged?.RaiseEvent(this, new PropertyChangedWithValueEventArgs(nameof(PrintSpeedScaleFactor), value));
            }
        }
        float _printSpeedScaleFactor = 1f;


        #region Properties for sim

        /// <summary>
        /// An index outside 0 to NumberOfDoors - 1 is ignored without any error.
        /// </summary>
        public void UpdateDoors(int index, bool open)
        {
            if (index < 0 || index >= NumberOfDoors)
                return;

            // Setting an array element runs no property setter, so both change events are raised
            // by hand, with the whole array as the value.
            _safety.DoorsOpen[index] = open;
            // Manually send PropertyChanged events
            NotifyPropertyChanged(nameof(Doors));
            WithValuePropertyChanged?.RaiseEvent(this, new PropertyChangedWithValueEventArgs(nameof(Doors), Doors));
        }

        public void UpdateCartridgePresent(int cartridge, bool inPlace)
        {
            // The range check uses _cartridgeCount, the count passed to the constructor.
            if (cartridge < 0 || cartridge >= _cartridgeCount)
                return;

            _fwCartridgesData[cartridge].InPlace = inPlace;
            // Both events use the method's name as the property name, and the value event carries
            // the cartridge index together with the new state.
            NotifyPropertyChanged(nameof(UpdateCartridgePresent));
            WithValuePropertyChanged?.RaiseEvent(this, new PropertyChangedWithValueEventArgs(nameof(UpdateCartridgePresent), new ChannelBayBoolEventArgs(cartridge, _fwCartridgesData[cartridge].InPlace)));
        }

        public void UpdateCartridgeLoadCellA2D(int cartridge, uint loadCellA2D)
        {
            if (cartridge < 0 || cartridge >= _cartridgeCount)
                return;

            _fwCartridgesData[cartridge].LoadCellAtoD = loadCellA2D;
            NotifyPropertyChanged(nameof(UpdateCartridgeLoadCellA2D));
            WithValuePropertyChanged?.RaiseEvent(this, new PropertyChangedWithValueEventArgs(nameof(UpdateCartridgeLoadCellA2D), new ChannelBayUintEventArgs(cartridge, _fwCartridgesData[cartridge].LoadCellAtoD)));
        }

        public void SendLogMessage(FirmwareLogLevel level, string message)
        {
            // Example
            //
            // {"response":{
            //  "resource":"log",
            //  "action":"log","method":"stream",
            //  "response":
            //  {
            //      "level":"warning",
            //      "message":"walkaway criteria met",
            //      "time_stamp":1250,"has_details":false
            //  },
            //  "error":"OK"}
            // }

            var logMessage = new JObject();
            logMessage["resource"] = "log";
            logMessage["action"] = "log";
            logMessage["method"] = JsonMethod.Async.ToDescription();
            var logResponse = new JObject();
            logResponse["level"] = level.ToString().ToLower();
            logResponse["message"] = message;
            // The time stamp is the number of whole milliseconds since local midnight, so it wraps
            // back to zero each day.
            logResponse["time_stamp"] = (int)DateTime.Now.TimeOfDay.TotalMilliseconds;
            logResponse["has_details"] = false;
            logMessage["response"] = logResponse;

            var logMessageBytes = Encoding.ASCII.GetBytes(logMessage.ToString(Newtonsoft.Json.Formatting.None));
            var response = new JsonResponseMessage(logMessageBytes);
            // The response is sent on a pool thread under _sendLock, so the caller, including a
            // property setter, does not wait; sends are serialised, but the order between several
            // queued log messages is not fixed.
            Task.Run(() =>
            {
                lock (_sendLock)
                    SendResponse(response);
            });
        }
        public void SetStatus(PrinterStatus status)
        {
            Logger.Log(LogLevel.Info, $"Set PrinterStatus to {status}");
            _status = status;
            // Only an Error status cancels the token source, and the null check covers the case
            // where none has been created.
            if (_status == PrinterStatus.Error)
            {
                _cancellationTokenSource?.Cancel();
            }
        }

        #endregion
    }
}
