/*
 * Exposes a printer's simulated main board over gRPC through a one-shot snapshot of all simulated
 * values, a bidirectional stream, and commands that fire connect and disconnect events. The stream
 * pushes device property changes to the client while applying the client's change requests to the
 * device. The printer comes from InterfaceRepository at construction, and the simulated device is
 * the main board's current MainBoardDevice cast to ISimulatedMainBoardDevice, which is null when
 * that device is not simulated. Each open stream keeps one handler in a shared list guarded by
 * _lock. When the main board swaps its device, those handlers move to the new device and each
 * stream is told the new IsSimulated value. Streams end when their client cancels or when Dispose
 * cancels the service-wide token source.
 */
namespace Common.CommandServer.Services
{
    using Common.CommandServer.Utilities;
    using Common.Hardware.Devices;
    using Common.Hardware.Interfaces.Printer;
    using Common.Hardware.Simulation.Interfaces;
    using Common.Protos.Utilities;
    using Common.Services;
    using Common.Utilities;
    using global::Common.Hardware;
    using Grpc.Core;
    using Jaldetia.Common.Utilities.Events;
    using GalleNo;
    using System;
    using System.ComponentModel;
    using System.Collections.Generic;
    using System.Threading;
    using System.Threading.Tasks;
    using Jaldetia.Common.Utilities.Logging;

    /// <summary>
    /// Holds one device reference and one handler list shared by every open subscription, so all
    /// per-stream state lives in locals of PropertyChangedSubscribe.
    /// </summary>
    public class SimulatedMainBoardService : global::GalleNo.SimulatedMainBoardService.SimulatedMainBoardServiceBase
    {
        public IPrinter _printer;
        /// <summary>
        /// Null whenever the main board's current device is not simulated; replaced under _lock
        /// when the main board reports a new MainBoardDevice.
        /// </summary>
        private ISimulatedMainBoardDevice _simulatedMainBoard;
        /// <summary>
        /// One handler per open subscription, kept even while no simulated device exists, so a
        /// device that appears later can be given every current handler.
        /// </summary>
        private IList<EventHandler<PropertyChangedWithValueEventArgs>> _simulatedMainBoardEventHandlersList;
        /// <summary>
        /// Cancelled only by Dispose; every subscription links its own token to this one, so
        /// cancelling it ends all open streams at once.
        /// </summary>
        private readonly CancellationTokenSource _cancellationTokenSource;

        /// <summary>
        /// Raised after each device swap so every open stream can send the new IsSimulated value to
        /// its client.
        /// </summary>
        private event EventHandler IsSimulatedEvent;
        /// <summary>
        /// Guards _simulatedMainBoard and the handler list together, so a swap and a subscribe or
        /// unsubscribe cannot interleave.
        /// </summary>
        private object _lock = new object();

        public SimulatedMainBoardService()
        {
            // Construction fails with ArgumentNullException when no IPrinter is registered, so the
            // repository must be populated before this service is created.
            _printer = InterfaceRepository.Get<IPrinter>();
            if (_printer == null) throw new ArgumentNullException(nameof(_printer));

            _simulatedMainBoardEventHandlersList = new List<EventHandler<PropertyChangedWithValueEventArgs>>();

            // The cast yields null for a non-simulated device, and every later use of the field
            // checks for null before touching it.
            _simulatedMainBoard = _printer.MainBoard.MainBoardDevice as ISimulatedMainBoardDevice;
            // This subscription keeps the service reachable from the main board until Dispose
            // removes it.
            _printer.MainBoard.PropertyChanged += OnMainBoardPropertyChanged;

            _cancellationTokenSource = new CancellationTokenSource();
        }

        /// <summary>
        /// Builds the snapshot from the field at call time without taking _lock; with no simulated
        /// device IsSimulated is false and each value falls back to a fixed default.
        /// WasteContainerPresent, RollerBathIsInPlace and CabinetFloodOk default to true rather
        /// than false. The three LED colors are sent as 0 in every case.
        /// </summary>
        public override Task<SimulatedMainBoardAllValuesMessage> GetAllValues(VoidMessage request, ServerCallContext context)
        {
            Logger.Log(LogLevel.Debug, "GRPC SimulatedMainBoard_GetAllValues");

            return Task.FromResult(
                new SimulatedMainBoardAllValuesMessage()
                {
                    IsSimulated = _simulatedMainBoard != null,
                    PhAxisPosition = _simulatedMainBoard?.PhAxisPosition ?? 0,
                    UvAxisPosition = _simulatedMainBoard?.UvAxisPosition ?? 0,
                    ZAxisPosition = _simulatedMainBoard?.ZAxisPosition ?? 0,
                    ServiceStationAxisPosition = _simulatedMainBoard?.ServiceStationAxisPosition ?? 0,
                    WasteContainerPresent = _simulatedMainBoard?.WasteContainerPresent ?? true,
                    InterlockEngaged = _simulatedMainBoard?.InterlockEngaged ?? false,
                    WasteLedDutySide = _simulatedMainBoard?.WasteLedDutySide ?? 0,
                    WasteLedDutyTop = _simulatedMainBoard?.WasteLedDutyTop ?? 0,
                    PrintSpeedScaleFactor = _simulatedMainBoard?.PrintSpeedScaleFactor ?? 0,
                    WasteLoadCellA2D = _simulatedMainBoard?.WasteLoadCellA2D ?? 0,
                    MainUvReady = _simulatedMainBoard?.MainUvReady ?? false,
                    RollerBathIsInPlace = _simulatedMainBoard?.RollerBathIsInPlace ?? true,
                    CabinetFloodOk = _simulatedMainBoard?.CabinetFloodOk ?? true,
                    ServiceStationOpen = _simulatedMainBoard?.ServiceStationOpen ?? false,
                    ScaleWeight = _simulatedMainBoard?.ScaleWeight ?? 0,
                    ScaleSimulatedHardware = _simulatedMainBoard?.ScaleSimulatedHardware ?? false,

                    SimulatedFwCartridgesArrayMessage = ClassToMessage.BuildSimulatedFwCartridgesArrayMessage(_simulatedMainBoard?.FwCartridges),
                    DoorsOpenMessage = ClassToMessage.BuildBoolArrayMessage(_simulatedMainBoard?.Doors),

                    LeftLedColorRGB = 0,
                    CenterLedColorRGB = 0,
                    RightLedColorRGB = 0,
                    IsSimulatedDeviceMonitor = _simulatedMainBoard?.IsSimulatedDeviceMonitor ?? false,
                    IsConnected = _simulatedMainBoard?.IsConnected ?? false
                }
                );
        }

        /// <summary>
        /// This method waits until the cancellation token source is cancelled
        /// and then sets the returned task's result.  This allows us to asynchronously wait for cancellation
        /// </summary>
        /// <param name="token">The cancellation token to wait for the cancellation of</param>
        /// <returns>A Task that asynchronously waits for the token to be cancelled</returns>
        private static Task AwaitCancellation(CancellationToken token)
        {
            // The completion source lets a cancellation callback finish a task that the caller can
            // await.
            TaskCompletionSource<object> completion = new();
            // If the token is already cancelled, Register runs the callback at once, so the
            // returned task is complete before it is awaited.
            token.Register(() => completion.SetResult(null));
            return completion.Task;
        }

        /// <summary>
        /// Runs one client session that lasts until cancellation rather than until either stream
        /// ends. Device changes are written out by event handlers while incoming requests are
        /// applied by a separate task. The method itself only waits for the linked token and then
        /// undoes its subscriptions.
        /// </summary>
        public override async Task PropertyChangedSubscribe(IAsyncStreamReader<ChangePropertyMessage> requestStream, IServerStreamWriter<PropertyChangedResponseMessage> responseStream, ServerCallContext context)
        {
            // The linked token fires on either client cancellation or service Dispose, and both
            // the writer and the reader stop on it.
            using (CancellationTokenSource linkedCancellationToken = CancellationTokenSource.CreateLinkedTokenSource(context.CancellationToken, _cancellationTokenSource.Token))
            {
                // Every event handler for this session writes through this one wrapper, which
                // carries the session's token.
                StreamWriterWrapper<PropertyChangedResponseMessage> streamWriterWrapper = new(responseStream, linkedCancellationToken.Token);

                // The async lambda returns to the event raiser at its first await, so a slow
                // client write does not hold up the device's event.
                EventHandler<PropertyChangedWithValueEventArgs> handlerWithValuePropertyChanged = async (_, args) => await WritePropertyChangedAsync(streamWriterWrapper, args.PropertyName, args.Value);
                // Reads the field when the event fires, which is after the swap has completed, so
                // the value sent reflects the new device.
                EventHandler handlerIsSimulatedChanged = async (_, _) => await WritePropertyChangedAsync(streamWriterWrapper, "IsSimulated", _simulatedMainBoard != null);

                // Attaching to the device and adding to the list happen under one lock; otherwise
                // a swap in between could move the list without this handler or leave it attached
                // to the old device.
                lock (_lock)
                {
                    if (_simulatedMainBoard != null)
                    {
                        _simulatedMainBoard.WithValuePropertyChanged += handlerWithValuePropertyChanged;
                    }
                    // Added even when there is no simulated device, so a device that appears later
                    // receives this handler from OnMainBoardPropertyChanged.
                    _simulatedMainBoardEventHandlersList.Add(handlerWithValuePropertyChanged);
                }

                IsSimulatedEvent += handlerIsSimulatedChanged;

                Logger.Log(LogLevel.Debug, "GRPC SimulatedMainBoard_PropertyChangedSubscription started.");

                // The task is not awaited here; the session's lifetime is governed only by the
                // cancellation wait below.
                Task writeResponsesToStreamTask = streamWriterWrapper.WriteMessageSafe("SimulatedMainBoard", linkedCancellationToken.Token);

                // Started before waiting so requests are applied while changes are being streamed
                // back.
                Task changePropertiesTask = HandleChangePropertiesRequests(requestStream, linkedCancellationToken.Token);

                // The session stays open after the client closes its request stream and ends only
                // when the linked token is cancelled.
                await AwaitCancellation(linkedCancellationToken.Token).ConfigureAwait(false);

                // Mirrors the subscribe block under the same lock, so a concurrent swap cannot
                // reattach this handler after it has been removed.
                lock (_lock)
                {
                    if (_simulatedMainBoard != null)
                    {
                        _simulatedMainBoard.WithValuePropertyChanged -= handlerWithValuePropertyChanged;
                    }
                    _simulatedMainBoardEventHandlersList.Remove(handlerWithValuePropertyChanged);
                }

                IsSimulatedEvent -= handlerIsSimulatedChanged;

                // doing this and ignoring the exception that  would be thrown after request stream is disposed
                try
                {
                    // Awaited only after cancellation, so the reader has already been told to stop
                    // and this await finishes the session.
                    await changePropertiesTask.ConfigureAwait(false);
                }
                catch
                { }

                Logger.Log(LogLevel.Debug, "GRPC SimulatedMainBoard_PropertyChangedSubscription finished.");

                // When both tokens are cancelled, only the client-side reason is logged.
                if (context.CancellationToken.IsCancellationRequested)
                    Logger.Log(LogLevel.Debug, $"GRPC SimulatedMainBoard_PropertyChangedSubscription - Subscription finished by gRPC client");
                else if (_cancellationTokenSource.Token.IsCancellationRequested)
                    Logger.Log(LogLevel.Debug, $"GRPC SimulatedMainBoard_PropertyChangedSubscription - Subscription finished, because gRPC service terminated");
            }
        }

        /// <summary>
        /// Reads requests until the stream ends or the token is cancelled, and dispatches each one
        /// on its PropertyName. The value is read from the request field that matches the property
        /// type, such as BoolValue, FloatValue, IntValue or a nested message. With no simulated
        /// device a request is still logged but is not applied. Unknown names are logged and
        /// skipped while the loop continues. Any exception, including one caused by cancellation,
        /// ends the loop and is logged here.
        /// </summary>
        private async Task HandleChangePropertiesRequests(IAsyncStreamReader<ChangePropertyMessage> requestStream, CancellationToken token)
        {
            try
            {
                await foreach (ChangePropertyMessage request in requestStream.ReadAllAsync(token).ConfigureAwait(false))
                {
                    // Each case rechecks the field, because a swap on another thread can set it to
                    // null between requests.
                    switch (request.PropertyName)
                    {
                        case "WasteContainerPresent":
                            if (_simulatedMainBoard != null) _simulatedMainBoard.WasteContainerPresent = request.BoolValue;
                            Logger.Log(LogLevel.Debug, $"GRPC from SimulatedMainBoard_CycloneGUI change {request.PropertyName} to {request.BoolValue}");
                            break;

                        case "MainUvReady":
                            if (_simulatedMainBoard != null) _simulatedMainBoard.MainUvReady = request.BoolValue;
                            Logger.Log(LogLevel.Debug, $"GRPC from SimulatedMainBoard_CycloneGUI change {request.PropertyName} to {request.BoolValue}");
                            break;

                        case "RollerBathIsInPlace":
                            if (_simulatedMainBoard != null) _simulatedMainBoard.RollerBathIsInPlace = request.BoolValue;
                            Logger.Log(LogLevel.Debug, $"GRPC from SimulatedMainBoard_CycloneGUI change {request.PropertyName} to {request.BoolValue}");
                            break;

                        case "CabinetFloodOk":
                            if (_simulatedMainBoard != null) _simulatedMainBoard.CabinetFloodOk = request.BoolValue;
                            Logger.Log(LogLevel.Debug, $"GRPC from SimulatedMainBoard_CycloneGUI change {request.PropertyName} to {request.BoolValue}");
                            break;

                        case "ServiceStationOpen":
                            if (_simulatedMainBoard != null) _simulatedMainBoard.ServiceStationOpen = request.BoolValue;
                            Logger.Log(LogLevel.Debug, $"GRPC from SimulatedMainBoard_CycloneGUI change {request.PropertyName} to {request.BoolValue}");
                            break;


                        case "ScaleWeight":
                            // ScaleWeight and PrintSpeedScaleFactor read FloatValue, so a client
                            // that sends these in another field gets that field's default instead.
                            if (_simulatedMainBoard != null) _simulatedMainBoard.ScaleWeight = request.FloatValue;   
                            Logger.Log(LogLevel.Debug, $"GRPC from SimulatedMainBoard_CycloneGUI change {request.PropertyName} to {request.FloatValue}");
                            break;

                        case "ScaleSimulatedHardware":
                            if (_simulatedMainBoard != null) _simulatedMainBoard.ScaleSimulatedHardware = request.BoolValue;
                            Logger.Log(LogLevel.Debug, $"GRPC from SimulatedMainBoard_CycloneGUI change {request.PropertyName} to {request.BoolValue}");
                            break;

                        case "PrintSpeedScaleFactor":
                            if (_simulatedMainBoard != null) _simulatedMainBoard.PrintSpeedScaleFactor = request.FloatValue;
                            Logger.Log(LogLevel.Debug, $"GRPC from SimulatedMainBoard_CycloneGUI change {request.PropertyName} to {request.FloatValue}");
                            break;

                        case "WasteLoadCellA2D":
                            if (_simulatedMainBoard != null) _simulatedMainBoard.WasteLoadCellA2D = request.IntValue;
                            Logger.Log(LogLevel.Debug, $"GRPC from SimulatedMainBoard_CycloneGUI change {request.PropertyName} to {request.IntValue}");
                            break;

                        case "Doors":
                            // Door changes use the nested DoorMessage, which carries the door
                            // index and its open state rather than a top-level value.
                            if (_simulatedMainBoard != null) _simulatedMainBoard.UpdateDoors(request.DoorMessage.Index, request.DoorMessage.IsOpen);
                            Logger.Log(LogLevel.Debug, $"GRPC from SimulatedMainBoard_CycloneGUI change Door[{request.DoorMessage.Index}] to {request.DoorMessage.IsOpen}");
                            break;

                        case "SetStatus":
                            // The integer is cast straight to PrinterStatus, and C# enum casts
                            // accept any int, so unnamed values reach SetStatus unchanged.
                            if (_simulatedMainBoard != null) _simulatedMainBoard.SetStatus((PrinterStatus)request.IntValue);
                            Logger.Log(LogLevel.Debug, $"GRPC from SimulatedMainBoard_CycloneGUI change PrinterStatus to {(PrinterStatus)request.IntValue}");
                            break;

                        case "UpdateCartridgePresent":
                            // Cartridge presence uses the nested ChannelBayBoolMessage for both
                            // the cartridge id and the flag.
                            if (_simulatedMainBoard != null) _simulatedMainBoard.UpdateCartridgePresent(request.ChannelBayBoolMessage.Cartridge, request.ChannelBayBoolMessage.BoolValue);
                            Logger.Log(LogLevel.Debug, $"GRPC from SimulatedMainBoard_CycloneGUI change Cartridge [{request.ChannelBayBoolMessage.Cartridge}].InPlace to {request.ChannelBayBoolMessage.BoolValue}");
                            break;

                        case "UpdateCartridgeLoadCellA2D":
                            // The load cell value comes from the nested ChannelBayUintMessage, not
                            // from the top-level IntValue used by WasteLoadCellA2D.
                            if (_simulatedMainBoard != null) _simulatedMainBoard.UpdateCartridgeLoadCellA2D(request.ChannelBayUintMessage.Cartridge, request.ChannelBayUintMessage.UintValue);
                            Logger.Log(LogLevel.Debug, $"GRPC from SimulatedMainBoard_CycloneGUI change Cartridge [{request.ChannelBayUintMessage.Cartridge}].LoadCellAtoD to {request.ChannelBayUintMessage.UintValue}");
                            break;

                        case "PowerButtonPressed":
                            if (_simulatedMainBoard != null) _simulatedMainBoard.PowerButtonPressed = request.BoolValue;
                            Logger.Log(LogLevel.Debug, $"GRPC from SimulatedMainBoard_CycloneGUI change {request.PropertyName} to {request.BoolValue}");
                            break;

                        case "SendLogMessage":
                            // The protocol level is cast directly to FirmwareLogLevel with no
                            // range check.
                            if (_simulatedMainBoard != null) _simulatedMainBoard.SendLogMessage((FirmwareLogLevel)request.FwLogMessage.Level, request.FwLogMessage.Text);
                            Logger.Log(LogLevel.Debug, $"GRPC from SimulatedMainBoard_CycloneGUI sent SendLogMessage: Level = {request.FwLogMessage.Level}, Text = {request.FwLogMessage.Text}");
                            break;

                        default:
                            Logger.Log(LogLevel.Error, $"GRPC Error - recieved request from SimulatedMainBoard_CycloneGUI to change UNKNOWN property {request.PropertyName}");
                            break;
                    }
                }
            }
            catch (Exception e)
            {
                // The inner exception message is appended when present, since gRPC read failures
                // often wrap the underlying cause.
                Logger.Log(LogLevel.Error, $"GRPC Error: failed to read a message from Virtual MainBoard_Service gRPC client: {e.Message} {e.InnerException?.Message}");
            }
        }

        private void OnMainBoardPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Reacts only to a MainBoardDevice change; nameof yields the plain member name, so
            // other main board properties are ignored.
            if (e.PropertyName == nameof(_printer.MainBoard.MainBoardDevice))
            {
                // As an example, with two open streams the list holds two handlers. Swapping from
                // a simulated device to a real one removes both handlers from the old device and
                // attaches nothing, because the cast gives null. Each stream then sends
                // IsSimulated false.
                lock (_lock)
                {
                    // unsubscribe events from previous SimulatedMainBoard
                    if (_simulatedMainBoard != null)
                    {
                        foreach (EventHandler<PropertyChangedWithValueEventArgs> handlerWithValuePropertyChanged in _simulatedMainBoardEventHandlersList)
                        {
                            _simulatedMainBoard.WithValuePropertyChanged -= handlerWithValuePropertyChanged;
                        }
                    }

                    // A non-simulated replacement leaves the field null, which disables request
                    // handling and snapshot values until a simulated device returns.
                    _simulatedMainBoard = _printer.MainBoard.MainBoardDevice as ISimulatedMainBoardDevice;

                    // subscribe events on new SimulatedMainBoard
                    if (_simulatedMainBoard != null)
                    {
                        foreach (EventHandler<PropertyChangedWithValueEventArgs> handlerWithValuePropertyChanged in _simulatedMainBoardEventHandlersList)
                        {
                            _simulatedMainBoard.WithValuePropertyChanged += handlerWithValuePropertyChanged;
                        }
                    }

                    // Raised while still holding the lock, and each handler returns at its first
                    // await, so the lock is not held across network writes.
                    IsSimulatedEvent?.RaiseEvent(this);
                }
            }
        }

        /// <summary>
        /// Maps a property name to the typed field of the response, casting the boxed value to the
        /// type that field expects. A value of another type throws InvalidCastException, which is
        /// caught and logged so the event raiser is unaffected. Names that match no case send
        /// nothing.
        /// </summary>
        private async Task WritePropertyChangedAsync(StreamWriterWrapper<PropertyChangedResponseMessage> responseStream, string propertyName, object value)
        {
            try
            {
                switch (propertyName)
                {
                    case "IsSimulated":
                    case "IsConnected":
                    case "WasteContainerPresent":
                    case "MainUvReady":
                    case "RollerBathIsInPlace":
                    case "ServiceStationOpen":
                    case "CabinetFloodOk":
                    case "ScaleSimulatedHardware":
                    case "InterlockEngaged":
                        // IsSimulated reaches this case from the session's own event, while the
                        // other names here come from the device's change event.
                        await responseStream.WriteAsync(new PropertyChangedResponseMessage() { PropertyName = propertyName, BoolValue = (bool)value });
                        break;

                    case "PhAxisPosition":
                    case "UvAxisPosition":
                    case "ZAxisPosition":
                    case "ServiceStationAxisPosition":
                    case "PrintSpeedScaleFactor":
                    case "ScaleWeight":
                        await responseStream.WriteAsync(new PropertyChangedResponseMessage() { PropertyName = propertyName, FloatValue = (float)value });
                        break;

                    case "WasteLedDutySide":
                    case "WasteLedDutyTop":
                    case "WasteLoadCellA2D":
                        await responseStream.WriteAsync(new PropertyChangedResponseMessage() { PropertyName = propertyName, IntValue = (int)value });
                        break;

                    case "LeftLedColor":
                    case "CenterLedColor":
                    case "RightLedColor":
                        // The LED cases send 0 whatever the value is, matching the zero colors in
                        // the snapshot.
                        await responseStream.WriteAsync(new PropertyChangedResponseMessage() { PropertyName = propertyName, UintValue = 0x0 });
                        break;

                    case "ActiveCartridge":
                    case "UpdateCartridgePresent":
                        // Both names expect ChannelBayBoolEventArgs as the value; the cast is
                        // repeated to read each field.
                        await responseStream.WriteAsync(new PropertyChangedResponseMessage() { PropertyName = propertyName, ChannelBayBoolMessage = new ChannelBayBoolMessage() { Cartridge = ((ChannelBayBoolEventArgs)value).Cartridge, BoolValue = ((ChannelBayBoolEventArgs)value).BoolValue } });
                        break;

                    case "UpdateCartridgeLoadCellA2D":
                        await responseStream.WriteAsync(new PropertyChangedResponseMessage() { PropertyName = propertyName, ChannelBayUintMessage = new ChannelBayUintMessage() { Cartridge = ((ChannelBayUintEventArgs)value).Cartridge, UintValue = ((ChannelBayUintEventArgs)value).UintValue } });
                        break;

                    case "Doors":
                        // Doors expects the whole bool array, so the client receives every door
                        // state, not only the one that changed.
                        await responseStream.WriteAsync(new PropertyChangedResponseMessage() { PropertyName = propertyName, BoolArrayMessage = ClassToMessage.BuildBoolArrayMessage((bool[])value) });
                        break;
                }
            }
            catch (Exception e)
            {
                Logger.Log(LogLevel.Error, $"GRPC Error: failed to write SimulatedMainBoard_PropertyChanged message to gRPC client: {e.Message}");
            }
        }

        /// <summary>
        /// Forwards to the current simulated device when there is one and does nothing otherwise;
        /// the call returns an empty message in both cases.
        /// </summary>
        public override Task<VoidMessage> FireDeviceConnectedEvent(VoidMessage request, ServerCallContext context)
        {
            Logger.Log(LogLevel.Debug, "GRPC Received SimulatedMainBoard_FireDeviceConnectedEvent command");
            _simulatedMainBoard?.FireDeviceConnectedEvent();

            return Task.FromResult(new VoidMessage());
        }

        public override Task<VoidMessage> FireDeviceDisconnectedEvent(VoidMessage request, ServerCallContext context)
        {
            Logger.Log(LogLevel.Debug, "GRPC Received SimulatedMainBoard_FireDeviceDisconnectedEvent command");
            _simulatedMainBoard?.FireDeviceDisconnectedEvent();
            return Task.FromResult(new VoidMessage());
        }

        /// <summary>
        /// Detaching from the main board stops further device swaps from reaching this service.
        /// Cancelling the shared source then ends every open subscription through its linked token.
        /// </summary>
        public void Dispose()
        {
            _printer.MainBoard.PropertyChanged -= OnMainBoardPropertyChanged;
            _cancellationTokenSource.Cancel();
        }
    }
}
