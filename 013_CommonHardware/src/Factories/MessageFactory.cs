/*
 * Builds the outgoing messages for a hardware controller. Most methods fill a JObject body and
 * hand it, with a resource name, an action name, a Get or Post method and an async flag, to one of
 * the four CreateJsonRequest overloads, which construct a JsonRequestMessage. Overloads without a
 * body supply a new empty JObject, and those without a flag pass false. Methods that address a
 * motion axis translate the Axis enum through AxisName, so an unmapped axis throws before any
 * message exists. Raw byte payloads such as scripts and firmware images skip JSON bodies and
 * become Message or JsonMessage objects.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using Common;
using Common.Hardware.Interfaces.Factories;
using Common.Hardware.Interfaces.Messages;
using Common.Hardware.Messages;
using Common.Hardware.Printer;
using Common.Services;
using Common.Utilities;
using static Common.Utilities.Masks;

namespace Common.Hardware.Factories
{
    /// <summary>
    /// Declares no fields, so calls cannot affect one another; every result is built only from the
    /// arguments of that call.
    /// </summary>
    public class MessageFactory : IMessageFactory
    {
        #region Json

        /// <summary>
        /// The basic overload for callers that have a body but no async flag; it fixes async to
        /// false, so the request is synchronous.
        /// </summary>
        public IJsonRequestMessage CreateJsonRequest(string resource, string action, JsonMethod method, JObject request)
        {
            return new JsonRequestMessage(resource, action, method, false, request);
        }

        /// <summary>
        /// The most general overload: every other Create method in this class that returns an
        /// IJsonRequestMessage ends up at the same JsonRequestMessage constructor with all five
        /// values supplied.
        /// </summary>
        public IJsonRequestMessage CreateJsonRequest(string resource, string action, JsonMethod method, bool async, JObject request)
        {
            return new JsonRequestMessage(resource, action, method, async, request);
        }

        /// <summary>
        /// Bodiless overloads pass a fresh empty JObject rather than null, so messages built
        /// through them carry an empty object as their body and no two messages share one.
        /// </summary>
        public IJsonRequestMessage CreateJsonRequest(string resource, string action, JsonMethod method)
        {
            return new JsonRequestMessage(resource, action, method, false, new JObject());
        }

        public IJsonRequestMessage CreateJsonRequest(string resource, string action, JsonMethod method, bool async)
        {
            return new JsonRequestMessage(resource, action, method, async, new JObject());
        }

        /// <summary>
        /// Parameterless status, init and version requests are the simplest case: a resource and an
        /// action pair with no body, sent synchronously.
        /// </summary>
        public IJsonRequestMessage CreateGetSystemStatusMessage()
        {
            return CreateJsonRequest("system", "status", JsonMethod.Get);
        }

        public IJsonRequestMessage CreateGetCartridgesStatusMessage()
        {
            return CreateJsonRequest("system", "cartridges_status", JsonMethod.Get);
        }

        public IJsonRequestMessage CreateSystemInitMessage()
        {
            return CreateJsonRequest("system", "init", JsonMethod.Post);
        }

        public IJsonRequestMessage CreateGetUtilsVersionMessage()
        {
            return CreateJsonRequest("utils", "version", JsonMethod.Get);
        }

        public IJsonRequestMessage CreateUtilsResetMessage()
        {
            return CreateJsonRequest("utils", "reset", JsonMethod.Post);
        }

        public IJsonRequestMessage CreateUtilsSetBuzzer(bool isOn)
        {
            // The buzzer flag is sent as the number 1 or 0, unlike the other enable fields in this
            // class, which are JSON booleans; for example, isOn true gives {"enable":1}.
            var request = new JObject
            {
                ["enable"] = isOn ? 1 : 0
            };

            return CreateJsonRequest("utils", "buzzer", JsonMethod.Post, request);
        }

        public IJsonRequestMessage CreateResetErrorMessage(uint error)
        {
            // A code of zero is refused with ArgumentOutOfRangeException before any body is built,
            // so only non-zero codes reach the error handler.
            if (error == 0)
                throw new ArgumentOutOfRangeException(nameof(error));

            // The unsigned code is stored as a JSON integer; for example, error 7 gives
            // {"code":7}.
            var request = new JObject
            {
                ["code"] = error
            };

            return CreateJsonRequest("error_handler", "reset_error", JsonMethod.Post, request);
        }

        public IJsonRequestMessage CreateClearActiveErrorsMessage()
        {
            // An explicitly empty body is passed so that the five-argument overload can be used to
            // set async to true; the body content is the same as the bodiless overloads give.
            var request = new JObject();

            return CreateJsonRequest("error_handler", "reset_active", JsonMethod.Post, true, request);
        }

        public IJsonRequestMessage CreateParameterGetAllMessage()
        {
            // Uses the same parameter/get resource and action as CreateParameterGetMessage, but
            // with an empty body instead of a categories list.
            return CreateJsonRequest("parameter", "get", JsonMethod.Get);
        }

        public IJsonRequestMessage CreateParameterGetMessage(JArray categories)
        {
            // A null list is refused here rather than being sent as a request whose "categories"
            // value is JSON null.
            if (categories == null)
                throw new ArgumentNullException(nameof(categories));

            var request = new JObject
            {
                ["categories"] = categories
            };

            return CreateJsonRequest("parameter", "get", JsonMethod.Get, request);
        }

        public IJsonRequestMessage CreateParameterSetMessage(IDictionary<string, object> parameters)
        {
            if (parameters == null)
                throw new ArgumentNullException(nameof(parameters));

            // The dictionary is flattened into top-level keys of the body; an empty dictionary
            // gives an empty body.
            var request = new JObject();
            foreach (var arg in parameters)
            {
                // Each value is wrapped in a JValue, so values are expected to be primitive types;
                // for example, {"speed": 5, "name": "a"} becomes {"speed":5,"name":"a"}, and a
                // null value becomes JSON null.
                request[arg.Key] = new JValue(arg.Value);
            }

            return CreateJsonRequest("parameter", "set", JsonMethod.Post, request);
        }

        public IJsonRequestMessage CreateEnablePumpChannelSetMessage(int channel, int bay)
        {
            // Channel and bay are passed through without range checks; any limits are left to the
            // receiving side.
            var request = new JObject
            {
                ["channel"] = channel,
                ["bay"] = bay
            };

            return CreateJsonRequest("mds", "pump_enable", JsonMethod.Post, request);
        }

        public IJsonRequestMessage CreateParameterSaveMessage()
        {
            return CreateJsonRequest("parameter", "save", JsonMethod.Post);
        }

        public IJsonRequestMessage CreateTclAbortMessage()
        {
            return CreateJsonRequest("tcl", "abort", JsonMethod.Post);
        }

        public IMessage CreateExecuteTclScriptMessage(byte[] data)
        {
            // The script bytes are handed to the Message constructor as they are, with the Tcl
            // format, rather than being wrapped in a JSON body.
            return new Message(MessageFormat.Tcl, MessageDirection.Transmit, data);
        }

        public IMessage CreateExecuteJsonCommandMessage(byte[] data)
        {
            // Builds a JsonMessage straight from bytes that the caller has already serialized,
            // bypassing CreateJsonRequest and its resource/action envelope.
            return new JsonMessage(MessageDirection.Transmit, data);
        }

        public IJsonRequestMessage CreatePrintPrepareMessage(PrintJobData printJobData)
        {
            // The first layer platter position is the only optional field of the job data that is
            // checked; without it, InvalidOperationException is thrown and no message is created.
            if (!printJobData.FirstLayerPlatterPositionMicrons.HasValue)
                throw new InvalidOperationException("Print job must have a first layer platter position");

            // Speeds, fan duty factors and temperatures are copied field by field; the two
            // per-item collections are wrapped in JArray so they are serialized as JSON arrays
            // rather than single values.
            var request = new JObject
                {
                    ["platter_speed_rps"] = printJobData.PlatterSpeedRps,
                    ["roller_speed_rps"] = printJobData.RollerSpeedRps,
                    ["mc_fan_min_duty_factor"] = printJobData.ModelCoolingFanMinDutyFactor,
                    ["build_fan_min_duty_factor"] = printJobData.BuildChamberFanMinDutyFactor,
                    ["block_millideg_c"] = printJobData.PrintBlockMillidegC,
                    ["printhead_temps_millideg_c"] = new JArray(printJobData.PrintheadTempsMillidegC),
                    ["encoder_divide"] = printJobData.EncoderDivide,
                    ["fires_per_rev"] = printJobData.FiresPerRev,
                    ["first_layer_platter_position"] = printJobData.FirstLayerPlatterPositionMicrons.Value,
                    ["drop_volume_pico_liters"] = new JArray(printJobData.DropVolumePicoLiters)
            };

            // Prepare is sent with async true, unlike start, cancel and end below, which use the
            // synchronous bodiless overload.
            return CreateJsonRequest("print", "prepare", JsonMethod.Post, true, request);
        }

        public IJsonRequestMessage CreatePrintStartMessage()
        {
            return CreateJsonRequest("print", "start", JsonMethod.Post);
        }

        public IJsonRequestMessage CreatePrintCancelMessage()
        {
            return CreateJsonRequest("print", "cancel", JsonMethod.Post);
        }

        public IJsonRequestMessage CreateExtendTravelTimeoutMessage()
        {
            return CreateJsonRequest("print", "extend_travel_timeout", JsonMethod.Post);
        }

        public IJsonRequestMessage CreatePrintEndMessage()
        {
            return CreateJsonRequest("print", "end", JsonMethod.Post);
        }

        public IJsonRequestMessage CreatePrintTravelsMessage(TravelList travels)
        {
            // A null travel list is refused with ArgumentNullException before the body is built.
            if (travels == null)
                throw new ArgumentNullException(nameof(travels));

            var request = new JObject
            {
                ["travels"] = travels
            };

            return CreateJsonRequest("print", "travels", JsonMethod.Post, request);
        }

        public IJsonRequestMessage CreatePrintMaintenanceMessage()
        {
            // Uses the bodiless overload that takes an async flag and passes true, so this
            // maintenance request gets an empty body but is asynchronous.
            return CreateJsonRequest("print", "maintenance", JsonMethod.Post, true);
        }

        public IJsonRequestMessage CreatePrintInJobMaintenanceMessage()
        {
            return CreateJsonRequest("print", "in_job_maintenance", JsonMethod.Post);
        }

        public IJsonRequestMessage CreateSystemErrorMessage()
        {
            return CreateJsonRequest("system", "set_error", JsonMethod.Post);
        }

        public IJsonRequestMessage CreatePrintCurrentNumSwathsMessage(int numSwaths)
        {
            // The swath count is sent as given, with no check for zero or negative values.
            var request = new JObject
            {
                ["num_swaths"] = numSwaths
            };

            return CreateJsonRequest("print", "current_num_swaths", JsonMethod.Post, request);
        }

        public IJsonRequestMessage CreateMaintenanceInit(bool async)
        {
            // The three maint moves below build an explicit empty body only to reach the overload
            // that accepts the caller's async flag.
            var request = new JObject();

            return CreateJsonRequest("maint", "init", JsonMethod.Post, async, request);
        }

        public IJsonRequestMessage CreateMaintenanceMoveToSs(bool async)
        {
            var request = new JObject();

            return CreateJsonRequest("maint", "move_to_ss", JsonMethod.Post, async, request);
        }

        public IJsonRequestMessage CreateMaintenanceMoveToWipeIn(bool async)
        {
            var request = new JObject();

            return CreateJsonRequest("maint", "move_to_wipe_in", JsonMethod.Post, async, request);
        }

        public IJsonRequestMessage CreateMoveThetaAbsAsync(int speedUrps, int delayMs, bool async)
        {
            // Both values are forwarded as integers under keys that carry their units, speed_urps
            // and delay_ms.
            var request = new JObject
            {
                ["speed_urps"] = speedUrps,
                ["delay_ms"] = delayMs
            };

            return CreateJsonRequest("maint", "resource_move_theta_abs", JsonMethod.Post, async, request);
        }

        public IJsonRequestMessage CreateServiceStationLedMessage(bool enable)
        {
            // Unlike the buzzer, the service station LED flag is a JSON boolean.
            var request = new JObject
            {
                ["enable"] = enable
            };

            return CreateJsonRequest("maint", "svs_led", JsonMethod.Post, request);
        }

        public IJsonRequestMessage CreateMaintenanceWipe(int speed, bool async)
        {
            // Wipe and wipe_in share the same body shape and differ only in their action name.
            var request = new JObject
            {
                ["speed"] = speed
            };

            return CreateJsonRequest("maint", "wipe", JsonMethod.Post, async, request);
        }

        public IJsonRequestMessage CreateMaintenanceWipeIn(int speed, bool async)
        {
            var request = new JObject
            {
                ["speed"] = speed
            };

            return CreateJsonRequest("maint", "wipe_in", JsonMethod.Post, async, request);
        }

        public IJsonRequestMessage CreateMaintenancePurge(TimeSpan buildDuration, TimeSpan dwellDuration, bool async)
        {
            // TotalMilliseconds is truncated toward zero by the int cast; for example, 1.5 s gives
            // 1500 and 2.7 ms gives 2, and durations beyond int range (about 24.8 days) cannot be
            // represented.
            var request = new JObject
            {
                ["build_ms"] = (int) buildDuration.TotalMilliseconds,
                ["dwell_ms"] = (int) dwellDuration.TotalMilliseconds
            };

            return CreateJsonRequest("maint", "purge", JsonMethod.Post, async, request);
        }

        public IJsonRequestMessage CreateInitAxisMessage(Axis axis, bool async)
        {
            // AxisName runs while the initializer is evaluated, so an unknown axis throws before
            // any request is created.
            var request = new JObject
            {
                ["axis"] = AxisName(axis)
            };

            return CreateJsonRequest("axis", "init", JsonMethod.Post, async, request);
        }

        public IJsonRequestMessage CreateMoveAxisMessage(Axis axis, float position, int speed, bool async)
        {
            // Position is sent as a float and speed as an int, both unchecked.
            var request = new JObject
            {
                ["axis"] = AxisName(axis),
                ["position"] = position,
                ["speed"] = speed
            };

            return CreateJsonRequest("axis", "move", JsonMethod.Post, async, request);
        }

        public IJsonRequestMessage CreateAbortMoveAxisMessage(Axis axis)
        {
            var request = new JObject
            {
                ["axis"] = AxisName(axis)
            };

            // Abort-move has no async parameter and passes false explicitly, so it is always a
            // synchronous request.
            return CreateJsonRequest("axis", "abort_move", JsonMethod.Post, false, request);
        }

        public IJsonRequestMessage CreateEmergencyStopMessage()
        {
            // Emergency stop takes no arguments and is sent synchronously with an empty body.
            return CreateJsonRequest("system", "emergency_stop", JsonMethod.Post);
        }

        public IJsonRequestMessage CreateSpinAxisMessage(Axis axis, float rps, bool async)
        {
            // The spin rate is a float in revolutions per second under the "rps" key.
            var request = new JObject
            {
                ["axis"] = AxisName(axis),
                ["rps"] = rps
            };

            return CreateJsonRequest("axis", "spin", JsonMethod.Post, async, request);
        }

        public IJsonRequestMessage CreateStopSpinAxisMessage(Axis axis, bool async)
        {
            var request = new JObject
            {
                ["axis"] = AxisName(axis)
            };

            return CreateJsonRequest("axis", "stop_spin", JsonMethod.Post, async, request);
        }

        public IJsonRequestMessage CreateAbortSpinAxisMessage(Axis axis, bool async)
        {
            var request = new JObject
            {
                ["axis"] = AxisName(axis)
            };

            return CreateJsonRequest("axis", "abort_spin", JsonMethod.Post, async, request);
        }

        public IJsonRequestMessage CreateWaitAxisMessage(Axis axis, bool async)
        {
            var request = new JObject
            {
                ["axis"] = AxisName(axis)
            };

            return CreateJsonRequest("axis", "wait", JsonMethod.Post, async, request);
        }

        public IJsonRequestMessage CreateGetAxisStatusMessage(Axis axis)
        {
            var request = new JObject
            {
                ["axis"] = AxisName(axis)
            };

            // Status is a Get request that still carries a body naming the axis to query.
            return CreateJsonRequest("axis", "status", JsonMethod.Get, request);
        }

        public IJsonRequestMessage CreateMaintenanceFireAll(bool[] printHeads, int frequenceHz, int numFires, int durationMs, bool async)
        {
            // CreateMask comes from the statically imported Masks class and turns the per-head
            // flags into the single head_mask value.
            var request = new JObject
            {
                ["head_mask"] = CreateMask(printHeads),
                ["frequency_hz"] = frequenceHz,
                ["num_fires"] = numFires,
                ["duration_ms"] = durationMs
            };

            // The action name on the wire is idle_spit, while the other three values are forwarded
            // unchanged.
            return CreateJsonRequest("maint", "idle_spit", JsonMethod.Post, async, request);
        }

        public IJsonRequestMessage CreateRetractMaterialMessage(int channel, int numSteps)
        {
            // Channel and step count are forwarded as given.
            var request = new JObject
            {
                ["channel"] = channel,
                ["num_steps"] = numSteps
            };

            return CreateJsonRequest("maint", "retract_material", JsonMethod.Post, request);
        }

        public IJsonRequestMessage CreateSetHeaterSetpointsMessage(int blockMilliDegC, int preheatMilliDegC)
        {
            // Both setpoints are integers in millidegrees Celsius, as the key names state.
            var request = new JObject
            {
                ["block_millideg_c"] = blockMilliDegC,
                ["preheat_millideg_c"] = preheatMilliDegC
            };

            return CreateJsonRequest("maint", "set_heater_setpt", JsonMethod.Post, request);
        }

        public IJsonRequestMessage CreateWasteLedDuty(int sideLedDuty, int topLedDuty)
        {
            var request = new JObject
            {
                ["side_duty"] = sideLedDuty,
                ["top_duty"] = topLedDuty
            };

            return CreateJsonRequest("maint", "waste_led_duty", JsonMethod.Post, request);
        }

        /// <summary>
        /// Create a message to start the process of upgrading the FPGA on one of the secondary boards.
        /// </summary>
        /// <param name="secondaryBoardJsonConstant">Json constant for the secondary board whose FPGA we want to upgrade (e.g. HDB1, HDB2, UV, etc.)</param>
        public IJsonRequestMessage CreateStartUpgradeSecondaryBoardMessage(string secondaryBoardJsonConstant)
        {
            // The resource name is the caller's board constant rather than a fixed string, so the
            // same action goes to whichever board is named.
            return CreateJsonRequest(secondaryBoardJsonConstant, "fpga_start_upgrade", JsonMethod.Post);
        }

        /// <summary>
        /// Create a message to finish the process of upgrading the FPGA on one of the secondary boards.
        /// </summary>
        public IJsonRequestMessage CreateEndUpgradeSecondaryBoardMessage(string secondaryBoardJsonConstant)
        {
            return CreateJsonRequest(secondaryBoardJsonConstant, "fpga_end_upgrade", JsonMethod.Post);
        }

        /// <summary>
        /// Create a message to upload the FPGA across to one of the secondary boards.
        /// </summary>
        /// <param name="buffer">A chunk of bytes of the new FPGA file to be sent to the secondary board in this message</param>
        /// <param name="secondaryBoardJsonConstant">Json constant for the secondary board whose FPGA we want to upgrade (e.g. HDB1, HDB2, UV, etc.)</param>
        /// <param name="async">Flag indicating asynchronous behavior is desired.</param>
        public IJsonRequestMessage CreateWriteSecondaryBoardPacketMessage(string buffer, string secondaryBoardJsonConstant, bool async)
        {
            // The packet chunk is sent as a string under the "packet" key, addressed to the board
            // named by secondaryBoardJsonConstant.
            var request = new JObject
            {
                ["packet"] = buffer
            };
            return CreateJsonRequest(secondaryBoardJsonConstant, "fpga_write_upgrade_packet", JsonMethod.Post, request);
        }

        public IMessage CreateFirmwareUploadMessage(byte[] firmware)
        {
            // ToList copies the image into a new list before it goes into the Message; a null
            // array makes ToList throw ArgumentNullException.
            var msg = new Message(MessageFormat.Firmware, MessageDirection.Transmit, firmware.ToList());

            return msg;
        }

        public IMessage CreateMainBoardFpgaUploadMessage(byte[] fpgaImageBytes)
        {
            // The main board FPGA image goes as raw bytes in the FpgaConfiguration format, not
            // through a JSON body like the secondary board upgrade.
            return new Message(MessageFormat.FpgaConfiguration, MessageDirection.Transmit, fpgaImageBytes.ToList());
        }

        public IMessage CreateBootloaderUploadMessage(byte[] bootloader)
        {
            // Same pattern as the firmware upload, with only the Bootloader format differing.
            var msg = new Message(MessageFormat.Bootloader, MessageDirection.Transmit, bootloader.ToList());

            return msg;
        }

        public IJsonRequestMessage CreateEnterFirmwareUpdateStateMessage()
        {
            // Asks the system to enter its firmware update state; this is a plain JSON request,
            // separate from the raw upload messages above.
            return CreateJsonRequest("system", "update_firmware", JsonMethod.Post);
        }

        public IJsonRequestMessage CreateGetAllErrorsMessage()
        {
            // The two error queries differ only in action: get_all versus get_active.
            return CreateJsonRequest("error_handler", "get_all", JsonMethod.Get);
        }

        public IJsonRequestMessage CreateGetActiveErrorsMessage()
        {
            return CreateJsonRequest("error_handler", "get_active", JsonMethod.Get);
        }

        public IJsonRequestMessage CreateRaiseActiveErrorsMessage()
        {
            // The named argument selects the four-parameter bodiless overload; it sends the same
            // get_active query as CreateGetActiveErrorsMessage, but asynchronously.
            return CreateJsonRequest("error_handler", "get_active", JsonMethod.Get, async: true);
        }

        private static string AxisName(Axis axis)
        {
            // Maps each supported enum value to the axis name used on the wire; for example,
            // Axis.Theta gives "platter_theta" and Axis.Printhead gives "printhead_r".
            switch (axis)
            {
                case Axis.Platter:
                    return "platter_z";
                case Axis.Theta:
                    return "platter_theta";
                case Axis.Printhead:
                    return "printhead_r";
                case Axis.Uv:
                    return "uv_r";
                case Axis.Roller:
                    return "roller";
                case Axis.ServiceStation:
                    return "service_station";
                default:
                    // Any other value, including an undefined integer cast to Axis, throws
                    // InvalidOperationException with the value in the message.
                    throw new InvalidOperationException("Unknown axis: " + axis);
            }
        }

        public IJsonRequestMessage CreateAirBlast(int pressureMilliPsi, int buildSpeed, int buildTimeoutMs, int purgeTimeMs,
            int purgeSpeed, int recoverSpeed, uint atmosValveMs, uint recoverMilliPsi, uint finalSwitchMs, bool async)
        {
            // Mixes signed and unsigned fields; the uint values keep their unsigned range in the
            // JSON, so values above int.MaxValue are not wrapped to negative.
            var request = new JObject
            {
                ["pressure_millipsi"] = pressureMilliPsi,
                ["build_speed"] = buildSpeed,
                ["build_timeout_ms"] = buildTimeoutMs,
                ["purge_ms"] = purgeTimeMs,
                ["purge_speed"] = purgeSpeed,
                ["recover_speed"] = recoverSpeed,
                ["atmos_valve_ms"] = atmosValveMs,
                ["recover_millipsi"] = recoverMilliPsi,
                ["final_switch_ms"] = finalSwitchMs
            };
            return CreateJsonRequest("maint", "air_blast", JsonMethod.Post, async, request);
        }

        public IJsonRequestMessage CreateAirBlastFinalize(bool async)
        {
            var request = new JObject();

            return CreateJsonRequest("maint", "air_blast_finalize", JsonMethod.Post, async, request);
        }

        public IJsonRequestMessage CreateWriteHeadboardRegMessage(uint address, uint value)
        {
            // The unsigned address and value are written as JSON integers under addr and value.
            var request = new JObject
            {
                ["addr"] = address,
                ["value"] = value
            };
            return CreateJsonRequest("hdb", "reg_write", JsonMethod.Post, request);
        }

        public IJsonRequestMessage CreatePowerDownMessage(bool async, uint timeout, bool movePrintheadToSs)
        {
            // Shutdown and restart build identical bodies, a timeout in ms and a flag to move to
            // the service station, and differ only in action.
            var request = new JObject
            {
                ["time_ms"] = timeout,
                ["move_ss"] = movePrintheadToSs
            };

            return CreateJsonRequest("utils", "shutdown", JsonMethod.Post, async, request);
        }

        public IJsonRequestMessage CreatePowerCycleMessage(bool async, uint timeout, bool movePrintheadToSs)
        {
            var request = new JObject
            {
                ["time_ms"] = timeout,
                ["move_ss"] = movePrintheadToSs
            };

            return CreateJsonRequest("utils", "restart", JsonMethod.Post, async, request);
        }

        public IJsonRequestMessage CreateReadHeadboardRegMessage(int address)
        {
            // The read address is an int, while the write message above takes a uint.
            var request = new JObject
            {
                ["addr"] = address,
            };
            return CreateJsonRequest("hdb", "reg_read", JsonMethod.Get, request);
        }

        public IJsonRequestMessage CreateClearHeadboardSpiInterruptsMessage()
        {
            // Clearing SPI interrupts needs no parameters and is sent synchronously.
            return CreateJsonRequest("hdb", "clear_spi_interrupts", JsonMethod.Post);
        }

        public IJsonRequestMessage CreateSetHeadboardVppMessage(int head, int milliVolts, bool async)
        {
            // Head index and millivolt value are forwarded without range checks.
            var request = new JObject
            {
                ["head"] = head,
                ["millivolts"] = milliVolts
            };
            return CreateJsonRequest("hdb", "set_vpp", JsonMethod.Post, async, request);
        }

        public IJsonRequestMessage CreateSetHeadboardWaveformMessage(int head, int numPulses, int fall1TenNs, int dwell1TenNs, int delay1TenNs, int width2TenNs, int mn2TenNs, int hin2TenNs, int statesDelayTenNs, bool async)
        {
            // All timing fields go out under keys ending in _10ns; the numbers are forwarded
            // unchanged, with no conversion here.
            var request = new JObject
            {
                ["head"] = head,
                ["num_pulses"] = numPulses,
                ["fall_1_10ns"] = fall1TenNs,
                ["dwell_1_10ns"] = dwell1TenNs,
                ["delay_1_10ns"] = delay1TenNs,
                ["width_2_10ns"] = width2TenNs,
                ["mn_2_lin_10ns"] = mn2TenNs,
                ["hin_2_mn_10ns"] = hin2TenNs,
                ["states_delay_10ns"] = statesDelayTenNs,
                ["num_pulses"] = numPulses
            };
            return CreateJsonRequest("hdb", "set_waveform", JsonMethod.Post, async, request);
        }

        public IJsonRequestMessage CreatePrintHeadInfoReadMessage(int head, bool async)
        {
            // Info read and serial number read are both Get requests that select a head by index.
            var request = new JObject
            {
                ["head"] = head
            };
            return CreateJsonRequest("hdb", "head_info_read", JsonMethod.Get, async, request);
        }

        public IJsonRequestMessage CreatePrintHeadSerialNumberMessage(int head, bool async)
        {
            var request = new JObject
            {
                ["head"] = head
            };
            return CreateJsonRequest("hdb", "head_info_get_serial_number", JsonMethod.Get, async, request);
        }

        public IJsonRequestMessage CreatePrintHeadInfoSetInstallDateMessage(int head, uint timestamp, bool async)
        {
            // The install timestamp is a uint passed through unchanged; the class does not
            // interpret it.
            var request = new JObject
            {
                ["head"] = head,
                ["timestamp"] = timestamp
            };
            return CreateJsonRequest("hdb", "head_info_set_install_date", JsonMethod.Post, async, request);
        }

        public IJsonRequestMessage CreatePrintHeadInfoSetReplacedDateMessage(int channel, uint timestamp, bool async)
        {
            // The channel argument is stored under the "head" key, so callers pass the head index
            // as channel.
            var request = new JObject
            {
                ["head"] = channel,
                ["timestamp"] = timestamp,
            };
            return CreateJsonRequest("hdb", "head_info_set_replaced_date", JsonMethod.Post, async, request);
        }

        public IJsonRequestMessage CreatePrintHeadInfoSetCurrentMaterialMessage(int channel, int id, uint timestamp, bool async)
        {
            // Material id and timestamp go with the head index under "head".
            var request = new JObject
            {
                ["head"] = channel,
                ["id"] = id,
                ["timestamp"] = timestamp,
            };
            return CreateJsonRequest("hdb", "head_info_update_material", JsonMethod.Post, async, request);
        }

        public IJsonRequestMessage CreatePrintHeadInfoUpdateVppCalMessage(int channel, bool singlePulse, int millivolts, uint timestamp, bool async)
        {
            // The single-pulse flag is a JSON boolean next to the millivolt calibration value.
            var request = new JObject
            {
                ["head"] = channel,
                ["single_pulse"] = singlePulse,
                ["millivolts"] = millivolts,
                ["timestamp"] = timestamp,
            };
            return CreateJsonRequest("hdb", "head_info_updte_vpp_cal", JsonMethod.Post, async, request);
        }

        public IJsonRequestMessage CreateHeadboardInfoReadMessage(bool async)
        {
            // Reads board-level info, so the body is empty and no head is selected.
            var request = new JObject();
            return CreateJsonRequest("hdb", "headboard_info_read", JsonMethod.Get, async, request);
        }

        public IJsonRequestMessage CreateLockUnlockDoorMessage(bool lockDoor, bool async)
        {
            // True in "lock" asks for the door to lock, and false asks for it to unlock.
            var request = new JObject
            {
                ["lock"] = lockDoor
            };
            return CreateJsonRequest("utils", "door_control", JsonMethod.Post, async, request);
        }

        public IJsonRequestMessage CreateSetMainUvIntensityMessage(int intensity, bool async)
        {
            var request = new JObject
            {
                ["intensity"] = intensity
            };
            return CreateJsonRequest("maint", "set_main_uv_intensity", JsonMethod.Post, async, request);
        }

        public IJsonRequestMessage CreateSetHeaterStateMessage(int state, bool async)
        {
            // Heater and level-sense states are raw integers; this class does not restrict them to
            // named values.
            var request = new JObject
            {
                ["state"] = state
            };
            return CreateJsonRequest("mds", "heater_set_state", JsonMethod.Post, async, request);
        }

        public IJsonRequestMessage CreateSetLevelSenseStateMessage(int state, bool async)
        {
            var request = new JObject
            {
                ["state"] = state
            };
            return CreateJsonRequest("mds", "level_sense_set_state", JsonMethod.Post, async, request);
        }

        public IJsonRequestMessage CreateDisableAxisMessage(Axis axis, bool async)
        {
            // Uses the same AxisName mapping, so disabling current fails early for unknown axes
            // just as moves do.
            var request = new JObject
            {
                ["axis"] = AxisName(axis)
            };
            return CreateJsonRequest("axis", "disable_current", JsonMethod.Post, async, request);
        }

        public IJsonRequestMessage CreateCalibrateVacuumMessage(bool async)
        {
            // The three calibrations send empty bodies and differ only in action name under the
            // mds resource.
            var request = new JObject();
            return CreateJsonRequest("mds", "calibrate_vacuum_and_pressure_sensors", JsonMethod.Post, async, request);
        }

        public IJsonRequestMessage CreateCalibrateBlockFloodMessage(bool async)
        {
            var request = new JObject();
            return CreateJsonRequest("mds", "block_flood_detector_calibrate", JsonMethod.Post, async, request);
        }

        public IJsonRequestMessage CreateCalibratePressureMessage(bool async)
        {
            var request = new JObject();
            return CreateJsonRequest("mds", "calibrate_pressure_sensor", JsonMethod.Post, async, request);
        }

        public IJsonRequestMessage CreateSetEnvironmentControlStateMessage(EnvironmentControlState state, bool async)
        {
            // The enum is cast to its underlying integer, so renumbering EnvironmentControlState
            // members changes the value sent.
            var request = new JObject
            {
                ["state"] = (int)state
            };
            return CreateJsonRequest("environment", "set_state", JsonMethod.Post, async, request);
        }

        public IJsonRequestMessage CreateSetEnvironmentZoneFanDutyCycleMessage(int zone, int dutyCycle, bool async)
        {
            // Zone and duty are forwarded as integers with no range checks.
            var request = new JObject
            {
                ["zone"] = zone,
                ["duty"] = dutyCycle
            };
            return CreateJsonRequest("environment", "set_fan_duty", JsonMethod.Post, async, request);
        }

        public IJsonRequestMessage CreateEnableBofaMessage(bool enable)
        {
            // Has no async parameter, so it uses the synchronous overload.
            var request = new JObject
            {
                ["enable"] = enable
            };
            return CreateJsonRequest("maint", "bofa_enable", JsonMethod.Post, request);
        }

        public IJsonRequestMessage CreateSetFanDutyCycleMessage(int fan, int dutyCycle, bool async)
        {
            // This targets the "fan" resource, separate from the environment zone fan message
            // above.
            var request = new JObject
            {
                ["fan"] = fan,
                ["duty"] = dutyCycle
            };
            return CreateJsonRequest("fan", "set_duty", JsonMethod.Post, async, request);
        }

        public IJsonRequestMessage CreateSetEnvironmentLedsMessage(int strip, int red, int green, int blue, bool async)
        {
            // The LED strip index and each colour channel are sent as separate integers,
            // unclamped.
            var request = new JObject
            {
                ["strip"] = strip,
                ["red"] = red,
                ["green"] = green,
                ["blue"] = blue
            };
            return CreateJsonRequest("environment", "set_leds", JsonMethod.Post, async, request);
        }

        public IJsonRequestMessage CreateLevelSenseMovePumpMessage(int pump, int steps, bool async)
        {
            // The pump argument is stored under the "channel" key.
            var request = new JObject
            {
                ["channel"] = pump,
                ["steps"] = steps
            };

            return CreateJsonRequest("mds", "level_sense_move_pump", JsonMethod.Post, async, request);
        }

        public IJsonRequestMessage CreateMovePumpMessage(int pumpId, int speed, bool async)
        {
            // Here the pump is sent under pump_id with a speed, under the maint resource rather
            // than mds.
            var request = new JObject
            {
                ["pump_id"] = pumpId,
                ["speed"] = speed
            };

            return CreateJsonRequest("maint", "move_pump", JsonMethod.Post, async, request);
        }

        public IJsonRequestMessage CreateEnablePressvacMessage(bool enable, bool async)
        {
            var request = new JObject
            {
                ["enable"] = enable
            };

            return CreateJsonRequest("mds", "pressvac_enable", JsonMethod.Post, async, request);
        }

        /// <summary>
        /// The pump rate is a float in rps, as in the axis spin message.
        /// </summary>
        public IJsonRequestMessage CreateSpinPressvacPumpMessage(float rps, bool async)
        {
            var request = new JObject
            {
                ["rps"] = rps
            };

            return CreateJsonRequest("mds", "pressvac_spin", JsonMethod.Post, async, request);
        }

        public IJsonRequestMessage CreateSetValveMessage(int valve, bool on, bool async)
        {
            // Selects one valve by number and sets it on or off with a boolean.
            var request = new JObject
            {
                ["valve"] = valve,
                ["on"] = on
            };

            return CreateJsonRequest("mds", "pressvac_set_valve", JsonMethod.Post, async, request);
        }

        public IJsonRequestMessage CreateCartridgeWriteRegister(int device, int address, int value, bool async)
        {
            // Cartridge register writes use short keys: dev, addr and value.
            var request = new JObject
            {
                ["dev"] = device,
                ["addr"] = address,
                ["value"] = value
            };
            return CreateJsonRequest("cartridge", "write_reg", JsonMethod.Post, async, request);
        }

        public IJsonRequestMessage CreateCartridgeReadRegister(int device, int address, bool async)
        {
            var request = new JObject
            {
                ["dev"] = device,
                ["addr"] = address
            };
            // The register read is sent as a Post, not a Get, while still expecting a value back.
            return CreateJsonRequest("cartridge", "read_reg", JsonMethod.Post, async, request);
        }

        public IJsonRequestMessage CreateHeadSetLocationMessage(int headIndex, int headLocation, bool async)
        {
            // The location value is sent under "value", next to the head index.
            var request = new JObject
            {
                ["head"] = headIndex,
                ["value"] = headLocation
            };
            return CreateJsonRequest("hdb", "head_info_set_location", JsonMethod.Post, async, request);
        }

        public IJsonRequestMessage CreateCartridgeSetActiveMessage(int channel, int cartridge, bool async)
        {
            // Pairs a channel with the cartridge to mark as active for it.
            var request = new JObject
            {
                ["channel"] = channel,
                ["cartridge"] = cartridge
            };
            return CreateJsonRequest("cartridge", "set_active", JsonMethod.Post, async, request);
        }

        public IJsonRequestMessage CreateCalibrateCartridgeLevelSensorsMessage(bool async)
        {
            var request = new JObject();
            // The action string is sent exactly as written here.
            return CreateJsonRequest("cartridge", "calibrate_seperators", JsonMethod.Post, async, request);
        }

        public IJsonRequestMessage CreateCalibrateCartridgeNeedlesMessage(bool async)
        {
            var request = new JObject();
            return CreateJsonRequest("cartridge", "calibrate_needles", JsonMethod.Post, async, request);
        }

        public IJsonRequestMessage CreateGetNumWipesCurrentWiperMessage(bool async)
        {
            var request = new JObject();
            // The action contains a dot, so the value it reads is named by the whole string rather
            // than a separate body field.
            return CreateJsonRequest("utils", "maint.num_wipes_current_wiper", JsonMethod.Get, async, request);
        }

        public IJsonRequestMessage CreateGetAxisPositionCompensationTables(Axis axis)
        {
            // The base64 flag asks for the lookup table in that encoding, and the request is
            // always asynchronous.
            var request = new JObject
            {
                ["axis"] = AxisName(axis),
                ["base64"] = true
            };

            return CreateJsonRequest("axis", "get_lookup_table", JsonMethod.Get, true, request);
        }

        public IJsonRequestMessage CreateSetAxisPositionCompensationTables(Axis axis, string jsonAxisData)
        {
            // The caller supplies a whole JSON document; JObject.Parse throws on malformed text.
            var tableObject = JObject.Parse(jsonAxisData);
            // Only the "request" property is used as the body; if that property holds something
            // other than an object, the cast throws InvalidCastException.
            var request = (JObject)tableObject["request"];

            return CreateJsonRequest("axis", "set_lookup_table", JsonMethod.Post, true, request);
        }

        public IJsonRequestMessage CreateUtilsStopUsbMemoryLoggersMessage()
        {
            return CreateJsonRequest("utils", "stop_usb_memory_loggers", JsonMethod.Post);
        }

        public IJsonRequestMessage CreateWetWastePumpAsyncMessage(int wetWastePumpMode, int wetWastePumpId, TimeSpan pumpTimeout, bool async, bool enableDutyCycle)
        {
            // The timeout is converted to whole milliseconds by truncation; for example, 2.5 s
            // gives 2500.
            JObject request = new JObject
            {
                ["wet_waste_pump_mode"] = wetWastePumpMode,
                ["pump_id"] = wetWastePumpId,
                ["pump_timeout"] = (int) pumpTimeout.TotalMilliseconds,
                ["is_pwm"] = enableDutyCycle
            };

            return CreateJsonRequest("maint", "wet_waste_pump_activation", JsonMethod.Post, async, request);
        }

        /// <summary>
        /// Creates a message to indicate scheduled in-job maintenance is starting.
        /// </summary>
        public IJsonRequestMessage CreateSchduledIJMMessage()
        {
            // Tells the controller that scheduled in-job maintenance is starting; it carries no
            // body.
            return CreateJsonRequest("print", "entering_scheduled_in_job_maintenance", JsonMethod.Post);
        }

        public IJsonRequestMessage CreateGetTravelDoneSyncMessage()
        {
            // A synchronous Get with an empty body.
            return CreateJsonRequest("print", "travel_done_sync", JsonMethod.Get);
        }

        public IJsonRequestMessage CreateGmReadBlockMessage(uint cartridgeId, uint length)
        {
            // Read length and cartridge id are unsigned; the request is explicitly synchronous.
            var request = new JObject
            {
                ["cartridge_id"] = cartridgeId,
                ["num_bytes"] = length
            };

            return CreateJsonRequest("cartridge", "gm_read_block", JsonMethod.Post, false, request);
        }

        public IJsonRequestMessage CreateGmWriteBlockMessage(uint cartridgeId, byte[] buffer)
        {
            // Bytes are widened to ints because Json.NET serializes a byte array as a base64
            // string; an int array instead becomes a JSON list of numbers, so {0x0A, 0xFF} becomes
            // [10,255].
            var hexBuffer = Array.ConvertAll(buffer, c => (int)c);

            var request = new JObject
            {
                ["cartridge_id"] = cartridgeId,
                ["num_bytes"] = buffer.Length,
                ["data"] = JToken.FromObject(hexBuffer)
            };

            return CreateJsonRequest("cartridge", "gm_write_block", JsonMethod.Post, request);
        }

        public IJsonRequestMessage CreateGmWriteBlockPollMessage(uint cartridgeId, byte[] buffer, byte filterMask, byte valueMask)
        {
            // Same data encoding as the plain block write, plus two single-byte masks sent as
            // numbers.
            var hexBuffer = Array.ConvertAll(buffer, c => (int)c);

            var request = new JObject
            {
                ["cartridge_id"] = cartridgeId,
                ["num_bytes"] = buffer.Length,
                ["data"] = JToken.FromObject(hexBuffer),
                ["filter_mask"] = filterMask,
                ["value_mask"] = valueMask
            };

            return CreateJsonRequest("cartridge", "gm_write_block_poll", JsonMethod.Post, request);
        }

        public IJsonRequestMessage CreateGmWriteBlockVerifyMessage(uint cartridgeId, byte[] writeBuffer, byte[] verifyBuffer)
        {
            var hexWriteBuffer = Array.ConvertAll(writeBuffer, c => (int)c);
            // The write and verify buffers are converted separately, and no num_bytes is sent, so
            // their lengths are not tied to each other here.
            var hexVerifyBuffer = Array.ConvertAll(verifyBuffer, c => (int)c);

            var request = new JObject
            {
                ["cartridge_id"] = cartridgeId,
                ["data"] = JToken.FromObject(hexWriteBuffer),
                ["verify"] = JToken.FromObject(hexVerifyBuffer)
            };

            return CreateJsonRequest("cartridge", "gm_write_block_verify", JsonMethod.Post, request);
        }

        public IJsonRequestMessage CreateGmCmdReadBlockMessage(uint cartridgeId, byte cmd, uint length)
        {
            // The command byte is sent as a plain number next to the id and length.
            var request = new JObject
            {
                ["cartridge_id"] = cartridgeId,
                ["cmd"] = cmd,
                ["num_bytes"] = length
            };

            return CreateJsonRequest("cartridge", "gm_cmd_read_block", JsonMethod.Post, false, request);
        }

        public IJsonRequestMessage CreateBatchMessage(List<IJsonRequestMessage> batch)
        {
            // The array is sized to the input list, and commandIndex fills it in order, so the
            // commands keep the order of the list.
            JObject[] commands = new JObject[batch.Count];
            uint commandIndex = 0;
            foreach (IJsonRequestMessage command in batch)
            {
                // A single async entry abandons the whole batch; the partly filled array is
                // discarded and null is returned instead of a message.
                if (command.Async)
                {
                    // Return null if this function was passed messages that are async, since only synchronous commands are supported
                    return null;
                }
                // Only each message's JObject is copied into the batch; for example, two
                // synchronous messages give commands [first, second].
                commands[commandIndex++] = command.JObject;
            }

            // An empty list gives "commands":[], and a null list throws before the loop when Count
            // is read.
            var request = new JObject
            {
                ["commands"] = JToken.FromObject(commands)
            };

            // The batch wrapper is itself synchronous, which matches the rule that it only
            // contains synchronous commands.
            return CreateJsonRequest("utils", "batch", JsonMethod.Post, false, request);
        }

        /// <summary>
        /// Create UV scanning message.
        /// </summary>
        /// <param name="async">Flag to indicate whether message was sent as an asynchronous message.</param>
        /// <returns>Message for UV scanning performed after printing.</returns>
        public IJsonRequestMessage CreatePostPrintUvScanning(
            float boundingRMin,
            float boundingRMax,
            float uvIntensity,
            float uvLedLength,
            int uvScanningNumRevs,
            float uvScanningPlatterDecrement,
            bool async)
        {
            // Float geometry and intensity values and an integer revolution count are forwarded
            // unchanged.
            JObject request = new JObject
            {
                ["bounding_r_min"] = boundingRMin,
                ["bounding_r_max"] = boundingRMax,
                ["uv_intensity"] = uvIntensity,
                ["uv_led_length"] = uvLedLength,
                ["uv_scanning_num_revs"] = uvScanningNumRevs,
                ["uv_scanning_platter_decrement"] = uvScanningPlatterDecrement
            };

            return CreateJsonRequest("maint", "uv_scanning", JsonMethod.Post, async, request);
        }

        public IJsonRequestMessage CreateGetUtilsPumpOrderMessage()
        {
            // A parameterless Get under utils.
            return CreateJsonRequest("utils", "pump_order", JsonMethod.Get);
        }

        public IJsonRequestMessage CreateMotionPlanEndMessage(int lastTravelId, float zAxisMoveMicrons)
        {
            // Gives the last travel id and a float Z move in microns, which mark where the motion
            // plan ends.
            JObject request = new JObject
            {
                ["travel_id"] = lastTravelId,
                ["z_axis_move_microns"] = zAxisMoveMicrons
            };

            return CreateJsonRequest("print", "motion_plan_end", JsonMethod.Post, request);
        }

        public IJsonRequestMessage CreateHeaterEnableMessage(int heaterId, bool isEnable, bool async)
        {
            // The heater is chosen by id, with a JSON boolean to enable or disable it.
            var request = new JObject
            {
                ["heater"] = heaterId,
                ["enable"] = isEnable
            };
            return CreateJsonRequest("mds", "heater_enable", JsonMethod.Post, async, request);
        }

        public IJsonRequestMessage CreateHeadboardBitSerDesMessage(int numberOfRWCycles, bool async)
        {
            // The number of read/write cycles is sent under rw_cycles without a bound check.
            var request = new JObject
            {
                ["rw_cycles"] = numberOfRWCycles
            };

            return CreateJsonRequest("hdb", "headboard_bit_serdes", JsonMethod.Post, async, request);
        }

        #endregion
    }
}
