/*
 * Exposes one printer device, taken from the interface repository when the service is built, as a
 * gRPC service. GetAllValues reads every printer property once and returns them as one composite
 * reply. PropertyChangedSubscribe attaches handlers to the printer's change events and forwards
 * each change, turned into a typed message by WritePropertyChangedAsync, until the client cancels
 * or Dispose is called. The command RPCs pass straight through to the printer. All calls share the
 * printer reference and one cancellation source, and cancelling that source through Dispose ends
 * every open subscription together.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Common.CommandServer.Utilities;
using Common.Hardware;
using Common.Hardware.Interfaces.Printer;
using Common.Hardware.Interfaces.Resources;
using Common.Protos.Utilities;
using Common.Services;
using Common.Utilities;
using Grpc.Core;
using Jaldetia.Common.Utilities.Logging;
using GalleNo;
using Logger = Jaldetia.Common.Utilities.Logging.Logger;
using DoorData = GalleNo.DoorData;

namespace Common.CommandServer.Services
{
    /// <summary>
    /// Holds no state per call, so one instance can serve many concurrent RPCs, and all of them
    /// talk to the same printer object.
    /// </summary>
    public class PrinterService : GalleNo.PrinterService.PrinterServiceBase
    {
#region Private members
        /// <summary>
        /// Set once in the constructor and never reassigned in this class, so every RPC, event
        /// handler and snapshot helper uses the same printer instance.
        /// </summary>
        private IPrinter _printer;
        /// <summary>
        /// Shared by all subscriptions of this service instance. Each subscription links its own
        /// token to this one. Once Dispose has cancelled it, any new subscription gets an
        /// already-cancelled linked token, subscribes, and then unsubscribes and returns at once.
        /// </summary>
        private readonly CancellationTokenSource _cancellationTokenSource;
#endregion

#region Constructor
        /// <summary>
        /// Class constructor.
        /// </summary>
        public PrinterService()
        {
            // The printer must already be registered before the service is built, because nothing
            // retries the lookup later.
            _printer = InterfaceRepository.Get<IPrinter>();
            // A missing printer fails construction outright, so the rest of the class can use
            // _printer without null checks.
            if (_printer is null) throw new ArgumentNullException(nameof(_printer));
            
            // Created once per service instance, not per call, so a single Dispose reaches all
            // subscriptions.
            _cancellationTokenSource = new CancellationTokenSource();
        }

#endregion
#region rpcs

        /// <summary>
        /// gRPC method for GetAllValues
        /// </summary>
        /// <param name="request"></param>
        /// <param name="context"></param>
        /// <returns>PrinterAllValuesMessage</returns>
        public override Task<PrinterAllValuesMessage> GetAllValues(VoidMessage request, ServerCallContext context)
        {
            // Serves a one-shot poll of the whole printer state, as opposed to the streaming
            // subscription.
            Logger.Log(LogLevel.Info, "GRPC Printer_GetAllValues");

            // The reply is built synchronously and wrapped in a completed task. Each field is read
            // at its own moment, in the order listed, through the private helpers at the end of
            // the class.
            return Task.FromResult(new PrinterAllValuesMessage()
            {
                PrinterStatusMessage = GetPrinterStatusMessage(),
                IsConnected = GetIsConnectedMessage(),
                Version = GetVersionMessage(),
                PrintTime = GetPrintTimeMessage(),
                OnTime = GetOnTimeMessage(),
                PrintedTravels = GetPrintedTravelsMessage(),
                PowerButtonPressed = GetPowerButtonPressedMessage(),
                NumWipes = GetNumWipesMessage(),
                BofaIsInstalled = GetBofaIsInstalledMessage(),
                RollerBathIsInPlace = GetRollerBathIsInPlaceMessage(),
                CabinetFloodOk = GetCabinetFloodOkMessage(),
                ServiceStationOpen = GetServiceStationOpenMessage(),
                AsyncCommandInProgress = GetAsyncCommandInProgressMessage(),
                Preheater = GetPreheaterMessage(),
                Printheads = GetPrintheadsMessage(),
                BlockHeaters = GetBlockHeatersMessage(),
                PressVac = GetPressVacMessage(),
                Safety = GetSafetyData()
            });
        }

        /// <summary>
        /// Turns a cancellation token into a task that completes with a null result once the token
        /// fires. It never faults and never ends as cancelled, so awaiting it cannot throw. If the
        /// token is already cancelled, Register runs the callback at once and the returned task is
        /// already complete.
        /// </summary>
        private static Task AwaitCancellation(CancellationToken token)
        {
            var completion = new TaskCompletionSource<object>();
            token.Register(() => completion.SetResult(null));
            return completion.Task;
        }
        /// <summary>
        /// Subscribes the PropertyChanged event out the PrinterInterface class
        /// and forwards the result to gRPC clients.
        /// </summary>
        /// <param name="request"></param>
        /// <param name="responseStream"></param>
        /// <param name="context"></param>
        /// <returns></returns>
        public override async Task PropertyChangedSubscribe(VoidMessage request, IServerStreamWriter<PropertyChangedResponseMessage> responseStream, ServerCallContext context)
        {
            // Fires when either the gRPC client cancels or the call times out (context token), or
            // the service is disposed (shared token). The using declaration disposes the linked
            // source when the method returns, after the handlers have been detached.
            using var linkedCancellationToken = CancellationTokenSource.CreateLinkedTokenSource(context.CancellationToken, _cancellationTokenSource.Token);
            // The handlers below write through this wrapper rather than to responseStream
            // directly. The wrapper is tied to the same linked token as the rest of the
            // subscription.
            var streamWriterWrapper = new StreamWriterWrapper<PropertyChangedResponseMessage>(responseStream, linkedCancellationToken.Token);

            // We need all of these variations of EventHandler so we can unsubscribe to the ones we have subscribed to.
            EventHandler<PropertyChangedWithValueEventArgs> handlerWithValuePropertyChanged = 
                async (sender, args) =>
                    await WritePropertyChangedAsync(
                        responseStream: streamWriterWrapper, 
                        propertyName: args.PropertyName, 
                        value: args.Value);
            
            // Adds the "PreHeater_" prefix, so a preheater "Pwm" change arrives as "PreHeater_Pwm"
            // and matches the float case in WritePropertyChangedAsync rather than any unprefixed
            // name.
            EventHandler<PropertyChangedWithValueEventArgs> handlerPreHeaterChanged = 
                async (sender, args) =>
                    await WritePropertyChangedAsync(
                        responseStream: streamWriterWrapper, 
                        propertyName: "PreHeater_" + args.PropertyName, 
                        value: args.Value);
            
            // Printhead events carry a channel index. This handler passes it on, so the
            // "Printhead_" cases can fill the Channel field. Without it, those cases log an error
            // and send nothing.
            EventHandler<PropertyChangedWithValueWithChannelEventArgs> handlerPrintheadChanged = 
                async (sender, args) =>
                    await WritePropertyChangedAsync(
                        responseStream: streamWriterWrapper, 
                        propertyName: "Printhead_" + args.PropertyName, 
                        value: args.Value,
                        channel: args.Channel);            
            
            // Uses the same channel-aware event args as the printhead handler. Only the
            // "BlockHeater_" prefix tells the two apart in the switch.
            EventHandler<PropertyChangedWithValueWithChannelEventArgs> handlerBlockHeaterChanged = 
                async (sender, args) =>
                    await WritePropertyChangedAsync(
                        responseStream: streamWriterWrapper,
                        propertyName: "BlockHeater_" + args.PropertyName,
                        value: args.Value,
                        channel: args.Channel);
            
            // Press/vac values have no channel. For example, a "PressVac_ValveStatus" change is
            // sent as UintValue.
            EventHandler<PropertyChangedWithValueEventArgs> handlerPressVacChanged = 
                async (sender, args) =>
                    await WritePropertyChangedAsync(
                        responseStream: streamWriterWrapper,
                        propertyName: "PressVac_" + args.PropertyName,
                        value: args.Value);
            
            // The safety prefix yields names like "Safety_Doors" and "Safety_LockActive", which
            // are the only safety names the switch handles.
            EventHandler<PropertyChangedWithValueEventArgs> handlerSafetyChanged = 
                async (sender, args) =>
                    await WritePropertyChangedAsync(
                        responseStream: streamWriterWrapper,
                        propertyName: "Safety_" + args.PropertyName,
                        value: args.Value);

            // Subscriptions
            _printer.WithValuePropertyChanged += handlerWithValuePropertyChanged;
            // Each handler is stored in a local before attaching, so the exact same delegate
            // instance can be removed below. A fresh lambda would not match and would stay
            // attached.
            _printer.PreHeaterPropertyChanged += handlerPreHeaterChanged;
            _printer.PrintheadPropertyChanged += handlerPrintheadChanged;
            _printer.BlockHeaterPropertyChanged += handlerBlockHeaterChanged;
            _printer.PressVacPropertyChanged += handlerPressVacChanged;
            _printer.SafetyPropertyChanged += handlerSafetyChanged;
            
            Logger.Log(LogLevel.Info, "GRPC Printer_PropertyChangedSubscription started.");
            // Starts the wrapper's writing task for this subscription, labelled "Printer" and
            // bound to the linked token. The method then waits on cancellation below rather than
            // on this task.
            Task writeResponsesToStreamTask = streamWriterWrapper.WriteMessageSafe("Printer", linkedCancellationToken.Token);
            
            // Keeps the RPC open. A server-streaming call ends when this method returns, so this
            // await is what holds the stream alive until cancellation. With ConfigureAwait(false),
            // the cleanup may run on a thread-pool thread.
            await AwaitCancellation(linkedCancellationToken.Token).ConfigureAwait(false);
            
            // un-subscribe when cancellation is triggered
            _printer.WithValuePropertyChanged -= handlerWithValuePropertyChanged;
            // Detaches the handlers from the long-lived printer object. Otherwise each finished
            // subscription would stay referenced by the printer's events and keep trying to write
            // to a closed stream on every later change.
            _printer.PreHeaterPropertyChanged -= handlerPreHeaterChanged;
            _printer.PrintheadPropertyChanged -= handlerPrintheadChanged;
            _printer.BlockHeaterPropertyChanged -= handlerBlockHeaterChanged;
            _printer.PressVacPropertyChanged -= handlerPressVacChanged;
            _printer.SafetyPropertyChanged -= handlerSafetyChanged;
            
            Logger.Log(LogLevel.Info, "GRPC Printer_PropertyChangedSubscription finished.");
            // Logs why the subscription ended. If both tokens were cancelled, the client branch
            // wins because it is checked first.
            if (context.CancellationToken.IsCancellationRequested)
                Logger.Log(LogLevel.Info, "GRPC Printer_PropertyChangedSubscription - Subscription finished by gRPC client");
            else if (_cancellationTokenSource.Token.IsCancellationRequested)
                Logger.Log(LogLevel.Info, "GRPC Printer_PropertyChangedSubscription - Subscription finished, because gRPC service terminated");
        }
        
        /// <summary>
        /// Maps a property name to exactly one typed field of PropertyChangedResponseMessage and
        /// unboxes value to the type that case expects. The cast must match the boxed type exactly:
        /// a boxed double in a float case, or a boxed int in a long case, throws
        /// InvalidCastException, which the catch logs, and that update is lost. For example,
        /// ("Printhead_Pwm", 0.5f, channel 2) becomes ChannelFloatMessage { Channel = 2, Message =
        /// 0.5 }.
        /// </summary>
        private async Task WritePropertyChangedAsync(StreamWriterWrapper<PropertyChangedResponseMessage> responseStream, string propertyName, object value, int? channel = null)
        {
            try
            {
                switch (propertyName)
                {
                    // Handle enums
                    case "Status":
                        // The printer's status value is converted through
                        // ClassToMessage.ConvertPrinterStatus, the same converter
                        // GetPrinterStatusMessage uses, so streamed and polled status agree.
                        await responseStream.WriteAsync(new PropertyChangedResponseMessage()
                        {
                            PropertyName = propertyName, 
                            EPrinterStatusValue = ClassToMessage.ConvertPrinterStatus((PrinterStatus)value)
                        });
                        break;
                    
                    // Handle message translation
                    case "PrintTime" :
                    // Both durations go through the same TimeSpanMessage builder that the
                    // snapshot's PrintTime and OnTime fields use.
                    case "OnTime" :
                        await responseStream.WriteAsync(new PropertyChangedResponseMessage()
                        {
                            PropertyName = propertyName,
                            TimeSpanMessage = ClassToMessage.BuildTimeSpanMessage((TimeSpan) value)
                        });
                        break;

                    // Handle regular values
                    case "PrintedTravels" :
                    // Both counters are unboxed as long and sent as LongValue, matching the
                    // LongMessage used in the snapshot.
                    case "NumWipes" :
                        await responseStream.WriteAsync(new PropertyChangedResponseMessage()
                        {
                            PropertyName = propertyName,
                            LongValue = (long) value
                        });
                        break;
                    
                    // Preheater readings carry no channel and go into the plain FloatValue field.
                    case "PreHeater_CurrentTemperature" :
                    case "PreHeater_SetTemperature" :
                    case "PreHeater_Pwm" :
                        await responseStream.WriteAsync(new PropertyChangedResponseMessage()
                        {
                            PropertyName = propertyName,
                            FloatValue = (float) value
                        });
                        break;

                    // Boolean properties from several event sources, prefixed and unprefixed,
                    // share one case. Any of these names must arrive with a boxed bool.
                    case "Safety_LockPowered" :
                    case "Safety_LockActive" :
                    case "PressVac_Enabled" :
                    case "PreHeater_AtTemperature" :
                    case "AsyncCommandInProgress" :
                    case "ServiceStationOpen" :
                    case "RollerBathIsInPlace" :
                    case "CabinetFloodOk" :
                    case "PowerButtonPressed" :
                    case "BofaIsInstalled" :
                    case "IsConnected" :
                        await responseStream.WriteAsync(new PropertyChangedResponseMessage()
                        {
                            PropertyName = propertyName,
                            BoolValue = (bool) value
                        });
                        break;

                    // A break inside this if leaves the whole switch, so a missing channel
                    // produces only the error log and no message.
                    case "Printhead_Status" :
                        if (channel is null)
                        {
                            Logger.Log(LogLevel.Error, "GRPC Error: channel 'null' for \"" + propertyName + "\" property is invalid. Will not be sent to GRPC client.");
                            break;
                        }
                        
                        // The value is cast straight to the protobuf printhead status enum, with
                        // no converter as in the printer Status case.
                        await responseStream.WriteAsync(new PropertyChangedResponseMessage()
                        {
                            PropertyName = propertyName, 
                            ChannelPrintheadStatus = new ChannelPrintheadStatus
                            {
                                Channel = channel.Value,
                                EPrintHeadStatusValue = (Printhead.Types.ePrintheadStatus)value
                            }
                        });
                        break;
                    
                    // Printhead float readings are wrapped with their channel in
                    // ChannelFloatMessage, so the client can tell which printhead changed.
                    case "Printhead_CurrentTemperature" :
                    case "Printhead_SetTemperature" :
                    case "Printhead_Pwm" :
                        if (channel is null)
                        {
                            Logger.Log(LogLevel.Error, "GRPC Error: channel 'null' for \"" + propertyName + "\" property is invalid. Will not be sent to GRPC client.");
                            break;
                        }
                        
                        await responseStream.WriteAsync(new PropertyChangedResponseMessage()
                        {
                            PropertyName = propertyName,
                            ChannelFloatMessage = new ChannelFloatMessage()
                            {
                                Channel = channel.Value,
                                Message = (float) value
                            }
                        });
                        break;
                    
                    // Sent with the channel in ChannelBoolMessage. It has the same shape as the
                    // "Printhead_IsFull" case.
                    case "Printhead_AtTemperature" :
                        if (channel is null)
                        {
                            Logger.Log(LogLevel.Error, "GRPC Error: channel 'null' for \"" + propertyName + "\" property is invalid. Will not be sent to GRPC client.");
                            break;
                        }
                        
                        await responseStream.WriteAsync(new PropertyChangedResponseMessage()
                        {
                            PropertyName = propertyName,
                            ChannelBoolMessage = new ChannelBoolMessage()
                            {
                                Channel = channel.Value,
                                Message = (bool) value
                            }
                        });
                        break;
                    
                    // Another per-channel boolean, wrapped in ChannelBoolMessage like
                    // "Printhead_AtTemperature".
                    case "Printhead_IsFull" :
                        if (channel is null)
                        {
                            Logger.Log(LogLevel.Error, "GRPC Error: channel 'null' for \"" + propertyName + "\" property is invalid. Will not be sent to GRPC client.");
                            break;
                        }
                        
                        await responseStream.WriteAsync(new PropertyChangedResponseMessage()
                        {
                            PropertyName = propertyName,
                            ChannelBoolMessage = new ChannelBoolMessage()
                            {
                                Channel = channel.Value,
                                Message = (bool) value
                            }
                        });
                        break;
                    
                    // These four integer readings require a boxed int. A boxed long or short would
                    // fail the cast and end in the catch below.
                    case "Printhead_Level" :
                    case "Printhead_Threshold" :
                    case "Printhead_PumpSpeedSps" :
                    case "Printhead_PumpTurnOnCounter" :
                        if (channel is null)
                        {
                            Logger.Log(LogLevel.Error, "GRPC Error: channel 'null' for \"" + propertyName + "\" property is invalid. Will not be sent to GRPC client.");
                            break;
                        }
                        
                        await responseStream.WriteAsync(new PropertyChangedResponseMessage()
                        {
                            PropertyName = propertyName,
                            ChannelIntMessage = new ChannelIntMessage()
                            {
                                Channel = channel.Value,
                                Message = (int) value
                            }
                        });
                        break;

                    // A null value casts to a null string. The generated protobuf setter rejects
                    // null strings, so that update would end in the catch below.
                    case "Printhead_PumpContent":
                        if (channel is null)
                        {
                            Logger.Log(LogLevel.Error, "GRPC Error: channel 'null' for \"" + propertyName + "\" property is invalid. Will not be sent to GRPC client.");
                            break;
                        }
                        
                        await responseStream.WriteAsync(new PropertyChangedResponseMessage()
                        {
                            PropertyName = propertyName,
                            ChannelStringMessage = new ChannelStringMessage()
                            {
                                Channel = channel.Value,
                                Message = (string) value
                            }
                        });
                        break;
                    
                    // Block heaters use the same ChannelFloatMessage shape as printhead
                    // temperatures and Pwm, so clients can read both with one message type.
                    case "BlockHeater_CurrentTemperature" :
                    case "BlockHeater_SetTemperature" :
                    case "BlockHeater_Pwm" :
                        if (channel is null)
                        {
                            Logger.Log(LogLevel.Error, "GRPC Error: channel 'null' for \"" + propertyName + "\" property is invalid. Will not be sent to GRPC client.");
                            break;
                        }
                        
                        // Sends the channel heater reading as a float, tagged with its channel
                        // index.
                        await responseStream.WriteAsync(new PropertyChangedResponseMessage()
                        {
                            PropertyName = propertyName,
                            ChannelFloatMessage = new ChannelFloatMessage()
                            {
                                Channel = channel.Value,
                                Message = (float) value
                            }
                        });
                        break;
                    
                    // Sent with the channel, like the printhead at-temperature flag.
                    case "BlockHeater_AtTemperature" :
                        if (channel is null)
                        {
                            Logger.Log(LogLevel.Error, "GRPC Error: channel 'null' for \"" + propertyName + "\" property is invalid. Will not be sent to GRPC client.");
                            break;
                        }
                        
                        await responseStream.WriteAsync(new PropertyChangedResponseMessage()
                        {
                            PropertyName = propertyName,
                            ChannelBoolMessage = new ChannelBoolMessage()
                            {
                                Channel = channel.Value,
                                Message = (bool) value
                            }
                        });
                        break;

                    // Press/vac readings are single values, so they are sent as a plain FloatValue
                    // without any channel check.
                    case "PressVac_CurrentLevel" :
                    case "PressVac_CurrentPressurePsi" :
                    case "PressVac_SetLevel" :
                    case "PressVac_PumpRps" :
                        await responseStream.WriteAsync(new PropertyChangedResponseMessage()
                        {
                            PropertyName = propertyName,
                            FloatValue = (float) value
                        });
                        break;
                    
                    // The flood sensor reading must arrive as a boxed int.
                    case "PressVac_BlockFloodSensorReading":
                        await responseStream.WriteAsync(new PropertyChangedResponseMessage()
                        {
                            PropertyName = propertyName,
                            IntValue = (int) value
                        });
                        break;
                    
                    // The valve status must be a boxed uint. A boxed int would fail the unboxing
                    // cast.
                    case "PressVac_ValveStatus":
                        await responseStream.WriteAsync(new PropertyChangedResponseMessage()
                        {
                            PropertyName = propertyName,
                            UintValue = (uint) value
                        });
                        break;
                    
                    // Combines the new version value from the event with the printer's current
                    // MachineConfiguration, the same pair GetVersionMessage uses.
                    case "Version":
                        await responseStream.WriteAsync(new PropertyChangedResponseMessage()
                        {
                            PropertyName = propertyName,
                            VersionMessage = ClassToMessage.BuildVersionResourceMessage((IVersionResource) value, _printer.MachineConfiguration)
                        });
                        break;
                    
                    // A whole-list change replaces the full printheads set on the client, unlike
                    // the per-channel "Printhead_" cases.
                    case "Printheads":
                        await responseStream.WriteAsync(new PropertyChangedResponseMessage()
                        {
                            PropertyName = propertyName,
                            PrintheadsMessage = ClassToMessage.BuildPrintheadsMessage((System.Collections.Generic.IList<IPrinthead>) value)
                        });
                        break;
                        
                    // A whole-list change replaces the full block heater set, built with the same
                    // ClassToMessage.BuildChannelHeatersMessage call the snapshot uses.
                    case "BlockHeaters":
                        await responseStream.WriteAsync(new PropertyChangedResponseMessage()
                        {
                            PropertyName = propertyName,
                            BlockHeatersMessage = ClassToMessage.BuildChannelHeatersMessage((System.Collections.Generic.IList<IChannelHeater>) value)
                        });
                        break;
                        
                    // The door states are copied into an array with LINQ ToArray before being
                    // packed into BoolArrayMessage.
                    case "Safety_Doors":
                        await responseStream.WriteAsync(new PropertyChangedResponseMessage()
                        {
                            PropertyName = propertyName,
                            BoolArrayMessage = ClassToMessage.BuildBoolArrayMessage(((System.Collections.Generic.IList<bool>) value).ToArray())
                        });
                        break; 
                        
                    // Any name not listed above, such as an unknown "Printhead_" property, is
                    // dropped without a log entry. A new printer property needs a case here before
                    // clients ever see it.
                    default:
                        break;
                }
            }
            catch (Exception e)
            {
                // Catches and logs every failure, whether a bad cast, a null value or a write
                // error. The handlers that call this method are async lambdas used as event
                // handlers, so an exception escaping here would reach no caller, and the
                // subscription keeps running for later changes.
                Logger.Log(LogLevel.Error, "GRPC Error: failed to write Printer_PropertyChanged message for property " + propertyName + " to gRPC client: " + e.Message);
            }
        }
        
        /// <summary>
        /// gRPC method for GetRgbLedStrips
        /// </summary>
        /// <param name="request"></param>
        /// <param name="context"></param>
        /// <returns>RgbLedStripsMessage</returns>
        public override Task<RgbLedStripsMessage> GetRgbLedStrips(VoidMessage request, ServerCallContext context)
        {
            // Answers from the printer's current RgbLedStrips collection. No streamed property
            // change covers LED strips.
            Logger.Log(LogLevel.Info, "GRPC Received Printer_GetRgbLedStrips command");
                
            // ClassToMessage builds the RgbLedStripsMessage from whatever _printer.RgbLedStrips
            // holds at call time.
            return Task.FromResult(ClassToMessage.BuildRgbLedStripsMessage(_printer.RgbLedStrips));
        }
        /// <summary>
        /// gRPC method for UpdateVersion
        /// </summary>
        /// <param name="request"></param>
        /// <param name="context"></param>
        /// <returns>VoidMessage</returns>
        public override Task<VoidMessage> UpdateVersion(VoidMessage request, ServerCallContext context)
        {
            // Like the other command RPCs below, this logs, then calls the printer synchronously,
            // and replies only after that call returns.
            Logger.Log(LogLevel.Info, "GRPC Received Printer_UpdateVersion command");
                
            // An exception from the printer is not caught here, so gRPC reports it to the client
            // as a failed call.
            _printer.UpdateVersion();

            return Task.FromResult(new VoidMessage());
        }
        
        /// <summary>
        /// gRPC method for UpdateUsage
        /// </summary>
        /// <param name="request"></param>
        /// <param name="context"></param>
        /// <returns>VoidMessage</returns>
        public override Task<VoidMessage> UpdateUsage(VoidMessage request, ServerCallContext context)
        {
            // The reply is sent only after UpdateUsage returns. Any change it causes to counters
            // such as PrintTime reaches subscribers only through the printer's change events.
            Logger.Log(LogLevel.Info, "GRPC Received Printer_UpdateUsage command");
            
            // Runs on the gRPC request thread, so a slow printer call delays this reply.
            _printer.UpdateUsage();

            return Task.FromResult(new VoidMessage());
        }
        
        /// <summary>
        /// gRPC method for ExecuteTclScript
        /// </summary>
        /// <param name="request"></param>
        /// <param name="context"></param>
        /// <returns>VoidMessage</returns>
        public override Task<VoidMessage> ExecuteTclScript(StringMessage request, ServerCallContext context)
        {
            // The full script text from the request is written to the log before it runs.
            Logger.Log(LogLevel.Info, "GRPC Received Printer_ExecuteTclScript command for: " + request.Message);
            
            // The script text is passed on to the printer unchanged. No validation happens in this
            // class.
            _printer.ExecuteTclScript(request.Message);

            return Task.FromResult(new VoidMessage());
        }
        
        /// <summary>
        /// gRPC method for ExecuteJsonCommand
        /// </summary>
        /// <param name="request"></param>
        /// <param name="context"></param>
        /// <returns>VoidMessage</returns>
        public override Task<VoidMessage> ExecuteJsonCommand(StringMessage request, ServerCallContext context)
        {
            // Logs the full JSON command text, as ExecuteTclScript does for scripts.
            Logger.Log(LogLevel.Info, "GRPC Received Printer_ExecuteJsonCommand command for: " + request.Message);
            
            // The JSON string is forwarded as is. Parsing and any errors are left to the printer.
            _printer.ExecuteJsonCommand(request.Message);

            return Task.FromResult(new VoidMessage());
        }
        
        /// <summary>
        /// gRPC method for SystemInit
        /// </summary>
        /// <param name="request"></param>
        /// <param name="context"></param>
        /// <returns>VoidMessage</returns>
        public override Task<VoidMessage> SystemInit(VoidMessage request, ServerCallContext context)
        {
            // Logs receipt of the SystemInit command before calling the printer.
            Logger.Log(LogLevel.Info, "GRPC Received Printer_SystemInit command");
            
            // A synchronous pass-through. The client waits until the printer's SystemInit returns.
            _printer.SystemInit();

            return Task.FromResult(new VoidMessage());
        }
        
        /// <summary>
        /// gRPC method for Reset
        /// </summary>
        /// <param name="request"></param>
        /// <param name="context"></param>
        /// <returns>VoidMessage</returns>
        public override Task<VoidMessage> Reset(VoidMessage request, ServerCallContext context)
        {
            // Logs receipt of the Reset command before calling the printer.
            Logger.Log(LogLevel.Info, "GRPC Received Printer_Reset command");
            
            // Only the printer is reset. Open subscriptions of this service stay attached.
            _printer.Reset();

            return Task.FromResult(new VoidMessage());
        }
        
        /// <summary>
        /// gRPC method for AbortTclScript
        /// </summary>
        /// <param name="request"></param>
        /// <param name="context"></param>
        /// <returns>VoidMessage</returns>
        public override Task<VoidMessage> AbortTclScript(VoidMessage request, ServerCallContext context)
        {
            // Logs receipt of the AbortTclScript command before calling the printer.
            Logger.Log(LogLevel.Info, "GRPC Received Printer_AbortTclScript command");
            
            // Stops whatever script the printer is running. The reply is sent once AbortTclScript
            // returns.
            _printer.AbortTclScript();

            return Task.FromResult(new VoidMessage());
        }
#endregion
        /// <summary>
        /// This methods public to allow the process exit handler to tell the this class
        /// to stop waiting on streaming from printer and exit.
        /// </summary>
        public void Dispose()
        { 
            // Cancelling the shared source wakes every AwaitCancellation in progress, so each
            // subscription detaches its handlers and returns, which ends its gRPC stream.
            _cancellationTokenSource.Cancel();
        }
        
        /// <summary>
        /// Wraps the converted status into the EStatus field of the snapshot.
        /// </summary>
        private PrinterStatusMessage GetPrinterStatusMessage()
        {
            return new PrinterStatusMessage
            {
                EStatus = ClassToMessage.ConvertPrinterStatus(_printer.Status),
            };
        }
        
        
        /// <summary>
        /// Each Get...Message helper reads one live printer property for GetAllValues.
        /// </summary>
        private BoolMessage GetIsConnectedMessage()
        {
            return new BoolMessage
            {
                Message = _printer.IsConnected
            };
        }
        
        /// <summary>
        /// The version is built together with the current machine configuration, so both come from
        /// the same moment.
        /// </summary>
        private VersionResourceMessage GetVersionMessage()
        {
            return ClassToMessage.BuildVersionResourceMessage(
                _printer.Version,
                _printer.MachineConfiguration);
        }
        
        /// <summary>
        /// Converted with the same TimeSpanMessage builder as the streamed "PrintTime" case.
        /// </summary>
        private TimeSpanMessage GetPrintTimeMessage()
        {
            return ClassToMessage.BuildTimeSpanMessage(_printer.PrintTime);
        }
        
        /// <summary>
        /// Converted with the same builder as the streamed "OnTime" case.
        /// </summary>
        private TimeSpanMessage GetOnTimeMessage()
        {
            return ClassToMessage.BuildTimeSpanMessage(_printer.OnTime);
        }
        
        /// <summary>
        /// Wraps the printed travels count in a LongMessage.
        /// </summary>
        private LongMessage GetPrintedTravelsMessage()
        {
            return new LongMessage
            {
                Message = _printer.PrintedTravels
            };
        }
        
        /// <summary>
        /// Wraps the power button flag in a BoolMessage.
        /// </summary>
        private BoolMessage GetPowerButtonPressedMessage()
        {
            return new BoolMessage
            {
                Message = _printer.PowerButtonPressed
            };
        }
        
        /// <summary>
        /// Wraps the wipe count in a LongMessage.
        /// </summary>
        private LongMessage GetNumWipesMessage()
        {
            return new LongMessage
            {
                Message = _printer.NumWipes
            };
        }
        
        /// <summary>
        /// Wraps the flag that the printer's BofaIsInstalled property reports in a BoolMessage.
        /// </summary>
        private BoolMessage GetBofaIsInstalledMessage()
        {
            return new BoolMessage
            {
                Message = _printer.BofaIsInstalled
            };
        }
        
        /// <summary>
        /// Wraps the RollerBathIsInPlace flag in a BoolMessage.
        /// </summary>
        private BoolMessage GetRollerBathIsInPlaceMessage()
        {
            return new BoolMessage
            {
                Message = _printer.RollerBathIsInPlace
            };
        }
        
        /// <summary>
        /// Wraps the CabinetFloodOk flag in a BoolMessage.
        /// </summary>
        private BoolMessage GetCabinetFloodOkMessage()
        {
            return new BoolMessage
            {
                Message = _printer.CabinetFloodOk
            };
        }
        
        /// <summary>
        /// Maintenance may be null. Then the ?. and ?? operators report false instead of throwing,
        /// so a printer without maintenance data still yields a full snapshot.
        /// </summary>
        private BoolMessage GetServiceStationOpenMessage()
        {
            return new BoolMessage
            {
                Message = _printer.Maintenance?.ServiceStationOpen ?? false
            };
        }
        
        /// <summary>
        /// Wraps the AsyncCommandInProgress flag in a BoolMessage.
        /// </summary>
        private BoolMessage GetAsyncCommandInProgressMessage()
        {
            return new BoolMessage
            {
                Message = _printer.AsyncCommandInProgress
            };
        }
        
        /// <summary>
        /// Builds the preheater part of the snapshot with the HeaterMessage builder.
        /// </summary>
        private HeaterMessage GetPreheaterMessage()
        {
            return ClassToMessage.BuildHeaterMessage(_printer.Preheater);
        }
        
        /// <summary>
        /// The full printheads list, built with the same builder as the streamed "Printheads" case.
        /// </summary>
        private PrintheadsMessage GetPrintheadsMessage()
        {
            return ClassToMessage.BuildPrintheadsMessage(_printer.Printheads);
        }
        
        /// <summary>
        /// The full block heater list, built with the same builder as the streamed "BlockHeaters"
        /// case.
        /// </summary>
        private ChannelHeatersMessage GetBlockHeatersMessage()
        {
            return ClassToMessage.BuildChannelHeatersMessage(_printer.BlockHeaters);
        }
        
        /// <summary>
        /// The press/vac group as one PressVacMessage, whereas streamed updates send its fields one
        /// at a time.
        /// </summary>
        private PressVacMessage GetPressVacMessage()
        {
            return ClassToMessage.BuildPressVacMessage(_printer.PressVac);
        }
        
        /// <summary>
        /// DoorData is the alias declared at the top for the GalleNo type. It is built from the
        /// printer's Safety object.
        /// </summary>
        private DoorData GetSafetyData()
        {
            return ClassToMessage.BuildSafetyData(_printer.Safety);
        }
    }
}
