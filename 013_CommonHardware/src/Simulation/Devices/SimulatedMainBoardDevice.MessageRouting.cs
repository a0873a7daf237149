/*
 * Simulates the main board's side of the message link. Each message written to the board first
 * produces a manager header packet. JSON requests are then routed by resource and action to
 * handlers that build replies and update the shared simulated state, such as `_status`, travel
 * ids, platter position and parameter counters. Replies go out as packets through the
 * `DataAvailable` event, numbered by `_packetNumber`. `_writeLock` serializes request handling,
 * and `_responseLock` keeps each message's packets contiguous. Many replies, including async
 * completions, are sent later from background tasks with delays, so they can arrive after `Send`
 * has returned.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Common.Hardware.Devices;
using Common.Hardware.Devices.Jetting;
using Common.Hardware.Devices.Utilities;
using Common.Hardware.Instrumentation;
using Common.Hardware.Interfaces.Messages;
using Common.Hardware.Messages;
using Common.Hardware.Simulation.Interfaces;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Jaldetia.Common.Utilities.Events;
using Jaldetia.Common.Utilities.Helpers;
using Jaldetia.Common.Utilities.Logging;
using Jaldetia.Common.Utilities.MVVM;
using Jaldetia.Devices.Common;
using Packet = Common.Hardware.Messages.Packet;

namespace Common.Hardware.Simulation.Devices
{
    public partial class SimulatedMainBoardDevice : DisposableModelBase, ISimulatedMainBoardDevice
    {
        #region Private Methods

        /// <summary>
        /// Entry point for a message written to the simulated board; a null message throws. The
        /// whole dispatch runs under `_writeLock`, so the header and synchronous replies for one
        /// request are emitted before the next request is handled. Replies sent from `Task.Run`
        /// bodies happen after the lock is released and can interleave with later requests.
        /// </summary>
        private void Send(IMessage message)
        {
            if (message == null)
                throw new ArgumentNullException(nameof(message));

            lock (_writeLock)
            {
                // Every message, whatever its format, produces the manager header first, so the
                // consumer always sees the header before any reply to the same message.
                SendDataManagerMessage(message);

                // An FPGA image is echoed back unchanged as its own reply and logged with its byte
                // count; no JSON parsing happens for this format.
                if (message.Format == MessageFormat.FpgaConfiguration)
                {
                    SendResponse(message);
                    SendLogMessage(FirmwareLogLevel.Info, $"Received FPGA update image: size {message.Data.Count}");
                    return;
                }

                // A firmware image gets a dedicated completion reply instead of an echo.
                if (message.Format == MessageFormat.Firmware)
                {
                    SendMainboardFwUpdateCompleteResponse();
                    return;
                }

                // Messages in other non-JSON formats get only the header and no reply.
                var jsonMessage = message as IJsonMessage;
                if (jsonMessage == null)
                    return;

                // For an async request, this synchronous reply is the call that allocates the
                // `async_id` later reused by the completion. A null result means a non-request
                // JSON message lacking resource, action or method, and it is dropped after the
                // header.
                var responseMessage = CreateJsonResponse(jsonMessage, false);
                if (responseMessage == null)
                    return;


                // Branch order matters: the axis lookup-table and `error_handler` action checks
                // must stay above any generic branch for the same resource. An `error_handler`
                // action not listed here falls through to the async or echo branches at the end.
                if (responseMessage.Resource == "utils")
                {
                    SendUtilsResponse(responseMessage, message);
                }
                else if (responseMessage.Resource == "system")
                {
                    SendSystemResponse(responseMessage);
                }
                else if (responseMessage.Resource == "parameter")
                {
                    SendParameterResponse(responseMessage, message);
                }
                else if (responseMessage.Resource == "print")
                {
                    SendPrintResponse(responseMessage, message);
                }
                else if (responseMessage.Resource == "axis" && responseMessage.Action == "get_lookup_table")
                {
                    SendCompensationTablesResponse(responseMessage, message);
                }
                else if (responseMessage.Resource == "axis" && responseMessage.Action == "set_lookup_table")
                {
                    GetCompensationTablesResponse(responseMessage, message);
                }
                else if (responseMessage.Resource == "axis")
                {
                    SendAxisResponse(responseMessage, message);
                }
                else if (responseMessage.Resource == "maint")
                {
                    SendMaintResponse(responseMessage, message);
                }
                else if (responseMessage.Resource == "mds")
                {
                    SendMdsResponse(responseMessage, message);
                }
                else if (responseMessage.Resource == "hdb")
                {
                    SendHdbResponse(responseMessage, message);
                }
                else if (responseMessage.Resource == "stepper")
                {
                    SendStepperResponse(responseMessage, message);
                }
                else if (responseMessage.Resource == "cartridge")
                {
                    SendCartridgeResponse(responseMessage, message);
                }
                else if (responseMessage.Resource == "environment")
                {
                    SendEnvironmentResponse(responseMessage, message);
                }
                else if (responseMessage.Resource == "fan")
                {
                    SendFanResponse(responseMessage, message);
                }
                else if (responseMessage.Resource == "error_handler" && responseMessage.Action == "get_all")
                {
                    SendErrorsGetAllResponse(responseMessage, message);
                }
                else if (responseMessage.Resource == "error_handler" && responseMessage.Action == "get_active")
                {
                    SendActiveErrorsResponse(responseMessage, message);
                }
                else if (responseMessage.Resource == "error_handler" && responseMessage.Action == "reset_active")
                {
                    ResetActiveErrorsResponse(responseMessage, message);
                }
                else if (responseMessage.Resource == "error" && responseMessage.Action == "simulated_error")
                {
                    // A simulated error while printing first passes through PostPrint with an
                    // immediate status report and a 500 ms wait. From PrePrint, PostPrint or any
                    // other state, it goes straight to Error.
                    if (_status == PrinterStatus.PrePrint ||
                        _status == PrinterStatus.Printing ||
                        _status == PrinterStatus.PostPrint)
                    {
                        if (_status == PrinterStatus.Printing)
                        {
                            _status = PrinterStatus.PostPrint;
                            SendAsyncStatusResponse(TimeSpan.FromMilliseconds(0));
                            // This wait blocks while `_writeLock` is held, so any other request
                            // written meanwhile is delayed by it.
                            Task.Delay(500).Wait();
                        }
                    }

                    _status = PrinterStatus.Error;

                    // The reply is the short synchronous reply carrying only resource, action,
                    // method, async and error.
                    SendResponse(responseMessage);
                }
                else if (responseMessage.Async)
                {
                    SendResponse(responseMessage);
                    Logger.Log(LogLevel.Warning, $"Unhandled ASYNC json message: " +
                                                 $"resource={responseMessage.Resource}, " +
                                                 $"action={responseMessage.Action}");
                    Task.Run(() =>
                        {
                            Task.Delay(5000).Wait();
                            // Passing the original request makes `CreateJsonResponse` reuse the
                            // `async_id` kept for it, so both replies carry the same id.
                            var asyncResponse = CreateJsonResponse(jsonMessage, true);
                            SendResponse(asyncResponse);
                        }
                    );
                }
                else
                {
                    // Unhandled synchronous JSON messages are echoed back as the original message,
                    // not as the shortened response.
                    SendResponse(jsonMessage);
                }
            }
        }

        /// <summary>
        /// Builds a reply carrying only resource, action, method, async and error. For request
        /// messages with async set, the first (sync) reply allocates a new async_id by incrementing
        /// _asyncId and keeps it for that request. The later async reply (async == true) reuses the
        /// request's kept id without incrementing, so the pair shares an id even when other
        /// requests increment in between. The method becomes the Async description for the
        /// completion and otherwise copies the request's method.
        /// </summary>
        private static IJsonResponseMessage CreateJsonResponse(IJsonMessage message, bool async,
            uint error = default(uint))
        {
            var jsonRequestMessage = message as IJsonRequestMessage;
            if (jsonRequestMessage != null)
            {
                var jsonObject = new JObject
                {
                    ["resource"] = jsonRequestMessage.Resource,
                    ["action"] = jsonRequestMessage.Action,
                    ["method"] = async
                        ? JsonMethod.Async.ToDescription()
                        : jsonRequestMessage.Method.ToDescription(),
                    ["async"] = jsonRequestMessage.Async
                };
                if (jsonRequestMessage.Async)
                    jsonObject["async_id"] = async ? _requestAsyncIds.GetOrCreateValue(message).Value : (_requestAsyncIds.GetOrCreateValue(message).Value = ++_asyncId);

                jsonObject["error"] = error;
                var json = JsonConvert.SerializeObject(jsonObject);
                var jsonData = Encoding.ASCII.GetBytes(json);
                return new JsonResponseMessage(jsonData);
            }

            var jsonMessage = message.JObject;
            if (jsonMessage["resource"] != null && jsonMessage["action"] != null && jsonMessage["method"] != null)
            {
                return new JsonResponseMessage(message.Data);
            }

            return null;
        }

        /// <summary>
        /// Splits a message into packets and raises `DataAvailable` once per packet, stamping each
        /// with the current `_packetNumber` before advancing it. When disconnected, nothing is
        /// emitted and the packet number does not move; only a debug line is logged.
        /// </summary>
        private void SendResponse(IMessage message)
        {
            if (!IsConnected)
            {
                if (message is IJsonResponseMessage responseMessage)
                {
                    Logger.Log(LogLevel.Debug,
                        $"No connection to Cyclone. Don't send message: Resource = {responseMessage.Resource}, Action = {responseMessage.Action}, Method = {responseMessage.Method.ToString()}");
                }
                else
                    Logger.Log(LogLevel.Debug, "No connection to Cyclone. Don't send message (not IJsonResponseMessage)");
                return;
            }

            // `_responseLock` is shared with `SendDataManagerMessage`, so packets from
            // background-task replies cannot interleave with another message's packets or reuse a
            // packet number.
            lock (_responseLock)
            {
                var packets = message.ToPackets();

                foreach (var packet in packets)
                {
                    // Manager-format packets whose `Size` is 1 are not emitted and do not consume
                    // a packet number.
                    if (packet.Size == 1 && packet.Format == MessageFormat.Manager)
                    {
                        continue;
                    }

                    var bytes = packet.ToBytes();
                    DataAvailable.RaiseEvent(this,
                        new DataEventArgs(new DeviceData(DateTime.Now, _packetNumber, bytes)));
                    UpdatePacketNumber();
                }
            }
        }

        /// <summary>
        /// Builds the header payload as four 32-bit integers, each reversed from `BitConverter`
        /// order, followed by one format byte and three zero bytes, for 20 bytes in all. The
        /// integers are 0, the data length, 1 and 1. On a little-endian host the reversal makes
        /// them big-endian; for example, 300 data bytes become 00 00 01 2C. Unlike `SendResponse`,
        /// this method does not check `IsConnected`.
        /// </summary>
        private void SendDataManagerMessage(IMessage message)
        {
            lock (_responseLock)
            {
                var bytes = new List<byte>();
                bytes.AddRange(BitConverter.GetBytes((uint)0).Reverse());
                bytes.AddRange(BitConverter.GetBytes(message.Data.Count).Reverse());
                bytes.AddRange(BitConverter.GetBytes(1).Reverse());
                bytes.AddRange(BitConverter.GetBytes(1).Reverse());
                bytes.Add((byte)message.Format); // message type
                bytes.AddRange(new byte[3] { 0, 0, 0 });
                var packet = new Packet(MessageFormat.Manager, 0, 1, bytes, 54);
                DataAvailable.RaiseEvent(this,
                    new DataEventArgs(new DeviceData(DateTime.Now, _packetNumber, packet.ToBytes())));
                // The header consumes a packet number just as reply packets do, so numbering stays
                // continuous across headers and replies.
                UpdatePacketNumber();
            }
        }

        /// <summary>
        /// `version` and `pump_order` return replies built by their own helpers, and `batch`
        /// returns a fixed canned reply holding two cartridge results. Any other action first gets
        /// the short synchronous reply, then runs its side effects.
        /// </summary>
        private void SendUtilsResponse(IJsonResponseMessage responseMessage, IMessage message)
        {
            if (responseMessage.Action == "version")
                SendResponse(GetVersionResponse());
            else if (responseMessage.Action == "batch")
            {
                SendResponse(new JsonResponseMessage(Encoding.ASCII.GetBytes(
                    "{ \"resource\":\"utils\", \"action\":\"batch\", \"method\":\"POST\", \"response\":" +
                    "{\"result\":[{ \"resource\":\"cartridge\", \"action\":\"gm_write_block_poll\", \"method\":\"POST\", \"response\"" +
                    ":{\"result\":123, \"timeout\":0}, \"error\":0},{ \"resource\":\"cartridge\", \"action\":" +
                    "\"gm_read_block\", \"method\":\"POST\", \"response\":{\"data\":[11,22,33,44,55,66,77]}, \"error\":0}] }, \"error\":0 }")));
            }
            else if (responseMessage.Action == "pump_order")
            {
                SendResponse(GetPumpOrderResponse());
            }
            else
            {
                SendResponse(responseMessage);
                // The request is kept as `IJsonMessage` for the later `CreateJsonResponse` call. A
                // message that is not a request stops here after its synchronous reply.
                var jsonMessage = message as IJsonMessage;
                var jsonRequestMessage = message as IJsonRequestMessage;
                if (jsonRequestMessage == null)
                    return;
                if (responseMessage.Action == "sleep")
                {
                    // `time_ms` must convert to `int` or the cast throws. The completion is sent
                    // after that many milliseconds on a background task, so `Send` returns and
                    // releases its lock without waiting.
                    var timeMs = (int)jsonRequestMessage.Request["time_ms"];
                    Task.Run(() =>
                    {
                        Task.Delay(timeMs).Wait();
                        var asyncResponse = CreateJsonResponse(jsonMessage, true);
                        SendResponse(asyncResponse);
                    });
                }
                else if (responseMessage.Action == "door_control")
                {
                    // The interlock state is changed inside the background task before the 500 ms
                    // delay, and `_safety.LockActive` mirrors it. The completion reply is sent
                    // after the delay.
                    var engerize = (bool)jsonRequestMessage.Request["lock"];
                    Task.Run(() =>
                    {
                        InterlockEngaged = engerize;
                        _safety.LockActive = InterlockEngaged;
                        Task.Delay(500).Wait();
                        var asyncResponse = CreateJsonResponse(jsonMessage, true);
                        SendResponse(asyncResponse);
                    });
                }
                else if (responseMessage.Action == "buzzer")
                {
                    // The assignment inside the log expression is what updates `_isBuzzing`, so
                    // the log shows the old state and then the new one. If `enable` fails to
                    // convert, the exception is logged and the state stays unchanged. This action
                    // sends no completion reply.
                    try
                    {
                        Logger.Log(LogLevel.Warning,
                            "Buzzer currently " + (_isBuzzing ? "on" : "off") + " requested to turn " +
                            ((_isBuzzing = (bool)jsonRequestMessage.Request["enable"]) ? "on" : "off"));
                    }
                    catch (Exception ex)
                    {
                        Logger.Log(ex);
                    }
                }
            }
        }

        /// <summary>
        /// System actions not matched below produce no reply beyond the manager header.
        /// </summary>
        private void SendSystemResponse(IJsonResponseMessage responseMessage)
        {
            if (responseMessage.Action == "status")
            {
                SendResponse(GetStatusResponse(JsonMethod.Get));
            }
            else if (responseMessage.Action == "cartridges_status")
            {
                SendResponse(GetCartridgesStatusResponse(JsonMethod.Get));
            }
            else if (responseMessage.Action == "init")
            {
                // `init` replies first, then sets Idle, then requests a status report with a
                // one-second delay argument.
                SendResponse(responseMessage);
                _status = PrinterStatus.Idle;
                SendAsyncStatusResponse(TimeSpan.FromSeconds(1));
            }
            else if (responseMessage.Action == "set_error")
            {
                // `set_error` changes the state before replying, so a status query that follows
                // already sees Error.
                _status = PrinterStatus.Error;

                SendResponse(responseMessage);
            }
            else if (responseMessage.Action == "emergency_stop")
            {
                SendResponse(responseMessage);
                // After the synchronous reply, a background task sends an active-error message
                // built by `_simulatedFirmwareErrors` for code 19 with an emergency-stop text.
                Task.Run(() =>
                {
                    var errorInfo =
                        _simulatedFirmwareErrors.GetActiveErrorJsonMessage(19, "Emergency Stop Engaged");
                    var json = JsonConvert.SerializeObject(errorInfo);
                    var jsonData = Encoding.ASCII.GetBytes(json);
                    SendResponse(new JsonResponseMessage(jsonData));
                });
            }
            else if (responseMessage.Action == "update_firmware")
            {
                // `PendingStatus` is set before the reply and status report. After `Delay(100)`
                // the device-connected event fires. After a further delay of
                // `LevelSenseMovePumpSpeed`, the status becomes FirmwareUpdate and is reported
                // again.
                PendingStatus = PrinterStatus.FirmwareUpdate;
                SendResponse(responseMessage);
                SendAsyncStatusResponse(TimeSpan.FromSeconds(1));

                Task.Run(() =>
                    {
                        Delay(100);
                        FireDeviceConnectedEvent();

                        Task.Run(() =>
                            {
                                Delay(LevelSenseMovePumpSpeed);
                                _status = PrinterStatus.FirmwareUpdate;
                                SendAsyncStatusResponse(TimeSpan.FromSeconds(1));
                            }
                        );
                    }
                );
            }
        }

        /// <summary>
        /// Parameter actions need a request message; anything else is ignored after the header,
        /// with no reply.
        /// </summary>
        private void SendParameterResponse(IJsonResponseMessage responseMessage, IMessage message)
        {
            var jsonRequestMessage = message as IJsonRequestMessage;
            if (jsonRequestMessage == null)
                return;
            if (responseMessage.Action == "set")
            {
                var request = jsonRequestMessage.Request;
                // Every key/value pair in the request is logged. Only the two keys below change
                // simulated state, and other keys are only logged.
                foreach (var parameter in request)
                {
                    SendLogMessage(FirmwareLogLevel.Info, $"Setting {parameter.Key} to {parameter.Value}");
                    if (parameter.Key == "mds.pv.enable")
                    {
                        // The value must convert to `bool` or the cast throws; it toggles the
                        // press/vac enable parameter.
                        var enable = (bool)parameter.Value;
                        _pressVac.EnabledParam = enable;
                    }

                    // Bit i of the mask selects printhead i, and each selected head's thermistor
                    // counts are set 50 above its threshold. For example, mask 5 (binary 101)
                    // affects heads 0 and 2. An unparsable value leaves the mask at 0 so no head
                    // changes, and bits beyond the printhead count are ignored.
                    if (parameter.Key == "mds.ls.enable_mask")
                    {
                        var mask = 0;
                        int.TryParse(parameter.Value.ToString(), out mask);
                        for (int i = 0; i < _printheads.Length; i++)
                        {
                            if ((mask & (1 << i)) != 0)
                            {
                                _printheads[i].LevelSense.ThermistorCounts = _printheads[i].LevelSense.ThresholdCounts + 50; // Just set it a little past the threshold
                            }
                        }
                    }


                }

                // A single reply is sent after all parameters are applied.
                SendResponse(responseMessage);
            }
            else if (responseMessage.Action == "save")
            {
                SendLogMessage(FirmwareLogLevel.Info, $"Saving parameters to flash!");
                SendResponse(responseMessage);
            }
            else if (responseMessage.Action == "get")
            {
                // Without `categories`, five fixed values are returned. With `categories`, only
                // recognized names are reported and unknown names are left out. Both sensor
                // offsets always report 0. On-time is the whole seconds elapsed since
                // `_initialOnTime`, truncated by the cast.
                var request = jsonRequestMessage.Request;
                var categories = request["categories"];
                JObject jObject = new JObject();
                if (categories == null)
                {
                    jObject["printing_time"] = _printTimeSeconds;
                    jObject["system.printed_travels"] = _travelsCompleted;
                    jObject["mech.preprint_platter_position_microns"] = InitialPlatterPositionMicronsDefault;
                    jObject["maint.num_wipes_current_wiper"] = _wipesCompleted;
                    jObject["system.on_time_seconds"] = (int)DateTime.Now.Subtract(_initialOnTime).TotalSeconds;
                }
                else
                {
                    foreach (var category in categories)
                    {
                        var categoryName = category.ToString();
                        if (categoryName == "printing_time")
                        {
                            jObject["printing_time"] = _printTimeSeconds;
                        }
                        else if (categoryName == "system.printed_travels")
                        {
                            jObject["system.printed_travels"] = _travelsCompleted;
                        }
                        else if (categoryName == "mech.preprint_platter_position_microns")
                        {
                            jObject["mech.preprint_platter_position_microns"] = InitialPlatterPositionMicronsDefault;
                        }
                        else if (categoryName == "maint.num_wipes_current_wiper")
                        {
                            jObject["maint.num_wipes_current_wiper"] = _wipesCompleted;
                        }
                        else if (categoryName == "system.on_time_seconds")
                            jObject["system.on_time_seconds"] = (int)DateTime.Now.Subtract(_initialOnTime).TotalSeconds;
                        else if (categoryName == "mds.pv.vacuum_sensor_offset_counts")
                        {
                            jObject["mds.pv.vacuum_sensor_offset_counts"] = 0;
                        }
                        else if (categoryName == "mds.pv.pressure_sensor_offset_counts")
                        {
                            jObject["mds.pv.pressure_sensor_offset_counts"] = 0;
                        }
                    }
                }
                // Built by hand because `CreateJsonResponse` carries no response body. The error
                // is fixed at 0.
                var jObjectResponse = new JObject
                {
                    ["resource"] = responseMessage.Resource,
                    ["action"] = responseMessage.Action,
                    ["method"] = responseMessage.Method.ToDescription(),
                    ["error"] = 0,
                    ["response"] = jObject
                };

                var json = JsonConvert.SerializeObject(jObjectResponse);
                var jsonData = Encoding.ASCII.GetBytes(json);
                SendResponse(new JsonResponseMessage(jsonData));
            }
        }

        /// <summary>
        /// Builds reply JSON by plain concatenation with no escaping, so every argument must
        /// already be valid JSON text. `rspns` is the inner object body without braces; an empty
        /// string yields an empty response object.
        /// </summary>
        private static IJsonResponseMessage BuildResponseFromStrings(string rsrc, string axn, string mthd,
            string rspns) =>
            new JsonResponseMessage(Encoding.ASCII.GetBytes("{ \"resource\":\"" + rsrc + "\", \"action\":\"" + axn +
                                                            "\", \"method\":\"" + mthd + "\", \"response\":" +
                                                            "{ " + rspns + " }, \"error\":0 }"));

        private void SendPrintResponse(IJsonResponseMessage responseMessage, IMessage message)
        {
            if (responseMessage.Action == "travels")
            {
                // Travels are queued by `HandleAddTravels` before the fixed POST reply with an
                // empty response body is sent.
                HandleAddTravels(message);
                SendResponse(BuildResponseFromStrings("print", "travels", "POST", String.Empty));
            }
            else if (responseMessage.Action == "travel_done_sync")
            {
                SendLogMessage(FirmwareLogLevel.Info, $"Received TravelDoneSync request");
                Task.Run(() =>
                {
                    Task.Delay(LevelSenseMovePumpSpeed).Wait();
                    lock (_sendingTravelsLock)
                    {
                        SendResponse(BuildTravelDoneSyncResponse());
                    }
                });
            }
            else
            {
                // All remaining print actions get the short synchronous reply before their side
                // effects run.
                SendResponse(responseMessage);
                if (responseMessage.Action == "prepare")
                {
                    // `prepare` moves to PrePrint. Every request field read here must be present
                    // and convertible, or a cast throws part-way through. The platter position and
                    // Z axis are updated only when the new first-layer position differs at
                    // seven-digit precision.
                    var jsonMessage = message as IJsonRequestMessage;
                    _status = PrinterStatus.PrePrint;
                    var isSendPlatterPositionNeeded = true;
                    if (_platterPositionMicrons.Equals7DigitPrecision(
                            (float)jsonMessage.JObject["request"]["first_layer_platter_position"]) == false)
                    {
                        _platterPositionMicrons =
                            (float)jsonMessage.JObject["request"]["first_layer_platter_position"];
                        _zAxisStatus.Position = _platterPositionMicrons;
                        isSendPlatterPositionNeeded = true;
                    }

                    // Drop volumes are collected only so they can be logged.
                    var requestDropVolumesPicoLiters = new List<float>();
                    foreach (var volume in jsonMessage.JObject["request"]["drop_volume_pico_liters"].ToList())
                        requestDropVolumesPicoLiters.Add((float)volume);
                    var platterSpeed = (float)jsonMessage.JObject["request"]["platter_speed_rps"];
                    // Set the TravelDone time so that it will match the platter speed. This allows the simulation to change speeds.
                    // If the input speed is near 0, set it to the default
                    if (platterSpeed < float.Epsilon)
                        platterSpeed = 0.5f;
                    // Travel timing is derived from platter speed. For example, at 0.5 rps with a
                    // `PrintSpeedScaleFactor` of 2, the travel delay is 1/(0.5×2) = 1 s, and the
                    // two platter-movement delays are 0.5 s each.
                    var travelTimeInSeconds = 1 / (platterSpeed * PrintSpeedScaleFactor);
                    _travelDoneDelay = TimeSpan.FromSeconds(travelTimeInSeconds);
                    _travelDoneWhenPlatterMovementDelay = TimeSpan.FromSeconds(1 / (platterSpeed * PrintSpeedScaleFactor * 2));
                    _platterMovementDelay = TimeSpan.FromSeconds(1 / (platterSpeed * PrintSpeedScaleFactor * 2));
                    SendLogMessage(FirmwareLogLevel.Info, $"Prepare to print: FirstLayerHeight={(float)jsonMessage.JObject["request"]["first_layer_platter_position"]}," +
                                                          $" PlatterSpeed={platterSpeed}," +
                                                          $" RollerSpeed={(float)jsonMessage.JObject["request"]["roller_speed_rps"]}," +
                                                          $" ModelCoolingFanFactor={(float)jsonMessage.JObject["request"]["mc_fan_min_duty_factor"]}," +
                                                          $" BuildChamberFanFactor={(float)jsonMessage.JObject["request"]["build_fan_min_duty_factor"]}," +
                                                          $" BlockMillidegC={(float)jsonMessage.JObject["request"]["block_millideg_c"]}," +
                                                          $" HeadMillidegC=[{string.Join(", ", jsonMessage.JObject["request"]["printhead_temps_millideg_c"].ToList())}]" +
                                                          $" FiresPerRev={(int)jsonMessage.JObject["request"]["fires_per_rev"]}," +
                                                          $" DropVolumes[{string.Join(", ", requestDropVolumesPicoLiters)}]");
                    SendLogMessage(FirmwareLogLevel.Info, $" SimulationTravelTime={_travelDoneDelay}" +
                                                          $", SimulationTravelTimeWhenPlatterMovementDelay={_travelDoneWhenPlatterMovementDelay}" +
                                                          $", SimulationPlatterMovementDelay={_platterMovementDelay}");

                    // The completion is created now, so its `async_id` is reused from the
                    // synchronous reply. It is sent after the delay, followed by the platter
                    // absolute position because the flag is set to true.
                    var jsonRequestMessage = message as IJsonMessage;
                    var asyncResponse = CreateJsonResponse(jsonRequestMessage, true);
                    Task.Run(() =>
                        {
                            Task.Delay(LevelSenseMovePumpSpeed).Wait();
                            SendResponse(asyncResponse);

                            if (isSendPlatterPositionNeeded)
                                SendMechPlatterAbsPosition();
                        }
                    );
                }
                else if (responseMessage.Action == "start")
                {
                    // Each start creates a fresh cancellation source that the travel-done loop
                    // observes. It enters Printing and resets the in-job-maintenance tracking
                    // before the loop starts on a background task.
                    _cancellationTokenSource = new CancellationTokenSource();
                    _status = PrinterStatus.Printing;
                    IsLastTravelBeforeIjmResponseNeeded = false;
                    LastTravelIdBeforeIjm = -1;

                    Task.Run(() => SendTravelDoneMessages());
                }
                else if (responseMessage.Action == "end")
                {
                    // `end` cancels the travel loop. An Error state is left as it is. Any other
                    // non-Idle state reports PostPrint and then blocks for ten seconds while
                    // `_writeLock` is held, before settling on Idle.
                    _cancellationTokenSource?.Cancel();

                    if (_status == PrinterStatus.Error)
                    {

                    }
                    else
                    {
                        if (_status != PrinterStatus.Idle)
                        {
                            _status = PrinterStatus.PostPrint;
                            SendAsyncStatusResponse(TimeSpan.FromMilliseconds(100));
                            Task.Delay(10000).Wait();
                        }
                        _status = PrinterStatus.Idle;
                    }
                }
                else if (responseMessage.Action == "cancel")
                {
                    // `cancel` stops the travel loop, clears the queued travel ids and reports the
                    // emptied queue from a background task. Printing or Maintenance pass through
                    // PostPrint with a 500 ms wait. The state ends as Idle unless it is Error.
                    _cancellationTokenSource?.Cancel();
                    SendLogMessage(FirmwareLogLevel.Info, $"Clear travelIds list.");
                    _travelIds.Clear();
                    Task.Run( () =>
                    {
                        SendMainBoadTravelQueueMessage();
                    });

                    if (_status == PrinterStatus.Printing || _status == PrinterStatus.Maintenance)
                    {
                        _status = PrinterStatus.PostPrint;
                        SendAsyncStatusResponse(TimeSpan.FromMilliseconds(0));
                        Task.Delay(500).Wait();
                    }

                    if (_status != PrinterStatus.Error)
                        _status = PrinterStatus.Idle;
                }
                else if (responseMessage.Action == "maintenance")
                {
                    // Maintenance sends its completion 100 ms after the synchronous reply.
                    _status = PrinterStatus.Maintenance;
                    var jsonMessage = message as IJsonMessage;
                    var asyncResponse = CreateJsonResponse(jsonMessage, true);
                    Task.Run(() =>
                        {
                            Task.Delay(100).Wait();
                            SendResponse(asyncResponse);
                        }
                    );
                }
                else if (responseMessage.Action == "entering_scheduled_in_job_maintenance")
                {
                    // Arms the last-travel report and clears the previous id. The scan runs on a
                    // background task after 100 ms.
                    IsLastTravelBeforeIjmResponseNeeded = true;
                    LastTravelIdBeforeIjm = -1;

                    Task.Run(() => { SendLastTravelBeforeIjmResponse(TimeSpan.FromMilliseconds(100)); });
                }
                else if (responseMessage.Action == "in_job_maintenance")
                {
                    // Stops the travel loop without sending any further reply.
                    _cancellationTokenSource?.Cancel();
                    _status = PrinterStatus.InJobMaintenance;
                }
                else if (responseMessage.Action == "current_num_swaths")
                {
                    var jsonMessage = message as IJsonRequestMessage;
                    if (jsonMessage == null)
                        return;

                    // `num_swaths` must convert to `int`; the value is stored for later use and
                    // logged.
                    _currentNumSwaths = (int)jsonMessage.JObject["request"]["num_swaths"];
                    SendLogMessage(FirmwareLogLevel.Info, $"Setting CurrentNumSwaths to {_currentNumSwaths}");
                }
                else
                {
                    // Not implemented
                }
            }
        }

        /// <summary>
        /// Scans the queued travels for the first one after the first whose Z move exceeds 0.005 µm
        /// in magnitude, and reports the id of the travel just before it. For example, ids 10 (z
        /// 5), 11 (0), 12 (0), 13 (20) report 12, because the first travel's own move is ignored.
        /// If no later travel moves, nothing is sent and the flag stays set.
        /// </summary>
        private void SendLastTravelBeforeIjmResponse(TimeSpan delay)
        {
            Task.Delay(delay).Wait();
            lock (_sendingLastTravelBeforeIjmLock)
            {
                // The flag is checked inside the lock, so two concurrent scans cannot both send
                // the report.
                if (!IsLastTravelBeforeIjmResponseNeeded)
                    return;

                LastTravelIdBeforeIjm = -1;
                int prevPlatterMoveTravelId = -1;
                int lastZeroMoveTravelId = -1;
                foreach (var i in _travelIds)
                {
                    prevPlatterMoveTravelId++;
                    if (prevPlatterMoveTravelId == 0)
                    {
                        lastZeroMoveTravelId = i.Id;
                        continue;
                    }

                    if (Math.Abs(i.ZAxisMoveMicrons) > 0.005)
                    {
                        LastTravelIdBeforeIjm = lastZeroMoveTravelId;
                        break;
                    }

                    lastZeroMoveTravelId = i.Id;
                }

                if (LastTravelIdBeforeIjm > -1)
                {
                    // Clearing the flag before sending makes the report one-shot per arming.
                    IsLastTravelBeforeIjmResponseNeeded = false;
                    SendLogMessage(FirmwareLogLevel.Info, $"Send LastTravelIdBeforeIjm = {LastTravelIdBeforeIjm}");
                    var jObjectResponseData = new JObject
                    {
                        ["travel_id"] = LastTravelIdBeforeIjm
                    };

                    var jObjectResponse = new JObject
                    {
                        ["resource"] = "print",
                        ["action"] = "entering_scheduled_in_job_maintenance",
                        ["method"] = JsonMethod.Async.ToDescription(),
                        ["error"] = 0,
                        ["response"] = jObjectResponseData
                    };

                    var json = JsonConvert.SerializeObject(jObjectResponse);
                    var jsonData = Encoding.ASCII.GetBytes(json);
                    SendResponse(new JsonResponseMessage(jsonData));
                }
            }
        }

        /// <summary>
        /// Reports the last printed travel id and platter absolute position under method Get, with
        /// no async or error fields. It only builds and logs the message; the caller sends it.
        /// </summary>
        private IJsonResponseMessage BuildTravelDoneSyncResponse()
        {
            var jObjectResponseData = new JObject
            {
                ["travel_id"] = _lastPrintedTravelData.travelId,
                ["platter_absolute_position"] = _lastPrintedTravelData.platterAbsolutePosition
            };

            var jObjectResponse = new JObject
            {
                ["resource"] = "print",
                ["action"] = "travel_done_sync",
                ["method"] = JsonMethod.Get.ToDescription(),
                ["response"] = jObjectResponseData
            };

            SendLogMessage(FirmwareLogLevel.Info, $"Send TravelDoneSyncResponse with TravelId = {jObjectResponseData["travel_id"]}, PlatterAbsolutePosition = {jObjectResponseData["platter_absolute_position"]}");
            var json = JsonConvert.SerializeObject(jObjectResponse);
            var jsonData = Encoding.ASCII.GetBytes(json);
            return new JsonResponseMessage(jsonData);
        }

        #endregion
    }
}
