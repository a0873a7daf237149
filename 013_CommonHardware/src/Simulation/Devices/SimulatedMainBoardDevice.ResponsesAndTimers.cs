/*
 * Simulates the main board's firmware side of a JSON protocol. It answers requests for the
 * headboard, motion, cartridges, environment, fans, errors and firmware update, and it keeps the
 * simulated hardware state those answers rely on. Most handlers send the prepared sync reply at
 * once. Long operations then send a second reply built with CreateJsonResponse(..., true) from a
 * background task after a fixed or requested delay. The StartUpdating and Create methods must run
 * before requests arrive, because the handlers and the periodic SaferTimer callbacks both read and
 * change the shared arrays they fill, such as _fans and the cartridge tables.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.IO;
using System.Threading.Tasks;
using System.Linq;
using Common.Hardware.Devices;
using Common.Hardware.Exceptions;
using Common.Hardware.Interfaces.Messages;
using Common.Hardware.Messages;
using Common.Hardware.Simulation.Interfaces;
using Common.Utilities;
using Jaldetia.Common.Utilities.Helpers;
using Jaldetia.Common.Utilities.Logging;
using Common.Services;
using Jaldetia.Common.Utilities.Events;
using Jaldetia.Common.Utilities.MVVM;
using Jaldetia.Common.Utilities.Types;
using LogLevel = Jaldetia.Common.Utilities.Logging.LogLevel;
using System.Timers;
using Jaldetia.Common.Utilities.Extensions;

namespace Common.Hardware.Simulation.Devices
{
    /// <summary>
    /// Methods for simulating json messages for the main board device.
    /// </summary>
    public partial class SimulatedMainBoardDevice : DisposableModelBase, ISimulatedMainBoardDevice, IPollingUsbDevice
    {
        #region Headboard

        /// <summary>
        /// Picks the headboard behaviour by exact, case-sensitive comparison of the Action string.
        /// An action that matches no branch gets no reply at all.
        /// </summary>
        private void SendHdbResponse(IJsonResponseMessage jsonResponse, IMessage message)
        {
            // Only request messages carry the fields read below. Any other message is dropped
            // without a reply.
            if (!(message is IJsonRequestMessage jsonRequest)) return;

            // set_vpp is two-phase. The caller gets the sync reply right away, and a completion
            // reply follows after the delay.
            if (jsonResponse.Action == "set_vpp")
            {
                // The sync reply goes out before the fields are read, so a missing head or
                // millivolts field makes the cast below throw after the caller already has its
                // first reply.
                SendResponse(jsonResponse);
                var jsonMessage = (IJsonMessage)message;
                var head = (int)jsonRequest.Request["head"];
                var milliVolts = (int) jsonRequest.Request["millivolts"];

                // Task.Run lets the handler return at once. The blocking Wait inside ties up a
                // thread-pool thread only for the length of the delay.
                Task.Run(() =>
                {
                    SendLogMessage(FirmwareLogLevel.Info, $"Setting head {head} to {milliVolts} mV.");
                    // The LevelSenseMovePumpSpeed value is passed to Task.Delay, so it is taken as
                    // milliseconds.
                    Task.Delay(LevelSenseMovePumpSpeed).Wait();
                    // Unlike headboard_bit_serdes below, this async reply is built inside the
                    // task, after the delay has passed.
                    var response = CreateJsonResponse(jsonMessage, true);
                    SendResponse(response);
                });
            }
            else if (jsonResponse.Action == "headboard_bit_serdes")
            {
                SendResponse(jsonResponse);
                // rw_cycles is read before the task starts, so a bad value throws here on the
                // caller's thread, not inside the task.
                var rwCycles = (int)jsonRequest.Request["rw_cycles"];
                // This constant is what the log and the built response report as the number of
                // failures.
                const int randomNum = 1;
                // The reply is built now, before the task starts, so it takes the async_id
                // allocated by this request's sync reply.
                var response = GetHeadboardBitSerdesResponse(rwCycles, randomNum);

                Task.Run(() =>
                {
                    SendLogMessage(FirmwareLogLevel.Info, $"Start r/w BIT Ser/Des with RwCycles = {rwCycles}, numOfFailures = {randomNum}");
                    Task.Delay(LevelSenseMovePumpSpeed).Wait();
                    SendResponse(response);
                });
            }
            else if (jsonResponse.Action == "reg_write")
            {
                // Register writes keep no state. They are only logged and acknowledged.
                var addr = (int)jsonRequest.Request["addr"];
                var value = (int)jsonRequest.Request["value"];
                // The X4 format pads to four hex digits, so addr 16 and value 255 log as "Writing
                // 0x00FF to hdb spi register 0x0010".
                SendLogMessage(FirmwareLogLevel.Trace, $"Writing 0x{value:X4} to hdb spi register 0x{addr:X4}");
                SendResponse(jsonResponse);
            }
            else if (jsonResponse.Action == "set_waveform")
            {
                // Each waveform field is read only to validate it and put it in the log. Nothing
                // is stored, and the prepared reply is echoed unchanged.
                var head = (int)jsonRequest.Request["head"];
                var numPulses = (int)jsonRequest.Request["num_pulses"];
                var fallTime = (int)jsonRequest.Request["fall_1_10ns"];
                var dwellTime = (int)jsonRequest.Request["dwell_1_10ns"];
                var delay = (int)jsonRequest.Request["delay_1_10ns"];
                var width = (int)jsonRequest.Request["width_2_10ns"];
                var mnTime = (int)jsonRequest.Request["mn_2_lin_10ns"];
                var hinTime = (int)jsonRequest.Request["hin_2_mn_10ns"];
                var delayTime = (int)jsonRequest.Request["states_delay_10ns"];

                SendLogMessage(FirmwareLogLevel.Trace, $"SetWaveform Head {head}: {numPulses} " +
                                                       $"{fallTime} {dwellTime} {delay} {width} {mnTime} {hinTime} {delayTime}");
                SendResponse(jsonResponse);
            }
            else if (jsonResponse.Action == "clear_spi_interrupts")
            {
                SendLogMessage(FirmwareLogLevel.Trace, "Clearing SPI interrupts");
                SendResponse(jsonResponse);
            }
            else if (jsonResponse.Action == "head_info_read")
            {
                var head = (int)jsonRequest.Request["head"];
                SendLogMessage(FirmwareLogLevel.Trace, $"Reading head {head} information");
                // Instead of echoing the prepared reply, this sends a freshly built head-info
                // response for the requested head.
                SendResponse(GetHeadInfoResponse(JsonMethod.Get, head));
            }
            else if (jsonResponse.Action == "head_info_get_serial_number")
            {
                var head = (int)jsonRequest.Request["head"];
                SendLogMessage(FirmwareLogLevel.Trace, "Reading heads serial number information");
                // Like head_info_read, this replies with a generated GET response, here keyed by
                // head.
                SendResponse(GetHeadsSerialNumber(JsonMethod.Get, head));
            }
            else if (jsonResponse.Action == "head_info_set_install_date")
            {
                var head = (int)jsonRequest.Request["head"];
                // The timestamp is cast to uint and turned into local time only for the log text.
                // For example, 0 logs as the Unix epoch shown in the local time zone.
                var unixTimestamp = (uint)jsonRequest.Request["timestamp"];
                var time = UnixTimeConverter.GetTimeFromUnixTimestamp(unixTimestamp).ToLocalTime();
                SendLogMessage(FirmwareLogLevel.Info, $"Setting head {head} install date to {unixTimestamp} ({time})");
                SendResponse(jsonResponse);
            }
            else if (jsonResponse.Action == "head_info_set_replaced_date")
            {
                var head = (int)jsonRequest.Request["head"];
                var unixTimestamp = (uint)jsonRequest.Request["timestamp"];
                var time = UnixTimeConverter.GetTimeFromUnixTimestamp(unixTimestamp).ToLocalTime();
                SendLogMessage(FirmwareLogLevel.Info, $"Setting head {head} replaced date to {unixTimestamp} ({time})");
                SendResponse(jsonResponse);
            }
            else if (jsonResponse.Action == "head_info_update_material")
            {
                var head = (int)jsonRequest.Request["head"];
                var unixTimestamp = (uint)jsonRequest.Request["timestamp"];
                var time = UnixTimeConverter.GetTimeFromUnixTimestamp(unixTimestamp).ToLocalTime();
                // The id and timestamp are only logged. The reply is the prepared acknowledgement.
                var id = (int)jsonRequest.Request["id"];
                SendLogMessage(FirmwareLogLevel.Info, $"Updating channel {head} material log with Id {id} @ {unixTimestamp} ({time})");
                SendResponse(jsonResponse);
            }
            else if (jsonResponse.Action == "head_info_updte_vpp_cal")
            {
                var head = (int)jsonRequest.Request["head"];
                var unixTimestamp = (uint)jsonRequest.Request["timestamp"];
                var time = UnixTimeConverter.GetTimeFromUnixTimestamp(unixTimestamp).ToLocalTime();
                // The single_pulse flag only chooses the label written in the log.
                var pulse = (bool)jsonRequest.Request["single_pulse"] ? "SingleDrop" : "DoubleDrop";
                var voltage = (int)jsonRequest.Request["millivolts"];
                SendLogMessage(FirmwareLogLevel.Info, $"Updating channel {head} {pulse} log with {voltage} mV @ {unixTimestamp} ({time})");
                SendResponse(jsonResponse);
            }
            else if (jsonResponse.Action == "headboard_info_read")
            {
                SendLogMessage(FirmwareLogLevel.Trace, "Reading headboard information");
                // Replies with a generated headboard-info response instead of the prepared reply.
                SendResponse(GetHeadboardInfoResponse(JsonMethod.Get));
            }
        }

        #endregion

        #region Motion

        /// <summary>
        /// Motion commands
        /// </summary>
        private void SendStepperResponse(IJsonResponseMessage jsonResponse, IMessage message)
        {
            // This sync reply goes out before the type check, so unlike the other handlers even a
            // non-request message gets it.
            SendResponse(jsonResponse);
            var jsonMessage = message as IJsonMessage;
            var requestJsonMessage = message as IJsonRequestMessage;

            // Only request messages get the delayed completion reply. Actions other than move,
            // spin and wait get only the sync reply.
            if (requestJsonMessage == null) return;

            // Wait certain amount of time and then return a response.
            switch (jsonResponse.Action)
            {
                // move and spin both complete after a fixed 2000 ms, whatever distance or speed
                // was asked for.
                case "move":
                case "spin":
                    Task.Run(() =>
                    {
                        Task.Delay(2000).Wait();
                        var response = CreateJsonResponse(jsonMessage, true);
                        SendResponse(response);
                    });
                    break;

                case "wait":
                    // The request's timeout is used directly as the Task.Delay milliseconds. A
                    // timeout of 500 therefore sends the completion about 500 ms after the sync
                    // reply.
                    var timeout = (int) requestJsonMessage.Request["timeout"];
                    Task.Run(() =>
                    {
                        Task.Delay(timeout).Wait();
                        var response = CreateJsonResponse(jsonMessage, true);
                        SendResponse(response);
                    });
                    break;
            }
        }

        #endregion

        #region Cartridge

        /// <summary>
        /// Handles cartridge actions. Non-request messages, and actions other than those below, get
        /// no reply.
        /// </summary>
        private void SendCartridgeResponse(IJsonResponseMessage responseMessage, IMessage message)
        {
            if (!(message is IJsonRequestMessage requestMessage)) return;

            switch (responseMessage.Action)
            {
                // Both calibrations share one two-phase flow: a sync reply now and a completion
                // after 2000 ms.
                case "calibrate_seperators":
                case "calibrate_needles":
                    {
                        SendResponse(responseMessage);
                        Task.Run(() =>
                        {
                            Task.Delay(2000).Wait();
                            var response = CreateJsonResponse(requestMessage, true);
                            SendResponse(response);
                        });
                        break;
                    }
                // Tracks, for each cartridge slot, a bitmask of the channels using it. A slot is
                // Active while at least one bit is set.
                case "set_active":
                    {
                        var cartridge = (int)requestMessage.Request["cartridge"];
                        var channel = (int)requestMessage.Request["channel"];
                        // One bit per channel, so channel 2 gives mask 4 (binary 100).
                        var channelMask = 1 << channel;

                        // we want to turn off the bit for all slots
                        for (var index = 0; index < _cartridgeCount; index++)
                        {
                            // The channel's bit is cleared from every slot first, so a channel is
                            // assigned to at most one cartridge at a time.
                            _fwCartridgesInUseChannels[index] &= ~channelMask;
                        }
                        // if valid slot, set the bit
                        if (cartridge >= 0 && cartridge < _cartridgeCount)
                        {
                            _fwCartridgesInUseChannels[cartridge] |= channelMask;
                        }

                        // Trace: if channel 2 moves from slot 0 to slot 1 and slot 0 had no other
                        // channels, slot 0 ends at 0 and turns inactive, and slot 1 turns active.
                        // Each of those two changes raises its own event.
                        for (var index = 0; index < _cartridgeCount; index++)
                        {
                            var isInstalled = _fwCartridgesInUseChannels[index] != 0;

                            // An event fires only when a slot's Active flag actually changes, so
                            // repeating the same request raises none.
                            if (_fwCartridgesData[index].Active != isInstalled)
                            {
                                _fwCartridgesData[index].Active = isInstalled;
                                // The per-slot event carries the index and its new state.
                                // Listeners get one of these for each changed slot before the
                                // general notification below.
                                WithValuePropertyChanged?.RaiseEvent(this, new PropertyChangedWithValueEventArgs("ActiveCartridge", new ChannelBayBoolEventArgs(index, _fwCartridgesData[index].Active)));
                            }
                        }

                        // notify after all the values are updated!
                        NotifyPropertyChanged("ActiveCartridge");

                        // The ack goes out only after the state and the notifications are updated.
                        SendResponse(responseMessage);
                        break;
                    }
            }
        }

        #endregion

        #region Environment

        /// <summary>
        /// Handles environment actions. Other actions and non-request messages get no reply.
        /// </summary>
        private void SendEnvironmentResponse(IJsonResponseMessage responseMessage, IMessage message)
        {
            if (!(message is IJsonRequestMessage jsonRequest)) return;

            switch (responseMessage.Action)
            {
                case "set_leds":
                    // The LED values are read from the raw JObject but not stored. A missing
                    // field, or one that cannot convert, makes a cast throw before the reply is
                    // sent.
                    var strip = (int)jsonRequest.JObject["request"]["strip"];
                    var red = (byte)jsonRequest.JObject["request"]["red"];
                    var green = (byte)jsonRequest.JObject["request"]["green"];
                    var blue = (byte)jsonRequest.JObject["request"]["blue"];

                    SendResponse(responseMessage);
                    break;

                case "set_state":
                    {
                        // TryParse writes straight into _environmentState. On failure it stores
                        // the enum's default value, and numeric text is accepted as well as exact
                        // member names. The environment timer reads this field on every tick.
                        if (Enum.TryParse(jsonRequest.JObject["request"]["state"].ToString(), out _environmentState))
                        {
                            SendLogMessage(FirmwareLogLevel.Info, $"Setting Env state to {_environmentState}");
                        }
                        else
                        {
                            SendLogMessage(FirmwareLogLevel.Error, "Couldn't set env state, invalid state!");
                        }
                        SendResponse(responseMessage);
                        break;
                    }

                case "set_fan_duty":
                    {
                        // The duty cycle is applied by zone, not by fan index. For example, zone 2
                        // updates both fans 5 and 6.
                        var zone = (int)jsonRequest.JObject["request"]["zone"];
                        var dutyCycle = (int)jsonRequest.JObject["request"]["duty"];

                        SendLogMessage(FirmwareLogLevel.Info, $"Setting Env fan with 'zone' {zone} to 'duty cycle' {dutyCycle}");

                        // Every fan in the zone is updated, including those not InUse. Rpm is left
                        // to the environment timer, which recalculates it from DutyCycle within a
                        // second.
                        foreach (var fan in _fans)
                        {
                            if (fan.Zone == zone) fan.DutyCycle = dutyCycle;
                        }

                        // Blocks the calling thread for 100 ms before acknowledging.
                        Task.Delay(100).Wait();
                        SendResponse(responseMessage);
                        break;
                    }
            }
        }

        #endregion

        #region Fan

        /// <summary>
        /// Sets one fan by index. Unlike set_fan_duty in the environment handler, it also updates
        /// Rpm at once.
        /// </summary>
        void SendFanResponse(IJsonResponseMessage responseMessage, IMessage message)
        {
            if (!(message is IJsonRequestMessage jsonRequest)) return;

            switch (responseMessage.Action)
            {
                case "set_duty":
                    {
                        //your message should include the speed and which fan you wish to control, for example:
                        //{"resource":"fan","action":"set_duty", "request":{"fan":0, "duty":10}, "id":7, "method":"post"}

                        var fan = (int)jsonRequest.JObject["request"]["fan"];
                        var duty = (int)jsonRequest.JObject["request"]["duty"];

                        // Fan indices run from 0 to _fans.Length - 1 and duty from 0 to 100. An
                        // invalid pair only logs an error, but the request is still acknowledged.
                        if (fan >= 0 && fan < _fans.Length && duty >= 0 && duty <= 100)
                        {
                            _fans[fan].DutyCycle = duty;
                            // Rpm is 65 times the duty, so 40 % gives 2600. For an InUse fan, the
                            // environment timer overwrites DutyCycle when the state is Automatic
                            // or Off.
                            _fans[fan].Rpm = duty * 65;
                            SendLogMessage(FirmwareLogLevel.Info, $"Setting fan {fan} to {duty} %");
                        }
                        else
                        {
                            SendLogMessage(FirmwareLogLevel.Error, $"Can't set fan duty, invalid fan ({fan}) or duty ({duty}).");
                        }

                        SendResponse(responseMessage);
                        break;
                    }
            }
        }

        #endregion

        #region System
        /// <summary>
        /// Sends an async status response after a specific amount of delay
        /// </summary>
        /// <param name="delay">The delay before the status response is sent</param>
        void SendAsyncStatusResponse(TimeSpan delay)
        {
            // Before the device is loaded, no status is sent at all.
            if (!_isLoaded) return;

            Task.Run(() =>
            {
                // The lock is held across the delay. Two calls with a one-second delay therefore
                // send their statuses about one and two seconds later, and any other code locking
                // _sendLock waits too.
                lock (_sendLock)
                {
                    Task.Delay((int)delay.TotalMilliseconds).Wait();
                    // The status is built after the delay, so it reflects the state at send time,
                    // not at call time.
                    SendResponse(GetStatusResponse(JsonMethod.Async));
                }
            });
        }

        /// <summary>
        /// Sends the response to a errors.get_all request
        /// </summary>
        /// <param name="responseMessage"><see cref="JsonResponseMessage"/> to to use as the base for the response</param>
        /// <param name="message"><see cref="IMessage"/> to use for the json request</param>
        private void SendErrorsGetAllResponse(IJsonResponseMessage responseMessage, IMessage message)
        {
            // The error set is built from the prepared reply, serialized and sent as a new
            // message. The incoming request is not inspected.
            var errorsJson = _simulatedFirmwareErrors.GetAll(responseMessage);
            var json = JsonConvert.SerializeObject(errorsJson);
            // Encoding.ASCII replaces any character outside ASCII with '?', so non-ASCII text in
            // error data does not arrive intact.
            var jsonBytes = System.Text.Encoding.ASCII.GetBytes(json);
            SendResponse(new JsonResponseMessage(jsonBytes));
        }

        /// <summary>
        /// Sends the response from the simulated FW to a 'errors_get_active' request
        /// </summary>
        /// <param name="responseMessage"><see cref="JsonResponseMessage"/> to to use as the base for the response</param>
        /// <param name="message"><see cref="IMessage"/> to use for the json request</param>
        private void SendActiveErrorsResponse(IJsonResponseMessage responseMessage, IMessage message)
        {
            if (!(message is IJsonRequestMessage jsonMessage)) return;

            // The request's Async flag chooses between two flows: a sync ack followed by the error
            // list as a separate async message, or the error list as the direct reply.
            if (jsonMessage.Async)
            {
                SendResponse(responseMessage);
                // The async reply and the error snapshot are built on the calling thread. The task
                // only sends them, so the list shows the errors as they were when the request came
                // in.
                var resp = CreateJsonResponse(message as IJsonMessage, true);
                var errorsJson = _simulatedFirmwareErrors.GetActive(resp);
                var json = JsonConvert.SerializeObject(errorsJson);
                var jsonBytes = System.Text.Encoding.ASCII.GetBytes(json);

                Task.Run(() =>
                {
                    SendResponse(new JsonResponseMessage(jsonBytes));
                });
            }
            else
            {
                // In the synchronous case, the active errors are built from the prepared reply and
                // sent as the only response.
                var errorsJson = _simulatedFirmwareErrors.GetActive(responseMessage);
                var json = JsonConvert.SerializeObject(errorsJson);
                var jsonBytes = System.Text.Encoding.ASCII.GetBytes(json);
                SendResponse(new JsonResponseMessage(jsonBytes));
            }
        }

        /// <summary>
        /// Resets active errors and responds to the json request message
        /// </summary>
        /// <param name="message"></param>
        private void ResetActiveErrorsResponse(IJsonResponseMessage responseMessage, IMessage message)
        {
            // This as-cast gives null for a non-request message. That null is what the delayed
            // CreateJsonResponse call receives.
            var requestMessage = message as Common.Hardware.Interfaces.Messages.IJsonRequestMessage;

            // Acknowledges at once, then sends the completion reply after 2000 ms.
            SendResponse(responseMessage);

            Task.Run(() =>
            {
                Task.Delay(2000).Wait();
                var response = CreateJsonResponse(requestMessage, true);
                SendResponse(response);
            });
        }
        #endregion

        #region Mainboard  InfoFirmware Update
        void SendMainboardFwUpdateCompleteResponse()
        {
            // The message is built from scratch, so it carries only resource, action and method,
            // with no id from any request.
            var updateStatusJson = new JObject { ["resource"] = "firmware_update_status", ["action"] = "update_firmware", ["method"] = JsonMethod.Get.ToDescription() };

            var json = JsonConvert.SerializeObject(updateStatusJson);
            var jsonBytes = System.Text.Encoding.ASCII.GetBytes(json);
            SendResponse(new JsonResponseMessage(jsonBytes));
        }
        #endregion
    }

    public partial class SimulatedMainBoardDevice
    {
        #region Dispose

        /// <summary>
        /// Only the temperature timer is torn down here. The handler is detached before disposal so
        /// no tick reaches the heaters afterwards, and setting the field to null makes a second
        /// Dispose(true) skip this block.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (_tempTimer != null)
                {
                    _tempTimer.Elapsed -= OnTempTimerElapsed;
                    _tempTimer.Dispose();
                    _tempTimer = null;
                }
            }

            base.Dispose(disposing);
        }

        #endregion
    }

    public partial class SimulatedMainBoardDevice


    {
        #region Heaters

        /// <summary>
        /// Resets the heater state to Off, creates the preheater and NumberOfBlockHeaters block
        /// heaters at StartTemperature with their default setpoints, and starts a 500 ms timer that
        /// moves them toward those setpoints.
        /// </summary>
        private void StartUpdatingTemperatures()
        {
            _heaterState = HeaterState.Off;

            _preheater = new Heater
            {
                SetTemperature = PreheaterSetTemperatureDefault,
                CurrentTemperature = StartTemperature,
                AtTemperature = false,
                Pwm = 0
            };

            _blockHeaters = new Heater[NumberOfBlockHeaters];
            
            for (int i = 0; i < NumberOfBlockHeaters; i++)
            {
                var blockHeater = new Heater
                {
                    SetTemperature = BlockHeaterSetTemperatureDefault,
                    CurrentTemperature = StartTemperature,
                    AtTemperature = false,
                    Pwm = 0
                };

                _blockHeaters[i] = blockHeater;
            }

            _tempTimer = new SaferTimer(false) { Interval = 500 };
            _tempTimer.Elapsed += OnTempTimerElapsed;
            _tempTimer.Start();
        }

        /// <summary>
        /// On each tick, every heater is moved one step toward its own SetTemperature.
        /// </summary>
        private void OnTempTimerElapsed(object sender, ElapsedEventArgs e)
        {
            UpdateHeaterTemperature(_preheater, _preheater.SetTemperature, _heaterState);

            foreach (var blockHeater in _blockHeaters)
            {
                UpdateHeaterTemperature(blockHeater, blockHeater.SetTemperature, _heaterState);
            }
        }

        /// <summary>
        /// The helper's step is then adjusted in order: it is held no lower than StartTemperature,
        /// a value in the 69.95–70.05 band is replaced by PrintheadSetTemperatureDefault, and it is
        /// snapped to the setpoint when the helper treats the two as equal.
        /// </summary>
        private static void UpdateHeaterTemperature(Heater heater, float setTemperature, HeaterState state)
        {
            var updatedTemperature = SimulationUtilities.GetTemperature(heater.CurrentTemperature, setTemperature, TempTolerance);

            //  Force bounding due to decay...
            if (updatedTemperature < StartTemperature)
            {
                // A heater can never read below the ambient start value, however its set point
                // changes.
                updatedTemperature = StartTemperature;
            }

            //  Force heater toggling (pwm) when decaying near 70C...
            if (updatedTemperature.InRange(69.95f, 70.05f))
            {
                // For example, a step that lands on 70.02 is replaced by
                // PrintheadSetTemperatureDefault.
                updatedTemperature = PrintheadSetTemperatureDefault;
            }

            // Pwm models the heater being on or off: 0 once the setpoint is reached, otherwise
            // 100.
            if (heater.SetTemperature.Equals7DigitPrecision(updatedTemperature))
            {
                heater.CurrentTemperature = heater.SetTemperature;
                heater.Pwm = 0;
            }
            else
            {
                heater.CurrentTemperature = updatedTemperature;
                heater.Pwm = 100;
            }

            SetHeaterAtTemp(heater);
        }

        /// <summary>
        /// Temperature has heated close to settemp and stop hearting is AtTemperature=true
        /// </summary>
        private static void SetHeaterAtTemp(Heater heater)
        {
            // A heater within TempTolerance of its setpoint is forced to read exactly the
            // setpoint, so the next tick starts from there.
            heater.AtTemperature = SimulationUtilities.IsAtTemperature(heater.CurrentTemperature, heater.SetTemperature, TempTolerance);
            if (heater.AtTemperature) heater.CurrentTemperature = heater.SetTemperature;
        }

        #endregion

        #region FW Cartridges
        
        /// <summary>
        /// Builds the cartridge slot table from a CSV file that has a header line. Slots the file
        /// does not fill, or all slots if the read fails, get no-cartridge defaults.
        /// </summary>
        private void StartUpdatingFwCartridges()
        {
            string[] lines = null;
            var fileRead = true;

            try
            {
                // Only the file read is inside the try. Parse errors in the lines below are not
                // caught, so they propagate out of this method.
                lines = File.ReadAllLines(_simulatedFwCartridgesFilePath);
            }
            catch (Exception ex)
            {
                Logger.Log(LogLevel.Error, "Exception thrown calling StartUpdatingFwCartridges");
                Logger.Log(ex);
                fileRead = false;
            }

            // Both arrays have _cartridgeCount entries. The in-use masks start at zero, so no
            // channel is active until set_active runs.
            _fwCartridgesData = new FwCartridge[_cartridgeCount];
            _fwCartridgesInUseChannels = new int[_cartridgeCount];

            if (!fileRead)
            {
                // initialize defaults for file read problems
                for (var cartridgeIndex = 0; cartridgeIndex < _cartridgeCount; cartridgeIndex++)
                {
                    var fwCartridgeData = new FwCartridge
                    {
                        Channel = cartridgeIndex,
                        Bay = 0,
                        InPlace = false,
                        LoadCellAtoD = LoadCellA2DNoCartridge, // 550 - typical
                        Active = false
                    };
                    _fwCartridgesData[cartridgeIndex] = fwCartridgeData;
                }
            }

            if (fileRead)
            {
                var cartridges = 0;

                // Index 1 skips the header. The columns are channel, slot, bay, in-place and
                // load-cell A/D.
                for (var index = 1; index < lines.Length; index++)
                {
                    var entries = lines[index].Split(',');

                    // The first three columns are converted on every line, even lines beyond
                    // _cartridgeCount, so a malformed extra line still throws.
                    var firmwareCartridgeChannel = Convert.ToInt32(entries[0]);
                    var firmwareCartridgeSlot = Convert.ToInt32(entries[1]);
                    var bay = Convert.ToInt32(entries[2]);

                    if (cartridges < _cartridgeCount)
                    {
                        var inPlace = Convert.ToBoolean(entries[3]);
                        var loadCellAtoD = Convert.ToUInt32(entries[4]);

                        var fwCartridgeData = new FwCartridge
                        {
                            Channel = cartridges,
                            Bay = bay,
                            InPlace = inPlace,
                            LoadCellAtoD = loadCellAtoD
                        };
                        _fwCartridgesData[cartridges] = fwCartridgeData;
                    }

                    // Lines beyond capacity still increase the count. The default loop below then
                    // starts past the end and adds nothing.
                    cartridges++;
                }

                // initialize defaults for slots the file did not provide
                for (var cartridgeIndex = cartridges; cartridgeIndex < _cartridgeCount; cartridgeIndex++)
                {
                    _fwCartridgesData[cartridgeIndex] = new FwCartridge
                    {
                        Channel = cartridgeIndex,
                        Bay = 0,
                        InPlace = false,
                        LoadCellAtoD = LoadCellA2DNoCartridge, // 550 - typical
                        Active = false
                    };
                }
            }
        }

        #endregion

        #region Environment

        /// <summary>
        /// Creates the environment zones and fans, links each fan to a zone, and starts a
        /// one-second timer that updates temperatures and fan output.
        /// </summary>
        private void StartUpdatingEnvironments()
        {
            _environments = new Environment[NumberOfEnvironments];
            _fans = new Fan[NumberOfFans];

            for (var i = 0; i < NumberOfEnvironments; i++)
            {
                var environment = new Environment
                {
                    CurrentTemperature = 25,
                    SetTemperature = EnvironmentSetTemperatureDefault + (5 * i),
                    AtTemperature = true
                };

                _environments[i] = environment;
            }

            for (int i = 0; i < NumberOfFans; i++)
            {
                _fans[i] = new Fan()
                {
                    CurrentTemperature = 0.0f,
                    SetTemperature = 0.0f,
                    DutyCycle = 0,
                    Rpm = 0
                };
            }

            // The fixed fan-to-zone table below needs at least seven fans. The Zone of every InUse
            // fan must be a valid index into _environments, because the timer indexes by it.
            _fans[0].Zone = 3;
            _fans[0].InUse = true;

            // Zone 4 fans are marked not InUse, so the timer skips them and never looks up zone 4.
            _fans[1].Zone = 4; // Dummy fan
            _fans[1].InUse = false;

            _fans[2].Zone = 1;
            _fans[2].InUse = true;

            _fans[3].Zone = 0;
            _fans[3].InUse = true;

            _fans[4].Zone = 4; // Dummy fan
            _fans[4].InUse = false;

            _fans[5].Zone = 2;
            _fans[5].InUse = true;

            _fans[6].Zone = 2;
            _fans[6].InUse = true;

            _environmentTimer = new SaferTimer(false) { Interval = 1000 };
            _environmentTimer.Elapsed += OnEnvironmentTimerElapsed;
            _environmentTimer.Start();
        }

        /// <summary>
        /// Zones are updated first so that fans copy this tick's temperatures.
        /// </summary>
        private void OnEnvironmentTimerElapsed(object sender, ElapsedEventArgs e)
        {
            for (var zone = 0; zone < NumberOfEnvironments; zone++)
            {
                var environment = _environments[zone];
                UpdateEnvironment(environment);
            }         

            foreach (var fan in _fans)
            {
                if (!fan.InUse){
                    continue;
                }

                fan.CurrentTemperature = _environments[fan.Zone].CurrentTemperature;
                fan.SetTemperature = _environments[fan.Zone].SetTemperature;

                // In Automatic mode a fan runs at 100 above its setpoint and at 0 otherwise. Off
                // forces 0. Any other state keeps the duty last set by a request.
                if (_environmentState == EnvironmentControlState.Automatic)
                    fan.DutyCycle = fan.CurrentTemperature > fan.SetTemperature ? 100 : 0;
                else if (_environmentState == EnvironmentControlState.Off)
                    fan.DutyCycle = 0;

                // Rpm is recalculated every tick for each InUse fan, so 100 % duty gives 6500.
                fan.Rpm = fan.DutyCycle * 65;
            }
        }

        /// <summary>
        /// At temperature, a zone wanders by 0.025 per tick between setpoint ± EnvTempTolerance,
        /// turning round at each bound. Away from the setpoint it moves 1.0 per tick toward it.
        /// </summary>
        private static void UpdateEnvironment(Environment environment)
        {
            if (environment.AtTemperature)
            {
                const float dT = 0.025f;

                // A positive slope rises, and zero or negative falls. The sign flips once the
                // bound on that side is reached.
                if (environment.Slope > 0)
                {
                    environment.CurrentTemperature = environment.CurrentTemperature + dT;
                    // Increasing
                    if (environment.CurrentTemperature >= environment.SetTemperature + EnvTempTolerance) environment.Slope = -1;

                }
                else
                {
                    environment.CurrentTemperature = environment.CurrentTemperature - dT;
                    // Decreasing
                    if (environment.CurrentTemperature <= environment.SetTemperature - EnvTempTolerance) environment.Slope = 1;
                }

            }
            else
            {
                // Within 1.0 of the setpoint the value is snapped to it. Otherwise the slope
                // points toward the setpoint, so from 25 toward a setpoint of 30 the value reads
                // 26, 27 and so on.
                if (Math.Abs(environment.CurrentTemperature - environment.SetTemperature) < 1.0f)
                {
                    environment.CurrentTemperature = environment.SetTemperature;
                }
                else if (environment.CurrentTemperature > environment.SetTemperature)
                {
                    environment.Slope = -1;
                }
                else
                {
                    environment.Slope = 1;
                }

                environment.CurrentTemperature = environment.CurrentTemperature + (1.0f * environment.Slope);
            }

            SetEnvironmentAtTemp(environment);
        }

        /// <summary>
        /// If environment temperature has reached the setpoint temp, do cooling/heating
        /// </summary>
        private static void SetEnvironmentAtTemp(Environment environment)
        {
            // The snap to the setpoint happens only on the tick a zone first reaches temperature.
            // That gives the small oscillation a centred start, and later drift is not pulled
            // back.
            var atTemp = SimulationUtilities.IsAtTemperature(environment.CurrentTemperature, environment.SetTemperature, EnvTempTolerance);
            if (atTemp && !environment.AtTemperature) environment.CurrentTemperature = environment.SetTemperature;
            environment.AtTemperature = atTemp;
        }
        #endregion

        #region Maintenance

        /// <summary>
        /// Sets up the wet-waste state, then refreshes the derived presence and full flags every
        /// 2000 ms.
        /// </summary>
        private void StartUpdatingMaintenance()
        {
            _maintenance = new Maintenance
            {
                ServiceStationOpen = false,
                WasteContainerLevel = 50,
                WasteContainerReferenceLower = 100,
                WasteContainerReferenceUpper = 0,
                WasteLedDutyCycleSides = 0,
                WasteLedDutyCycleTop = 0,
                WetWasteContainerSync = true,
                WetWasteDoorOpen = false,
                WetWasteLoadcell = WasteLoadCellA2DDefault
            };

            // Present is true either above the minimum weight or below the disconnected threshold,
            // so a disconnected load cell also counts as a container being present.
            _maintenance.WasteContainerPresent = _maintenance.WetWasteLoadcell > WetWasteMinWeightInA2D ||
                                                 _maintenance.WetWasteLoadcell < LoadCellDisconnectedThresholdA2D;
            _maintenance.WetWasteContainerFull = _maintenance.WetWasteLoadcell > WetWasteMaxWeightInA2D;

            // Updates Wet Waste container loadcell & size
            _maintenanceTimer = new SaferTimer(false) { Interval = 2000 };
            _maintenanceTimer.Elapsed += OnMaintenanceTimerElapsed;
            _maintenanceTimer.Start();
        }

        private void OnMaintenanceTimerElapsed(object sender, ElapsedEventArgs e)
        {
            // Recomputed from WetWasteLoadcell on each tick, so a change to the load cell shows in
            // these flags within about two seconds.
            _maintenance.WasteContainerPresent = _maintenance.WetWasteLoadcell > WetWasteMinWeightInA2D ||
                                                 _maintenance.WetWasteLoadcell < LoadCellDisconnectedThresholdA2D;
            _maintenance.WetWasteContainerFull = _maintenance.WetWasteLoadcell > WetWasteMaxWeightInA2D;
        }
        #endregion

        #region Press Vac

        /// <summary>
        /// Starts the pressure and vacuum model with a vacuum setpoint and a 2000 ms update timer.
        /// The first tick replaces the initial vacuum reading with a value near the setpoint.
        /// </summary>
        private void StartUpdatingPressVac()
        {
            _pressVac = new PressVac
            {
                EnabledParam = true,
                EnabledFlag = true,
                SetpointMiliInH2O = -5000,
                VaccumSensorMilliInH2O = 5001,
                PressureSensorMilliPsi = 200,
                Valve1 = false,
                Valve2 = false,
                PumpRps = 0,
                ManualRps = 0
            };

            // Updates VacPump & PressPump RPM
            _pressVacTimer = new SaferTimer(false) { Interval = 2000 };
            _pressVacTimer.Elapsed += OnPressVacTimerElapsed;
            _pressVacTimer.Start();
        }

        private void OnPressVacTimerElapsed(object sender, ElapsedEventArgs e)
        {
            // Random.Next(-1, 1) returns only -1 or 0, so each reading moves by -0.1 or 0. The
            // vacuum value stays at or just below the setpoint, while the pressure changes from
            // its previous value.
            _pressVac.VaccumSensorMilliInH2O = _pressVac.SetpointMiliInH2O + _pressVac.Random.Next(-1, 1) / 10.0f;
            _pressVac.PressureSensorMilliPsi = _pressVac.PressureSensorMilliPsi + _pressVac.Random.Next(-1, 1) / 10.0f;

            // While enabled, the pump speed is random from -2.0 to 1.9 rps (Next(-20, 20) / 10).
            // Otherwise it follows ManualRps.
            if (_pressVac.IsEnabled()) _pressVac.PumpRps = _pressVac.Random.Next(-20, 20) / 10.0f;
            else
            {
                _pressVac.PumpRps = _pressVac.ManualRps;
            }
        }

        #endregion

        #region Interlock

        private void StartUpdatingSafety()
        {
            // The interlock state is set once with no timer. Every door starts closed, because a
            // new bool array is all false.
            _safety = new Safety {LockPowered = true, LockActive = InterlockEngaged, DoorsOpen = new bool[NumberOfDoors]};
        }

        #endregion

        #region Printhead Simulation

        /// <summary>
        /// Creates one printhead per channel, each present, with its level sense full and its
        /// heater idle at StartTemperature. It then starts a 500 ms timer that drives them.
        /// </summary>
        private void StartPrintheadSimulation()
        {
            _printheads = new Printhead[_channelCount];

            for (var index = 0; index < _printheads.Length; index++)
            {
                var levelSense = new LevelSense
                {
                    IsFull = true,
                    PumpOn = false,
                    ThermistorCounts = 200,
                    ThresholdCounts = 150,
                    PumpSpeedSps = 0,
                    PumpTurnOnCounter = 0
                };

                var heater = new Heater
                {
                    SetTemperature = StartTemperature,
                    CurrentTemperature = StartTemperature,
                    AtTemperature = false,
                    Pwm = 0
                };

                _printheads[index] = new Printhead
                {
                    Channel = index,
                    Status = PrintheadStatus.Present,
                    Heater = heater,
                    LevelSense = levelSense
                };
            }

            _pumpCounterTriggerInterval = 10;

            _printheadTimer = new SaferTimer(false) { Interval = 500 };
            _printheadTimer.Elapsed += OnPrintheadTimerElapsed;
            _printheadTimer.Start();
        }

        #endregion

        #region Pumps Status

        /// <summary>
        /// Creates one stopped pump status per pump, with PumpId equal to its index. A count of
        /// zero gives an empty array.
        /// </summary>
        private void CreatePumpsStatusesStorage()
        {
            var pumpsStatuses = new List<PumpStatus>();
            for(int pumpId = 0; pumpId < _numberOfPumps; pumpId++)
            {
                pumpsStatuses.Add(new PumpStatus()
                {
                    PumpId = pumpId,
                    PumpOn = false,
                    Speed = 0
                });
            }
            _pumpsStatuses = pumpsStatuses.ToArray();
        }

        /// <summary>
        /// Each of the two waste pumps gets its own activation timer. Interval and start are not
        /// set here.
        /// </summary>
        private void CreateWastePumpsStatusesStorage()
        {
            _wastePumpsStatuses = new Dictionary<WastePumpIds_ForCyclone, WastePumpStatus>
            {
                { WastePumpIds_ForCyclone.RollerPump, new WastePumpStatus
                { 
                    PumpOn = false, 
                    Speed = 0, 
                    ActivationTimer = new SaferTimer(false)}
                },
                { WastePumpIds_ForCyclone.ServiceStationPump, new WastePumpStatus
                {
                    PumpOn = false,
                    Speed = 0,
                    ActivationTimer = new SaferTimer(false)}
                }
            };

            foreach (var wastePumpStatus in _wastePumpsStatuses)
            {
                // Each foreach iteration has its own variable in C#, so every timer's handler is
                // called with its own pump's key and status.
                wastePumpStatus.Value.ActivationTimer.Elapsed += (sender, args) => OnWastePumpsActivationTimerElapsed(wastePumpStatus.Key, wastePumpStatus.Value);
            }
        }

        #endregion
    }
}
