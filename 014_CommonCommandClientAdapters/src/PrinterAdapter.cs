/*
 * Keeps a client-side copy of a printer's state that is held by a gRPC PrinterService, and
 * forwards commands to that service. The constructor first takes a full snapshot with
 * GetAllValues. It then opens a server stream of property-change notifications, which a background
 * task reads and applies to the same fields, so values start from the snapshot and move only when
 * the stream reports a change. Top-level properties change through private setters that skip equal
 * values, log and raise PropertyChanged, while nested objects such as the preheater, press/vac,
 * safety and per-channel heaters are changed in place. Dispose cancels the stream, waits for the
 * reader task and then disposes the call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Common.Hardware;
using Common.Hardware.Interfaces.Printer;
using Common.Hardware.Interfaces.Resources;
using Common.Hardware.Printer;
using Common.Services.Errors;
using Grpc.Core;
using Jaldetia.Common.Utilities.Logging;
using Jaldetia.Common.Utilities.MVVM;
using GalleNo;
using Common.CommandClient.Interfaces;
using Common.CommandServer.Utilities;
using Common.Utilities;
using static Jaldetia.Common.Utilities.Logging.Logger;
using IVersionResource = Common.Hardware.Interfaces.Resources.IVersionResource;

namespace Common.CommandClient.Adapters
{
    /// <summary>
    /// Each instance registers itself in InterfaceRepository under IPrinterAdapter during
    /// construction, so lookups through that repository reach this object; what a second
    /// registration does is up to that repository.
    /// </summary>
    public class PrinterAdapter : DisposableModelBase, IPrinterAdapter
    {
        /// <summary>
        /// Shared with the stream reader and cancelled only in Dispose(true); cancelling it is what
        /// makes ReadAllAsync stop.
        /// </summary>
        private readonly CancellationTokenSource _cancellationTokenSource;
        /// <summary>
        /// Generated client for the channel passed to the constructor; the snapshot, the
        /// subscription, RgbLedStrips and every command go through it.
        /// </summary>
        private PrinterService.PrinterServiceClient _stub;
        /// <summary>
        /// Kept as a field so WaitForTasksTermination can dispose it once the reader task has
        /// finished.
        /// </summary>
        private AsyncServerStreamingCall<PropertyChangedResponseMessage> _propertyChangedCall;
        /// <summary>
        /// The running reader loop; nothing awaits it until Dispose.
        /// </summary>
        private Task _propertyChangedResponsesTask;
        /// <summary>
        /// Backing fields below are written only by InitValues and the reader loop, through the
        /// property setters or directly for in-place updates of nested objects.
        /// </summary>
        private PrinterStatus _status;

        private bool _isConnected;
        private bool _powerButtonPressed;
        private bool _bofaIsInstalled;
        private bool _rollerBathIsInPlace;
        private bool _cabinetFloodOk;
        private bool _serviceStationOpen;
        private IVersionResource _version;
        /// <summary>
        /// Replaced whole by the snapshot, but the stream's PressVac_* messages change members of
        /// this same object in place rather than replacing it.
        /// </summary>
        private IPressVac _pressVac;
        private TimeSpan _printTime;
        private TimeSpan _onTime;
        private long _printedTravels;
        private long _numWipes;
        private bool _asyncCommandInProgress;
        /// <summary>
        /// Replaced whole by a snapshot or a "Printheads" message; Printhead_* messages then change
        /// entries of whichever list is current, matched by channel.
        /// </summary>
        private IList<IPrinthead> _printheads;
        private IList<IChannelHeater> _blockHeaters;
        private IHeater _preheater;
        private ISafety _safety;
        /// <summary>
        /// The steps run in order. The static error table is built, the blocking snapshot fills the
        /// fields, and only then is the stream opened and read. The stream reader starts before the
        /// instance is added to InterfaceRepository, so notifications may already be applied by the
        /// time other code can look the adapter up.
        /// </summary>
        public PrinterAdapter(Channel channel)
        {
            _cancellationTokenSource = new CancellationTokenSource();

            _stub = new PrinterService.PrinterServiceClient(channel);
            // Fills the static table on Printer that ErrorTable returns; the table is static, so
            // every adapter instance shares it.
            Common.Hardware.Printer.Printer.CreateErrorTable();
            InitValues();
            // Opening the server-streaming call returns at once; its messages are consumed by the
            // task started on the next line.
            _propertyChangedCall = _stub.PropertyChangedSubscribe(new VoidMessage());
            // Not awaited here. Because the loop uses ConfigureAwait(false), its setters and
            // PropertyChanged events run on thread-pool threads, not on the constructing thread.
            _propertyChangedResponsesTask = HandlePropertyChangedResponsesAsync();
            InterfaceRepository.Add(typeof(IPrinterAdapter), this);
        }

        /// <summary>
        /// Makes one blocking GetAllValues call and pushes each field through its setter, so every
        /// value that differs from the default is logged and notified. If the call throws
        /// RpcException, the error is logged and every field keeps its default: false, zero,
        /// TimeSpan.Zero, or null for objects and lists.
        /// </summary>
        private void InitValues()
        {
            try
            {
                var response = _stub.GetAllValues(new VoidMessage());
                Logger.Log(LogLevel.Info, "GRPC Received Printer_AllValues");
                // The status enum from the message is converted by MessageToClass rather than cast
                // directly, unlike the printhead status in the stream loop.
                Status = MessageToClass.ConvertPrinterStatus(response.PrinterStatusMessage.EStatus);
                IsConnected = response.IsConnected.Message;
                PowerButtonPressed = response.PowerButtonPressed.Message;
                BofaIsInstalled = response.BofaIsInstalled.Message;
                RollerBathIsInPlace = response.RollerBathIsInPlace.Message;
                CabinetFloodOk = response.CabinetFloodOk.Message;
                ServiceStationOpen = response.ServiceStationOpen.Message;
                // CabinetFloodOk keeps the value the snapshot held. After that, only a later
                // "CabinetFloodOk" stream message changes it.
                Version = MessageToClass.BuildVersionResource(response.Version);
                PressVac = MessageToClass.BuildPressVac(response.PressVac);
                PrintTime = MessageToClass.BuildTimeSpan(response.PrintTime);
                OnTime = MessageToClass.BuildTimeSpan(response.OnTime);
                PrintedTravels = response.PrintedTravels.Message;
                NumWipes = response.NumWipes.Message;
                AsyncCommandInProgress = response.AsyncCommandInProgress.Message;
                Printheads = MessageToClass.BuildPrintheadsList(response.Printheads.PrintheadsList);
                BlockHeaters = MessageToClass.BuildChannelBlockHeatersList(response.BlockHeaters.ChannelHeatersList);
                Preheater = MessageToClass.BuildPreheater(response.Preheater);
                Safety = MessageToClass.BuildSafetyData(response.Safety);
            }
            catch (RpcException ex)
            {
                // Only RpcException is caught; any other exception from the call or from a Build*
                // helper propagates out of the constructor.
                Logger.Log(LogLevel.Error, $"GRPC Get Printer_AllValues - gRPC exception: {ex}");
            }
        }
        /// <summary>
        /// Returns the static dictionary itself rather than a copy, so every adapter exposes the
        /// same instance.
        /// </summary>
        public IDictionary<uint, Error> ErrorTable { get => Common.Hardware.Printer.Printer._errorTable; }

        /// <summary>
        /// Reads notifications until the stream ends, is cancelled or fails, and dispatches each
        /// one on its PropertyName string. Names not listed in the switch are ignored without
        /// logging. Each case reads the payload field that matches its value type: Bool, Long,
        /// Float, Uint, Int, or a channel-tagged message.
        /// </summary>
        private async Task HandlePropertyChangedResponsesAsync()
        {
            var responseStream = _propertyChangedCall.ResponseStream;
            try
            {
                // The token makes the read end either with OperationCanceledException or with an
                // RpcException whose status is Cancelled; both are handled below. Once the loop
                // exits for any reason, nothing here reopens the subscription.
                await foreach (var notificationMessage in responseStream
                    .ReadAllAsync(_cancellationTokenSource.Token).ConfigureAwait(false))
                {
                    var propertyName = notificationMessage.PropertyName;
                    switch (propertyName)
                    {
                        // Whole-value cases go through the public setters, so an unchanged value
                        // produces no log line and no event.
                        case "Status":
                            Status = MessageToClass.ConvertPrinterStatus(notificationMessage.EPrinterStatusValue);
                            break;
                        case "IsConnected":
                            IsConnected = notificationMessage.BoolValue;
                            break;
                        case "PowerButtonPressed":
                            PowerButtonPressed = notificationMessage.BoolValue;
                            break;
                        case "BofaIsInstalled":
                            BofaIsInstalled = notificationMessage.BoolValue;
                            break;
                        case "RollerBathIsInPlace":
                            RollerBathIsInPlace = notificationMessage.BoolValue;
                            break;
                        case "CabinetFloodOk":
                            CabinetFloodOk = notificationMessage.BoolValue;
                            break;
                        case "ServiceStationOpen":
                            ServiceStationOpen = notificationMessage.BoolValue;
                            break;
                        // The Version setter compares with ==, which for an interface-typed value
                        // compares references, so each newly built object counts as a change.
                        case "Version":
                            Version = MessageToClass.BuildVersionResource(notificationMessage.VersionMessage);
                            break;
                        case "PrintTime":
                            PrintTime = MessageToClass.BuildTimeSpan(notificationMessage.TimeSpanMessage);
                            break;
                        case "OnTime":
                            OnTime = MessageToClass.BuildTimeSpan(notificationMessage.TimeSpanMessage);
                            break;
                        case "PrintedTravels":
                            PrintedTravels = notificationMessage.LongValue;
                            break;
                        case "NumWipes":
                            NumWipes = notificationMessage.LongValue;
                            break;
                        case "AsyncCommandInProgress":
                            AsyncCommandInProgress = notificationMessage.BoolValue;
                            break;
                        // Replacing the list always raises Printheads because the comparison is by
                        // reference; later per-channel messages edit the new list.
                        case "Printheads":
                            Printheads = MessageToClass.BuildPrintheadsList(notificationMessage.PrintheadsMessage.PrintheadsList);
                            break;
                        case "BlockHeaters":
                            BlockHeaters = MessageToClass.BuildChannelBlockHeatersList(notificationMessage.BlockHeatersMessage.ChannelHeatersList);
                            break;
                        // The PreHeater_* cases write to members of the _preheater object directly
                        // and bypass the Preheater setter, so this adapter raises no
                        // PropertyChanged for them. Any notification has to come from the heater
                        // object itself. The PressVac_* and Safety_* cases behave the same way.
                        case "PreHeater_CurrentTemperature":
                            _preheater.CurrentTemperature = notificationMessage.FloatValue;
                            break;
                        case "PreHeater_SetTemperature":
                            _preheater.SetTemperature = notificationMessage.FloatValue;
                            break;
                        case "PreHeater_Pwm":
                            _preheater.Pwm = notificationMessage.FloatValue;
                            break;
                        case "PreHeater_AtTemperature":
                            _preheater.AtTemperature = notificationMessage.BoolValue;
                            break;
                        // Per-channel cases take the first printhead whose Channel equals the
                        // message's channel. If the list is null or has no match, the message is
                        // dropped. For example, a value for channel 3 is ignored when the list
                        // only holds channels 0 to 2.
                        case "Printhead_CurrentTemperature":
                            var printhead = _printheads?.FirstOrDefault(p => p.Channel == notificationMessage.ChannelFloatMessage.Channel);
                            if (printhead != null)
                                printhead.Heater.CurrentTemperature = notificationMessage.ChannelFloatMessage.Message;
                            break;
                        case "Printhead_SetTemperature":
                            var printhead2 = _printheads?.FirstOrDefault(p => p.Channel == notificationMessage.ChannelFloatMessage.Channel);
                            if (printhead2 != null)
                                printhead2.Heater.SetTemperature = notificationMessage.ChannelFloatMessage.Message;
                            break;
                        case "Printhead_Pwm":
                            var printhead3 = _printheads?.FirstOrDefault(p => p.Channel == notificationMessage.ChannelFloatMessage.Channel);
                            if (printhead3 != null)
                                printhead3.Heater.Pwm = notificationMessage.ChannelFloatMessage.Message;
                            break;
                        case "Printhead_AtTemperature":
                            var printhead4 = _printheads?.FirstOrDefault(p => p.Channel == notificationMessage.ChannelBoolMessage.Channel);
                            if (printhead4 != null)
                                printhead4.Heater.AtTemperature = notificationMessage.ChannelBoolMessage.Message;
                            break;
                        // This case casts the numeric value straight to PrintheadStatus, so a
                        // number with no named member is stored unchanged rather than rejected.
                        case "Printhead_Status":
                            var printhead5 = _printheads?.FirstOrDefault(p => p.Channel == notificationMessage.ChannelPrintheadStatus.Channel);
                            if (printhead5 != null)
                                printhead5.Status = (PrintheadStatus)notificationMessage.ChannelPrintheadStatus.EPrintHeadStatusValue;
                            break;
                        // The reservoir cases change the printhead's MaterialReservoirStatus
                        // object in place; IsFull uses the bool payload and Level, Threshold and
                        // the pump counters use the int payload.
                        case "Printhead_IsFull":
                            var printhead6 = _printheads?.FirstOrDefault(p => p.Channel == notificationMessage.ChannelBoolMessage.Channel);
                            if (printhead6 != null)
                                printhead6.MaterialReservoirStatus.IsFull = notificationMessage.ChannelBoolMessage.Message;
                            break;
                        case "Printhead_Level":
                            var printhead7 = _printheads?.FirstOrDefault(p => p.Channel == notificationMessage.ChannelIntMessage.Channel);
                            if (printhead7 != null)
                                printhead7.MaterialReservoirStatus.Level = notificationMessage.ChannelIntMessage.Message;
                            break;
                        case "Printhead_Threshold":
                            var printhead8 = _printheads?.FirstOrDefault(p => p.Channel == notificationMessage.ChannelIntMessage.Channel);
                            if (printhead8 != null)
                                printhead8.MaterialReservoirStatus.Threshold = notificationMessage.ChannelIntMessage.Message;
                            break;
                        case "Printhead_PumpSpeedSps":
                            var printhead9 = _printheads?.FirstOrDefault(p => p.Channel == notificationMessage.ChannelIntMessage.Channel);
                            if (printhead9 != null)
                                printhead9.MaterialReservoirStatus.PumpSpeedSps = notificationMessage.ChannelIntMessage.Message;
                            break;
                        case "Printhead_PumpTurnOnCounter":
                            var printhead10 = _printheads?.FirstOrDefault(p => p.Channel == notificationMessage.ChannelIntMessage.Channel);
                            if (printhead10 != null)
                                printhead10.MaterialReservoirStatus.PumpTurnOnCounter = notificationMessage.ChannelIntMessage.Message;
                            break;
                        // PumpContent is the only per-channel value carried as a string.
                        case "Printhead_PumpContent":
                            var printhead11 = _printheads?.FirstOrDefault(p => p.Channel == notificationMessage.ChannelStringMessage.Channel);
                            if (printhead11 != null)
                                printhead11.MaterialReservoirStatus.PumpContent = notificationMessage.ChannelStringMessage.Message;
                            break;
                        // Block heater cases match on Channel in the same way as printheads, and
                        // drop the message when _blockHeaters is null or has no entry for that
                        // channel.
                        case "BlockHeater_CurrentTemperature":
                            var blockHeater = _blockHeaters?.FirstOrDefault(b => b.Channel == notificationMessage.ChannelFloatMessage.Channel);
                            if (blockHeater != null)
                                blockHeater.CurrentTemperature = notificationMessage.ChannelFloatMessage.Message;
                            break;
                        case "BlockHeater_SetTemperature":
                            var blockHeater2 = _blockHeaters?.FirstOrDefault(b => b.Channel == notificationMessage.ChannelFloatMessage.Channel);
                            if (blockHeater2 != null)
                                blockHeater2.SetTemperature = notificationMessage.ChannelFloatMessage.Message;
                            break;
                        case "BlockHeater_Pwm":
                            var blockHeater3 = _blockHeaters?.FirstOrDefault(b => b.Channel == notificationMessage.ChannelFloatMessage.Channel);
                            if (blockHeater3 != null)
                                blockHeater3.Pwm = notificationMessage.ChannelFloatMessage.Message;
                            break;
                        case "BlockHeater_AtTemperature":
                            var blockHeater4 = _blockHeaters?.FirstOrDefault(b => b.Channel == notificationMessage.ChannelBoolMessage.Channel);
                            if (blockHeater4 != null)
                                blockHeater4.AtTemperature = notificationMessage.ChannelBoolMessage.Message;
                            break;
                        // PressVac cases mix payload types: levels, pressure and pump speed are
                        // floats, ValveStatus is a uint, Enabled is a bool and the flood sensor
                        // reading is an int.
                        case "PressVac_CurrentLevel":
                            _pressVac.CurrentLevel = notificationMessage.FloatValue;
                            break;
                        case "PressVac_CurrentPressurePsi":
                            _pressVac.CurrentPressurePsi = notificationMessage.FloatValue;
                            break;
                        case "PressVac_SetLevel":
                            _pressVac.SetLevel = notificationMessage.FloatValue;
                            break;
                        case "PressVac_PumpRps":
                            _pressVac.PumpRps = notificationMessage.FloatValue;
                            break;
                        case "PressVac_ValveStatus":
                            _pressVac.ValveStatus = notificationMessage.UintValue;
                            break;
                        case "PressVac_Enabled":
                            _pressVac.Enabled = notificationMessage.BoolValue;
                            break;
                        case "PressVac_BlockFloodSensorReading":
                            _pressVac.BlockFloodSensorReading = notificationMessage.IntValue;
                            break;
                        case "Safety_LockPowered":
                            _safety.LockPowered = notificationMessage.BoolValue;
                            break;
                        case "Safety_LockActive":
                            _safety.LockActive = notificationMessage.BoolValue;
                            break;
                        // ToList copies the repeated field into a new list assigned to the Safety
                        // object. This is the only in-place case that raises an event from the
                        // adapter itself, and it raises "Doors" on the adapter rather than
                        // "Safety".
                        case "Safety_Doors":
                            _safety.Doors = notificationMessage.BoolArrayMessage.BoolArray.ToList();
                            NotifyPropertyChanged("Doors");
                            break;
                    }
                }
            }
            catch (RpcException e)
            {
                // A Cancelled status is the normal outcome when Dispose cancels the token, so it
                // is logged as Info; any other status means the stream failed and is logged as
                // Error.
                if (e.StatusCode == StatusCode.Cancelled)
                    Logger.Log(LogLevel.Info, $"Printer_PropertyChanged - gRPC Cancelled: e.StatusCode = {e.StatusCode}");
                else
                    Logger.Log(LogLevel.Error, $"Printer_PropertyChanged - gRPC exception: e.StatusCode = {e.StatusCode} (NotCancelled)");
            }
            catch (OperationCanceledException)
            {
                // Raised when ReadAllAsync observes the cancelled token before the transport
                // reports Cancelled.
                Logger.Log(LogLevel.Info, "Printer_PropertyChanged subscription finished.");
            }
            catch (Exception e)
            {
                // Catches anything else, including exceptions thrown by a case handler or a
                // property-changed subscriber. Reading stops there, and later notifications are
                // not applied.
                Logger.Log(LogLevel.Error, "Exception in Printer_PropertyChanged");
                Logger.Log(e);
            }
        }

        /// <summary>
        /// Awaits the reader task and disposes the streaming call whatever the outcome. The reader
        /// catches its own exceptions, so this catch only sees exceptions that escape it.
        /// </summary>
        private async Task WaitForTasksTermination()
        {
            try
            {
                await _propertyChangedResponsesTask.ConfigureAwait(false);
            }
            catch (Exception e)
            {
                Logger.Log(LogLevel.Error, "Exception in WaitForTasksTermination");
                Logger.Log(e);
            }
            finally
            {
                // Disposed only after the reader has finished, so the response stream is not torn
                // down while ReadAllAsync may still be using it.
                _propertyChangedCall.Dispose();
            }
        }

        #region IPrinterAdapter Properties

        /// <summary>
        /// Every setter follows the same pattern. It is private, returns early on an equal value,
        /// stores the new value, logs it and raises PropertyChanged with the caller's property
        /// name.
        /// </summary>
        public PrinterStatus Status
        {
            get { return _status; }
            private set
            {
                if (_status == value) return;
                _status = value;
                Logger.Log(LogLevel.Info, $"GRPC Printer Status changed to {_status}");
                NotifyPropertyChanged();
            }
        }

        public bool IsConnected
        {
            get
            {
                return _isConnected;
            }
            private set
            {
                if (_isConnected == value) return;
                _isConnected = value;
                Logger.Log(LogLevel.Info, $"GRPC Printer IsConnected changed to {_isConnected}");
                NotifyPropertyChanged();
            }
        }

        public bool PowerButtonPressed
        {
            get
            {
                return _powerButtonPressed;
            }
            private set
            {
                if (_powerButtonPressed == value) return;
                _powerButtonPressed = value;
                Logger.Log(LogLevel.Info, $"GRPC Printer PowerButtonPressed changed to {_powerButtonPressed}");
                NotifyPropertyChanged();
            }
        }

        public bool BofaIsInstalled
        {
            get
            {
                return _bofaIsInstalled;
            }
            private set
            {
                if (_bofaIsInstalled == value) return;
                _bofaIsInstalled = value;
                Logger.Log(LogLevel.Info, $"GRPC Printer BofaIsInstalled changed to {_bofaIsInstalled}");
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Only InitValues and a "CabinetFloodOk" stream message call this setter.
        /// </summary>
        public bool CabinetFloodOk
        {
            get
            {
                return _cabinetFloodOk;
            }
            private set
            {
                if (_cabinetFloodOk == value) return;
                _cabinetFloodOk = value;
                Logger.Log(LogLevel.Info, $"GRPC Printer CabinetFloodOk changed to {_cabinetFloodOk}");
                NotifyPropertyChanged();
            }
        }

        public bool RollerBathIsInPlace
        {
            get
            {
                return _rollerBathIsInPlace;
            }
            private set
            {
                if (_rollerBathIsInPlace == value) return;
                _rollerBathIsInPlace = value;
                Logger.Log(LogLevel.Info, $"GRPC Printer RollerBathIsInPlace changed to {_rollerBathIsInPlace}");
                NotifyPropertyChanged();
            }
        }

        public bool ServiceStationOpen
        {
            get
            {
                return _serviceStationOpen;
            }
            private set
            {
                if (_serviceStationOpen == value) return;
                _serviceStationOpen = value;
                Logger.Log(LogLevel.Info, $"GRPC Printer ServiceStationOpen changed to {_serviceStationOpen}");
                NotifyPropertyChanged();
            }
        }
        /// <summary>
        /// Logging interpolates the object, so the log line shows whatever its ToString returns.
        /// </summary>
        public IVersionResource Version
        {
            get
            {
                return _version;
            }
            private set
            {
                if (_version == value) return;
                _version = value;
                Logger.Log(LogLevel.Info, $"GRPC Printer Version changed to {_version}");
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// A new object replaces the instance the PressVac_* cases update; the reader's direct
        /// field writes do not pass through this setter.
        /// </summary>
        public IPressVac PressVac
        {
            get
            {
                return _pressVac;
            }
            private set
            {
                if (_pressVac == value) return;
                _pressVac = value;
                Logger.Log(LogLevel.Info, $"GRPC Printer PressVac changed to {_pressVac}");
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// TimeSpan equality compares ticks, so a message carrying the same duration raises
        /// nothing.
        /// </summary>
        public TimeSpan PrintTime
        {
            get
            {
                return _printTime;
            }
            private set
            {
                if (_printTime == value) return;
                _printTime = value;
                Logger.Log(LogLevel.Info, $"GRPC Printer PrintTime changed to {_printTime}");
                NotifyPropertyChanged();
            }
        }

        public TimeSpan OnTime
        {
            get
            {
                return _onTime;
            }
            private set
            {
                if (_onTime == value) return;
                _onTime = value;
                Logger.Log(LogLevel.Info, $"GRPC Printer OnTime changed to {_onTime}");
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Counters are longs taken from LongValue on the stream and from the snapshot's own
        /// message fields.
        /// </summary>
        public long PrintedTravels
        {
            get
            {
                return _printedTravels;
            }
            private set
            {
                if (_printedTravels == value) return;
                _printedTravels = value;
                Logger.Log(LogLevel.Info, $"GRPC Printer PrintedTravels changed to {_printedTravels}");
                NotifyPropertyChanged();
            }
        }

        public long NumWipes
        {
            get
            {
                return _numWipes;
            }
            private set
            {
                if (_numWipes == value) return;
                _numWipes = value;
                Logger.Log(LogLevel.Info, $"GRPC Printer NumWipes changed to {_numWipes}");
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// The only setter that logs at Debug rather than Info.
        /// </summary>
        public bool AsyncCommandInProgress
        {
            get
            {
                return _asyncCommandInProgress;
            }
            private set
            {
                if (_asyncCommandInProgress == value) return;
                _asyncCommandInProgress = value;
                Logger.Log(LogLevel.Debug, $"GRPC Printer AsyncCommandInProgress changed to {_asyncCommandInProgress}");
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// The reference comparison means in-place edits to printheads never raise Printheads,
        /// while assigning a new list always does, even with identical contents.
        /// </summary>
        public IList<IPrinthead> Printheads
        {
            get
            {
                return _printheads;
            }
            private set
            {
                if (_printheads == value) return;
                _printheads = value;
                Logger.Log(LogLevel.Info, "GRPC Printer Printheads changed");
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// As with Printheads, only replacing the list raises an event; BlockHeater_* messages
        /// change entries silently.
        /// </summary>
        public IList<IChannelHeater> BlockHeaters
        {
            get
            {
                return _blockHeaters;
            }
            private set
            {
                if (_blockHeaters == value) return;
                _blockHeaters = value;
                Logger.Log(LogLevel.Info, "GRPC Printer BlockHeaters changed");
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Preheater_* stream messages never pass through here; they change the current object
        /// directly.
        /// </summary>
        public IHeater Preheater
        {
            get
            {
                return _preheater;
            }
            private set
            {
                if (_preheater == value) return;
                _preheater = value;
                Logger.Log(LogLevel.Info, "GRPC Printer Preheater changed");
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Safety_Doors raises "Doors" from the reader instead of going through this setter.
        /// </summary>
        public ISafety Safety
        {
            get
            {
                return _safety;
            }
            private set
            {
                if (_safety == value) return;
                _safety = value;
                Logger.Log(LogLevel.Info, "GRPC Printer Safety changed");
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Not cached: every read makes a blocking GetRgbLedStrips call and builds a new list. On
        /// RpcException it logs and returns whatever BuildRgbLedStripList produces for null.
        /// </summary>
        public IList<IRgbLedStrip> RgbLedStrips
        {
            get
            {
                try
                {
                    var response = _stub.GetRgbLedStrips(new VoidMessage());
                    Logger.Log(LogLevel.Info, "GRPC Received Printer_RgbLedStrips");
                    return MessageToClass.BuildRgbLedStripList(response.RgbLedStripsList);
                }
                catch (RpcException ex)
                {
                    Logger.Log(LogLevel.Error, $"GRPC Get Printer_RgbLedStrips - gRPC exception: {ex}");
                    return MessageToClass.BuildRgbLedStripList(null);
                }
            }
        }
        #endregion

        #region IPrinterAdapter Methods
        /// <summary>
        /// Each command method makes a blocking unary call, discards the reply and logs only after
        /// the call returns. An RpcException is logged and swallowed, so callers get no sign that
        /// the call failed.
        /// </summary>
        public void AbortTclScript()
        {
            try
            {
                _stub.AbortTclScript(new VoidMessage());
                Logger.Log(LogLevel.Info, "GRPC Called Printer_AbortTclScript()");
            }
            catch (RpcException ex)
            {
                Logger.Log(LogLevel.Error, $"GRPC Printer_AbortTclScript() - gRPC exception: {ex}");
            }
        }

        /// <summary>
        /// The full command text is sent as a StringMessage and written to the log on success.
        /// </summary>
        public void ExecuteJsonCommand(string command)
        {
            try
            {
                _stub.ExecuteJsonCommand(new StringMessage { Message = command });
                Logger.Log(LogLevel.Info, "GRPC Called Printer_ExecuteJsonCommand() for command: " + command);
            }
            catch (RpcException ex)
            {
                Logger.Log(LogLevel.Error, $"GRPC Printer_ExecuteJsonCommand() - gRPC exception: {ex}");
            }
        }

        /// <summary>
        /// Same pattern as ExecuteJsonCommand; the script text goes over the same kind of
        /// StringMessage and is logged in full.
        /// </summary>
        public void ExecuteTclScript(string command)
        {
            try
            {
                _stub.ExecuteTclScript(new StringMessage { Message = command });
                Logger.Log(LogLevel.Info, "GRPC Called Printer_ExecuteTclScript() for command: " + command);
            }
            catch (RpcException ex)
            {
                Logger.Log(LogLevel.Error, $"GRPC Printer_ExecuteTclScript() - gRPC exception: {ex}");
            }
        }

        /// <summary>
        /// Takes no arguments; whatever effect the call has on the printer arrives back through the
        /// stream.
        /// </summary>
        public void SystemInit()
        {
            try
            {
                _stub.SystemInit(new VoidMessage());
                Logger.Log(LogLevel.Info, "GRPC Called Printer_SystemInit()");
            }
            catch (RpcException ex)
            {
                Logger.Log(LogLevel.Error, $"GRPC Printer_SystemInit() - gRPC exception: {ex}");
            }
        }


        /// <summary>
        /// Failures are logged only. Any state change caused by the reset reaches this adapter as
        /// stream notifications, not through this method.
        /// </summary>
        public void Reset()
        {
            try
            {
                _stub.Reset(new VoidMessage());
                Logger.Log(LogLevel.Info, "GRPC Called Printer_Reset()");
            }
            catch (RpcException ex)
            {
                Logger.Log(LogLevel.Error, $"GRPC Printer_Reset() - gRPC exception: {ex}");
            }
        }

        /// <summary>
        /// The usage values (PrintTime, OnTime, PrintedTravels, NumWipes) are not read back here;
        /// they change only when the stream reports them.
        /// </summary>
        public void UpdateUsage()
        {
            try
            {
                _stub.UpdateUsage(new VoidMessage());
                Logger.Log(LogLevel.Info, "GRPC Called Printer_UpdateUsage()");
            }
            catch (RpcException ex)
            {
                Logger.Log(LogLevel.Error, $"GRPC Printer_UpdateUsage() - gRPC exception: {ex}");
            }
        }

        /// <summary>
        /// Version is not refreshed by this method; it changes only when a "Version" notification
        /// arrives.
        /// </summary>
        public void UpdateVersion()
        {
            try
            {
                _stub.UpdateVersion(new VoidMessage());
                Logger.Log(LogLevel.Info, "GRPC Called Printer_UpdateVersion()");
            }
            catch (RpcException ex)
            {
                Logger.Log(LogLevel.Error, $"GRPC Printer_UpdateVersion() - gRPC exception: {ex}");
            }
        }
        #endregion

        /// <summary>
        /// Cancel has to come before the wait, or the reader would keep awaiting the stream and
        /// Wait would block indefinitely. Wait blocks the calling thread until the reader ends and
        /// the call is disposed; the reader's ConfigureAwait(false) continuations do not need the
        /// caller's context to finish. When disposing is false, nothing is cancelled or waited on.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _cancellationTokenSource.Cancel();
                WaitForTasksTermination().Wait();
            }
            base.Dispose(disposing);
        }
    }
}
