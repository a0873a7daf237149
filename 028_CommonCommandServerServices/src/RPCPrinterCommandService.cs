/*
 * Exposes the printer's commands and queries as a gRPC service by overriding
 * GalleNoService.GalleNoServiceBase. Each override unpacks the protobuf request into plain
 * arguments, calls a collaborator, and wraps the result back into a reply message. Machine
 * commands go to m_commandHandler, and most of them first pass the private CanExecute state check,
 * replying CannotPerformOperation when refused; queries, parameter and property updates, and the
 * bit-test calls skip that check. Job queue operations go to m_queueManager and reply with
 * eErrorCodeMessage instead of ResponseCodeMessage. ClassToMessage and MessageToClass do the
 * conversions, and only the three remote-session calls await; every other override finishes
 * synchronously and returns Task.FromResult.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Collections.Generic;
using Jaldetia.Common.Utilities.Logging;
using Grpc.Core;
using Common.Services;
using JobManagerService;
using Common.Services.Models;
using Common.Services.Interfaces;
using GalleNo;
using Common.CommandServer.Utilities;
using Common.Services.Interfaces.Configurations;
using Common.Business.Interfaces.Managers;
using Common.Services.Interfaces.Configurations.MachineConfiguration;
using Common.JobManagerClient.Interfaces;
using MTConnectCycloneAdapter;
using static MTConnectCycloneAdapter.MTConnectCommon;
using ServiceControlData = GalleNo.ServiceControlData;
using BooleanPropertyValue = Common.Services.Models.BooleanPropertyValue;
using IntegerPropertyValue = Common.Services.Models.IntegerPropertyValue;
using StringPropertyValue = Common.Services.Models.StringPropertyValue;

namespace Common.CommandServer.Services
{
    /// <summary>
    /// gRPC may run several calls at once, and they all share the collaborators injected here.
    /// Apart from those references the class holds no state, so any locking is left to the
    /// collaborators.
    /// </summary>
    public class RPCPrinterCommandService : GalleNoService.GalleNoServiceBase
    {
        /// <summary>
        /// Executes nearly every printer command and query in this class. Its CanExecute answer is
        /// the gate that the command overrides check before forwarding anything.
        /// </summary>
        private readonly ICommandHandler m_commandHandler;
        /// <summary>
        /// Receives all the Job* operations, job status, snapshot and list queries, and the
        /// installed-version and connection queries. None of these calls passes through the
        /// CanExecute gate.
        /// </summary>
        private readonly IJobQueueManager m_queueManager;
        /// <summary>
        /// Used only by PrepareForMaintenance, to check the requested sequence string before the
        /// handler is asked to run it.
        /// </summary>
        private readonly IMaintenanceValidation m_maintenanceValidation;
        /// <summary>
        /// Touched only by Handshake, which increments it once per call.
        /// </summary>
        private IMonitorClientConnections m_clientConnectionMonitor;
        /// <summary>
        /// Read only in EvaluateMrwSelection, where it turns cartridge ids into titles for the log
        /// line.
        /// </summary>
        private IMachineConfiguration m_machineConfiguration;

        /// <summary>
        /// Throws ArgumentNullException when commandHandler, queueManager, maintenanceValidation or
        /// machineConfiguration is null. clientConnectionMonitor is stored without that check.
        /// </summary>
        public RPCPrinterCommandService(ICommandHandler commandHandler, IMaintenanceValidation maintenanceValidation, IMonitorClientConnections clientConnectionMonitor, IJobQueueManager queueManager, IMachineConfiguration machineConfiguration)
        {
            m_commandHandler = commandHandler ?? throw new ArgumentNullException(nameof(commandHandler)); ;
            m_queueManager = queueManager ?? throw new ArgumentNullException(nameof(queueManager)); ;
            m_maintenanceValidation = maintenanceValidation ?? throw new ArgumentNullException(nameof(maintenanceValidation)); ;
            m_clientConnectionMonitor = clientConnectionMonitor;
            m_machineConfiguration = machineConfiguration ?? throw new ArgumentNullException(nameof(machineConfiguration)); ;
        }

        #region IDisposable

        /// <summary>
        /// Releases nothing, and the injected collaborators are not disposed from here.
        /// </summary>
        public void Dispose()
        {
        }

        #endregion

        /// <summary>
        /// Shared gate for the command overrides: returns the handler's verdict for the command
        /// type. On refusal it logs a warning, except for REQUEST_POLL, whose periodic refusals
        /// would otherwise fill the log at Warn level.
        /// </summary>
        private bool CanExecute(CommandType commandType)
        {
            if(m_commandHandler.CanExecute(commandType)==true)
                return true;

            if(commandType != CommandType.REQUEST_POLL) //request poll fires every X seconds
                Logger.Log(LogLevel.Warn, "Received {0}, NOT VALID IN CURRENT STATE", commandType);

            return false;
        }

        /// <summary>
        /// Adds one to the monitored connection count on every call and returns an empty message;
        /// this class has no matching decrement.
        /// </summary>
        public override Task<VoidMessage> Handshake(VoidMessage request, ServerCallContext context)
        {
            m_clientConnectionMonitor.IncrementClientConnections();

            return Task.FromResult(new VoidMessage());
        }

        /// <summary>
        /// Lets a client ask in advance whether a command would be accepted in the current state.
        /// ECommand is an int cast to CommandType, and the cast does not range-check, so an unknown
        /// number reaches the handler as an unnamed enum value.
        /// </summary>
        public override Task<BoolMessage> CanExecute(CommandTypeMessage request, ServerCallContext context)
        {
            if((CommandType)request.ECommand!=CommandType.REQUEST_POLL) //request poll fires every X seconds
                Logger.Log(LogLevel.Debug, "GRPC Received CanExecute command for command type - {0}.", request.ECommand);

            // Goes through the private overload, so a refusal here logs the same warning that a
            // real command attempt would log.
            var result = CanExecute((CommandType)request.ECommand);

            return Task.FromResult(new BoolMessage() { Message = result });
        }

        /// <summary>
        /// Two checks run in order: the state gate first, then sequence validation. A bad sequence
        /// sent in the wrong state therefore reports CannotPerformOperation, not
        /// InvalidMaintenanceSequence. The handler runs the string only when both checks pass.
        /// </summary>
        public override Task<ResponseCodeMessage> PrepareForMaintenance (StringMessage request, ServerCallContext context)
        {

            string sParameterValue = request.Message;

            if (CanExecute(CommandType.PrepareForMaintenance) == false)
                return Task.FromResult(new ResponseCodeMessage() { ResponseCode = (int)eErrorCode.CannotPerformOperation });

            // On rejection the handler is never called, and the raw sequence text goes to the
            // Error log.
            if (m_maintenanceValidation.IsValidMaintenanceSequence(request.Message) == false)
            {
                Logger.Log(LogLevel.Error, "Received invalid MaintenanceOperation: " + sParameterValue);
                return Task.FromResult(new ResponseCodeMessage() { ResponseCode = (int)eErrorCode.InvalidMaintenanceSequence });
            }
            else 
            { 
                Logger.Log(LogLevel.Debug, "Received PrepareForMaintenance command - " + sParameterValue);
            }

            var result = m_commandHandler.PrepareForMaintenance(sParameterValue);

            // The handler's result is an enum, and its numeric value is what the client receives
            // as ResponseCode.
            return Task.FromResult(new ResponseCodeMessage() { ResponseCode = (int)result });
        }

        /// <summary>
        /// The action is cast from the wire int to ButtonAction and the command text passes through
        /// unchanged. Both are read before the gate, and a refused call simply discards them.
        /// </summary>
        public override Task<ResponseCodeMessage> GlobalButtonEvent(GlobalButtonMessage request, ServerCallContext context)
        {
            var action = (ButtonAction)request.Action;
            var command = request.Command;

            if (CanExecute(CommandType.GlobalButtonEvent) == false)
                return Task.FromResult(new ResponseCodeMessage() { ResponseCode = (int)eErrorCode.CannotPerformOperation });

            Logger.Log(LogLevel.Debug, "Received GlobalButtonEvent command - {0}. Command argument - {1}", action, command);
            var result = m_commandHandler.GlobalButtonEvent(action, command);

            return Task.FromResult(new ResponseCodeMessage() { ResponseCode = (int)result });
        }

        /// <summary>
        /// Shows the shape shared by most commands below: check the gate, return
        /// CannotPerformOperation without calling the handler when refused, otherwise log at Debug
        /// and forward. The handler's result goes back cast to int.
        /// </summary>
        public override Task<ResponseCodeMessage> Pause(VoidMessage request, ServerCallContext context)
        {
            if (CanExecute(CommandType.Pause) == false)
                return Task.FromResult(new ResponseCodeMessage() { ResponseCode = (int)eErrorCode.CannotPerformOperation });

            Logger.Log(LogLevel.Debug, "Received Pause command");
            var result = m_commandHandler.Pause();

            return Task.FromResult(new ResponseCodeMessage() { ResponseCode = (int)result });
        }

        /// <summary>
        /// The request's bool is forwarded unchanged; the log line names it stopJobFromStudio.
        /// </summary>
        public override Task<ResponseCodeMessage> Cancel(BoolMessage request, ServerCallContext context)
        {
            if (CanExecute(CommandType.Cancel) == false)
                return Task.FromResult(new ResponseCodeMessage() { ResponseCode = (int)eErrorCode.CannotPerformOperation });
            
            Logger.Log(LogLevel.Debug, $"Received Cancel command with stopJobFromStudio = {request.Message}");
            var result = m_commandHandler.Cancel(request.Message);

            return Task.FromResult(new ResponseCodeMessage() { ResponseCode = (int)result });
        }

        /// <summary>
        /// Goes through the same state gate as every other command, so it is refused with
        /// CannotPerformOperation whenever the handler's CanExecute returns false for
        /// EmergencyStop.
        /// </summary>
        public override Task<ResponseCodeMessage> EmergencyStop(VoidMessage request, ServerCallContext context)
        {
            if (CanExecute(CommandType.EmergencyStop) == false)
                return Task.FromResult(new ResponseCodeMessage() { ResponseCode = (int)eErrorCode.CannotPerformOperation });

            Logger.Log(LogLevel.Debug, "Received EmergencyStop command");
            var result = m_commandHandler.EmergencyStop();

            return Task.FromResult(new ResponseCodeMessage() { ResponseCode = (int)result });
        }

        /// <summary>
        /// Gated on its own CommandType, so whether a paused machine may continue is decided
        /// entirely by the handler's CanExecute.
        /// </summary>
        public override Task<ResponseCodeMessage> Continue(VoidMessage request, ServerCallContext context)
        {
            if (CanExecute(CommandType.Continue) == false)
                return Task.FromResult(new ResponseCodeMessage() { ResponseCode = (int)eErrorCode.CannotPerformOperation });

            Logger.Log(LogLevel.Debug, "Received Continue command");
            var result = m_commandHandler.Continue();

            return Task.FromResult(new ResponseCodeMessage() { ResponseCode = (int)result });
        }

        /// <summary>
        /// Carries no payload. Only the gate and the handler's own state determine what the answer
        /// does.
        /// </summary>
        public override Task<ResponseCodeMessage> Yes(VoidMessage request, ServerCallContext context)
        {
            if (CanExecute(CommandType.Yes) == false)
                return Task.FromResult(new ResponseCodeMessage() { ResponseCode = (int)eErrorCode.CannotPerformOperation });

            Logger.Log(LogLevel.Debug, "Received Yes command");
            var result = m_commandHandler.Yes();

            return Task.FromResult(new ResponseCodeMessage() { ResponseCode = (int)result });
        }

        public override Task<ResponseCodeMessage> No(VoidMessage request, ServerCallContext context)
        {
            if (CanExecute(CommandType.No) == false)
                return Task.FromResult(new ResponseCodeMessage() { ResponseCode = (int)eErrorCode.CannotPerformOperation });

            Logger.Log(LogLevel.Debug, "Received No command");
            var result = m_commandHandler.No();

            return Task.FromResult(new ResponseCodeMessage() { ResponseCode = (int)result });
        }

        /// <summary>
        /// Takes no arguments; like Pause and Continue, it is gated on its own CommandType.
        /// </summary>
        public override Task<ResponseCodeMessage> Play(VoidMessage request, ServerCallContext context)
        {
            if (CanExecute(CommandType.Play) == false)
                return Task.FromResult(new ResponseCodeMessage() { ResponseCode = (int)eErrorCode.CannotPerformOperation });

            Logger.Log(LogLevel.Debug, "Received Play command");
            var result = m_commandHandler.Play();

            return Task.FromResult(new ResponseCodeMessage() { ResponseCode = (int)result });
        }


        /// <summary>
        /// Unlike the commands around it, this one has no CanExecute gate. The string goes straight
        /// to the handler, so any refusal has to come back in the handler's result code.
        /// </summary>
        public override Task<ResponseCodeMessage> SelectFromList(StringMessage request, ServerCallContext context)
        {
            Logger.Log(LogLevel.Debug, "Received SelectFromList command - " + request.Message);
            var result = m_commandHandler.SelectFromList(request.Message);

            return Task.FromResult(new ResponseCodeMessage() { ResponseCode = (int)result });
        }
        
        /// <summary>
        /// The repeated string field is copied into a new array before the call. An empty list is
        /// forwarded as an empty array rather than being rejected here.
        /// </summary>
        public override Task<ResponseCodeMessage> LoopFromList(StringArrayMessage request, ServerCallContext context)
        {
            if (CanExecute(CommandType.LoopFromList) == false)
                return Task.FromResult(new ResponseCodeMessage() { ResponseCode = (int)eErrorCode.CannotPerformOperation });
            
            var ExtrudersIds = request.StringArray.ToArray();
            
            Logger.Log(LogLevel.Debug, "Received LoopFromList command");
            var result = m_commandHandler.LoopFromList(ExtrudersIds);

            return Task.FromResult(new ResponseCodeMessage() { ResponseCode = (int)result });
        }

        /// <summary>
        /// Not gated. MessageToClass rebuilds the typed parameter values from the message, and the
        /// whole set is passed as one array, so the handler receives the update as a single batch.
        /// </summary>
        public override Task<ResponseCodeMessage> UpdateParameters(ParameterValuesMessage request, ServerCallContext context)
        {
            var parameters = MessageToClass.BuildParameterValueList(request);

            // Only each value's ParameterIDs is logged, not the value itself.
            Logger.Log(LogLevel.Debug, "Received UpdateParameters command - " + String.Join(", ", parameters.Select(v => v.ParameterIDs).ToArray()));

            var result = m_commandHandler.UpdateParameters(parameters.ToArray());

            return Task.FromResult(new ResponseCodeMessage() { ResponseCode = (int)result });
        }

        public override Task<ResponseCodeMessage> UpdateProperties(PropertyValueMessage request, ServerCallContext context)
        {
            var properties = MessageToClass.BuildPropertyValueList(request);
            // Each property prints as Name=value by trying all four value types. Three of the
            // as-casts yield null, which interpolates as an empty string, so a
            // BooleanPropertyValue named Door set to true logs as Door=True. A property of any
            // other type logs as just Door=.
            Logger.Log(LogLevel.Debug, "Received UpdateProperties command - " + String.Join(", ", properties.Select(v => $"{v.Name}={((v as BooleanPropertyValue)?.Value)}" +
                                                                                                                         $"{((v as FloatPropertyValue)?.Value)}" +
                                                                                                                         $"{((v as IntegerPropertyValue)?.Value)}" +
                                                                                                                         $"{((v as StringPropertyValue)?.Value)}").ToArray()));

            var result = m_commandHandler.UpdateProperties(properties.ToArray());

            return Task.FromResult(new ResponseCodeMessage() { ResponseCode = (int)result });
        }

        /// <summary>
        /// Not gated. The log line records only that the call arrived; the password text is passed
        /// to the handler and never written to the log.
        /// </summary>
        public override Task<ResponseCodeMessage> ValidateSuperUserPassword(StringMessage request, ServerCallContext context)
        {

            Logger.Log(LogLevel.Debug, "Received ValidateSuperUserPassword command");

            string password = request.Message;

            var result = m_commandHandler.ValidateSuperUserPassword(password);

            return Task.FromResult(new ResponseCodeMessage() { ResponseCode = (int)result });
        }

        /// <summary>
        /// Not gated; the handler's token string is returned as it is.
        /// </summary>
        public override Task<StringMessage> GetSuperUserPasswordToken(VoidMessage request, ServerCallContext context)
        {
            Logger.Log(LogLevel.Debug, "Received GetSuperUserPasswordToken command");

            var result = m_commandHandler.GetSuperUserPasswordToken();

            return Task.FromResult(new StringMessage() { Message = result });
        }

        /// <summary>
        /// Not gated and logged at Verbose. The request string is forwarded unchanged.
        /// </summary>
        public override Task<ResponseCodeMessage> ResetCounter(StringMessage request, ServerCallContext context)
        {
            Logger.Log(LogLevel.Verbose, "Received ResetCounter command");
            var result = m_commandHandler.ResetCounter(request.Message);

            return Task.FromResult(new ResponseCodeMessage() { ResponseCode = (int)result });
        }

        /// <summary>
        /// BeginService and EndService have separate CommandType gates, so the handler's CanExecute
        /// alone decides which of them is accepted at a given moment.
        /// </summary>
        public override Task<ResponseCodeMessage> BeginService(VoidMessage request, ServerCallContext context)
        {
            if (CanExecute(CommandType.BeginService) == false)
                return Task.FromResult(new ResponseCodeMessage() { ResponseCode = (int)eErrorCode.CannotPerformOperation });

            Logger.Log(LogLevel.Debug, "Received BeginService command");
            var result = m_commandHandler.BeginService();

            return Task.FromResult(new ResponseCodeMessage() { ResponseCode = (int)result });
        }

        public override Task<ResponseCodeMessage> EndService(VoidMessage request, ServerCallContext context)
        {
            if (CanExecute(CommandType.EndService) == false)
                return Task.FromResult(new ResponseCodeMessage() { ResponseCode = (int)eErrorCode.CannotPerformOperation });

            Logger.Log(LogLevel.Debug, "Received EndService command");
            var result = m_commandHandler.EndService();

            return Task.FromResult(new ResponseCodeMessage() { ResponseCode = (int)result });
        }

        /// <summary>
        /// The axis is cast from the wire int, the location is cast to float, and the speed passes
        /// through in its wire type. No range checks happen here; limits are the handler's concern.
        /// </summary>
        public override Task<ResponseCodeMessage> MoveAxis(MoveAxisMessage request, ServerCallContext context)
        {
            if (CanExecute(CommandType.MoveAxis) == false)
                return Task.FromResult(new ResponseCodeMessage() { ResponseCode = (int)eErrorCode.CannotPerformOperation });

            var axis = (Axis)request.Axis;
            var location = (float)request.Location;
            var speed = request.Speed;

            Logger.Log(LogLevel.Debug, $"Received MoveAxis command - {axis}, {location}, {speed}");
            var result = m_commandHandler.MoveAxis(axis, location, speed);

            return Task.FromResult(new ResponseCodeMessage() { ResponseCode = (int)result });
        }

        /// <summary>
        /// rps is cast to float before the handler call. A zero or negative value is forwarded as
        /// it is.
        /// </summary>
        public override Task<ResponseCodeMessage> SpinAxis(SpinAxisMessage request, ServerCallContext context)
        {
            if (CanExecute(CommandType.SpinAxis) == false)
                return Task.FromResult(new ResponseCodeMessage() { ResponseCode = (int)eErrorCode.CannotPerformOperation });

            var axis = (Axis)request.Axis;
            var rps = (float)request.Rps;

            Logger.Log(LogLevel.Debug, $"Received SpinAxis command {axis}, {rps}");
            var result = m_commandHandler.SpinAxis(axis, rps);

            return Task.FromResult(new ResponseCodeMessage() { ResponseCode = (int)result });
        }

        /// <summary>
        /// Takes only the axis, cast from the wire int without a range check.
        /// </summary>
        public override Task<ResponseCodeMessage> StopSpinAxis(AxisMessage request, ServerCallContext context)
        {
            if (CanExecute(CommandType.StopSpinAxis) == false)
                return Task.FromResult(new ResponseCodeMessage() { ResponseCode = (int)eErrorCode.CannotPerformOperation });

            var axis = (Axis)request.Axis;

            Logger.Log(LogLevel.Debug, $"Received StopSpinAxis command {axis}");
            var result = m_commandHandler.StopSpinAxis(axis);

            return Task.FromResult(new ResponseCodeMessage() { ResponseCode = (int)result });
        }

        /// <summary>
        /// Has its own CommandType, so its permission is decided independently of StopSpinAxis.
        /// </summary>
        public override Task<ResponseCodeMessage> AbortSpinAxis(AxisMessage request, ServerCallContext context)
        {
            if (CanExecute(CommandType.AbortSpinAxis) == false)
                return Task.FromResult(new ResponseCodeMessage() { ResponseCode = (int)eErrorCode.CannotPerformOperation });

            Axis axis = (Axis)request.Axis;

            Logger.Log(LogLevel.Debug, $"Received AbortSpinAxis command {axis}");
            var result = m_commandHandler.AbortSpinAxis(axis);

            return Task.FromResult(new ResponseCodeMessage() { ResponseCode = (int)result });
        }

        /// <summary>
        /// The handler call runs synchronously before Task.FromResult. However long the handler's
        /// WaitAxis takes, this gRPC call stays open for that time.
        /// </summary>
        public override Task<ResponseCodeMessage> WaitAxis(AxisMessage request, ServerCallContext context)
        {
            if (CanExecute(CommandType.WaitAxis) == false)
                return Task.FromResult(new ResponseCodeMessage() { ResponseCode = (int)eErrorCode.CannotPerformOperation });

            Axis axis = (Axis)request.Axis;

            Logger.Log(LogLevel.Debug, $"Received WaitAxis command {axis}");
            var result = m_commandHandler.WaitAxis(axis);

            return Task.FromResult(new ResponseCodeMessage() { ResponseCode = (int)result });
        }

        /// <summary>
        /// Axis cast and gating follow the same pattern as the other single-axis commands.
        /// </summary>
        public override Task<ResponseCodeMessage> HomeAxis(AxisMessage request, ServerCallContext context)
        {
            if (CanExecute(CommandType.HomeAxis) == false)
                return Task.FromResult(new ResponseCodeMessage() { ResponseCode = (int)eErrorCode.CannotPerformOperation });

            var axis = (Axis)request.Axis;

            Logger.Log(LogLevel.Debug, $"Received HomeAxis command {axis}");
            var result = m_commandHandler.HomeAxis(axis);

            return Task.FromResult(new ResponseCodeMessage() { ResponseCode = (int)result });
        }

        /// <summary>
        /// An unknown axis number is forwarded as an unnamed Axis value, because the cast does not
        /// validate it.
        /// </summary>
        public override Task<ResponseCodeMessage> DisableAxis(AxisMessage request, ServerCallContext context)
        {
            if (CanExecute(CommandType.DisableAxis) == false)
                return Task.FromResult(new ResponseCodeMessage() { ResponseCode = (int)eErrorCode.CannotPerformOperation });

            var axis = (Axis)request.Axis;

            Logger.Log(LogLevel.Debug, $"Received DisableAxis command {axis}");
            var result = m_commandHandler.DisableAxis(axis);

            return Task.FromResult(new ResponseCodeMessage() { ResponseCode = (int)result });
        }

        /// <summary>
        /// The intensity int is forwarded without any range check here.
        /// </summary>
        public override Task<ResponseCodeMessage> EnableUv(IntMessage request, ServerCallContext context)
        {
            if (CanExecute(CommandType.EnableUv) == false)
                return Task.FromResult(new ResponseCodeMessage() { ResponseCode = (int)eErrorCode.CannotPerformOperation });

            int intensity = request.Message;

            Logger.Log(LogLevel.Debug, $"Received EnableUv command {intensity}");
            var result = m_commandHandler.EnableUv(intensity);

            return Task.FromResult(new ResponseCodeMessage() { ResponseCode = (int)result });
        }

        /// <summary>
        /// A single bool: true asks the handler to switch the LED on, false to switch it off.
        /// </summary>
        public override Task<ResponseCodeMessage> SetSSLedOn(BoolMessage request, ServerCallContext context)
        {
            if (CanExecute(CommandType.SetSSLedOn) == false)
                return Task.FromResult(new ResponseCodeMessage() { ResponseCode = (int)eErrorCode.CannotPerformOperation });

            bool on = request.Message;

            Logger.Log(LogLevel.Debug, $"Received SetSSLedOn command {on}");
            var result = m_commandHandler.SetSSLedOn(on);

            return Task.FromResult(new ResponseCodeMessage() { ResponseCode = (int)result });
        }

        /// <summary>
        /// The two duty values are forwarded in side-then-top order, matching the handler's
        /// parameter order.
        /// </summary>
        public override Task<ResponseCodeMessage> EnableWasteCure(WasteCureMessage request, ServerCallContext context)
        {
            if (CanExecute(CommandType.EnableWasteCure) == false)
                return Task.FromResult(new ResponseCodeMessage() { ResponseCode = (int)eErrorCode.CannotPerformOperation });

            int sideDuty = request.SideDuty;
            int topDuty = request.TopDuty;

            Logger.Log(LogLevel.Debug, $"Received EnableWasteCure command {sideDuty}, {topDuty}");
            var result = m_commandHandler.EnableWasteCure(sideDuty, topDuty);

            return Task.FromResult(new ResponseCodeMessage() { ResponseCode = (int)result });
        }

        /// <summary>
        /// The wire field is named Catridge, and its value is forwarded as the pump id together
        /// with the speed.
        /// </summary>
        public override Task<ResponseCodeMessage> MoveMaterialPump(MoveMaterialPumpMessage request, ServerCallContext context)
        {
            if (CanExecute(CommandType.MoveMaterialPump) == false)
                return Task.FromResult(new ResponseCodeMessage() { ResponseCode = (int)eErrorCode.CannotPerformOperation });

            int pumpId = request.Catridge;
            int speed = request.Speed;

            Logger.Log(LogLevel.Debug, $"Received MoveMaterialPump command {pumpId}, {speed}");
            var result = m_commandHandler.MoveMaterialPump(pumpId, speed);

            return Task.FromResult(new ResponseCodeMessage() { ResponseCode = (int)result });
        }

        /// <summary>
        /// Not gated. The handler's list is turned into an array and then into an IntArrayMessage,
        /// so an empty list produces an empty reply.
        /// </summary>
        public override Task<IntArrayMessage> GetValidPumpIds(VoidMessage request, ServerCallContext context)
        {
            List<int> result = m_commandHandler.GetValidPumpIds();

            IntArrayMessage message = ClassToMessage.BuildIntArrayMessage(result.ToArray());

            return Task.FromResult(message);
        }

        /// <summary>
        /// Same pattern as MoveMaterialPump, but it takes the id from PumpId and checks the
        /// MoveWastePump gate.
        /// </summary>
        public override Task<ResponseCodeMessage> MoveWastePump(MoveWastePumpMessage request, ServerCallContext context)
        {
            if (CanExecute(CommandType.MoveWastePump) == false)
                return Task.FromResult(new ResponseCodeMessage() { ResponseCode = (int)eErrorCode.CannotPerformOperation });

            int pumpId = request.PumpId;
            int speed = request.Speed;

            Logger.Log(LogLevel.Debug, $"Received MoveWastePump command {pumpId}, {speed}");
            var result = m_commandHandler.MoveWastePump(pumpId, speed);

            return Task.FromResult(new ResponseCodeMessage() { ResponseCode = (int)result });
        }

        /// <summary>
        /// The DoubleMessage value is cast to float before being passed as rps.
        /// </summary>
        public override Task<ResponseCodeMessage> PressvacPumpSpin(DoubleMessage request, ServerCallContext context)
        {
            if (CanExecute(CommandType.PressvacPumpSpin) == false)
                return Task.FromResult(new ResponseCodeMessage() { ResponseCode = (int)eErrorCode.CannotPerformOperation });

            float rps = (float)request.Message;

            Logger.Log(LogLevel.Debug, $"Received PressvacPumpSpin command - {rps}");
            var result = m_commandHandler.PressvacPumpSpin(rps);

            return Task.FromResult(new ResponseCodeMessage() { ResponseCode = (int)result });
        }

        /// <summary>
        /// The valve index and the on flag are forwarded together without range checks.
        /// </summary>
        public override Task<ResponseCodeMessage> SetPressvacValve(SetPressvacValveMessage request, ServerCallContext context)
        {
            if (CanExecute(CommandType.SetPressvacValve) == false)
                return Task.FromResult(new ResponseCodeMessage() { ResponseCode = (int)eErrorCode.CannotPerformOperation });

            int valveIndex = request.ValveIndex;
            bool on = request.On;

            Logger.Log(LogLevel.Debug, $"Received SetPressvacValve command - {valveIndex}, {on}");
            var result = m_commandHandler.SetPressvacValve(valveIndex, on);

            return Task.FromResult(new ResponseCodeMessage() { ResponseCode = (int)result });
        }

        /// <summary>
        /// A single bool enables or disables the feature through the handler.
        /// </summary>
        public override Task<ResponseCodeMessage> EnablePressVac(BoolMessage request, ServerCallContext context)
        {
            if (CanExecute(CommandType.EnablePressVac) == false)
                return Task.FromResult(new ResponseCodeMessage() { ResponseCode = (int)eErrorCode.CannotPerformOperation });

            bool on = request.Message;

            Logger.Log(LogLevel.Debug, $"Received EnablePressVac command - {on}");
            var result = m_commandHandler.EnablePressVac(on);

            return Task.FromResult(new ResponseCodeMessage() { ResponseCode = (int)result });
        }

        /// <summary>
        /// The fan index and pwm value are both plain ints, and no bounds are applied here.
        /// </summary>
        public override Task<ResponseCodeMessage> EnableFan(EnableFanMessage request, ServerCallContext context)
        {
            if (CanExecute(CommandType.EnableFan) == false)
                return Task.FromResult(new ResponseCodeMessage() { ResponseCode = (int)eErrorCode.CannotPerformOperation });

            int fan = request.Fan;
            int pwm = request.Pwm;

            Logger.Log(LogLevel.Debug, $"Received EnableFan command - {fan}, {pwm}");
            var result = m_commandHandler.EnableFan(fan, pwm);

            return Task.FromResult(new ResponseCodeMessage() { ResponseCode = (int)result });
        }

        /// <summary>
        /// The bool is forwarded as is, behind the EnableInterlock gate.
        /// </summary>
        public override Task<ResponseCodeMessage> EnableInterlock(BoolMessage request, ServerCallContext context)
        {
            if (CanExecute(CommandType.EnableInterlock) == false)
                return Task.FromResult(new ResponseCodeMessage() { ResponseCode = (int)eErrorCode.CannotPerformOperation });

            bool on = request.Message;

            Logger.Log(LogLevel.Debug, $"Received EnableInterlock command - {on}");
            var result = m_commandHandler.EnableInterlock(on);

            return Task.FromResult(new ResponseCodeMessage() { ResponseCode = (int)result });
        }

        /// <summary>
        /// Both setpoints are cast to float and passed in block-then-preheat order.
        /// </summary>
        public override Task<ResponseCodeMessage> SetHeaterSetpoints(SetHeaterSetpointsMessage request, ServerCallContext context)
        {
            if (CanExecute(CommandType.SetHeaterSetpoints) == false)
                return Task.FromResult(new ResponseCodeMessage() { ResponseCode = (int)eErrorCode.CannotPerformOperation });

            float blockDegC = (float)request.BlockDegC;
            float preheatDegC = (float)request.PreheatDegC;

            Logger.Log(LogLevel.Debug, $"Received SetHeaterSetpoints command - {blockDegC}, {preheatDegC}");
            var result = m_commandHandler.SetHeaterSetpoints(blockDegC, preheatDegC);

            return Task.FromResult(new ResponseCodeMessage() { ResponseCode = (int)result });
        }

        /// <summary>
        /// The four ints are passed in strip, red, green, blue order. Colour values are not clamped
        /// here, so for example 300 reaches the handler unchanged.
        /// </summary>
        public override Task<ResponseCodeMessage> SetRgbLed(SetRgbLedMessage request, ServerCallContext context)
        {
            if (CanExecute(CommandType.SetRgbLed) == false)
                return Task.FromResult(new ResponseCodeMessage() { ResponseCode = (int)eErrorCode.CannotPerformOperation });

            int stripIndex = request.StripIndex;
            int red = request.Red;
            int green = request.Green;
            int blue = request.Blue;

            Logger.Log(LogLevel.Debug, $"Received SetRgbLed command - {stripIndex}, {red}, {green}, {blue}");
            var result = m_commandHandler.SetRgbLed(stripIndex, red, green, blue);

            return Task.FromResult(new ResponseCodeMessage() { ResponseCode = (int)result });
        }


        /// <summary>
        /// The path string is forwarded and logged without any checks in this method; all file
        /// handling happens in the handler.
        /// </summary>
        public override Task<ResponseCodeMessage> ExportData(StringMessage request, ServerCallContext context)
        {
            if (CanExecute(CommandType.ExportData) == false)
                return Task.FromResult(new ResponseCodeMessage() { ResponseCode = (int)eErrorCode.CannotPerformOperation });

            string pathToDumpFile = request.Message;

            Logger.Log(LogLevel.Debug, "Received ExportData command - " + pathToDumpFile);
            var result = m_commandHandler.ExportData(pathToDumpFile);

            return Task.FromResult(new ResponseCodeMessage() { ResponseCode = (int)result });
        }

        /// <summary>
        /// Two paths travel together: the migration source first, then the DNC file. Both are
        /// logged in full before the call.
        /// </summary>
        public override Task<ResponseCodeMessage> MigrateParameters(MigrateParametersMessage request, ServerCallContext context)
        {
            if (CanExecute(CommandType.MigrateParameters) == false)
                return Task.FromResult(new ResponseCodeMessage() { ResponseCode = (int)eErrorCode.CannotPerformOperation });

            string migrationSourceFilePath = request.MigrationSourceFilePath;
            string dncFilePath = request.DncFilePath;

            Logger.Log(LogLevel.Debug, "Received MigrateParameters command - " + migrationSourceFilePath + " DNC file: " + dncFilePath);
            var result = m_commandHandler.MigrateParameters(migrationSourceFilePath, dncFilePath);

            return Task.FromResult(new ResponseCodeMessage() { ResponseCode = (int)result });
        }

        /// <summary>
        /// ErrorShutdown and ErrorPowerDown each have their own gate and return the handler's code
        /// unchanged.
        /// </summary>
        public override Task<ResponseCodeMessage> ErrorShutdown(VoidMessage request, ServerCallContext context)
        {
            if (CanExecute(CommandType.ErrorShutdown) == false)
                return Task.FromResult(new ResponseCodeMessage() { ResponseCode = (int)eErrorCode.CannotPerformOperation });

            Logger.Log(LogLevel.Debug, "Received ErrorShutdown command");
            var result = m_commandHandler.ErrorShutdown();

            return Task.FromResult(new ResponseCodeMessage() { ResponseCode = (int)result });
        }

        public override Task<ResponseCodeMessage> ErrorPowerDown(VoidMessage request, ServerCallContext context)
        {
            if (CanExecute(CommandType.ErrorPowerDown) == false)
                return Task.FromResult(new ResponseCodeMessage() { ResponseCode = (int)eErrorCode.CannotPerformOperation });

            Logger.Log(LogLevel.Debug, "Received ErrorPowerDown command");
            var result = m_commandHandler.ErrorPowerDown();

            return Task.FromResult(new ResponseCodeMessage() { ResponseCode = (int)result });
        }

        /// <summary>
        /// A gated command on the handler that takes no job id. JobResume further down goes to the
        /// queue manager with an id and is not gated.
        /// </summary>
        public override Task<ResponseCodeMessage> ResumeJob(VoidMessage request, ServerCallContext context)
        {
            if (CanExecute(CommandType.ResumeJob) == false)
                return Task.FromResult(new ResponseCodeMessage() { ResponseCode = (int)eErrorCode.CannotPerformOperation });

            Logger.Log(LogLevel.Debug, "Received ResumeJob command");
            var result = m_commandHandler.ResumeJob();

            return Task.FromResult(new ResponseCodeMessage() { ResponseCode = (int)result });
        }

        /// <summary>
        /// The uint id is forwarded unchanged to the handler.
        /// </summary>
        public override Task<ResponseCodeMessage> CleanResumableJob(UintMessage request, ServerCallContext context)
        {
            if (CanExecute(CommandType.CleanResumableJob) == false)
                return Task.FromResult(new ResponseCodeMessage() { ResponseCode = (int)eErrorCode.CannotPerformOperation });

            Logger.Log(LogLevel.Debug, "Received CleanResumableJob command");
            var result = m_commandHandler.CleanResumableJob(request.Message);

            return Task.FromResult(new ResponseCodeMessage() { ResponseCode = (int)result });
        }

        /// <summary>
        /// The uint alert id is forwarded. Whether an unknown id counts as an error is reported
        /// only through the result code.
        /// </summary>
        public override Task<ResponseCodeMessage> ClearAlert(UintMessage request, ServerCallContext context)
        {
            if (CanExecute(CommandType.ClearAlert) == false)
                return Task.FromResult(new ResponseCodeMessage() { ResponseCode = (int)eErrorCode.CannotPerformOperation });

            Logger.Log(LogLevel.Debug, "Received ClearAlert command");
            var result = m_commandHandler.ClearAlert(request.Message);

            return Task.FromResult(new ResponseCodeMessage() { ResponseCode = (int)result });
        }

        /// <summary>
        /// Checks CommandType.ClearAlert, so it shares ClearAlert's permission rather than having a
        /// type of its own.
        /// </summary>
        public override Task<ResponseCodeMessage> ClearAllAlerts(VoidMessage request, ServerCallContext context)
        {
            if (CanExecute(CommandType.ClearAlert) == false)
                return Task.FromResult(new ResponseCodeMessage() { ResponseCode = (int)eErrorCode.CannotPerformOperation });

            Logger.Log(LogLevel.Debug, "Received ClearAllAlerts command");
            var result = m_commandHandler.ClearAllAlerts();

            return Task.FromResult(new ResponseCodeMessage() { ResponseCode = (int)result });
        }

        /// <summary>
        /// Takes no arguments and returns the handler's code after the usual gate.
        /// </summary>
        public override Task<ResponseCodeMessage> ClearIsLastOperation(VoidMessage request, ServerCallContext context)
        {
            if (CanExecute(CommandType.ClearIsLastOperation) == false)
                return Task.FromResult(new ResponseCodeMessage() { ResponseCode = (int)eErrorCode.CannotPerformOperation });

            Logger.Log(LogLevel.Debug, "Received ClearIsLastOperation command");
            var result = m_commandHandler.ClearIsLastOperation();
            return Task.FromResult(new ResponseCodeMessage() { ResponseCode = (int)result });
        }

        /// <summary>
        /// The flag is read before the gate, and a refused call simply discards it.
        /// </summary>
        public override Task<ResponseCodeMessage> EnableDisableThermistorControlLoop(BoolMessage request, ServerCallContext context)
        {
            bool enableDisable = request.Message;

            if (CanExecute(CommandType.EnableDisableThermistorControlLoop) == false)
                return Task.FromResult(new ResponseCodeMessage() { ResponseCode = (int)eErrorCode.CannotPerformOperation });

            Logger.Log(LogLevel.Debug, "Received EnableDisableThermistorControlLoop command");
            var result = m_commandHandler.EnableDisableThermistorControlLoop(enableDisable);

            return Task.FromResult(new ResponseCodeMessage() { ResponseCode = (int)result });
        }

        /// <summary>
        /// One bool per extruder, in the order the client sent them. The array length is not
        /// compared with any extruder count here.
        /// </summary>
        public override Task<ResponseCodeMessage> SetBlockAutofill(BoolArrayMessage request, ServerCallContext context)
        {
            bool[] enableDisableAutofillPerExtruder = request.BoolArray.ToArray();

            if (CanExecute(CommandType.SetBlockAutofill) == false)
                return Task.FromResult(new ResponseCodeMessage() { ResponseCode = (int)eErrorCode.CannotPerformOperation });

            Logger.Log(LogLevel.Debug, "Received SetBlockAutofill command");
            var result = m_commandHandler.SetBlockAutofill(enableDisableAutofillPerExtruder);

            return Task.FromResult(new ResponseCodeMessage() { ResponseCode = (int)result });
        }

        /// <summary>
        /// The selection mask is copied into an array before the gate. Its length and content are
        /// checked, if at all, by the handler.
        /// </summary>
        public override Task<ResponseCodeMessage> SelectChannels(BoolArrayMessage request, ServerCallContext context)
        {
            var channels = request.BoolArray.ToArray();

            if (CanExecute(CommandType.SelectChannels) == false)
                return Task.FromResult(new ResponseCodeMessage() { ResponseCode = (int)eErrorCode.CannotPerformOperation });

            Logger.Log(LogLevel.Debug, "Received SelectChannels command");
            var result = m_commandHandler.SelectChannels(channels);

            return Task.FromResult(new ResponseCodeMessage() { ResponseCode = (int)result });
        }

        /// <summary>
        /// Same handling as SelectChannels, but for heads, with its own gate.
        /// </summary>
        public override Task<ResponseCodeMessage> SelectHeads(BoolArrayMessage request, ServerCallContext context)
        {
            var heads = request.BoolArray.ToArray();

            if (CanExecute(CommandType.SelectHeads) == false)
                return Task.FromResult(new ResponseCodeMessage() { ResponseCode = (int)eErrorCode.CannotPerformOperation });

            Logger.Log(LogLevel.Debug, "Received SelectHeads command");
            var result = m_commandHandler.SelectHeads(heads);

            return Task.FromResult(new ResponseCodeMessage() { ResponseCode = (int)result });
        }

        /// <summary>
        /// The index is forwarded without a range check, and it appears in the log as
        /// selectedChannelIndex.
        /// </summary>
        public override Task<ResponseCodeMessage> SelectSingleChannel(IntMessage request, ServerCallContext context)
        {
            if (CanExecute(CommandType.SelectSingleChannel) == false)
                return Task.FromResult(new ResponseCodeMessage() { ResponseCode = (int)eErrorCode.CannotPerformOperation });

            Logger.Log(LogLevel.Debug, $"Received SelectSingleChannel command for selectedChannelIndex = {request.Message}");
            var result = m_commandHandler.SelectSingleChannel(request.Message);

            return Task.FromResult(new ResponseCodeMessage() { ResponseCode = (int)result });
        }

        /// <summary>
        /// Mirrors SelectSingleChannel for heads.
        /// </summary>
        public override Task<ResponseCodeMessage> SelectSingleHead(IntMessage request, ServerCallContext context)
        {
            if (CanExecute(CommandType.SelectSingleHead) == false)
                return Task.FromResult(new ResponseCodeMessage() { ResponseCode = (int)eErrorCode.CannotPerformOperation });

            Logger.Log(LogLevel.Debug, $"Received SelectSingleHead command for selectedHeadIndex = {request.Message}");
            var result = m_commandHandler.SelectSingleHead(request.Message);

            return Task.FromResult(new ResponseCodeMessage() { ResponseCode = (int)result });
        }

        /// <summary>
        /// Not gated and logged only at Trace. The handler's result is cast to
        /// Common.Services.PrinterState and converted to the protobuf GalleNo.PrinterState; the two
        /// types share a name, hence the full qualification.
        /// </summary>
        public override Task<GalleNo.PrinterState> Poll(VoidMessage request, ServerCallContext context)
        {
            Logger.Log(LogLevel.Trace, "Received Poll command");
            var result = (Common.Services.PrinterState)m_commandHandler.Poll();

            GalleNo.PrinterState message = ClassToMessage.BuildPrinterState(result);

            return Task.FromResult(message);
        }

        /// <summary>
        /// Not gated. It logs the whole request, asks the handler for an evaluation, converts the
        /// result, and then logs the converted message field by field before returning it.
        /// </summary>
        public override Task<EvaluateMrwSelectionStatus> EvaluateMrwSelection(EvaluateMrwSelectionData request, ServerCallContext context)
        {
            Logger.Log(LogLevel.Debug, $"EvaluateMrwSelection: EvaluateMrwSelectionData : WorkingMode - {request.WorkingMode} , Preset - {request.Preset} , Materials - {string.Join(", ", request.Materials.ToArray())} , MrwWithoutFlush = {request.MrwWithoutFlush}, CurrentUserLevel = {request.CurrentUserLevel}, PartialMrw = {request.PartialMrw}");

            var result = m_commandHandler.EvaluateMrwSelection(request.WorkingMode, request.Materials.ToArray(), request.Preset, request.MrwWithoutFlush, request.CurrentUserLevel, request.PartialMrw);

            EvaluateMrwSelectionStatus message = ClassToMessage.BuildEvaluateMrwSelectionStatus(result);

            // Titles are looked up for the request's working mode, cast from its wire int, so the
            // same cartridge id can map to different titles in different modes.
            List<string> cartridgeNames = m_machineConfiguration.GetCartridgeTitleListByMode((WorkingMode)request.WorkingMode);
            // Each rejection entry prints as Bay[title]: mask, where the title is
            // cartridgeNames[CartridgeId]. With titles A, B, C and CartridgeId 2 it reads Bay[C]:
            // followed by the mask. An id past the end of the list throws
            // ArgumentOutOfRangeException from this line and fails the call.
            Logger.Log(LogLevel.Debug, $"EvaluateMrwSelection: EvaluateMrwSelectionStatus : HowNeeded - {message.HowNeeded} , IntendedPresetsNeeded - {message.IntendedPresetsNeeded} , Rejections - {string.Join(", ", message.Rejections.ToArray())} , CartridgeRejectionList - {string.Join(", ", message.CartridgeRejectionList.ToArray().Select(cartridgeRejectionDetails => $"Bay[{cartridgeNames[(int)cartridgeRejectionDetails.CartridgeId]}]: {cartridgeRejectionDetails.RejectionMask}"))} , SufficientWasteCapacity - {message.SufficientWasteCapacity} , TimeEstimateSec - {message.TimeEstimateSec} , Truedentmaterialsids - {string.Join(", ", message.Truedentmaterialsids.ToArray())} , Truedenttoughmaterialsids - {string.Join(", ", message.Truedenttoughmaterialsids.ToArray())} , Expectedmaterialsids - {string.Join(", ", message.Expectedmaterialsids.ToArray())} , Loadedmrwpreset - {message.Loadedmrwpreset} , IsTrueDentToughExists - {message.Istruedenttoughexists} , IsMrwWithoutFlushAvailable - {message.IsMrwWithoutFlushAvailable} , IntendedMrwWithoutFlush - {message.IntendedMrwWithoutFlush} , IsPartialMrwAvailable - {message.IsPartialMrwAvailable} , IntendedPartialMrw - {message.IntendedPartialMrw}");

            return Task.FromResult(message);
        }

        /// <summary>
        /// The installed-version list from the handler is converted with
        /// BuildInstallerVersionInfoArray.
        /// </summary>
        public override Task<InstallerVersionInfoArray> GetInstallerVersionsInfo(VoidMessage request, ServerCallContext context)
        {
            Logger.Log(LogLevel.Trace, "GetInstallerVersionsInfo");
            var result = m_commandHandler.GetInstallerVersionsInfo();

            InstallerVersionInfoArray message = ClassToMessage.BuildInstallerVersionInfoArray(result);

            return Task.FromResult(message);
        }

        /// <summary>
        /// Uses a separate builder, BuildUsbInstallerVersionInfoArray, even though the reply type
        /// is the same as GetInstallerVersionsInfo.
        /// </summary>
        public override Task<InstallerVersionInfoArray> GetUsbInstallerVersionsInfo(VoidMessage request, ServerCallContext context)
        {
            Logger.Log(LogLevel.Trace, "GetUsbInstallerVersionsInfo");
            var result = m_commandHandler.GetUsbInstallerVersionsInfo();

            InstallerVersionInfoArray message = ClassToMessage.BuildUsbInstallerVersionInfoArray(result);

            return Task.FromResult(message);
        }

        /// <summary>
        /// Logged at Trace. The handler's configuration object is converted whole into
        /// PrinterConfiguration.
        /// </summary>
        public override Task<PrinterConfiguration> GetConfiguration(VoidMessage request, ServerCallContext context)
        {
            Logger.Log(LogLevel.Trace, "Received GetConfiguration command");
            var result = m_commandHandler.GetConfiguration();

            var message = ClassToMessage.BuildPrinterConfiguration(result);

            return Task.FromResult(message);
        }

        /// <summary>
        /// Only the PrinterIP property of the handler's result is sent back; the rest of that
        /// object is dropped.
        /// </summary>
        public override Task<StringMessage> GetPrinterIp(VoidMessage request, ServerCallContext context)
        {
            Logger.Log(LogLevel.Trace, "Received GetPrinterIp command");

            return Task.FromResult(new StringMessage() { Message = m_commandHandler.GetPrinterIp().PrinterIP });
        }

        /// <summary>
        /// Logged at Verbose. The cartridge data is converted in one call to ClassToMessage.
        /// </summary>
        public override Task<CartridgeInfoArray> GetCartridgeInfo(VoidMessage request, ServerCallContext context)
        {
            Logger.Log(LogLevel.Verbose, "Received GetCartridgeInfo command");
            var result = m_commandHandler.GetCartridgeInfo();

            CartridgeInfoArray message = ClassToMessage.BuildCartridgeInfoArray(result);
            
            return Task.FromResult(message);
        }

        /// <summary>
        /// Builds the reply directly from the handler's channel info with no intermediate variable.
        /// </summary>
        public override Task<ChannelInfoArray> GetChannelsInfo(VoidMessage request, ServerCallContext context)
        {
            Logger.Log(LogLevel.Verbose, "Received GetChannelsInfo command");
            var result = m_commandHandler.GetChannelsInfo();

            return Task.FromResult(ClassToMessage.BuildChannelInfo(result));
        }

        /// <summary>
        /// The log text says WetWaste. The reply comes from BuildWasteInfo.
        /// </summary>
        public override Task<WasteInfo> GetWetWasteInfo(VoidMessage request, ServerCallContext context)
        {
            Logger.Log(LogLevel.Verbose, "Received WetWaste command");
            var result = m_commandHandler.GetWetWasteInfo();

            return Task.FromResult(ClassToMessage.BuildWasteInfo(result));
        }

        /// <summary>
        /// Each history entry is converted on its own and appended in the order the handler returns
        /// them. An empty history yields an empty MaintenanceInfos list.
        /// </summary>
        public override Task<MaintenanceInfoArray> GetMaintenanceHistory(VoidMessage request, ServerCallContext context)
        {
            Logger.Log(LogLevel.Debug, "Received GetMaintenanceHistory command");
            var maintenanceHistory = m_commandHandler.GetMaintenanceHistory();

            MaintenanceInfoArray message = new MaintenanceInfoArray();

            foreach (var maintenanceInfo in maintenanceHistory)
                message.MaintenanceInfos.Add(ClassToMessage.BuildMaintenanceInfo(maintenanceInfo));

            return Task.FromResult(message);
        }

        /// <summary>
        /// ServiceControlData here resolves to GalleNo.ServiceControlData through the alias at the
        /// top of the file.
        /// </summary>
        public override Task<ServiceControlData> GetServiceControlData(VoidMessage request, ServerCallContext context)
        {
            Logger.Log(LogLevel.Trace, "Received GetServiceControlData command");
            var result = m_commandHandler.GetServiceControlData();

            var message = ClassToMessage.BuildServiceControlData(result);

            return Task.FromResult(message);
        }

        /// <summary>
        /// ParameterType is cast from its wire int to ParameterIDs without validation before the
        /// lookup.
        /// </summary>
        public override Task<ParameterMessage> GetParameter(ParameterIDMessage request, ServerCallContext context)
        {
            var parameterId = (ParameterIDs)request.ParameterType;

            Logger.Log(LogLevel.Debug, $"Received GetParameter command - {parameterId}");

            var parameter = m_commandHandler.GetParameter(parameterId);
            ParameterMessage message = ClassToMessage.BuildParameterMessage(parameter);

            return Task.FromResult(message);
        }

        /// <summary>
        /// Same id handling as GetParameter, but it returns only the current value, through
        /// BuildParameterValueMessage.
        /// </summary>
        public override Task<ParameterValueMessage> GetParameterValue(ParameterIDMessage request, ServerCallContext context)
        {
            var parameterId = (ParameterIDs)request.ParameterType;

            Logger.Log(LogLevel.Debug, $"Received GetParameterValue command - {parameterId}");

            var parameterValue = m_commandHandler.GetParameterValue(parameterId);
            ParameterValueMessage message = ClassToMessage.BuildParameterValueMessage(parameterValue);

            return Task.FromResult(message);
        }

        /// <summary>
        /// Uses the collection overload of BuildParameterMessage, which produces a
        /// ParametersMessage.
        /// </summary>
        public override Task<ParametersMessage> GetParameters(VoidMessage request, ServerCallContext context)
        {
            Logger.Log(LogLevel.Debug, "Received GetParameters command");

            var parameters = m_commandHandler.GetParameters();
            ParametersMessage message = ClassToMessage.BuildParameterMessage(parameters);

            return Task.FromResult(message);
        }

        public override Task<MaintenanceCountersArray> GetCounters(VoidMessage request, ServerCallContext context)
        {
            Logger.Log(LogLevel.Verbose, "Received GetCounters command");
            var result = m_commandHandler.GetCounters();

            MaintenanceCountersArray message = ClassToMessage.BuildMaintenanceCounterArray(result);

            return Task.FromResult(message);
        }

        public override Task<CalibrationValueArray> GetCalibrationValues(VoidMessage request, ServerCallContext context)
        {
            Logger.Log(LogLevel.Debug, "Received GetCalibrationValues command");
            var result = m_commandHandler.GetCalibrationValues();

            CalibrationValueArray message = ClassToMessage.BuildCalibrationValuesArray(result);

            return Task.FromResult(message);
        }

        public override Task<ParameterValuesMessage> GetParameterValues(VoidMessage request, ServerCallContext context)
        {
            Logger.Log(LogLevel.Debug, "Received GetParameterValues command");
            var parameterValues = m_commandHandler.GetParameterValues();
            ParameterValuesMessage message = ClassToMessage.BuildParameterValuesMessage(parameterValues);

            return Task.FromResult(message);
        }

        /// <summary>
        /// Reads only Category from the CategoryMessage and ignores SubCategory.
        /// </summary>
        public override Task<ParametersMessage> GetParametersByCategory(CategoryMessage request, ServerCallContext context)
        {
            Logger.Log(LogLevel.Debug, $"Received GetParametersByCategory command - {request.Category}");

            var parameters = m_commandHandler.GetParametersByCategory((Category)request.Category);
            ParametersMessage message = ClassToMessage.BuildParameterMessage(parameters);

            return Task.FromResult(message);
        }

        /// <summary>
        /// Returns the values for one category; it pairs with GetParametersByCategory, which
        /// returns the definitions.
        /// </summary>
        public override Task<ParameterValuesMessage> GetParameterValuesByCategory(CategoryMessage request, ServerCallContext context)
        {
            var category = (Category)request.Category;

            Logger.Log(LogLevel.Debug, $"Received GetParameterValuesByCategory command - {category}");
            var parameterValues = m_commandHandler.GetParameterValuesByCategory(category);
            ParameterValuesMessage message = ClassToMessage.BuildParameterValuesMessage(parameterValues);

            return Task.FromResult(message);
        }

        /// <summary>
        /// Both Category and SubCategory are cast from wire ints and used together as the filter.
        /// </summary>
        public override Task<ParametersMessage> GetParametersBySubcategory(CategoryMessage request, ServerCallContext context)
        {
            var category = (Category)request.Category;
            var subCategory = (SubCategory)request.SubCategory;

            Logger.Log(LogLevel.Debug, $"Received GetParametersBySubcategory command - {category}, {subCategory}");

            var parameters = m_commandHandler.GetParametersBySubcategory(category, subCategory);
            ParametersMessage message = ClassToMessage.BuildParameterMessage(parameters);

            return Task.FromResult(message);
        }

        /// <summary>
        /// The values counterpart of GetParametersBySubcategory, with the same two casts.
        /// </summary>
        public override Task<ParameterValuesMessage> GetParameterValuesBySubcategory(CategoryMessage request, ServerCallContext context)
        {
            var category = (Category)request.Category;
            var subCategory = (SubCategory)request.SubCategory;

            Logger.Log(LogLevel.Debug, $"Received GetParameterValuesBySubcategory command - {category}, {subCategory}");
            var parameterValues = m_commandHandler.GetParameterValuesBySubcategory(category, subCategory);
            ParameterValuesMessage message = ClassToMessage.BuildParameterValuesMessage(parameterValues);

            return Task.FromResult(message);
        }

        /// <summary>
        /// The handler's alert actions are converted in one call to BuildAlertActionsArray.
        /// </summary>
        public override Task<AlertActionsArray> GetAlertActions(VoidMessage request, ServerCallContext context)
        {
            Logger.Log(LogLevel.Debug, "Received GetAlertActions command");
            var result = m_commandHandler.GetAlertActions();

            AlertActionsArray message = ClassToMessage.BuildAlertActionsArray(result);

            return Task.FromResult(message);
        }

        /// <summary>
        /// This configuration comes from the handler, not from the injected m_machineConfiguration.
        /// </summary>
        public override Task<MachineConfiguration> GetMachineConfiguration(VoidMessage request, ServerCallContext context)
        {
            Logger.Log(LogLevel.Debug, "Received GetMachineConfiguration command");
            var result = m_commandHandler.GetMachineConfiguration();

            MachineConfiguration message = ClassToMessage.BuildMachineConfiguration(result);

            return Task.FromResult(message);
        }

        /// <summary>
        /// Answered by the queue manager rather than the command handler.
        /// </summary>
        public override Task<StringMessage> GetServerInstalledVersion(VoidMessage request, ServerCallContext context)
        {
            Logger.Log(LogLevel.Trace, "Received GetServerInstalledVersion command");
            var version = m_queueManager.GetServerInstalledVersion();

            return Task.FromResult(new StringMessage() { Message = version });
        }

        /// <summary>
        /// Queue operations skip the CanExecute gate. The manager's result is cast straight to the
        /// nested protobuf enum, so the two enums have to keep matching numeric values.
        /// </summary>
        public override Task<eErrorCodeMessage> JobMoveUp(UintMessage request, ServerCallContext context)
        {
            Logger.Log(LogLevel.Debug, "Received JobMoveUp command");
            var result = m_queueManager.JobMoveUp(request.Message);

            return Task.FromResult(new eErrorCodeMessage() { EError = (eErrorCodeMessage.Types.eErrorCode)result });
        }

        public override Task<eErrorCodeMessage> JobMoveDown(UintMessage request, ServerCallContext context)
        {
            Logger.Log(LogLevel.Debug, "Received JobMoveDown command");
            var result = m_queueManager.JobMoveDown(request.Message);

            return Task.FromResult(new eErrorCodeMessage() { EError = (eErrorCodeMessage.Types.eErrorCode)result });
        }

        /// <summary>
        /// Takes the job id as a uint and follows the same cast-and-return pattern as JobMoveUp.
        /// </summary>
        public override Task<eErrorCodeMessage> JobStop(UintMessage request, ServerCallContext context)
        {
            Logger.Log(LogLevel.Debug, "Received JobStop command");
            var result = m_queueManager.JobStop(request.Message);

            return Task.FromResult(new eErrorCodeMessage() { EError = (eErrorCodeMessage.Types.eErrorCode)result });
        }

        public override Task<eErrorCodeMessage> JobResume(UintMessage request, ServerCallContext context)
        {
            Logger.Log(LogLevel.Debug, "Received JobResume command");
            var result = m_queueManager.JobResume(request.Message);

            return Task.FromResult(new eErrorCodeMessage() { EError = (eErrorCodeMessage.Types.eErrorCode)result });
        }

        public override Task<eErrorCodeMessage> JobRestart(UintMessage request, ServerCallContext context)
        {
            Logger.Log(LogLevel.Debug, "Received JobRestart command");
            var result = m_queueManager.JobRestart(request.Message);

            return Task.FromResult(new eErrorCodeMessage() { EError = (eErrorCodeMessage.Types.eErrorCode)result });
        }

        /// <summary>
        /// Before the queue delete, it publishes FINISHED as the path program status and the job id
        /// to the MTConnect adapter singleton.
        /// </summary>
        public override Task<eErrorCodeMessage> JobDelete(UintMessage request, ServerCallContext context)
        {
            Logger.Log(LogLevel.Debug, "Received JobDelete command");
            LogLevel MtTestLL = LogLevel.Debug;
            Logger.Log(MtTestLL, $"MT CONNECT: Received JobDelete command. Send MtConnectPathProgramStatus {MtConnectPathProgramStatus.FINISHED.ToString()} to Job ID = {request.Message}");
            // Both updates pass DataItemIds.EXECUTION as their third argument. They run before,
            // and whatever the outcome of, the queue manager's delete.
            MTConnectCycloneAdapter.MTConnectCycloneAdapter.GetInstance.UpdateDataItem(DataItemIds.PATH_PROGRAM_STATUS, MtConnectPathProgramStatus.FINISHED.ToString(), DataItemIds.EXECUTION);
            MTConnectCycloneAdapter.MTConnectCycloneAdapter.GetInstance.UpdateDataItem(DataItemIds.JOB_ID, request.Message, DataItemIds.EXECUTION);

            var result = m_queueManager.JobDelete(request.Message);
            

            return Task.FromResult(new eErrorCodeMessage() { EError = (eErrorCodeMessage.Types.eErrorCode)result });
        }

        public override Task<JobStatusMessage> GetJobStatus(StringMessage request, ServerCallContext context)
        {
            Logger.Log(LogLevel.Trace, "Received GetJobStatus command");
            // Jobs are looked up by a string key here, while the Job* commands above take uint
            // ids.
            JobStatusExtern jobStatus = m_queueManager.GetJobStatus(request.Message);

            return Task.FromResult(ClassToMessage.BuildJobStatusMessage(jobStatus));
        }

        /// <summary>
        /// FileName and Name are forwarded as a pair. The manager's bool is returned as is.
        /// </summary>
        public override Task<BoolMessage> printFromFile(printFromFileMessage request, ServerCallContext context)
        {
            Logger.Log(LogLevel.Trace, "Received printFromFile command");
            bool answer = m_queueManager.printFromFile(request.FileName, request.Name);

            return Task.FromResult(new BoolMessage() { Message = answer });
        }

        public override Task<jobSnapshotMessage> GetJobSnapshot(StringMessage request, ServerCallContext context)
        {
            Logger.Log(LogLevel.Trace, "Received GetJobSnapshot command");
            // The snapshot stream is handed to ClassToMessage for conversion.
            JobSnapshotStream jobSnapshotStream = m_queueManager.GetJobSnapshot(request.Message);

            return Task.FromResult(ClassToMessage.BuildGetJobSnapshotMessage(jobSnapshotStream));
        }

        /// <summary>
        /// The request's bool is forwarded as the argument to GetCurrentJobs, and the returned
        /// array is built into the list reply.
        /// </summary>
        public override Task<getJobListMessage> GetJobList(BoolMessage request, ServerCallContext context)
        {
            Logger.Log(LogLevel.Trace, "Received GetJobList command");
            IJobData[] jobsData = m_queueManager.GetCurrentJobs(request.Message);

            return Task.FromResult(ClassToMessage.BuildGetJobListMessage(jobsData));
        }

        public override Task<CurrentJob> GetCurrentJob(VoidMessage request, ServerCallContext context)
        {
            Logger.Log(LogLevel.Trace, "Received GetCurrentJob command");
            IJobData jobData = m_queueManager.GetCurrentJob();

            return Task.FromResult(ClassToMessage.BuildCurrentJob(jobData));
        }

        /// <summary>
        /// Not logged. The manager is updated with the request's bool, and an empty message is
        /// returned.
        /// </summary>
        public override Task<VoidMessage> UpdateCurrentJob(BoolMessage request, ServerCallContext context)
        {
            var result = new VoidMessage();
            m_queueManager.UpdateCurrentJob(request.Message);

            return Task.FromResult(result);
        }

        /// <summary>
        /// Three out parameters fill the button flags, and the method's own return value becomes
        /// IsResumeJobFromGui.
        /// </summary>
        public override Task<JobStatusButtonsMessage> GetJobStatusAction(BoolMessage request, ServerCallContext context)
        {
            Logger.Log(LogLevel.Debug, "Received GetJobStatusAction command");
            bool stopEnable;
            bool printEnable;
            bool resumeEnable;

            bool isResumeJobFromGui = m_queueManager.GetJobStatusAction(out stopEnable, out printEnable, out resumeEnable, request.Message);

            return Task.FromResult(new JobStatusButtonsMessage() { StopEnable = stopEnable, PrintEnable = printEnable, ResumeEnable = resumeEnable, IsResumeJobFromGui = isResumeJobFromGui });
        }

        /// <summary>
        /// JobStatus and JobPosition go to the manager, and its int answer is sent back unchanged.
        /// </summary>
        public override Task<IntMessage> GetJobInfoAction(JobInfoButtonMessage request, ServerCallContext context)
        {
            Logger.Log(LogLevel.Debug, "Received GetJobInfoAction command");

            return Task.FromResult(new IntMessage() { Message = m_queueManager.GetJobInfoAction(request.JobStatus, request.JobPosition) });
        }

        /// <summary>
        /// Reads the manager's IsZalneVikConnected property on each call, with no logging.
        /// </summary>
        public override Task<BoolMessage> GetIsGcConnected(VoidMessage request, ServerCallContext context)
        {
            return Task.FromResult(new BoolMessage() { Message = m_queueManager.IsZalneVikConnected });
        }

        /// <summary>
        /// The handler returns a tuple whose Item2 is logged as the response code. The whole tuple
        /// is then passed to the builder.
        /// </summary>
        public async override Task<RemoteSessionAllActiveRepresentatives> GetRemoteSessionRepresentatives(VoidMessage request, ServerCallContext context)
        {
            Logger.Log(LogLevel.Debug, "Received GetRemoteSessionRepresentatives command");
            var result = await m_commandHandler.GetRepresentativesAsync();
            Logger.Log(LogLevel.Debug, $"GetRemoteSessionRepresentatives command completed: responseCode = {result.Item2}");

            return ClassToMessage.BuildRemoteSessionAllActiveRepresentatives(result);
        }

        /// <summary>
        /// Awaits the handler, and the rep id appears in both log lines around the call.
        /// </summary>
        public async override Task<RemoteSessionResponseCodeMessage> StartRemoteSession(StringMessage request, ServerCallContext context)
        {
            var repId = request.Message;
            Logger.Log(LogLevel.Debug, "Received StartRemoteSession command for repId = " + repId);
            var result = await m_commandHandler.StartRemoteSessionAsync(repId);
            Logger.Log(LogLevel.Debug, $"StartRemoteSession command for repId = {repId} completed: responseCode = {result}");

            return new RemoteSessionResponseCodeMessage() { ResponseCode = (int)result };
        }
        
        /// <summary>
        /// Unlike StartRemoteSession, this method never writes the session key to the log.
        /// </summary>
        public async override Task<RemoteSessionResponseCodeMessage> StartRemoteSessionForSessionKey(StringMessage request, ServerCallContext context)
        {
            var sessionKey = request.Message;
            Logger.Log(LogLevel.Debug, "Received StartRemoteSessionForSessionKey command");
            var result = await m_commandHandler.StartRemoteSessionForSessionKeyAsync(sessionKey);
            Logger.Log(LogLevel.Debug, $"StartRemoteSessionForSessionKey command completed: responseCode = {result}");

            return new RemoteSessionResponseCodeMessage() { ResponseCode = (int)result };
        }

        /// <summary>
        /// Not logged. The handler's bool is wrapped and returned.
        /// </summary>
        public override Task<BoolMessage> IsRemoteSessionAvailable(VoidMessage request, ServerCallContext context)
        {
            return Task.FromResult(new BoolMessage() { Message = m_commandHandler.IsRemoteSessionAvailable() });
        }

        /// <summary>
        /// The user level arrives as a string and is forwarded unchanged to select which bit data
        /// is listed.
        /// </summary>
        public override Task<BitDataList> GetBitDataList(StringMessage request, ServerCallContext context)
        {
            var userLevel = request.Message;
            Logger.Log(LogLevel.Debug, "Received GetBitDataList command for user level: " + userLevel);
            var bitDataList = m_commandHandler.GetBitDataList(userLevel);
            return Task.FromResult(ClassToMessage.BuildBitDataListMessage(bitDataList));
        }

        /// <summary>
        /// MessageToClass converts the wire id array before the handler stores the selection.
        /// </summary>
        public override Task<ResponseCodeMessage> SetSelectedBitDataList(GlobalTestIdList request, ServerCallContext context)
        {
            Logger.Log(LogLevel.Debug, "Received SetSelectedBitDataList command");
            return Task.FromResult(new ResponseCodeMessage()
                { ResponseCode = (int)m_commandHandler.SetSelectedBitDataList(MessageToClass.BuildGlobalTestIdArray(request.GlobalTestIdArray)) });
        }

        /// <summary>
        /// StartBitRound and AbortBitRound are not gated; their result codes come straight from the
        /// handler.
        /// </summary>
        public override Task<ResponseCodeMessage> StartBitRound(VoidMessage request, ServerCallContext context)
        {
            Logger.Log(LogLevel.Debug, "Received StartBitRound command");
            return Task.FromResult(new ResponseCodeMessage() { ResponseCode = (int)m_commandHandler.StartBitRound() });
        }

        public override Task<ResponseCodeMessage> AbortBitRound(VoidMessage request, ServerCallContext context)
        {
            Logger.Log(LogLevel.Debug, "Received AbortBitRound command");
            return Task.FromResult(new ResponseCodeMessage() { ResponseCode = (int)m_commandHandler.AbortBitRound() });
        }

        /// <summary>
        /// Not logged. The three progress fields are copied one by one, so Total 10 and Current 3
        /// reach the client as exactly those numbers.
        /// </summary>
        public override Task<BitProgressMessage> GetBitProgress(VoidMessage request, ServerCallContext context)
        {
            var bitProgress = m_commandHandler.GetBitProgress();
            return Task.FromResult(new BitProgressMessage() { Total = bitProgress.Total, Current = bitProgress.Current, CurrentTestName = bitProgress.CurrentTestName });
        }

        public override Task<BitResultList> GetBitResults(VoidMessage request, ServerCallContext context)
        {
            Logger.Log(LogLevel.Debug, "Received GetBitResults command");
            return Task.FromResult(ClassToMessage.BuildBitResultListMessage(m_commandHandler.GetBitResults()));
        }

        /// <summary>
        /// Not logged. The preconditions are converted in one call to ClassToMessage.
        /// </summary>
        public override Task<BitPreconditions> GetBitPreconditions(VoidMessage request, ServerCallContext context)
        {
            return Task.FromResult(ClassToMessage.BuildBitPreconditionsMessage(m_commandHandler.GetBitPreconditions()));
        }

        /// <summary>
        /// The values are logged comma-joined, so an array of 1 and 2 appears as values: 1, 2. The
        /// name and the array are then passed to the handler.
        /// </summary>
        public override Task<ResponseCodeMessage> UpdatePrintHeadVppValues(PrintHeadVppValuesMessage request, ServerCallContext context)
        {
            Logger.Log(LogLevel.Debug,
                $"Received UpdatePrintHeadVppValues command - name: " + request.Name +
                ", values: " + string.Join(", ", request.PrintHeadVppArr.ToArray()));
            return Task.FromResult(new ResponseCodeMessage()
            {
                ResponseCode =
                    (int)m_commandHandler.UpdatePrintHeadVppValues(request.Name, request.PrintHeadVppArr.ToArray())
            });
        }

        /// <summary>
        /// Logged at Trace. The connectivity data is converted with BuildConnectivityDataMessage.
        /// </summary>
        public override Task<ConnectivityDataMessage> GetConnectivityInfo(VoidMessage request, ServerCallContext context)
        {
            Logger.Log(LogLevel.Trace, "Received GetConnectivityInfo command");
            var result = m_commandHandler.GetConnectivityInfo();

            ConnectivityDataMessage message = ClassToMessage.BuildConnectivityDataMessage(result);

            return Task.FromResult(message);
        }
    }

}
