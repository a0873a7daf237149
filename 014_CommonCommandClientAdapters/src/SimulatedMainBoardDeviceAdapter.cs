/*
 * Mirrors a simulated main board held by a gRPC server as a local bindable model, and sends local
 * changes back to that server. The constructor first pulls a full snapshot with a blocking call
 * and then opens one duplex stream. A read loop applies incoming property notifications to the
 * properties. Setters of the writable properties, and the Update, Send and Set methods, raise a
 * private event whose handler turns each change into a ChangePropertyMessage and hands it to a
 * writer over the request stream. Both loops share one cancellation source; Dispose cancels it,
 * waits for both tasks and then disposes the stream.
 */
using System.Runtime.CompilerServices;
using Common.CommandClient.Interfaces;
using Common.CommandServer.Utilities;
using Common.DataAccess.UserSettings;
using Common.Hardware;
using Common.Hardware.Attributes;
using Common.Hardware.Devices;
using Common.Hardware.Simulation.Devices;
using Common.Protos.Utilities;
using Common.Services;
using Common.Utilities;
using Grpc.Core;
using Jaldetia.Common.Utilities.Events;
using Jaldetia.Common.Utilities.Extensions;
using Jaldetia.Common.Utilities.Helpers;
using Jaldetia.Common.Utilities.Logging;
using Jaldetia.Common.Utilities.MVVM;
using GalleNo;

namespace Common.CommandClient.Adapters;

public class SimulatedMainBoardDeviceAdapter : DisposableModelBase, ISimulatedMainBoardDeviceAdapter
{
    /// <summary>
    /// Shared by the read loop, the stream writer wrapper and the writer task, and cancelled in
    /// Dispose so that both loops come to an end.
    /// </summary>
    private readonly CancellationTokenSource _cancellationTokenSource;

    #region Members related to gRPC

    /// <summary>
    /// Client for the unary calls (GetAllValues and the FireDevice events) and for opening the
    /// duplex stream, built on the channel passed to the constructor.
    /// </summary>
    private SimulatedMainBoardService.SimulatedMainBoardServiceClient _stub;
    /// <summary>
    /// The single bidirectional stream. Its RequestStream carries ChangePropertyMessage requests
    /// out through _streamWriterWrapper, and its ResponseStream is read by
    /// HandlePropertyChangedResponsesAsync. It is disposed in WaitForTasksTermination.
    /// </summary>
    private AsyncDuplexStreamingCall<ChangePropertyMessage, PropertyChangedResponseMessage> _propertyChangedDuplexCall;
    /// <summary>
    /// Task of the read loop. It ends without faulting, because the loop logs and swallows its own
    /// exceptions.
    /// </summary>
    private Task _propertyChangedResponsesTask;
    private StreamWriterWrapper<ChangePropertyMessage> _streamWriterWrapper;
    /// <summary>
    /// Task returned by WriteMessageSafe, which gets the same token. During disposal it is awaited
    /// before the read loop.
    /// </summary>
    private Task _writeRequestsToStreamTask;

    #endregion

    public SimulatedMainBoardDeviceAdapter(Channel channel)
    {
        _cancellationTokenSource = new();

        _stub = new SimulatedMainBoardService.SimulatedMainBoardServiceClient(channel);
        // Runs before the handler below is attached, so the setters it calls raise
        // WithValuePropertyChanged with no subscriber and the snapshot is not sent back to the
        // server.
        InitValues();

        // The stream is opened after the snapshot, so notifications from here on update values
        // already filled in. The read loop starts at once and is not awaited.
        _propertyChangedDuplexCall = _stub.PropertyChangedSubscribe();
        _propertyChangedResponsesTask = HandlePropertyChangedResponsesAsync();

        // Wraps the request stream of the call just opened, so it has to come after
        // PropertyChangedSubscribe.
        _streamWriterWrapper =
            new StreamWriterWrapper<ChangePropertyMessage>(_propertyChangedDuplexCall.RequestStream, _cancellationTokenSource.Token);

        // The handler is an async lambda attached to an EventHandler, so the setter that raises
        // the event does not wait for the message to be queued.
        WithValuePropertyChanged += async (_, args) =>
            await WriteChangePropertyRequestAsync(args.PropertyName, args.Value);

        // The returned task is kept so that WaitForTasksTermination can await it after
        // cancellation.
        _writeRequestsToStreamTask = _streamWriterWrapper.WriteMessageSafe(nameof(SimulatedMainBoardDeviceAdapter),
                                                                           _cancellationTokenSource.Token);

        // Registration comes last, once the stream, the reader and the writer are all set up.
        InterfaceRepository.Add(typeof(ISimulatedMainBoardDeviceAdapter), this);
    }

    /// <summary>
    /// Turns a locally changed property into a typed ChangePropertyMessage. The cast in each group
    /// must match the property's declared type, or it throws InvalidCastException. Names with no
    /// case here fall through and are not sent.
    /// </summary>
    private async Task WriteChangePropertyRequestAsync(string propertyName, object value)
    {
        // Matches on the name carried by the event, which is the nameof of the raising property or
        // method.
        switch (propertyName)
        {
            // Each of these names is raised by a bool property setter, so the value unboxes to
            // bool.
            case "WasteContainerPresent":
            case "MainUvReady":
            case "RollerBathIsInPlace":
            case "CabinetFloodOk":
            case "ServiceStationOpen":
            case "PowerButtonPressed":
            case "ScaleSimulatedHardware":
            {
                var changePropertyMessage = new ChangePropertyMessage()
                                            {
                                                PropertyName = propertyName,
                                                BoolValue    = (bool)value
                                            };

                await _streamWriterWrapper.QueueMessageWithOverrideAsync(changePropertyMessage);

                break;
            }

            // The guard accepts any name that begins with PrintSpeedScaleFactor, including the
            // exact name. ScaleWeight shares the float payload. An unboxing cast needs the exact
            // boxed type, so a boxed double here would throw.
            case var p when p.StartsWith(nameof(PrintSpeedScaleFactor)):
            case "ScaleWeight":
            {
                var changePropertyMessage = new ChangePropertyMessage()
                                            {
                                                PropertyName = propertyName,
                                                FloatValue = (float)value
                                            };

                await _streamWriterWrapper.QueueMessageWithOverrideAsync(changePropertyMessage);

                break;
            }

            // Raised by the int WasteLoadCellA2D setter, so the value unboxes to int.
            case "WasteLoadCellA2D":
            {
                var changePropertyMessage = new ChangePropertyMessage()
                                            { PropertyName = propertyName, IntValue = (int)value };

                await _streamWriterWrapper.QueueMessageWithOverrideAsync(changePropertyMessage);

                break;
            }

            // Door, cartridge and log messages are queued without override, since a waiting
            // message of the same name may be for another door or cartridge, or another log line.
            case "Doors":
            {
                // Index is the SafetyDoors enum converted to int, so a door whose enum value is 2
                // goes out as Index 2.
                var changePropertyMessage = new ChangePropertyMessage()
                                            {
                                                PropertyName = propertyName,
                                                DoorMessage  = new DoorMessage() { Index = (int)((DoorEventArgs)value).Index, IsOpen = ((DoorEventArgs)value).IsOpen }
                                            };

                await _streamWriterWrapper.WriteAsync(changePropertyMessage);

                break;
            }

            case "SetStatus":
            {
                // The value arrives boxed as PrinterStatus; it is unboxed to the enum and sent as
                // its integer value.
                var changePropertyMessage = new ChangePropertyMessage()
                                            { PropertyName = propertyName, IntValue = (int)(PrinterStatus)value };

                await _streamWriterWrapper.QueueMessageWithOverrideAsync(changePropertyMessage);

                break;
            }

            case "UpdateCartridgePresent":
            {
                // Carries both the cartridge index and the flag, matching the local FwCartridges
                // change made by UpdateCartridgePresent.
                var changePropertyMessage = new ChangePropertyMessage()
                                            {
                                                PropertyName          = propertyName,
                                                ChannelBayBoolMessage = new ChannelBayBoolMessage() { Cartridge = ((ChannelBayBoolEventArgs)value).Cartridge, BoolValue = ((ChannelBayBoolEventArgs)value).BoolValue }
                                            };

                await _streamWriterWrapper.WriteAsync(changePropertyMessage);

                break;
            }

            case "UpdateCartridgeLoadCellA2D":
            {
                // Sends the cartridge index together with the uint load-cell reading that
                // UpdateCartridgeLoadCellA2D has already stored locally.
                var changePropertyMessage = new ChangePropertyMessage()
                                            {
                                                PropertyName          = propertyName,
                                                ChannelBayUintMessage = new ChannelBayUintMessage() { Cartridge = ((ChannelBayUintEventArgs)value).Cartridge, UintValue = ((ChannelBayUintEventArgs)value).UintValue }
                                            };

                await _streamWriterWrapper.WriteAsync(changePropertyMessage);

                break;
            }

            case "SendLogMessage":
            {
                // Level is the FirmwareLogLevel already converted to int in SendLogMessage, and
                // the message string becomes Text.
                var changePropertyMessage = new ChangePropertyMessage()
                                            {
                                                PropertyName = propertyName,
                                                FwLogMessage = new FwLogMessage() { Level = ((FwLogMessageArgs)value).Level, Text = ((FwLogMessageArgs)value).Message }
                                            };

                await _streamWriterWrapper.WriteAsync(changePropertyMessage);

                break;
            }
        }
    }

    /// <summary>
    /// Splits a packed RGB value into bytes and drops the bits above the low 24. For 0x00FF8040 the
    /// result is R = 0xFF (255), G = 0x80 (128) and B = 0x40 (64).
    /// </summary>
    private (byte, byte, byte) ExtractRGB(uint colorRGB)
    {
        var R = (byte)((colorRGB >> 16) & 0xFF);
        var G = (byte)((colorRGB >> 8) & 0xFF);
        var B = (byte)((colorRGB >> 0) & 0xFF);

        return (R, G, B);
    }


    /// <summary>
    /// Pulls a full snapshot with a blocking unary call and writes it through the property setters,
    /// so each value that changes raises PropertyChanged. It runs in the constructor and again
    /// whenever the stream reports IsConnected. Any exception is logged and swallowed, and the
    /// earlier values stay in place. If the first call fails, Doors and FwCartridges stay null.
    /// </summary>
    private void InitValues()
    {
        try
        {
            var messageReceived = _stub.GetAllValues(new VoidMessage());
            Logger.Log(LogLevel.Info, $"GRPC Received SimulatedMainBoard_AllValues");

            IsSimulated                 = messageReceived.IsSimulated;
            PhAxisPosition              = messageReceived.PhAxisPosition;
            UvAxisPosition              = messageReceived.UvAxisPosition;
            ZAxisPosition               = messageReceived.ZAxisPosition;
            ServiceStationAxisPosition  = messageReceived.ServiceStationAxisPosition;
            WasteContainerPresent       = messageReceived.WasteContainerPresent;
            InterlockEngaged            = messageReceived.InterlockEngaged;
            WasteLedDutySide            = messageReceived.WasteLedDutySide;
            WasteLedDutyTop             = messageReceived.WasteLedDutyTop;
            PrintSpeedScaleFactor       = messageReceived.PrintSpeedScaleFactor;
            WasteLoadCellA2D            = messageReceived.WasteLoadCellA2D;
            MainUvReady                 = messageReceived.MainUvReady;
            RollerBathIsInPlace         = messageReceived.RollerBathIsInPlace;
            CabinetFloodOk              = messageReceived.CabinetFloodOk;
            ServiceStationOpen          = messageReceived.ServiceStationOpen;
            ScaleWeight                 = messageReceived.ScaleWeight;
            ScaleSimulatedHardware      = messageReceived.ScaleSimulatedHardware;
            // FwCartridges is built by MessageToClass from the same message that the count below
            // comes from.
            FwCartridges                = MessageToClass.BuildFwCartridgesArray(messageReceived.SimulatedFwCartridgesArrayMessage);
            var fwCartridgeList         = messageReceived.SimulatedFwCartridgesArrayMessage.SimulatedFwCartridgeMessages.ToList();
            // Counts distinct cartridge indices, not messages: messages for cartridges 0, 1, 1 and
            // 2 give a count of 3. The read loop accepts only indices below this count.
            _cartridgeCount             = fwCartridgeList.Select(c => c.Cartridge).Distinct().Count();
            // Doors is replaced by a new array copied from the message, and its length sets the
            // range of indices that UpdateDoors can write.
            Doors                       = messageReceived.DoorsOpenMessage.BoolArray.ToArray();
            // Each LED colour comes packed in a uint. It is split into bytes for a WPF Color,
            // which FromRgb gives full alpha.
            var (leftR, leftG, leftB)   = ExtractRGB(messageReceived.LeftLedColorRGB);
            LeftLedColor                = System.Windows.Media.Color.FromRgb(leftR, leftG, leftB);
            var (centerR, centerG, centerB) = ExtractRGB(messageReceived.CenterLedColorRGB);
            CenterLedColor                  = System.Windows.Media.Color.FromRgb(centerR, centerG, centerB);
            var (rightR, rightG, rightB) = ExtractRGB(messageReceived.RightLedColorRGB);
            RightLedColor                = System.Windows.Media.Color.FromRgb(rightR, rightG, rightB);

            // These two are set last. The IsConnected setter logs only when the value actually
            // changes.
            IsSimulatedDeviceMonitor = messageReceived.IsSimulatedDeviceMonitor;
            IsConnected              = messageReceived.IsConnected;
        }
        catch (RpcException e)
        {
            Logger.Log(LogLevel.Error, $"GRPC Get SimulatedMainBoard_AllValues - gRPC exception: {e}");
        }
        catch (Exception e)
        {
            Logger.Log(LogLevel.Error, $"Exception in SimulatedMainBoard_AllValues");
            Logger.Log(e);
        }
    }

    /// <summary>
    /// Reads notifications until the stream ends, the token is cancelled or an error occurs, and
    /// applies each one by name to the matching property. Names with no case here are ignored.
    /// Because of ConfigureAwait(false), the setters and their PropertyChanged notifications may
    /// run on a thread-pool thread.
    /// </summary>
    private async Task HandlePropertyChangedResponsesAsync()
    {
        var stream = _propertyChangedDuplexCall.ResponseStream;

        try
        {
            await foreach (var notificationMessage in stream.ReadAllAsync(_cancellationTokenSource.Token).ConfigureAwait(false))
            {
                switch (notificationMessage.PropertyName)
                {
                    case "IsSimulated":
                        IsSimulated = notificationMessage.BoolValue;
                        break;
                    case "IsConnected":
                        // No value is read from this notification. It triggers a new blocking
                        // GetAllValues snapshot inside the loop, so no further notifications are
                        // read until that call returns.
                        InitValues();
                        break;
                    case "PhAxisPosition":
                        PhAxisPosition = notificationMessage.FloatValue;
                        break;
                    case "UvAxisPosition":
                        UvAxisPosition = notificationMessage.FloatValue;
                        break;
                    case "ZAxisPosition":
                        ZAxisPosition = notificationMessage.FloatValue;
                        break;
                    case "ServiceStationAxisPosition":
                        ServiceStationAxisPosition = notificationMessage.FloatValue;
                        break;
                    // Values that go through public setters, such as this one, also raise
                    // WithValuePropertyChanged when they differ from the local value, so they are
                    // queued back to the server. An equal value stops at the setter's guard.
                    case "WasteContainerPresent":
                        WasteContainerPresent = notificationMessage.BoolValue;
                        break;
                    case "InterlockEngaged":
                        InterlockEngaged = notificationMessage.BoolValue;
                        break;
                    case "WasteLedDutySide":
                        WasteLedDutySide = notificationMessage.IntValue;
                        break;
                    case "WasteLedDutyTop":
                        WasteLedDutyTop = notificationMessage.IntValue;
                        break;
                    // Only the exact name matches here, while the sending side matches on the
                    // prefix.
                    case "PrintSpeedScaleFactor":
                        PrintSpeedScaleFactor = notificationMessage.FloatValue;
                        break;
                    case "WasteLoadCellA2D":
                        WasteLoadCellA2D = notificationMessage.IntValue;
                        break;
                    // LED colours arrive in UintValue as packed RGB and are unpacked the same way
                    // as in InitValues.
                    case "LeftLedColor":
                        var (leftR, leftG, leftB) = ExtractRGB(notificationMessage.UintValue);
                        LeftLedColor = System.Windows.Media.Color.FromRgb(leftR, leftG, leftB);
                        break;
                    case "CenterLedColor":
                        var (centerR, centerG, centerB) = ExtractRGB(notificationMessage.UintValue);
                        CenterLedColor = System.Windows.Media.Color.FromRgb(centerR, centerG, centerB);
                        break;
                    case "RightLedColor":
                        var (rightR, rightG, rightB) = ExtractRGB(notificationMessage.UintValue);
                        RightLedColor = System.Windows.Media.Color.FromRgb(rightR, rightG, rightB);
                        break;
                    case "MainUvReady":
                        MainUvReady = notificationMessage.BoolValue;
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
                    case "ScaleWeight":
                        ScaleWeight = notificationMessage.FloatValue;
                        break;
                    case "ScaleSimulatedHardware":
                        ScaleSimulatedHardware = notificationMessage.BoolValue;
                        break;
                    // Cartridge messages change a field inside an array element, which raises
                    // nothing by itself, so PropertyChanged is raised explicitly under the
                    // message's own name. A missing payload, or an index at or above
                    // _cartridgeCount, drops the message.
                    case "ActiveCartridge":
                        if (notificationMessage.ChannelBayBoolMessage is not null && notificationMessage.ChannelBayBoolMessage.Cartridge < _cartridgeCount)
                        {
                            FwCartridges[notificationMessage.ChannelBayBoolMessage.Cartridge].Active = notificationMessage.ChannelBayBoolMessage.BoolValue;
                            NotifyPropertyChanged(notificationMessage.PropertyName, nameof(HandlePropertyChangedResponsesAsync));
                        }

                        break;
                    case "UpdateCartridgePresent":
                        if (notificationMessage.ChannelBayBoolMessage is not null && notificationMessage.ChannelBayBoolMessage.Cartridge < _cartridgeCount)
                        {
                            FwCartridges[notificationMessage.ChannelBayBoolMessage.Cartridge].InPlace = notificationMessage.ChannelBayBoolMessage.BoolValue;
                            NotifyPropertyChanged(notificationMessage.PropertyName, nameof(HandlePropertyChangedResponsesAsync));
                        }

                        break;
                    case "UpdateCartridgeLoadCellA2D":
                        if (notificationMessage.ChannelBayUintMessage is not null && notificationMessage.ChannelBayUintMessage.Cartridge < _cartridgeCount)
                        {
                            FwCartridges[notificationMessage.ChannelBayUintMessage.Cartridge].LoadCellAtoD = notificationMessage.ChannelBayUintMessage.UintValue;
                            NotifyPropertyChanged(notificationMessage.PropertyName, nameof(HandlePropertyChangedResponsesAsync));
                        }

                        break;
                    case "Doors":
                        // Doors is an auto-property with no notification, so the replaced array is
                        // announced explicitly.
                        Doors = notificationMessage.BoolArrayMessage.BoolArray.ToArray();
                        NotifyPropertyChanged(notificationMessage.PropertyName, nameof(HandlePropertyChangedResponsesAsync));
                        break;
                }
            }
        }
        catch (RpcException e)
        {
            // Cancelled is logged at Info and other status codes at Error. In both cases the loop
            // ends and the task completes without rethrowing.
            if (e.StatusCode == StatusCode.Cancelled)
                Logger.Log(LogLevel.Info, $"SimulatedMainBoard_PropertyChanged - gRPC Cancelled: e.StatusCode = {e.StatusCode}");
            else
                Logger.Log(LogLevel.Error, $"SimulatedMainBoard_PropertyChanged - gRPC exception: e.StatusCode = {e.StatusCode} (NotCancelled)");
        }
        catch (OperationCanceledException)
        {
            // Cancelling the token in Dispose can also surface as this exception.
            Logger.Log(LogLevel.Info, $"SimulatedMainBoard_PropertyChanged subscription finished.");
        }
        catch (Exception ex)
        {
            Logger.Log(LogLevel.Error, $"Exception in SimulatedMainBoard_PropertyChanged");
            Logger.Log(ex);
        }
    }

    private bool _isConnected;

    public bool IsSimulated { get; private set; }
    public bool IsSimulatedDeviceMonitor { get; private set; }

    /// <summary>
    /// Set only by InitValues, from the snapshot, and the setter logs each real change.
    /// </summary>
    public bool IsConnected
    {
        get { return _isConnected; }
        private set
        {
            if (_isConnected == value) return;
            _isConnected = value;
            Logger.Log(LogLevel.Info, $"GRPC SimulatedMainBoard IsConnected changed to {_isConnected}");
            NotifyPropertyChanged();
        }
    }


    private float _phAxisPosition;

    /// <summary>
    /// The axis positions have private setters, so they change only from the snapshot or the stream
    /// and are never sent. The float comparison goes through Equals7DigitPrecision, and a value it
    /// judges equal to the stored one raises no notification.
    /// </summary>
    public float PhAxisPosition
    {
        get { return _phAxisPosition; }
        private set
        {
            if (_phAxisPosition.Equals7DigitPrecision(value)) return;
            _phAxisPosition = value;
            NotifyPropertyChanged();
        }
    }

    private float _zAxisPosition;

    public float ZAxisPosition
    {
        get { return _zAxisPosition; }
        private set
        {
            if (_zAxisPosition.Equals7DigitPrecision(value)) return;
            _zAxisPosition = value;
            NotifyPropertyChanged();
        }
    }

    private float _uvAxisPosition;

    public float UvAxisPosition
    {
        get { return _uvAxisPosition; }
        private set
        {
            if (_uvAxisPosition.Equals7DigitPrecision(value)) return;
            _uvAxisPosition = value;
            NotifyPropertyChanged();
        }
    }

    private float _serviceStationAxisPosition;

    public float ServiceStationAxisPosition
    {
        get { return _serviceStationAxisPosition; }
        private set
        {
            if (_serviceStationAxisPosition.Equals7DigitPrecision(value)) return;
            _serviceStationAxisPosition = value;
            NotifyPropertyChanged();
        }
    }

    private bool _wasteContainerPresent;

    /// <summary>
    /// Public setters like this one work in both directions. A local assignment raises
    /// PropertyChanged and then WithValuePropertyChanged, whose handler queues a bool
    /// ChangePropertyMessage. The early return on an equal value keeps repeats off the stream.
    /// </summary>
    public bool WasteContainerPresent
    {
        get { return _wasteContainerPresent; }
        set
        {
            if (_wasteContainerPresent == value) return;
            _wasteContainerPresent = value;
            NotifyPropertyChanged();
            WithValuePropertyChanged?.RaiseEvent(this, new PropertyChangedWithValueEventArgs(nameof(WasteContainerPresent), value));
        }
    }

    private bool _mainUvReady;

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

    private bool _rollerBathIsInPlace;

    public bool RollerBathIsInPlace
    {
        get { return _rollerBathIsInPlace; }
        set
        {
            if (_rollerBathIsInPlace == value) return;
            _rollerBathIsInPlace = value;
            NotifyPropertyChanged();
            WithValuePropertyChanged?.RaiseEvent(this, new PropertyChangedWithValueEventArgs(nameof(RollerBathIsInPlace), value));
        }
    }

    private bool _cabinetFloodOk;

    public bool CabinetFloodOk
    {
        get { return _cabinetFloodOk; }
        set
        {
            if (_cabinetFloodOk == value) return;
            _cabinetFloodOk = value;
            NotifyPropertyChanged();
            WithValuePropertyChanged?.RaiseEvent(this, new PropertyChangedWithValueEventArgs(nameof(CabinetFloodOk), value));
        }
    }

    private bool _serviceStationOpen;

    public bool ServiceStationOpen
    {
        get { return _serviceStationOpen; }
        set
        {
            if (_serviceStationOpen == value) return;
            _serviceStationOpen = value;
            NotifyPropertyChanged();
            WithValuePropertyChanged?.RaiseEvent(this, new PropertyChangedWithValueEventArgs(nameof(ServiceStationOpen), value));
        }
    }

    private float _scaleWeight;

    /// <summary>
    /// Combines the float guard with the outgoing event. The boxed value is a float, which matches
    /// the float cast for this name in WriteChangePropertyRequestAsync.
    /// </summary>
    public float ScaleWeight
    {
        get { return _scaleWeight; }
        set
        {
            if (_scaleWeight.Equals7DigitPrecision(value)) return;
            _scaleWeight = value;
            NotifyPropertyChanged();
            WithValuePropertyChanged?.RaiseEvent(this, new PropertyChangedWithValueEventArgs(nameof(ScaleWeight), value));
        }
    }

    private bool _scaleSimulatedHardware;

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

    /// <summary>
    /// Indexed by SafetyDoors converted to int. The length comes from the server's BoolArray.
    /// </summary>
    public bool[] Doors { get; private set; }


    private bool _interlockEngaged;

    public bool InterlockEngaged
    {
        get { return _interlockEngaged; }
        private set
        {
            if (_interlockEngaged == value) return;
            _interlockEngaged = value;
            NotifyPropertyChanged();
        }
    }

    /// <summary>
    /// Private, so its only subscriber is the constructor's handler. Every raise uses the
    /// null-conditional call, so nothing is sent before that handler is attached.
    /// </summary>
    private event EventHandler<PropertyChangedWithValueEventArgs> WithValuePropertyChanged;

    private int _wasteLedDutySide;

    public int WasteLedDutySide
    {
        get { return _wasteLedDutySide; }
        private set
        {
            if (_wasteLedDutySide == value) return;
            _wasteLedDutySide = value;
            NotifyPropertyChanged();
        }
    }

    private int _wasteLedDutyTop;

    public int WasteLedDutyTop
    {
        get { return _wasteLedDutyTop; }
        private set
        {
            if (_wasteLedDutyTop == value) return;
            _wasteLedDutyTop = value;
            NotifyPropertyChanged();
        }
    }

    private float _printSpeedScaleFactor;

    /// <summary>
    /// Raised under its exact name, which the prefix match in WriteChangePropertyRequestAsync
    /// accepts, so it is sent as FloatValue.
    /// </summary>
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

    private int _wasteLoadCellA2D;

    /// <summary>
    /// The boxed int matches the int cast for this name on the sending side.
    /// </summary>
    public int WasteLoadCellA2D
    {
        get { return _wasteLoadCellA2D; }
        set
        {
            if (_wasteLoadCellA2D == value) return;
            _wasteLoadCellA2D = value;
            NotifyPropertyChanged();
            WithValuePropertyChanged?.RaiseEvent(this, new PropertyChangedWithValueEventArgs(nameof(WasteLoadCellA2D), value));
        }
    }

    private System.Windows.Media.Color _leftLedColor;

    /// <summary>
    /// The LED colours only come in, from the snapshot or the stream. Color equality compares
    /// channel values, so the same colour sent again raises nothing.
    /// </summary>
    public System.Windows.Media.Color LeftLedColor
    {
        get { return _leftLedColor; }
        private set
        {
            if (_leftLedColor == value) return;
            _leftLedColor = value;
            NotifyPropertyChanged();
        }
    }

    private System.Windows.Media.Color _centerLedColor;

    public System.Windows.Media.Color CenterLedColor
    {
        get { return _centerLedColor; }
        private set
        {
            if (_centerLedColor == value) return;
            _centerLedColor = value;
            NotifyPropertyChanged();
        }
    }

    private System.Windows.Media.Color _rightLedColor;

    public System.Windows.Media.Color RightLedColor
    {
        get { return _rightLedColor; }
        private set
        {
            if (_rightLedColor == value) return;
            _rightLedColor = value;
            NotifyPropertyChanged();
        }
    }

    /// <summary>
    /// Elements are changed in place by the read loop and by the UpdateCartridge methods. The array
    /// reference itself changes only in InitValues.
    /// </summary>
    public SimulatedMainBoardDevice.FwCartridge[] FwCartridges { get; private set; }

    private bool _powerButtonPressed;

    /// <summary>
    /// Sent to the server as a bool through the outgoing event. No incoming notification name sets
    /// it.
    /// </summary>
    public bool PowerButtonPressed
    {
        get => _powerButtonPressed;
        set
        {
            if (_powerButtonPressed == value) return;
            _powerButtonPressed = value;
            NotifyPropertyChanged();
            WithValuePropertyChanged?.RaiseEvent(this, new PropertyChangedWithValueEventArgs(nameof(PowerButtonPressed), value));
        }
    }

    /// <summary>
    /// Upper bound for incoming cartridge indices, set only in InitValues.
    /// </summary>
    int _cartridgeCount;

    /// <summary>
    /// Changes the array in place; it throws if Doors is null or if the index is outside the array.
    /// The payload is DoorEventArgs, which WriteChangePropertyRequestAsync sends as a DoorMessage.
    /// </summary>
    public void UpdateDoors(SafetyDoors index, bool open)
    {
        Doors[(int)index] = open;
        // PropertyChanged is raised for the whole array, because writing one element is not seen
        // by the auto-property.
        NotifyPropertyChanged(nameof(Doors));
        WithValuePropertyChanged?.RaiseEvent(this, new PropertyChangedWithValueEventArgs(nameof(Doors), new DoorEventArgs(index, open)));
    }

    /// <summary>
    /// Keeps no local state. It only raises the event, and the handler sends the level as an int
    /// together with the text.
    /// </summary>
    public void SendLogMessage(FirmwareLogLevel level, string message)
    {
        WithValuePropertyChanged?.RaiseEvent(this, new PropertyChangedWithValueEventArgs(nameof(SendLogMessage), new FwLogMessageArgs((int)level, message)));
    }

    /// <summary>
    /// Also keeps no local state. The status goes out as IntValue through override queueing.
    /// </summary>
    public void SetStatus(PrinterStatus status)
    {
        WithValuePropertyChanged?.RaiseEvent(this, new PropertyChangedWithValueEventArgs(nameof(SetStatus), status));
    }

    /// <summary>
    /// Updates the local element and queues the change but raises no PropertyChanged here. The
    /// index is not checked against _cartridgeCount, so an index outside FwCartridges throws
    /// IndexOutOfRangeException.
    /// </summary>
    public void UpdateCartridgePresent(int cartridge, bool present)
    {
        FwCartridges[cartridge].InPlace = present;
        WithValuePropertyChanged?.RaiseEvent(this, new PropertyChangedWithValueEventArgs(nameof(UpdateCartridgePresent), new ChannelBayBoolEventArgs(cartridge, present)));
    }

    /// <summary>
    /// Same pattern as UpdateCartridgePresent, for the load-cell reading sent as a
    /// ChannelBayUintMessage.
    /// </summary>
    public void UpdateCartridgeLoadCellA2D(int cartridge, uint loadCellA2D)
    {
        FwCartridges[cartridge].LoadCellAtoD = loadCellA2D;
        WithValuePropertyChanged?.RaiseEvent(this, new PropertyChangedWithValueEventArgs(nameof(UpdateCartridgeLoadCellA2D), new ChannelBayUintEventArgs(cartridge, loadCellA2D)));
    }

    /// <summary>
    /// Blocking unary call. Errors are logged and not rethrown, so the caller cannot tell whether
    /// the server received it.
    /// </summary>
    public void FireDeviceConnectedEvent()
    {
        try
        {
            Logger.Log(LogLevel.Info, "GRPC Call to SimulatedMainBoard_FireDeviceConnectedEvent()");
            _stub.FireDeviceConnectedEvent(new VoidMessage());
        }
        catch (RpcException e)
        {
            Logger.Log(LogLevel.Error, $"GRPC SimulatedMainBoard_FireDeviceConnectedEvent - gRPC exception: {e}");
        }
        catch (Exception e)
        {
            Logger.Log(LogLevel.Error, $"Exception in SimulatedMainBoard_FireDeviceConnectedEvent");
            Logger.Log(e);
        }
    }

    /// <summary>
    /// Works like FireDeviceConnectedEvent, with the disconnect call and the same logging.
    /// </summary>
    public void FireDeviceDisconnectedEvent()
    {
        try
        {
            Logger.Log(LogLevel.Info, "GRPC Call to SimulatedMainBoard_FireDeviceDisconnectedEvent()");
            _stub.FireDeviceDisconnectedEvent(new VoidMessage());
        }
        catch (RpcException e)
        {
            Logger.Log(LogLevel.Error, $"GRPC SimulatedMainBoard_FireDeviceDisconnectedEvent - gRPC exception: {e}");
        }
        catch (Exception e)
        {
            Logger.Log(LogLevel.Error, $"Exception in SimulatedMainBoard_FireDeviceDisconnectedEvent");
            Logger.Log(e);
        }
    }

    /// <summary>
    /// Awaits the writer task first and then the read loop, and depends on Dispose having cancelled
    /// the token beforehand. The finally block disposes the duplex call whether or not the awaiting
    /// threw.
    /// </summary>
    private async Task WaitForTasksTermination()
    {
        try
        {
            await _writeRequestsToStreamTask.ConfigureAwait(false);
            await _propertyChangedResponsesTask.ConfigureAwait(false);
        }
        catch (Exception e)
        {
            Logger.Log(LogLevel.Error, $"Exception in WaitForTasksTermination");
            Logger.Log(e);
        }
        finally
        {
            _propertyChangedDuplexCall.Dispose();
        }
    }

    /// <summary>
    /// Cancels before waiting so that both loops stop. Waiting first would leave the read loop
    /// waiting on the server. Wait() blocks the calling thread until both tasks end and the call is
    /// disposed. When disposing is false, only the base runs.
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
