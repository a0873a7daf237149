/*
 * Simulates the main board's print travel queue, motion axes, maintenance routines and MDS
 * commands (pressvac, level sense, calibrations) by changing in-memory device state and sending
 * JSON messages through SendResponse. HandleAddTravels queues incoming travels and
 * SendTravelDoneMessages drains them, moving the simulated platter and reporting each travel as
 * done until cancellation or the IJM cutoff. Most axis, maintenance and MDS handlers send the
 * prepared reply at once, then run a background task that sleeps to mimic hardware timing, updates
 * axis, heater, pressvac or printhead fields, and sends a completion built by CreateJsonResponse.
 * Status queries read those same fields, so they show whatever a background task has written so
 * far. MaintActionRunning is shared by all maintenance tasks without locking.
 */
using System;
using System.Collections.Concurrent;
using System.Text;
using Common.Hardware.Devices;
using Common.Hardware.Interfaces.Messages;
using Common.Hardware.Messages;
using Common.Hardware.Simulation.Interfaces;
using Common.UniLogger;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;
using Jaldetia.Common.Utilities.Helpers;
using Jaldetia.Common.Utilities.MVVM;
using System.Threading.Tasks;
using Jaldetia.Common.Utilities.Logging;
using System.Linq;

namespace Common.Hardware.Simulation.Devices
{
    public partial class SimulatedMainBoardDevice : DisposableModelBase, ISimulatedMainBoardDevice, IPollingUsbDevice
    {
        /// <summary>
        /// Drains the travel queue until cancellation. While status is Printing, each taken travel
        /// shifts the platter by its Z move, waits, then sends an async print/travel_done message
        /// and bumps the counters. Afterwards the queue is cleared and a travel_queue_reset message
        /// is sent. The method blocks for its whole run, sleeping between travels.
        /// </summary>
        private void SendTravelDoneMessages()
        {
            // This first delay ignores the cancellation token, so a cancel requested now still
            // costs one full _travelDoneDelay before the loop notices it.
            System.Threading.Tasks.Task.Delay(_travelDoneDelay).Wait();
            while (!_cancellationTokenSource.IsCancellationRequested)
            {
                TravelInfo? travelInfo;
                // Taking and processing a travel happen under _sendingTravelsLock. Other code
                // taking the same lock waits until the current travel, including its platter
                // delay, is finished.
                lock(_sendingTravelsLock)
                {
                    // Waits up to 500 ms for a queued travel. On timeout nothing is processed and
                    // only the pacing delay below runs, without the platter branch.
                    if (_travelIds.TryTake(out travelInfo, TimeSpan.FromMilliseconds(500)))
                    {
                        // A cutoff of -1 disables this check. Example: with LastTravelIdBeforeIjm
                        // = 40, taking travel 41 ends the loop, and the queue is then cleared
                        // below, so travels after the cutoff are never reported.
                        if (LastTravelIdBeforeIjm > -1 && travelInfo.Id > LastTravelIdBeforeIjm)
                        {
                            SendLogMessage(FirmwareLogLevel.Info, $"Stop printing travels before entering to IJM since already was printed {nameof(LastTravelIdBeforeIjm)} = {LastTravelIdBeforeIjm}");
                            break;
                        }

                        // Runs before the printing check, so the pending last-travel-before-IJM
                        // response goes out even for a travel that is then dropped.
                        if (IsLastTravelBeforeIjmResponseNeeded) SendLastTravelBeforeIjmResponse(TimeSpan.Zero);
                        // Cancellation is rechecked after the IJM response, so a cancel requested
                        // meanwhile stops the loop before this travel is reported.
                        if (_cancellationTokenSource.IsCancellationRequested)
                        {
                            break;
                        }

                        // A travel taken while not Printing is dropped without a travel_done
                        // message. The continue also skips the pacing delay below, so a queue that
                        // is not printing empties quickly.
                        if (_status != PrinterStatus.Printing)
                        {
                            continue;
                        }

                        // The 0.005 threshold treats tiny float Z values as no movement, so such
                        // travels skip the platter update and both platter-related delays.
                        if (Math.Abs(travelInfo.ZAxisMoveMicrons) > .005)
                        {
                            // The printer moves the platter -Z when we send the axis a positive travel distance, so adjust Z by the opposite travel for simulation
                            _platterPositionMicrons -= travelInfo.ZAxisMoveMicrons;
                            // Example: platter at 1000 microns and a Z move of 50 gives 950. That
                            // value goes into the Z axis status read by status queries and is then
                            // broadcast by SendMechPlatterAbsPosition.
                            _zAxisStatus.Position = _platterPositionMicrons;
                            SendMechPlatterAbsPosition();
                            try
                            {
                                // Unlike the first delay, this wait honours the token. A cancel
                                // here ends the loop before travel_done is sent, so this travel is
                                // neither reported nor counted.
                                Task.Delay(_platterMovementDelay).Wait(_cancellationTokenSource.Token);
                            }
                            catch (OperationCanceledException)
                            {
                                break;
                            }
                        }
                        SendLogMessage(FirmwareLogLevel.Info, $"travel {travelInfo.Id} done (PH={travelInfo.PhAxisPositionMicrons}, " +
                            $"UV={travelInfo.UvAxisPositionMicrons}, Z={travelInfo.ZAxisMoveMicrons}, UvIntensity={travelInfo.UvIntensityPercent})");
                        // The travel_done payload carries the travel id and the platter position
                        // after this travel's Z move.
                        JObject content = new JObject
                        {
                            ["travel_id"] = travelInfo.Id
                        };
                        content["platter_absolute_position"] = _platterPositionMicrons;
                        JObject finalMessage = new JObject
                        {
                            ["resource"] = "print",
                            ["action"] = "travel_done",
                            ["method"] = JsonMethod.Async.ToDescription(),
                            ["error"] = 0,
                            ["response"] = content
                        };
                        string finalMessageString = JsonConvert.SerializeObject(finalMessage);
                        byte[] responseData = Encoding.ASCII.GetBytes(finalMessageString);
                        SendResponse(new JsonResponseMessage(responseData));
                        // Each reported travel adds one to both counters, so print time advances
                        // one second per travel whatever the real delays were.
                        _travelsCompleted++;
                        _printTimeSeconds++;
                        // Remembers the id and resulting platter position of the latest reported
                        // travel.
                        _lastPrintedTravelData = (Id: travelInfo.Id, _platterPositionMicrons);
                    }
                }
                
                try
                {
                    // Pacing between travels: a travel that moved Z waits
                    // _travelDoneWhenPlatterMovementDelay. Any other case, including a 500 ms take
                    // timeout, waits _travelDoneDelay. Both waits stop on cancellation.
                    if (travelInfo != null && Math.Abs(travelInfo.ZAxisMoveMicrons) > .005)
                        Task.Delay(_travelDoneWhenPlatterMovementDelay).Wait(_cancellationTokenSource.Token);
                    else
                        Task.Delay(_travelDoneDelay).Wait(_cancellationTokenSource.Token);
                }
                catch (OperationCanceledException)
                {
                    break;
                }
            }
            SendLogMessage(FirmwareLogLevel.Trace, "Clear travelIds list.");
            // Reached after cancellation or the IJM cutoff. Leftover travels are discarded, so a
            // later run starts with an empty queue.
            _travelIds.Clear();
            // The reset notice is sent from a separate task, so this method returns without
            // waiting for it.
            Task.Run(() =>
            {
                //Send travel queue reset Async response message back
                SendMainBoadTravelQueueMessage();
            });
        }

        /// <summary>
        /// Emits an async mech/platter_move_z message carrying the current _platterPositionMicrons.
        /// It is used per travel and at the end of a simulated platter_z move, so callers must
        /// update the field first.
        /// </summary>
        private void SendMechPlatterAbsPosition()
        {
            SendLogMessage(FirmwareLogLevel.Info, $"Mech.PlatterMoveZ: PlatterAbsolutePosition = {_platterPositionMicrons}");

            JObject content = new JObject();
            content["platter_absolute_position"] = _platterPositionMicrons;

            JObject finalMessage = new JObject
            {
                ["resource"] = "mech",
                ["action"] = "platter_move_z",
                ["method"] = JsonMethod.Async.ToDescription(),
                ["error"] = 0,
                ["response"] = content
            };
            string finalMessageString = JsonConvert.SerializeObject(finalMessage);
            byte[] responseData = Encoding.ASCII.GetBytes(finalMessageString);
            SendResponse(new JsonResponseMessage(responseData));
        }
        /// <summary>
        /// Emits an async print/travel_queue_reset message with an empty response object, reporting
        /// that the travel queue was emptied.
        /// </summary>
        private void SendMainBoadTravelQueueMessage()
        {
            //Send travel queue reset Async response message back
            JObject responseContent = new JObject();
            JObject finalMessage = new JObject
            {
                ["resource"] = "print",
                ["action"] = "travel_queue_reset",
                ["method"] = JsonMethod.Async.ToDescription(),
                ["error"] = 0,
                ["response"] = responseContent
            };
            string finalMessageString = JsonConvert.SerializeObject(finalMessage);
            byte[] responseData = Encoding.ASCII.GetBytes(finalMessageString);
            SendResponse(new JsonResponseMessage(responseData));
        }

        /// <summary>
        /// Appends every element of the request's travels array to the queue in array order for
        /// SendTravelDoneMessages to consume. Each element needs all five fields with numeric
        /// values, because the explicit JToken casts do not accept missing keys. Messages that are
        /// not JSON requests are ignored.
        /// </summary>
        private void HandleAddTravels(IMessage message)
        {
            if (!(message is IJsonRequestMessage requestMessage))
                return;

            JObject request = requestMessage.Request;
            JToken travels = request["travels"];
            foreach (var travel in travels)
            {
                // The Z move is read as float so fractional microns survive. The ids, axis
                // positions and UV intensity are read as int.
                _travelIds.Add(new TravelInfo((int)travel["id"], (int)travel["ph_position_microns"],
                    (int)travel["uv_position_microns"], (float)travel["z_axis_move_microns"], (int)travel["uv_intensity_percent"]));
            }
        }

        /// <summary>
        /// Dispatches axis commands by action. Most actions acknowledge at once with jsonResponse,
        /// then a background task simulates the motion and sends a second reply from
        /// CreateJsonResponse(response, true, 0). abort_move only acknowledges and disable_current
        /// sends no second reply. status answers synchronously with no acknowledgement, and unknown
        /// actions get no reply at all.
        /// </summary>
        private void SendAxisResponse(IJsonResponseMessage jsonResponse, IMessage message)
        {
            // The original request, viewed as IJsonMessage, is captured by the background tasks to
            // build their completion replies.
            IJsonMessage response = message as IJsonMessage;
            switch (jsonResponse.Action)
            {
                case "init":
                    SendResponse(jsonResponse);
                    // The completion follows the 2 s wait inside SimulateAxisInitDisable, so the
                    // axis already reads as enabled when the host receives the init completion.
                    Task.Run(() =>
                    {
                        //Initialize Axis
                        SimulateAxisInitDisable(message, true);

                        IJsonResponseMessage initMessage = CreateJsonResponse(response, true, 0);
                        SendResponse(initMessage);
                    });
                    break;
                case "move":
                    SendResponse(jsonResponse);
                    // The simulated move takes about 2.1 s (21 steps of 100 ms) before its
                    // completion is sent.
                    Task.Run(() =>
                    {
                        //Move the Axis so it can reach the position
                        SimulateAxisMove(message);

                        IJsonResponseMessage moveMessage = CreateJsonResponse(response, true, 0);
                        SendResponse(moveMessage);
                    });
                    break;
                case "abort_move":
                    SendResponse(jsonResponse);
                    break;
                case "spin":
                    SendResponse(jsonResponse);
                    // The spin ramp is 11 steps of 100 ms, so the completion arrives roughly 1.1 s
                    // after the acknowledgement.
                    Task.Run(() =>
                    {
                        SimulateAxisSpin(message);

                        IJsonResponseMessage spinMessage = CreateJsonResponse(response, true, 0);
                        SendResponse(spinMessage);
                    });
                    break;
                case "stop_spin":
                    SendResponse(jsonResponse);
                    Task.Run(() =>
                    {
                        SimulateAxisStopSpin(message);

                        IJsonResponseMessage stopSpinMessage = CreateJsonResponse(response, true, 0);
                        SendResponse(stopSpinMessage);
                    });
                    break;
                case "abort_spin":
                    SendResponse(jsonResponse);
                    Task.Run(() =>
                    {
                        // Speed is zeroed immediately by SimulateAbortAxisSpin; only the
                        // completion reply waits for the delay below.
                        SimulateAbortAxisSpin(message);
                        IJsonResponseMessage stopSpinMessage = CreateJsonResponse(response, true, 0);
                        Task.Delay(LevelSenseMovePumpSpeed).Wait();//add delay to avoid slow property changed: FullAxisSpeed vs current speed.
                        SendResponse(stopSpinMessage);
                    });
                    break;
                case "wait":
                    SendResponse(jsonResponse);
                    Task.Run(() =>
                    {
                        // wait changes no state and only answers after a fixed 2 s.
                        Task.Delay(2000).Wait();
                        IJsonResponseMessage stopSpinMessage = CreateJsonResponse(response, true, 0);
                        SendResponse(stopSpinMessage);
                    });
                    break;
                case "disable_current":
                    SendResponse(jsonResponse);
                    // Disabling skips the extra wait in SimulateAxisInitDisable, and no completion
                    // message follows it.
                    Task.Run(() =>
                    {
                        //disable Axis
                        SimulateAxisInitDisable(message, false);
                    });
                    break;
                case "status":
                    SendAxisStatusResponse(jsonResponse, message);
                    break;
            }
        }

        /// <summary>
        /// Builds a status reply for the requested axis, copying resource, action and method from
        /// responseMessage. units, error, moving, home_active and rotations are constants, so the
        /// tracked Moving, HomeActive and Rotations values never appear here. Position and enabled
        /// come from the four positional axes; speed comes only from roller and platter_theta.
        /// </summary>
        private void SendAxisStatusResponse(IJsonResponseMessage responseMessage, IMessage message)
        {
            if (!(message is IJsonRequestMessage requestMessage))
                return;

            JObject status = new JObject
            {
                ["units"] = "Units here",
                ["error"] = 0,
                ["moving"] = false,
                ["home_active"] = false,
                ["rotations"] = 0
            };

            // A request without an axis key yields null here and falls into both default cases.
            string axis = (string)requestMessage.Request["axis"];

            // roller, platter_theta and unknown axes report position 0 and carry no enabled field
            // at all.
            switch (axis)
            {
                case "printhead_r":
                    status["position"] = _printheadAxisStatus.Position;
                    status["enabled"] = _printheadAxisStatus.Enabled;
                    break;
                case "platter_z":
                    status["position"] = _zAxisStatus.Position;
                    status["enabled"] = _zAxisStatus.Enabled;
                    break;
                case "uv_r":
                    status["position"] = _uvAxisStatus.Position;
                    status["enabled"] = _uvAxisStatus.Enabled;
                    break;
                case "service_station":
                    status["position"] = _serviceStationAxisStatus.Position;
                    status["enabled"] = _serviceStationAxisStatus.Enabled;
                    break;
                default:
                    status["position"] = 0;
                    break;
            }

            // Speed is tracked for a different set of axes than position. Every axis except the
            // two spinning ones reports speed 0.
            switch (axis)
            {
                case "roller":
                    status["speed"] = _rollerAxisStatus.Speed;
                    break;
                case "platter_theta":
                    status["speed"] = _platterAxisStatus.Speed;
                    break;
                default:
                    status["speed"] = 0;
                    break;
            }

            JObject content = new JObject
            {
                ["status"] = status
            };
            JObject final = new JObject
            {
                ["resource"] = responseMessage.Resource,
                ["action"] = responseMessage.Action,
                ["method"] = responseMessage.Method.ToDescription(),
                ["error"] = 0,
                ["response"] = content
            };
            string response = JsonConvert.SerializeObject(final);
            byte[] data = Encoding.ASCII.GetBytes(response);
            SendResponse(new JsonResponseMessage(data));
        }

        /// <summary>
        /// Sets Enabled on the named axis; unknown names change nothing. When enabling, the call
        /// then blocks 2 s, which delays the init completion in SendAxisResponse. Disabling returns
        /// at once.
        /// </summary>
        private void SimulateAxisInitDisable(IMessage message, bool enable)
        {
            if (!(message is IJsonRequestMessage requestMessage))
                return;

            JObject request = requestMessage.Request;
            string axis = (string)request["axis"];
            switch (axis)
            {
                case "printhead_r":
                    _printheadAxisStatus.Enabled = enable;
                    break;
                case "platter_z":
                    _zAxisStatus.Enabled = enable;
                    break;
                case "uv_r":
                    _uvAxisStatus.Enabled = enable;
                    break;
                case "service_station":
                    _serviceStationAxisStatus.Enabled = enable;
                    break;
                case "platter_theta":
                    _platterAxisStatus.Enabled = enable;
                    break;
                case "roller":
                    _rollerAxisStatus.Enabled = enable;
                    break;
            }
            if (enable)//add a little delay for "enable" to set axis status since Polling message uses the status flag..
            {
                Task.Delay(2000).Wait();
            }
        }

        /// <summary>
        /// Walks the named axis to the target in 21 steps of 100 ms, writing each step to both the
        /// status field and the matching position property. It then clears Moving and sets
        /// HomeActive when the target is zero.
        /// </summary>
        private void SimulateAxisMove(IMessage message)
        {
            if (!(message is IJsonRequestMessage requestMessage))
                return;

            JObject request = requestMessage.Request;
            string axis = (string)request["axis"];
            float position = (float)request["position"];

            int slowPoints = 20;
            // Example: a target of 1000 gives slowDownPos 50, and i from 20 down to 0 yields 0,
            // 50, ..., 1000. The first step therefore reports 0 rather than the axis's previous
            // position, and a target of 0 reports 0 on every step.
            float slowDownPos = position / slowPoints;

            for (int i = slowPoints; i >= 0; --i)
            {
                switch (axis)
                {
                    case "printhead_r":
                        // The chained assignment keeps the status field and the public position
                        // property equal at every step.
                        PhAxisPosition = _printheadAxisStatus.Position = position - slowDownPos * i;
                        _printheadAxisStatus.Moving = true;
                        break;
                    case "platter_z":
                        ZAxisPosition = _zAxisStatus.Position = position - slowDownPos * i;
                        _zAxisStatus.Moving = true;
                        // Every platter_z step also bumps the roller's Rotations, adding 21 per
                        // move.
                        _rollerAxisStatus.Rotations++;
                        break;
                    case "uv_r":
                        UvAxisPosition = _uvAxisStatus.Position = position - slowDownPos * i;
                        _uvAxisStatus.Moving = true;
                        break;
                    case "service_station":
                        ServiceStationAxisPosition = _serviceStationAxisStatus.Position = position - slowDownPos * i;
                        _serviceStationAxisStatus.Moving = true;
                        break;
                }
                // The delay runs even for unknown axes, so they still take about 2.1 s and change
                // nothing.
                Task.Delay(100).Wait();
            }

            switch (axis)
            {
                case "printhead_r":
                    _printheadAxisStatus.Moving = false;
                    _printheadAxisStatus.HomeActive = position.Equals7DigitPrecision(0.00f);
                    break;
                case "platter_z":
                    _zAxisStatus.Moving = false;
                    _zAxisStatus.HomeActive = position.Equals7DigitPrecision(0.00f);
                    // Only platter_z feeds back into the travel simulation. The platter position
                    // becomes the target, so later travels subtract their Z moves from here, and
                    // the new position is broadcast.
                    _platterPositionMicrons = position;
                    SendMechPlatterAbsPosition();
                    break;
                case "uv_r":
                    _uvAxisStatus.Moving = false;
                    _uvAxisStatus.HomeActive = position.Equals7DigitPrecision(0.00f);
                    break;
                case "service_station":
                    _serviceStationAxisStatus.Moving = false;
                    _serviceStationAxisStatus.HomeActive = position.Equals7DigitPrecision(0.00f);
                    break;
            }
        }

        /// <summary>
        /// Ramps roller or platter_theta speed from its current value toward rps while marking the
        /// axis enabled and moving, then sets exactly rps. A target equal to zero at the helper's
        /// precision leaves the axis stopped and disabled. Other axis names just sleep through the
        /// ramp.
        /// </summary>
        private void SimulateAxisSpin(IMessage message)
        {
            if (!(message is IJsonRequestMessage requestMessage))
                return;

            JObject request = requestMessage.Request;
            string axis = (string)request["axis"];
            float rps = (float)request["rps"];

            int slowPoints = 10;

            float currSpeed = 0.0f;
            switch (axis)
            {
                case "roller":
                    currSpeed = _rollerAxisStatus.Speed;
                    break;
                case "platter_theta":
                    currSpeed = _platterAxisStatus.Speed;
                    break;
            }

            // Example: going from 0 to 10 rps, deltaSpeed is 1. The loop runs 11 times (i = 10
            // down to 0), reaching 11 before the final assignment sets exactly 10.
            float deltaSpeed = (rps - currSpeed) / slowPoints;

            for (int i = slowPoints; i >= 0; --i)
            {
                switch (axis)
                {
                    case "roller":
                        _rollerAxisStatus.Speed = _rollerAxisStatus.Speed + deltaSpeed;
                        // The axis is forced enabled and moving throughout the ramp, even when the
                        // target is 0.
                        _rollerAxisStatus.Enabled = true;
                        _rollerAxisStatus.Moving = true;
                        break;
                    case "platter_theta":
                        _platterAxisStatus.Speed = _platterAxisStatus.Speed + deltaSpeed;
                        _platterAxisStatus.Enabled = true;
                        _platterAxisStatus.Moving = true;
                        break;
                }
                Task.Delay(100).Wait();
            }
            // The final assignment replaces whatever value the stepped ramp left behind.
            switch (axis)
            {
                case "roller":
                    _rollerAxisStatus.Speed = rps;
                    if (rps.Equals7DigitPrecision(0.0f))//if speed == 0, disable it.
                    {
                        _rollerAxisStatus.Moving = false;
                        _rollerAxisStatus.Enabled = false;
                    }
                    break;
                case "platter_theta":
                    _platterAxisStatus.Speed = rps;
                    if (rps.Equals7DigitPrecision(0.0f))//if speed == 0, disable it.
                    {
                        _platterAxisStatus.Moving = false;
                        _platterAxisStatus.Enabled = false;
                    }
                    break;
            }
        }

        /// <summary>
        /// Decelerates roller or platter_theta over 11 steps of 100 ms, keeping it flagged enabled
        /// and moving during the ramp. It then forces speed 0 and clears Moving and Enabled.
        /// </summary>
        private void SimulateAxisStopSpin(IMessage message)
        {
            if (!(message is IJsonRequestMessage requestMessage))
                return;

            JObject request = requestMessage.Request;
            string axis = (string)request["axis"];

            int decelPoints = 10;

            float currSpeed = 0.0f;
            switch (axis)
            {
                case "roller":
                    currSpeed = _rollerAxisStatus.Speed;
                    break;
                case "platter_theta":
                    currSpeed = _platterAxisStatus.Speed;
                    break;
            }

            // Example: from 10 rps deltaSpeed is 1, so the speed steps 9, 8 and so on over 11
            // steps, and the assignment below then sets exactly 0.
            float deltaSpeed = currSpeed / decelPoints;

            for (int i = decelPoints; i >= 0; --i)
            {
                switch (axis)
                {
                    case "roller":
                        _rollerAxisStatus.Speed = _rollerAxisStatus.Speed - deltaSpeed;
                        _rollerAxisStatus.Enabled = true;
                        _rollerAxisStatus.Moving = true;
                        break;
                    case "platter_theta":
                        _platterAxisStatus.Speed = _platterAxisStatus.Speed - deltaSpeed;
                        _platterAxisStatus.Enabled = true;
                        _platterAxisStatus.Moving = true;
                        break;
                }
                Task.Delay(100).Wait();
            }
            switch (axis)
            {
                case "roller":
                    _rollerAxisStatus.Speed = 0.0f;
                    _rollerAxisStatus.Moving = false;
                    _rollerAxisStatus.Enabled = false;
                    break;
                case "platter_theta":
                    _platterAxisStatus.Speed = 0.0f;
                    _platterAxisStatus.Moving = false;
                    _platterAxisStatus.Enabled = false;
                    break;
            }
        }

        /// <summary>
        /// Stops the spinning axis at once with no ramp. SendAxisResponse still delays the
        /// completion reply.
        /// </summary>
        private void SimulateAbortAxisSpin(IMessage message)
        {
            if (!(message is IJsonRequestMessage requestMessage))
                return;

            JObject request = requestMessage.Request;
            string axis = (string)request["axis"];

            switch (axis)
            {
                case "roller":
                    _rollerAxisStatus.Speed = 0.0f;
                    _rollerAxisStatus.Moving = false;
                    _rollerAxisStatus.Enabled = false;
                    break;
                case "platter_theta":
                    _platterAxisStatus.Speed = 0;
                    _platterAxisStatus.Moving = false;
                    _platterAxisStatus.Enabled = false;
                    break;
            }
        }

        /// <summary>
        /// Set true at the start of each simulated maintenance task and false at its end. The tasks
        /// do not coordinate, so with two overlapping actions the first to finish clears the flag
        /// while the other is still running.
        /// </summary>
        private bool MaintActionRunning { get; set; }

        /// <summary>
        /// Dispatches maint actions. Setting actions (UV intensity, waste LEDs, heater setpoints)
        /// update state and reply once. Timed actions reply at once, then a background task holds
        /// MaintActionRunning while sleeping for the simulated duration and sends a completion from
        /// CreateJsonResponse(response, true, 0). Unknown actions get the acknowledgement plus an
        /// empty-bodied reply a second later.
        /// </summary>
        private void SendMaintResponse(IJsonResponseMessage jsonResponse, IMessage message)
        {
            if (!(message is IJsonRequestMessage requestMessage))
                return;
            IJsonMessage response = message as IJsonMessage;

            switch (jsonResponse.Action)
            {
                case "set_main_uv_intensity":
                    // Any positive intensity turns the main UV on; 0 or a negative value turns it
                    // off.
                    MainUvIntensity = (int)requestMessage.Request["intensity"];
                    MainUvEnabled = MainUvIntensity > 0;
                    SendResponse(jsonResponse);
                    break;
                case "waste_led_duty":
                    int side = (int)requestMessage.Request["side_duty"];
                    int top = (int)requestMessage.Request["top_duty"];
                    SendLogMessage(FirmwareLogLevel.Info, $"Updating waste leds: side={side}, top={top}");
                    // A negative duty leaves that LED unchanged, so a request can update just one
                    // of the two.
                    if(side >=0) WasteLedDutySide = side;
                    if(top >= 0) WasteLedDutyTop = top;
                    SendResponse(jsonResponse);
                    break;
                case "set_heater_setpt":
                    // The request carries millidegrees Celsius. For example, 45000 becomes 45.0,
                    // applied to every block heater, while the preheater gets its own value.
                    float blockSetpt = (float)requestMessage.Request["block_millideg_c"] / 1000f;
                    float preSetpt = (float)requestMessage.Request["preheat_millideg_c"] / 1000f;
                    SendLogMessage(FirmwareLogLevel.Info, $"Updating heater setpoints: block: {blockSetpt}, pre: {preSetpt}");
                    foreach (var heater in _blockHeaters)
                    {
                        heater.SetTemperature = blockSetpt;
                    }
                    _preheater.SetTemperature = preSetpt;
                    SendResponse(jsonResponse);
                    break;
                case "purge":
                    SendResponse(jsonResponse);
                    int buildMs = (int)requestMessage.Request["build_ms"];
                    int dwellMs = (int)requestMessage.Request["dwell_ms"];

                    // The total simulated time is 1000 + build_ms + dwell_ms + 2000 ms. For
                    // example, build 500 and dwell 200 take 3.7 s before the completion.
                    Task.Run(() =>
                    {
                        //set running flag
                        MaintActionRunning = true;
                        //"block"->ph move to purge position
                        Task.Delay(1000).Wait();
                        //"build"->turn over vacuum -> y value from tow points between pressure and vacuum
                        Task.Delay(buildMs).Wait();
                        //"dwell"->fire preheat and ph nozzle
                        Task.Delay(dwellMs).Wait();
                        //"blow"->air pressurize ph
                        Task.Delay(1000).Wait();
                        //"clear"->turn off pressure and vacuum->y=0
                        Task.Delay(1000).Wait();
                        //"finish"->reset flag
                        MaintActionRunning = false;
                        // The completion is sent only after the flag is cleared, so a poll made
                        // after this reply sees no action running from this task.
                        IJsonResponseMessage maintMessage = CreateJsonResponse(response, true, 0);
                        SendResponse(maintMessage);
                    });
                    break;
                case "wipe":
                case "wipe_in":
                    SendResponse(jsonResponse);
                    int speed = (int)requestMessage.Request["speed"];
                    Task.Run(() =>
                    {
                        //move to clean position
                        Task.Delay(4000).Wait();
                        // speed is used as a pass count: pass 0 takes 5 s, pass 1 takes 3 s, pass
                        // 2 takes 1 s, and later passes add nothing. Example: speed 2 takes 4 + 5
                        // + 3 = 12 s. Speed 0 skips the loop, so the flag is never set before the
                        // completion.
                        for (int i = 0; i < speed; ++i)
                        {
                            //set running flag
                            MaintActionRunning = true;
                            //move to sponge
                            //wipe
                            switch (i)
                            {
                                case 0:
                                    Task.Delay(5000).Wait();
                                    break;
                                case 1:
                                    Task.Delay(3000).Wait();
                                    break;
                                case 2:
                                    Task.Delay(1000).Wait();
                                    break;
                            }
                        }
                        //"finish"->reset flag
                        MaintActionRunning = false;
                        IJsonResponseMessage maintMessage = CreateJsonResponse(response, true, 0);
                        SendResponse(maintMessage);
                    });
                    break;
                case "init":
                case "move_to_ss":
                case "retract_material":
                    SendResponse(jsonResponse);
                    Task.Run(() =>
                    {
                        //set running flag
                        MaintActionRunning = true;
                        // These three actions share one fixed 1 s simulation.
                        Task.Delay(1000).Wait();
                        //"finish"->reset flag
                        MaintActionRunning = false;
                        IJsonResponseMessage maintMessage = CreateJsonResponse(response, true, 0);
                        SendResponse(maintMessage);
                    });
                    break;
                case "idle_spit":
                    int headMask = (int)requestMessage.Request["head_mask"];
                    int frequency = (int)requestMessage.Request["frequency_hz"];
                    int numFires = (int)requestMessage.Request["num_fires"];
                    int durationMs = (int)requestMessage.Request["duration_ms"];
                    SendLogMessage(FirmwareLogLevel.Info,  $"Performing FireAll: headMask={headMask}, freqHz={frequency}, numFires={numFires}, durationMs={durationMs}");
                    // When a fire count is given, it replaces the requested duration with numFires
                    // * LevelSenseMovePumpSpeed / frequency in integer arithmetic, plus 10 ms. A
                    // frequency_hz of 0 with a positive num_fires throws here, before any reply is
                    // sent.
                    if (numFires > 0)
                    {
                        // Current implementation specifies both duration and num_fires, although we only care about num_fires.
                        // We'll just calculate the duration based on the number of fires
                        durationMs = numFires * LevelSenseMovePumpSpeed / frequency + 10; //add 10 to account for delay
                        SendLogMessage(FirmwareLogLevel.Info, $"FireAll: NumFires = {numFires}, changing durationMs to {durationMs}");
                    }
                    SendResponse(jsonResponse);
                    Task.Run(() =>
                    {
                        //set running flag
                        MaintActionRunning = true;
                        Task.Delay(durationMs).Wait();
                        //"finish"->reset flag
                        MaintActionRunning = false;
                        IJsonResponseMessage maintMessage = CreateJsonResponse(response, true, 0);
                        SendResponse(maintMessage);
                    });
                    break;
                case "air_blast":
                    // Sends two air_blast_pressure_ready messages: pump pressure 60 right after
                    // the acknowledgement and 0 one second later. It then waits purge_ms before
                    // the completion, so the action takes 1000 + purge_ms ms in total.
                    int purgeMs = (int)requestMessage.Request["purge_ms"];
                    SendResponse(jsonResponse);
                    Task.Run(() =>
                    {
                        //set running flag
                        MaintActionRunning = true;
                        //turn on air pressure:
                        //send the response
                        JObject response2 = new JObject();
                        response2.Add("air_pressure_idx", 0);
                        response2.Add("air_pump_pressure", 60);
                        response2.Add("purge_ms", purgeMs);
                        JObject final2 = new JObject
                        {
                            { "resource", "maint" },
                            { "action", "air_blast_pressure_ready" },
                            { "method", JsonMethod.Async.ToDescription() },
                            { "error", 0 },
                            { "response", response2 },
                        };
                        string response2String = JsonConvert.SerializeObject(final2);
                        byte[] data = Encoding.ASCII.GetBytes(response2String);
                        SendResponse(new JsonResponseMessage(data));

                        //turn off pressure after one second
                        Task.Delay(1000).Wait();
                        response2 = new JObject();
                        response2.Add("air_pressure_idx", 0);
                        response2.Add("air_pump_pressure", 0);
                        response2.Add("purge_ms", purgeMs);
                        final2 = new JObject
                        {
                            { "resource", "maint" },
                            { "action", "air_blast_pressure_ready" },
                            { "method", JsonMethod.Async.ToDescription() },
                            { "error", 0 },
                            { "response", response2 },
                        };
                        response2String = JsonConvert.SerializeObject(final2);
                        data = Encoding.ASCII.GetBytes(response2String);
                        SendResponse(new JsonResponseMessage(data));

                        //wait purgeMs and finish the process
                        Task.Delay(purgeMs).Wait();
                        //"finish"->reset flag
                        MaintActionRunning = false;
                        IJsonResponseMessage maintMessage = CreateJsonResponse(response, true, 0);
                        SendResponse(maintMessage);
                    });
                    break;
                case "air_blast_finalize":
                    SendResponse(jsonResponse);
                    // A fixed 1 s simulation with no intermediate messages.
                    Task.Run(() =>
                    {
                        //set running flag
                        MaintActionRunning = true;
                        //turn off air->after one second
                        Task.Delay(1000).Wait();
                        //"finish"->reset flag
                        MaintActionRunning = false;
                        IJsonResponseMessage maintMessage = CreateJsonResponse(response, true, 0);
                        SendResponse(maintMessage);
                    });
                    break;
                case "wet_waste_pump_activation":
                    SendResponse(jsonResponse);
                    // The longest fixed maintenance simulation: the flag stays set for 10 s.
                    Task.Run(() =>
                    {
                        //set running flag
                        MaintActionRunning = true;
                        //turn on
                        Task.Delay(10000).Wait();
                        //"finish"->reset flag
                        MaintActionRunning = false;
                        IJsonResponseMessage maintMessage = CreateJsonResponse(response, true, 0);
                        SendResponse(maintMessage);
                    });
                    break;
                case "move_pump":
                    SendResponse(jsonResponse);
                    Task.Run(() =>
                    {
                        //set running flag
                        MaintActionRunning = true;
                        //turn on
                        Task.Delay(1000).Wait();
                        //"finish"->reset flag
                        MaintActionRunning = false;
                        IJsonResponseMessage maintMessage = CreateJsonResponse(response, true, 0);
                        SendResponse(maintMessage);
                    });
                    break;
                default:
                    // Unrecognised maint actions are still answered twice: the acknowledgement now
                    // and, after 1 s, a reply with the same resource, action and method and an
                    // empty response.
                    Logger.Log(LogLevel.Debug, "Received Action: " + jsonResponse.Action + ", Waiting 1 second and sending default response");
                    SendResponse(jsonResponse);
                    Task.Run(() =>
                    {
                        Task.Delay(1000).Wait();
                        JObject content = new JObject();
                        JObject final = new JObject
                        {
                            { "resource", jsonResponse.Resource },
                            { "action", jsonResponse.Action },
                            { "method", jsonResponse.Method.ToDescription() },
                            { "error", 0 },
                            { "response", content },
                        };
                        string response = JsonConvert.SerializeObject(final);
                        byte[] data = Encoding.ASCII.GetBytes(response);
                        SendResponse(new JsonResponseMessage(data));
                    });
                    break;
            }
        }

        /// <summary>
        /// Handles mds actions. Outside Maintenance status, the three actuator commands are
        /// rejected with an error reply. Synchronous requests are echoed, and pressvac_enable also
        /// sets the pressvac flag. Asynchronous requests are acknowledged; the listed calibration,
        /// pressvac and level-sense actions then get a completion from a background task, while
        /// other async actions get only the acknowledgement.
        /// </summary>
        private void SendMdsResponse(IJsonResponseMessage jsonResponse, IMessage message)
        {
            if (!(message is IJsonRequestMessage requestMessage))
                return;

            IJsonMessage response = (IJsonMessage)message;
            if (_status != PrinterStatus.Maintenance &&
                (jsonResponse.Action == "level_sense_move_pump" ||
                jsonResponse.Action == "pressvac_spin" ||
                jsonResponse.Action == "pressvac_enable"))
            {
                // Only the error reply is sent in this case; no acknowledgement precedes it and no
                // state changes.
                SendResponse(CreateJsonResponse(response, false, 268435469u));
            }
            else if (!jsonResponse.Async)
            {
                // Because of the check above, pressvac_enable reaches this branch only in
                // Maintenance status.
                if (jsonResponse.Action == "pressvac_enable")
                {
                    _pressVac.EnabledFlag = (bool)requestMessage.Request["enable"];
                    SendLogMessage(FirmwareLogLevel.Info, $"Setting pressvac enable flag to {_pressVac.EnabledFlag} ({_pressVac.EnabledParam}, {_pressVac.IsEnabled()})");
                }

                SendResponse(jsonResponse);
            }
            else
            {
                SendResponse(jsonResponse);
                if (jsonResponse.Action == "calibrate_vacuum_and_pressure_sensors")
                {
                    // Both sensor calibrations complete after 2 s; the flood detector calibration
                    // below takes 5 s.
                    Task.Run(() =>
                    {
                        Task.Delay(2000).Wait();
                        IJsonResponseMessage mdsMessage = CreateJsonResponse(response, true, 0);
                        SendResponse(mdsMessage);
                    });
                } 
                else if (jsonResponse.Action == "calibrate_pressure_sensor")
                {
                    Task.Run(() =>
                    {
                        Task.Delay(2000).Wait();
                        IJsonResponseMessage mdsMessage = CreateJsonResponse(response, true, 0);
                        SendResponse(mdsMessage);
                    });
                } 
                else if (jsonResponse.Action == "block_flood_detector_calibrate")
                {
                    Task.Run(() =>
                    {
                        Task.Delay(5000).Wait();
                        IJsonResponseMessage mdsMessage = CreateJsonResponse(response, true, 0);
                        SendResponse(mdsMessage);
                    });
                } 
                else if (jsonResponse.Action == "pressvac_spin")
                {
                    Task.Run(() =>
                    {
                        // The manual pump speed is applied as soon as the task starts; the 2 s
                        // wait only delays the completion.
                        _pressVac.ManualRps = (float)(float)requestMessage.Request["rps"];
                        SendLogMessage(FirmwareLogLevel.Info, $"Spinning pressvac pump @ {_pressVac.ManualRps}");
                        Task.Delay(2000).Wait();
                        IJsonResponseMessage mdsMessage = CreateJsonResponse(response, true, 0);
                        SendResponse(mdsMessage);
                    });
                }
                else if(jsonResponse.Action == "pressvac_set_valve")
                {
                    Task.Run(() =>
                    {
                        int index = (int)requestMessage.Request["valve"];
                        bool state = (bool)requestMessage.Request["on"];
                        // Valve 0 maps to Valve1 and valve 1 to Valve2. Any other index changes
                        // nothing but is still logged and answered.
                        switch(index)
                        {
                            case 0:
                                _pressVac.Valve1 = state;
                                break;
                            case 1:
                                _pressVac.Valve2 = state;
                                break;
                        }
                        SendLogMessage(FirmwareLogLevel.Debug, $"Turning valve {index} {(state ? "on" : "off")}");
                        Task.Delay(2000).Wait();
                        IJsonResponseMessage mdsMessage = CreateJsonResponse(response, true, 0);
                        SendResponse(mdsMessage);                        
                    });
                }
                else if (jsonResponse.Action == "level_sense_move_pump")
                {
                    Task.Run(() =>
                    {
                        int channel = (int)requestMessage.Request["channel"];
                        int steps = (int)requestMessage.Request["steps"];
                        SendLogMessage(FirmwareLogLevel.Info, $"Moving Level Sense Pump for channel {channel}, steps {steps}");
                        // Steps only decide on or off: any positive count starts the channel's
                        // level sense pump at LevelSenseMovePumpSpeed, and zero or negative stops
                        // it. The channel indexes _printheads directly, so an out-of-range channel
                        // throws inside the task and no completion is sent.
                        if (steps > 0)
                        {
                            _printheads[channel].LevelSense.PumpOn = true;
                            _printheads[channel].LevelSense.PumpSpeedSps = LevelSenseMovePumpSpeed;
                        }
                        else
                        {
                            _printheads[channel].LevelSense.PumpOn = false;
                            _printheads[channel].LevelSense.PumpSpeedSps = 0;
                        }
                        // Unlike the other MDS completions, this one is sent with no delay.
                        IJsonResponseMessage mdsMessage = CreateJsonResponse(response, true, 0);
                        SendResponse(mdsMessage);
                    });
                }
            }
        }
    }
}
