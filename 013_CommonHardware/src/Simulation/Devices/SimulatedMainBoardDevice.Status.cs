/*
 * Simulates a main board's waste pumps, printhead level sensing and compensation-table transfers,
 * and renders its state as JSON replies. A waste pump command sets an entry in _wastePumpsStatuses
 * and may start that entry's activation timer; when the timer elapses the pump is switched off,
 * and GetWastePumpStatusSpeed reads the entry back into the status report. The printhead timer
 * handler moves each printhead's heater setpoint to the average of the two block heaters and
 * updates its level-sense flag and turn-on counter. GetStatusResponse and
 * GetCartridgesStatusResponse build one interpolated JSON string from small helpers, each
 * rendering one sub-object, then pass it through RemoveWhitespace and return it ASCII-encoded in a
 * JsonResponseMessage.
 */
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Linq;
using System.Threading.Tasks;
using System.Timers;
using Common.Hardware.Interfaces.Messages;
using Common.Hardware.Interfaces.Printer;
using Common.Hardware.Messages;
using Common.Hardware.Simulation.Interfaces;
using Jaldetia.Common.Utilities.Helpers;
using Jaldetia.Common.Utilities.MVVM;
using Newtonsoft.Json.Linq;

namespace Common.Hardware.Simulation.Devices
{
    public partial class SimulatedMainBoardDevice : DisposableModelBase, ISimulatedMainBoardDevice
    {
        /// <summary>
        /// Handles a wet waste pump command by switching one simulated pump on or off, optionally
        /// with an automatic switch-off after a timeout. Example: pump_id 1, mode 1, pump_timeout
        /// 3000 turns the pump on at LevelSenseMovePumpSpeed, and the timer switches it off three
        /// seconds later.
        /// </summary>
        private void StartWetWastePumpSimulation(IJsonRequestMessage requestMessage)
        {
            // All four request fields are read as integers before any check, so the log line below
            // shows the raw values even when the command is then ignored.
            int wastePumpId = (int)requestMessage.Request["pump_id"];
            int wetWastePumpMode = (int)requestMessage.Request["wet_waste_pump_mode"];
            int pumpTimeout = (int)requestMessage.Request["pump_timeout"];
            int enableDutyCycle = (int)requestMessage.Request["is_pwm"];

            SendLogMessage(FirmwareLogLevel.Info, $"Received WetWastePump command for wastePumpId {wastePumpId} (0 - all roller pumps (inner, middle and outer), 1- service station pump), wetWastePumpMode {wetWastePumpMode}, pumpTimeout {pumpTimeout} msec, enableDutyCycle {enableDutyCycle}");

            // Two separate guards apply: the id must be a value of the enum, and the enum value
            // must also have an entry in the status dictionary.
            if (!Enum.IsDefined(typeof(WastePumpIds_ForCyclone), wastePumpId))
            {
                SendLogMessage(FirmwareLogLevel.Error, $"No simulation defined for wastePumpId {wastePumpId} (0 - all roller pumps (inner, middle and outer), 1- service station pump). Ignore...");
                return;
            }

            var wasteId = (WastePumpIds_ForCyclone)wastePumpId;
            if (!_wastePumpsStatuses.ContainsKey(wasteId))
            {
                SendLogMessage(FirmwareLogLevel.Error, $"No simulation defined for wastePumpId {wastePumpId}. Ignore...");
                return;
            }

            // Stopping any running countdown first makes a new command replace the old one, so an
            // earlier timeout cannot switch off a pump that was just turned on again.
            if (_wastePumpsStatuses[wasteId].ActivationTimer.Enabled)
                _wastePumpsStatuses[wasteId].ActivationTimer.Stop();

            // Any positive mode counts as on; zero and negative modes both switch the pump off.
            if (wetWastePumpMode > 0) // On 
            {
                _wastePumpsStatuses[wasteId].PumpOn = true;
                _wastePumpsStatuses[wasteId].Speed = LevelSenseMovePumpSpeed;

                // A timeout of zero or less leaves the pump running until an explicit off command
                // arrives, and it also keeps a non-positive value from ever being assigned to the
                // timer interval.
                if (pumpTimeout > 0)
                {
                    // System.Timers.Timer intervals are in milliseconds, so pump_timeout is used
                    // as a millisecond value.
                    _wastePumpsStatuses[wasteId].ActivationTimer.Interval = pumpTimeout;
                    _wastePumpsStatuses[wasteId].ActivationTimer.Start();
                }
            }
            else // Off
            {
                // Speed is cleared as well as PumpOn, so the stored speed cannot be reported later
                // by mistake.
                _wastePumpsStatuses[wasteId].PumpOn = false;
                _wastePumpsStatuses[wasteId].Speed = 0;
            }
        }

        /// <summary>
        /// Timer callback for one pump: it clears the pump's on flag and speed through the status
        /// object it is passed, then stops the timer stored under the same id in the dictionary.
        /// </summary>
        private void OnWastePumpsActivationTimerElapsed(WastePumpIds_ForCyclone wastePumpId, WastePumpStatus wastePumpStatus)
        {
            SendLogMessage(FirmwareLogLevel.Info, $"OnWastePumpsActivationTimerElapsed for wastePumpId {wastePumpId} (0 - all roller pumps (inner, middle and outer), 1 - Service Station pump), speed changed to 0 (mrps)");

            wastePumpStatus.PumpOn = false;
            wastePumpStatus.Speed = 0;

            // Stopping the timer here makes each timed command switch the pump off once, whatever
            // the timer's AutoReset setting is.
            _wastePumpsStatuses[wastePumpId].ActivationTimer.Stop();
        }

        /// <summary>
        /// Returns the speed reported for a waste pump in the status JSON. A pump with no
        /// dictionary entry reports 0, and so does a pump that is off, whatever speed is stored for
        /// it.
        /// </summary>
        private int GetWastePumpStatusSpeed(WastePumpIds_ForCyclone pumpId)
        {
            if (!_wastePumpsStatuses.ContainsKey(pumpId))
                return 0;

            return _wastePumpsStatuses[pumpId].PumpOn ? _wastePumpsStatuses[pumpId].Speed : 0;
        }

        /// <summary>
        /// Periodic printhead tick: follows each printhead heater to the block heaters and
        /// refreshes its level-sense state. The tick counter is shared by all printheads, so every
        /// printhead gets its counter increment on the same tick.
        /// </summary>
        private void OnPrintheadTimerElapsed(object sender, ElapsedEventArgs e)
        {
            // Both block heaters must exist; with readings of 60 and 64 the average is 62, and
            // that becomes every printhead heater's setpoint.
            var avg = (_blockHeaters[0].CurrentTemperature + _blockHeaters[1].CurrentTemperature) / 2f;
            foreach (var printhead in _printheads)
            {
                printhead.Heater.SetTemperature = avg;
                UpdateHeaterTemperature(printhead.Heater, printhead.Heater.SetTemperature, _heaterState);

                // The level counts as full only when the thermistor counts are strictly above the
                // threshold; equal counts read as not full.
                printhead.LevelSense.IsFull = printhead.LevelSense.ThermistorCounts > printhead.LevelSense.ThresholdCounts;
                // The turn-on counter advances on ticks whose count is a multiple of the interval.
                // With an interval of 5, ticks 0, 5 and 10 each add one. The interval must be
                // nonzero, or the modulo throws.
                if (_pumpCounterTriggerCount % _pumpCounterTriggerInterval == 0)
                {
                    printhead.LevelSense.PumpTurnOnCounter += 1;
                }
            }

            // The counter advances after the loop, so all printheads on one tick test the same
            // count.
            _pumpCounterTriggerCount++;
        }

        /// <summary>
        /// Answers a compensation-table read in two steps: the immediate reply first, then, after a
        /// delay, the table itself as a separate message. If the first request property names
        /// neither axis, nothing at all is sent.
        /// </summary>
        private void SendCompensationTablesResponse(IJsonResponseMessage responseMessage, IMessage message)
        {
            var jsonRequest = message as IJsonRequestMessage;
            if (jsonRequest == null)
                return;

            // Request.First is the first child token of the request, and its text form holds both
            // the property name and its value, so the Contains checks below match the axis name in
            // either one.
            var error = jsonRequest.Request.First.ToString();

            if (error.Contains("printhead_r"))
            {
                SendLogMessage(FirmwareLogLevel.Trace, "Reading R-axis compensation tables");
                // The immediate reply has to go out before the table is built; see the existing
                // comment below on why the table must be created at this point.
                SendResponse(responseMessage);
                // The table is built now, before the task starts, so it takes the async_id
                // allocated by this request's sync reply.
                IJsonResponseMessage response = GetRAxisCompTable();

                Task.Run(() =>
                {
                    // Simulate long response time
                    Task.Run(() =>
                    {
                        // The delay reuses LevelSenseMovePumpSpeed as a number of milliseconds;
                        // the table is sent on a thread-pool thread after that delay, so this
                        // method returns before the table is delivered.
                        Task.Delay(LevelSenseMovePumpSpeed).Wait();
                        IJsonMessage iJsonResponseMessage = response;
                        SendResponse(iJsonResponseMessage);
                    });
                });
            }
            else if (error.Contains("platter_z"))
            {
                SendLogMessage(FirmwareLogLevel.Trace, "Reading Z-axis compensation tables");
                SendResponse(responseMessage);
                // The table is built now, before the task starts, so it takes the async_id
                // allocated by this request's sync reply.
                IJsonResponseMessage response = GetZAxisCompTable();

                Task.Run(() =>
                {
                    // Simulate long response time
                    Task.Run(() =>
                    {
                        Task.Delay(LevelSenseMovePumpSpeed).Wait();
                        IJsonMessage iJsonResponseMessage = response;
                        SendResponse(iJsonResponseMessage);
                    });
                });
            }
        }

        /// <summary>
        /// Answers a compensation-table write: it sends the immediate reply, then, after the same
        /// delay, a second response created from the original request. As with reads, a request
        /// that names neither axis gets no reply.
        /// </summary>
        private void GetCompensationTablesResponse(IJsonResponseMessage responseMessage, IMessage message)
        {
            var jsonRequest = message as IJsonRequestMessage;
            if (jsonRequest == null)
                return;

            var error = jsonRequest.Request.First.ToString();

            if (error.Contains("printhead_r"))
            {
                SendLogMessage(FirmwareLogLevel.Trace, "Writing R-axis compensation tables to mainboard");
                SendResponse(responseMessage);

                Task.Run(() =>
                {
                    // Simulate long response time
                    Task.Delay(LevelSenseMovePumpSpeed).Wait();// Wait for the "table creation"
                    // The response is built inside the task, after the delay, from the request
                    // captured by the lambda, unlike the read path, where the table is built
                    // before the task starts.
                    var response = CreateJsonResponse((IJsonMessage)message, true, 0u);

                    SendResponse(response);
                });
            }
            else if (error.Contains("platter_z"))
            {
                SendLogMessage(FirmwareLogLevel.Trace, "Writing Z-axis compensation tables to mainboard");
                SendResponse(responseMessage);

                Task.Run(() =>
                {
                    // Simulate long response time
                    Task.Delay(LevelSenseMovePumpSpeed).Wait();// Wait for the "table creation"
                    var response = CreateJsonResponse((IJsonMessage)message, true, 0u);

                    SendResponse(response);
                });
            }
        }

        /// <summary>
        /// Creates the six axis status objects in the order the axes array of GetStatusResponse
        /// lists them. Arguments are positional and their meaning comes from the axis status type's
        /// constructor; here z, printhead, uv and service station differ from platter and roller in
        /// the sixth argument.
        /// </summary>
        private void StartUpdatingAxisStatus()
        {
            _zAxisStatus = new
                    ("platter_z", "microns",
                     false, 0F,
                     false, true,
                     0, 0F, 0);

            _platterAxisStatus = new
                    ("platter_theta", "revolutions",
                     false, 0F,
                     false, false,
                     0, 0F, 0);

            _printheadAxisStatus = new
                    ("printhead_r", "microns",
                     false, 2F, // So the printer won't try home the printhead
                     false, true,
                     0, 0F, 0);

            // The UV axis is the only one created with 3 as its seventh argument; the others pass
            // 0.
            _uvAxisStatus = new
                    ("uv_r", "microns",
                     false, 0F,
                     false, true,
                     3, 0F, 0);

            _serviceStationAxisStatus = new
                    ("service_station", "degrees",
                     false, 5F, // So the printer won't try to close the service station
                     false, true,
                     0, 0F, 0);

            _rollerAxisStatus = new
                    ("roller", "revolutions",
                     false, 0F,
                     false, false,
                     0, 0F, 0);
        }

        /// <summary>
        /// Builds the full system status reply. Fixed indexes require at least two block heaters,
        /// three environments and seven fans. The timestamp is the milliseconds since
        /// _initialOnTime, cast to int. The encoder buffer id is (Second / 5) &amp; 1, because
        /// division binds tighter than &amp;: second 12 gives 2 &amp; 1 = 0 and second 17 gives 3
        /// &amp; 1 = 1, so the id flips every five seconds.
        /// </summary>
        private IJsonResponseMessage GetStatusResponse(JsonMethod method)
        {
            // Interpolated values use the current culture's number formatting, and a {0} hole
            // inserts a literal 0. The RGB strips, the encoder indication and the 125-entry
            // encoder buffer are therefore always zeros.
            var dataList = $"{{" +
                $"  \"resource\": \"system\"," +
                $"  \"action\": \"status\"," +
                $"  \"method\": \"{method.ToDescription()}\"," +
                $"  \"error\": {0}," +
                $"  \"response\":" +
                $"  {{" +
                $"    \"status\": " +
                $"    {{" +
                $"      \"timestamp\": {(int)DateTime.Now.Subtract(_initialOnTime).TotalMilliseconds}," +
                $"      \"running_bootloader\":{GetJsonBoolString(false)}," +
                $"      \"printer\":" +
                $"      {{" +
                $"        \"state\": {(int)_status}," +
                $"        \"heater_state\": {(int)_heaterState}," +
                $"        \"printheads\": {GetPrintheadsString()}," +
                $"        \"blockheaters\": [" +
                $"          {GetBlockHeaterString(_blockHeaters[0])}," +
                $"          {GetBlockHeaterString(_blockHeaters[1])}" +
                $"        ]," +
                $"        \"preheater\": {GetBlockHeaterString(_preheater)}," +
                $"        \"pressvac\": {{" +
                $"          \"enabled\": {GetJsonBoolString(_pressVac.IsEnabled())}, " +
                $"          \"current_vacuum_thou_inh20\": {_pressVac.VaccumSensorMilliInH2O}, " +
                $"          \"current_pressure_millipsi\": {_pressVac.PressureSensorMilliPsi}, " +
                $"          \"set_level\": {_pressVac.SetpointMiliInH2O}," +
                $"          \"valve_status\": {_pressVac.GetValveStatus()}," +
                $"          \"pump_speed_rps\": {_pressVac.PumpRps}," +
                $"          \"block_flood_reading\": {_pressVac.BlockFloodSensorReading} " +
                $"        }}," +
                $"        \"environment\": [" +
                $"          {GetEnvironmentString(_environments[0])}," +
                $"          {GetEnvironmentString(_environments[1])}," +
                $"          {GetEnvironmentString(_environments[2])}" +
                $"        ]," +
                $"        \"fans\": [" +
                $"          {GetFanString(_fans[0])}," +
                $"          {GetFanString(_fans[1])}," +
                $"          {GetFanString(_fans[2])}," +
                $"          {GetFanString(_fans[3])}," +
                $"          {GetFanString(_fans[4])}," +
                $"          {GetFanString(_fans[5])}," +
                $"          {GetFanString(_fans[6])}" +
                $"        ]," +
                $"        \"safety\": {{" +
                $"          \"lock_powered\": {GetJsonBoolString(_safety.LockPowered)}," +
                $"          \"lock_active\": {GetJsonBoolString(_safety.LockActive)}," +
                $"          \"doors\": {GetDoorsOpenString(_safety.DoorsOpen)}" +
                $"        }}," +
                $"        \"maintenance\": {{" +
                $"          \"service_station_open\": {GetJsonBoolString(_maintenance.ServiceStationOpen)}, " +
                $"          \"waste_conatiner_present\": {GetJsonBoolString(_maintenance.WasteContainerPresent)}," +
                $"          \"waste_conatiner_level\": {_maintenance.WasteContainerLevel}," +
                $"          \"waste_reference_lower\": {_maintenance.WasteContainerReferenceLower}," +
                $"          \"waste_reference_upper\": {_maintenance.WasteContainerReferenceUpper}," +
                $"          \"waste_led_duty_cycle_side\": {_maintenance.WasteLedDutyCycleSides}," +
                $"          \"waste_led_duty_cycle_top\": {_maintenance.WasteLedDutyCycleTop}," +
                $"          \"waste_container_full\": {GetJsonBoolString(_maintenance.WetWasteContainerFull)}," +
                $"          \"waste_container_sync\": {GetJsonBoolString(_maintenance.WetWasteContainerSync)}," +
                $"          \"waste_door_open\": {GetJsonBoolString(_maintenance.WetWasteDoorOpen)}," +
                $"          \"waste_loadcell\": {_maintenance.WetWasteLoadcell}," +
                $"          \"waste_last_cmd\": {GetWastePumpStatusSpeed(WastePumpIds_ForCyclone.RollerPump)}," +
                $"          \"waste_last_cmd_srv\": {GetWastePumpStatusSpeed(WastePumpIds_ForCyclone.ServiceStationPump)}, " +
                $"          \"pump_speeds\": {GetPumpSpeedsString()}" +
                $"        }}," +
                $"        \"power_button_pressed\": {GetJsonBoolString(this.PowerButtonPressed)}," +
                $"        \"bofa_is_installed\": {GetJsonBoolString(this.BofaIsInstalled)}," +
                $"        \"roller_bath_is_in_place\": {GetJsonBoolString(this.RollerBathIsInPlace)}, " +
                $"        \"cabinet_flood_ok\": {GetJsonBoolString(this.CabinetFloodOk)}, " +
                $"        \"scale_weight\": {_scaleWeight}, " +
                $"        \"scale_simulated_hardware\": {GetJsonBoolString(this.ScaleSimulatedHardware)}, " +
                $"        \"system_on_time\": {_systemOnTime}," +
                $"        \"printing_time\": {_systemPrintTime}," +
                $"        \"main_uv\": {{" +
                $"          \"enabled\": {GetJsonBoolString(_mainUvEnabled)}, " +
                $"          \"intensity_percent\": {_mainUvIntensity}," +
                $"          \"ready\": {GetJsonBoolString(_mainUvReady)}, " +
                $"          \"uv_work_time\": {_mainUvWorkTime}, " +
                $"          \"uv_dose\": {_mainUvDose} " +
                $"        }}," +
                $"        \"axes\": [" +
                $"          {GetAxisStatusString(_zAxisStatus)}," +
                $"          {GetAxisStatusString(_platterAxisStatus)}," +
                $"          {GetAxisStatusString(_printheadAxisStatus)}," +
                $"          {GetAxisStatusString(_uvAxisStatus)}," +
                $"          {GetAxisStatusString(_serviceStationAxisStatus)}," +
                $"          {GetAxisStatusString(_rollerAxisStatus)}" +
                $"        ]," +
                $"        \"rgb_led_strips\": [" +
                $"          {0}," +
                $"          {0}," +
                $"          {0}" +
                $"        ]," +
                $"        \"pump_counters\": {GetPumpsCountersString()}," +
                $"        \"encoder_event_buffer_id\": {DateTime.Now.Second / 5 & 1}, " +
                $"        \"encoder_event_indication\": {0}, " +
                $"        \"encoder_event_buffer\": [{string.Join(",", new int[125])}]" +
                $"      }}" +
                $"    }}" +
                $"  }}" +
                $"}}";

            // ASCII encoding turns any non-ASCII character in the text into a question mark.
            return new JsonResponseMessage(System.Text.Encoding.ASCII.GetBytes(RemoveWhitespace(dataList).ToString()));
        }

        /// <summary>
        /// Builds the cartridges status reply from the first _cartridgeCount entries of
        /// _fwCartridgesData, which must hold at least that many entries.
        /// </summary>
        private IJsonResponseMessage GetCartridgesStatusResponse(JsonMethod method)
        {
            var dataList = $"{{" +
                           $"  \"resource\": \"system\"," +
                           $"  \"action\": \"cartridges_status\"," +
                           $"  \"method\": \"{method.ToDescription()}\"," +
                           $"  \"error\": {0}," +
                           $"  \"response\":" +
                           $"  {{" +
                           $"    \"cartridges\":[";

            // Commas go between entries only. With _cartridgeCount 0 the array stays empty, and
            // with 2 it becomes entry0,entry1.
            for (var i = 0; i < _cartridgeCount; i++)
            {
                dataList += $"      {GetCartridgeString(_fwCartridgesData[i])}";
                if (i != _cartridgeCount - 1)
                {
                    dataList += ",";
                }
            }

            // These three characters close the cartridges array, the response object and the root
            // object, in that order.
            dataList += "]}}";

            return new JsonResponseMessage(System.Text.Encoding.ASCII.GetBytes(RemoveWhitespace(dataList).ToString()));
        }

        #region Creation methods

        /// <summary>
        /// Renders one heater as a JSON object of current temperature, setpoint, PWM and
        /// at-temperature flag; the block heaters and the preheater both use this shape.
        /// </summary>
        private static string GetBlockHeaterString(Heater heater)
        {
            var blockString = $"{{" +
                              $"  \"current_temp\": {heater.CurrentTemperature}," +
                              $"  \"set_temp\": {heater.SetTemperature}," +
                              $"  \"pwm\": {heater.Pwm}," +
                              $"  \"at_temp\": {GetJsonBoolString(heater.AtTemperature)}" +
                              $"}}";
            return RemoveWhitespace(blockString);
        }

        /// <summary>
        /// Renders one printhead. A null printhead, heater or level sense falls back to zeros,
        /// false and PrintheadStatus.Unknown instead of throwing.
        /// </summary>
        private static string GetPrintheadString(Printhead printhead)
        {
            // The material speed is the pump's steps per second only when PumpOn is exactly true;
            // an off pump or a null level sense reports 0.
            var printheadString = $"{{" +
                                  $"  \"channel\": {printhead?.Channel ?? 0}," +
                                  $"  \"status\": {(int?)printhead?.Status ?? (int)PrintheadStatus.Unknown}," +
                                  $"  \"heater\": {{" +
                                  $"    \"current_temp\": {printhead?.Heater?.CurrentTemperature ?? 0}," +
                                  $"    \"set_temp\": {printhead?.Heater?.SetTemperature ?? 0}," +
                                  $"    \"pwm\": {printhead?.Heater?.Pwm ?? 0}," +
                                  $"    \"at_temp\": {GetJsonBoolString(printhead?.Heater?.AtTemperature ?? false)}" +
                                  $"  }}," +
                                  $"  \"material\": {{" +
                                  $"    \"full\": {GetJsonBoolString(printhead?.LevelSense?.IsFull ?? false)}," +
                                  $"    \"thermistor_counts\": {printhead?.LevelSense?.ThermistorCounts ?? 0}," +
                                  $"    \"threshold_counts\": {printhead?.LevelSense?.ThresholdCounts ?? 0}," +
                                  $"    \"speed\": {(printhead?.LevelSense?.PumpOn == true ? printhead.LevelSense?.PumpSpeedSps : 0)}," +
                                  $"    \"pump_turn_on_counter\": {printhead?.LevelSense?.PumpTurnOnCounter ?? 0}" +
                                  $"  }}" +
                                  $"}}";
            return RemoveWhitespace(printheadString);
        }

        #endregion Creation methods

        #region Utilities properties
        /// <summary>
        /// Joins every printhead object into a JSON array, putting a comma before each entry except
        /// the first; an empty collection gives [].
        /// </summary>
        private string GetPrintheadsString()
        {
            var printheadString = new System.Text.StringBuilder();
            printheadString.Append("[");
            var first = true;
            foreach (var printhead in _printheads)
            {
                if (!first)
                {
                    printheadString.Append(",");
                }

                printheadString.Append($"{GetPrintheadString(printhead)}");
                first = false;
            }

            printheadString.Append("]");
            return RemoveWhitespace(printheadString.ToString());
        }

        /// <summary>
        /// Lists one speed per entry of _pumpsStatuses, in collection order. A pump that is off
        /// reports 0 even if a speed is stored for it.
        /// </summary>
        private string GetPumpSpeedsString()
        {
            var pumpSpeedString = new System.Text.StringBuilder();
            pumpSpeedString.Append("[");
            var first = true;
            foreach (var pump in _pumpsStatuses)
            {
                if (!first)
                {
                    pumpSpeedString.Append(",");
                }

                pumpSpeedString.Append($"{(pump.PumpOn ? pump.Speed : 0)}");
                first = false;
            }

            pumpSpeedString.Append("]");
            return RemoveWhitespace(pumpSpeedString.ToString());
        }

        /// <summary>
        /// Renders one cartridge's channel, bay, load cell A-to-D reading and in-place flag.
        /// </summary>
        private static string GetCartridgeString(FwCartridge fwCartridge)
        {
            var cartridgeString = $"{{" +
                                  $"  \"channel\":{fwCartridge.Channel}," +
                                  $"  \"bay\":{fwCartridge.Bay}," +
                                  $"  \"weight_a2d\":{fwCartridge.LoadCellAtoD}," +
                                  $"  \"in_place\":{GetJsonBoolString(fwCartridge.InPlace)}," +
                                  $"}}";
            return RemoveWhitespace(cartridgeString);
        }

        /// <summary>
        /// Renders one environment zone's temperatures and at-temperature flag.
        /// </summary>
        private static string GetEnvironmentString(Environment environment)
        {
            var environmentString = $"{{" +
                                    $"  \"current_temp\": {environment.CurrentTemperature}," +
                                    $"  \"set_temp\": {environment.SetTemperature}," +
                                    $"  \"at_temp\": {GetJsonBoolString(environment.AtTemperature)}" +
                                    $"}}";
            return RemoveWhitespace(environmentString);
        }

        /// <summary>
        /// Renders one fan's zone, temperatures, in-use flag, duty cycle and RPM.
        /// </summary>
        private static string GetFanString(Fan fan)
        {
            var fanString = $"{{" +
                            $"  \"zone\": {fan.Zone}," +
                            $"  \"current_temp\": {fan.CurrentTemperature}," +
                            $"  \"set_temp\": {fan.SetTemperature}," +
                            $"  \"in_use\": {GetJsonBoolString(fan.InUse)}," +
                            $"  \"duty\": {fan.DutyCycle}," +
                            $"  \"rpm\": {fan.Rpm}" +
                            $"}}";
            return RemoveWhitespace(fanString);
        }

        /// <summary>
        /// bool.ToString gives True or False, so lowercasing it produces the JSON literals true and
        /// false.
        /// </summary>
        private static string GetJsonBoolString(bool value)
        {
            return value.ToString().ToLowerInvariant();
        }

        /// <summary>
        /// Renders the door-open flags as a JSON array; for example, true and false give [true,
        /// false] before whitespace removal.
        /// </summary>
        private static string GetDoorsOpenString(IEnumerable<bool> doors)
        {
            var index = 0;
            var arrayValuesString = "[";
            // An array passed in is reused as is; any other sequence is enumerated once into an
            // array, so it is not read again below.
            var boolList = doors as bool[] ?? doors.ToArray();
            // The first element is written without a leading comma, which requires at least one
            // door; ElementAt(0) throws on an empty sequence.
            arrayValuesString += GetJsonBoolString(boolList.ElementAt(index));
            for (index = 1; index < boolList.Count(); index++)
            {
                arrayValuesString += $", {GetJsonBoolString(boolList.ElementAt(index))}";
            }

            arrayValuesString += "]";

            return RemoveWhitespace(arrayValuesString);
        }

        /// <summary>
        /// Writes a counter entry for each of _numberOfPumps pumps, using the pump's one-based
        /// index as the value instead of a stored count. With three pumps the entries are 1, 2 and
        /// 3, each followed by a comma.
        /// </summary>
        private string GetPumpsCountersString()
        {
            string pumpCountersString = "[";
            for (int i = 0; i < _numberOfPumps; i++)
            {
                pumpCountersString += $"{i + 1},";
            }
            pumpCountersString += "]";

            return RemoveWhitespace(pumpCountersString);
        }

        /// <summary>
        /// Renders one axis as a name plus a nested status object. Its boolean fields fall back to
        /// false for a null axis, and its other fields are inserted as they come back from the
        /// null-conditional reads.
        /// </summary>
        private static string GetAxisStatusString(IAxisStatus axisStatus)
        {
            var axisString = $"{{" +
                             $"  \"name\": \"{axisStatus?.Name}\", " +
                             $"  \"status\": {{" +
                             $"    \"units\": \"{axisStatus?.Units}\"," +
                             $"    \"enabled\": {GetJsonBoolString(axisStatus?.Enabled ?? false)}," +
                             $"    \"position\": {axisStatus?.Position}," +
                             $"    \"error\": {axisStatus?.Error}," +
                             $"    \"moving\": {GetJsonBoolString(axisStatus?.Moving ?? false)}," +
                             $"    \"home_active\": {GetJsonBoolString(axisStatus?.HomeActive ?? false)}," +
                             $"    \"speed\": {axisStatus?.Speed}," +
                             $"    \"rotations\": {axisStatus?.Rotations}" +
                             $"  }}" +
                             $"}}";
            return RemoveWhitespace(axisString);
        }
        #endregion Utility properties
    }
}
