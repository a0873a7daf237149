/*
 * Forwards each command-handler operation to a remote server over gRPC, so code that resolves
 * ICommandHandlerAdapter gets a network proxy instead of a local implementation. The constructor
 * wraps the given channel in a generated client stub and registers the instance in
 * InterfaceRepository. After that, each method builds a request message from its arguments, makes
 * one blocking call with no deadline, logs the outcome and turns the reply into a local type.
 * Transport failures arrive as RpcException, and each method catches it and returns a fallback
 * value (ResponseCode.Failed, false, or an empty or default object) instead of throwing. No state
 * is kept between calls beyond the stub, so any required order of commands is left to the caller
 * and the server.
 */
using Common.CommandClient.Interfaces;
using Common.CommandServer.Utilities;
using Common.Services;
using Common.Services.Interfaces;
using Common.Utilities;
using Grpc.Core;
using Jaldetia.Common.Utilities.Logging;
using Jaldetia.Common.Utilities.MVVM;
using System.Collections.Generic;
using GalleNo;

namespace Common.CommandClient.Adapters
{
    /// <summary>
    /// Disposal comes from DisposableModelBase and is not overridden here. The adapter keeps no
    /// reference to the channel it was built with, so shutting that channel down is up to whoever
    /// created it.
    /// </summary>
    public class CommandHandlerAdapter : DisposableModelBase, ICommandHandlerAdapter
    {
        /// <summary>
        /// Set once in the constructor and never reassigned here. Every RPC in the class goes
        /// through this one stub, which shares the connection of the channel passed to the
        /// constructor.
        /// </summary>
        private GalleNoService.GalleNoServiceClient _stub;

        public CommandHandlerAdapter(Channel channel) 
        {
            // Creating a gRPC client stub does no network work. An unreachable or missing server
            // is therefore not detected here; it only shows up later, when one of the calls below
            // throws RpcException and that method returns its fallback value.
            _stub = new GalleNoService.GalleNoServiceClient(channel);
            // Registration comes after the stub is assigned, because the instance becomes
            // reachable from the repository as soon as it is added. Anything that resolves
            // ICommandHandlerAdapter from then on is routed through the gRPC methods below instead
            // of a local handler.
            InterfaceRepository.Add(typeof(ICommandHandlerAdapter), this); //Make itself available to have all Services and Business objects use the GRPC versions
        }

        /// <summary>
        /// The local CommandType is converted to the generated enum by numeric value, not by name.
        /// Both enums must keep the same numbers: if a CommandType member has the value 3, the
        /// server sees whichever generated member has the value 3.
        /// </summary>
        public bool CanExecute(CommandType commandType)
        {
            bool result;
            try
            {
                // Passing deadline: null means the call has no time limit, and the same holds for
                // every call in this class. The calling thread blocks until the server replies or
                // the channel reports a failure as RpcException.
                var response = _stub.CanExecute(new CommandTypeMessage()
                {
                    ECommand = (CommandTypeMessage.Types.eCommandType)commandType,
                }, deadline: null);
                // Logged at Trace, below the Info level used by the command methods, and only
                // after a successful reply, so failed calls appear only in the Error line of the
                // catch block.
                Logger.Log(LogLevel.Trace, $"GRPC Called CommandHandler_CanExecute for command {commandType}, isAvailable = {response.Message}");
                result = response.Message;
            }
            catch (RpcException e)
            {
                Logger.Log(LogLevel.Error, $"GRPC CommandHandler_CanExecute for command {commandType} - gRPC exception: {e}");
                // A transport failure yields false, which callers cannot tell apart from the
                // server answering that the command is unavailable. Either way the caller treats
                // the command as not executable.
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Shows the pattern that the ResponseCode methods below repeat. The server's integer code
        /// is cast straight to ResponseCode with no range check, and only RpcException is caught,
        /// so any other exception thrown inside the try block still reaches the caller.
        /// </summary>
        public ResponseCode Pause()
        {
            try
            {
                var response = _stub.Pause(new VoidMessage(), deadline: null);
                // The cast is written twice, once for the log and once for the return, but both
                // read the same response field and so give the same value.
                Logger.Log(LogLevel.Info, $"GRPC Called CommandHandler_Pause, responseCode = {(ResponseCode)response.ResponseCode}");
                return (ResponseCode)response.ResponseCode;
            }
            catch (RpcException e)
            {
                Logger.Log(LogLevel.Error, $"GRPC CommandHandler_Pause - gRPC exception: {e}");
                // Returning Failed on a transport error means a caller sees the same value whether
                // the server rejected the command or could not be reached. Only the Error log
                // tells the two cases apart.
                return ResponseCode.Failed; 
            }
        }

        public ResponseCode EmergencyStop()
        {
            try
            {
                // Uses the same blocking call with no deadline as the other commands. If the
                // channel is stalled, this request waits like any other and gets no priority or
                // separate timeout here.
                var response = _stub.EmergencyStop(new VoidMessage(), deadline: null);
                Logger.Log(LogLevel.Info, $"GRPC Called CommandHandler_EmergencyStop, responseCode = {(ResponseCode)response.ResponseCode}");
                return (ResponseCode)response.ResponseCode;
            }
            catch (RpcException e)
            {
                Logger.Log(LogLevel.Error, $"GRPC CommandHandler_EmergencyStop - gRPC exception: {e}");
                return ResponseCode.Failed;
            }
        }

        public ResponseCode Cancel(bool stopJobFromStudio = false)
        {
            try
            {
                // The flag travels as a BoolMessage, and callers that omit it send false. The same
                // flag also appears in the Info and Error log lines, so the logs record which kind
                // of cancel was requested.
                var response = _stub.Cancel(new BoolMessage { Message = stopJobFromStudio }, deadline: null);
                Logger.Log(LogLevel.Info, $"GRPC Called CommandHandler_Cancel with stopJobFromStudio = {stopJobFromStudio}, responseCode = {(ResponseCode)response.ResponseCode}");
                return (ResponseCode)response.ResponseCode;
            }
            catch (RpcException e)
            {
                Logger.Log(LogLevel.Error, $"GRPC CommandHandler_Cancel with stopJobFromStudio = {stopJobFromStudio} - gRPC exception: {e}");
                return ResponseCode.Failed;
            }
        }

        public ResponseCode Continue()
        {
            try 
            {
                // Takes no arguments and sends an empty VoidMessage; the server decides what
                // continuing means. No local record of a preceding Pause is kept or checked.
                var response = _stub.Continue(new VoidMessage(), deadline: null);
                Logger.Log(LogLevel.Info, $"GRPC Called CommandHandler_Continue, responseCode = {(ResponseCode)response.ResponseCode}");
                return (ResponseCode)response.ResponseCode;
            }
            catch (RpcException e)
            {
                Logger.Log(LogLevel.Error, $"GRPC CommandHandler_Continue - gRPC exception: {e}");
                return ResponseCode.Failed;
            }
        }

        public ResponseCode Yes()
        {
            try 
            {
                // Yes and No take no arguments, so the server must already know which question is
                // being answered. This adapter sends no prompt identifier.
                var response = _stub.Yes(new VoidMessage(), deadline: null);
                Logger.Log(LogLevel.Info, $"GRPC Called CommandHandler_Yes, responseCode = {(ResponseCode)response.ResponseCode}");
                return (ResponseCode)response.ResponseCode;
            }
            catch (RpcException e)
            {
                Logger.Log(LogLevel.Error, $"GRPC CommandHandler_Yes - gRPC exception: {e}");
                return ResponseCode.Failed;
            }
        }

        public ResponseCode No()
        {
            try
            {
                var response = _stub.No(new VoidMessage(), deadline: null);
                Logger.Log(LogLevel.Info, $"GRPC Called CommandHandler_No, responseCode = {(ResponseCode)response.ResponseCode}");
                return (ResponseCode)response.ResponseCode;
            }
            catch (RpcException e)
            {
                Logger.Log(LogLevel.Error, $"GRPC CommandHandler_No - gRPC exception: {e}");
                return ResponseCode.Failed;
            }
        }

        public ResponseCode Play()
        {
            try
            {
                var response = _stub.Play(new VoidMessage(), deadline: null);
                Logger.Log(LogLevel.Info, $"GRPC Called CommandHandler_Play, responseCode = {(ResponseCode)response.ResponseCode}");
                return (ResponseCode)response.ResponseCode;
            }
            catch (RpcException e)
            {
                Logger.Log(LogLevel.Error, $"GRPC CommandHandler_Play - gRPC exception: {e}");
                return ResponseCode.Failed;
            }
        }

        /// <summary>
        /// Converts the reply with the BuildPrinterState extension. Unlike the command methods, the
        /// success log is at Debug level, and the failure log records only the gRPC status code
        /// instead of the whole exception.
        /// </summary>
        public IPrinterState Poll()
        {
            try
            {
                var response = _stub.Poll(new VoidMessage(), deadline: null);
                Logger.Log(LogLevel.Debug, $"GRPC Called CommandHandler_Poll");
                return response.BuildPrinterState();
            }
            catch (RpcException e)
            {
                Logger.Log(LogLevel.Error, $"GRPC CommandHandler_Poll - Poll failed, e.StatusCode = {e.StatusCode}");
                // On failure the caller receives a freshly constructed PrinterState instead of an
                // exception. The caller has to handle that default state as well as real polled
                // states, because nothing here marks it as a fallback.
                return new Common.Services.PrinterState();
            }
        }


        public ResponseCode PrepareForMaintenance(string maintenanceOperation)
        {
            try
            {
                // The operation name is placed in the message as given, with no AssignString step.
                // A protobuf string field rejects null with ArgumentNullException, which is not an
                // RpcException, so callers must pass a non-null string.
                var response = _stub.PrepareForMaintenance(new StringMessage { Message = maintenanceOperation }, deadline: null);
                Logger.Log(LogLevel.Info, $"GRPC Called CommandHandler_PrepareForMaintenance, responseCode = {(ResponseCode)response.ResponseCode}");
                return (ResponseCode)response.ResponseCode;
            }
            catch (RpcException e)
            {
                Logger.Log(LogLevel.Error, $"GRPC CommandHandler_PrepareForMaintenance - gRPC exception: {e}");
                return ResponseCode.Failed;
            }
        }

        public ResponseCode GlobalButtonEvent(ButtonAction action, string commandArgument = "")
        {
            try
            {
                // The ButtonAction value goes over the wire as its plain integer, so local and
                // server numbering must agree. The argument defaults to an empty string, which
                // keeps the string field non-null when callers pass nothing.
                var response = _stub.GlobalButtonEvent(new GlobalButtonMessage { Action = (int)action, Command = commandArgument}, deadline: null);
                Logger.Log(LogLevel.Info, $"GRPC Called CommandHandler_GlobalButtonEvent for ButtonAction = {action}, responseCode = {(ResponseCode)response.ResponseCode}");
                return (ResponseCode)response.ResponseCode;
            }
            catch (RpcException e)
            {
                Logger.Log(LogLevel.Error, $"GRPC CommandHandler_GlobalButtonEvent for ButtonAction = {action} - gRPC exception: {e}");
                return ResponseCode.Failed;
            }
        }

        public ResponseCode SetSuperUserPassword(string password)
        {
            try
            {
                // The password travels in a StringMessage. Neither log line includes it; only the
                // method name, the response code or the exception text are written.
                var response = _stub.SetSuperUserPassword(new StringMessage { Message = password }, deadline: null);
                Logger.Log(LogLevel.Info, $"GRPC Called CommandHandler_SetSuperUserPassword, responseCode = {(ResponseCode)response.ResponseCode}");
                return (ResponseCode)response.ResponseCode;
            }
            catch (RpcException e)
            {
                Logger.Log(LogLevel.Error, $"GRPC CommandHandler_SetSuperUserPassword - gRPC exception: {e}");
                return ResponseCode.Failed;
            }
        }

        public ResponseCode ValidateSuperUserPassword(string password)
        {
            try
            {
                // Validation is done entirely by the server. The result comes back only as a
                // ResponseCode, and a transport failure returns Failed, the same value a rejected
                // password would get if the server reports rejection that way.
                var response = _stub.ValidateSuperUserPassword(new StringMessage { Message = password }, deadline: null);
                Logger.Log(LogLevel.Info, $"GRPC Called CommandHandler_ValidateSuperUserPassword, responseCode = {(ResponseCode)response.ResponseCode}");
                return (ResponseCode)response.ResponseCode;
            }
            catch (RpcException e)
            {
                Logger.Log(LogLevel.Error, $"GRPC CommandHandler_ValidateSuperUserPassword - gRPC exception: {e}");
                return ResponseCode.Failed;
            }
        }

        public ResponseCode SelectFromList(string selection)
        {
            try
            {
                var response = _stub.SelectFromList(new StringMessage { Message = selection }, deadline: null);
                Logger.Log(LogLevel.Info, $"GRPC Called CommandHandler_SelectFromList, responseCode = {(ResponseCode)response.ResponseCode}");
                return (ResponseCode)response.ResponseCode;
            }
            catch (RpcException e)
            {
                Logger.Log(LogLevel.Error, $"GRPC CommandHandler_SelectFromList - gRPC exception: {e}");
                return ResponseCode.Failed;
            }
        }

        public ResponseCode LoopFromList(string[] selections)
        {
            try
            {
                // The array is converted by ClassToMessage before the call. Any exception from
                // that conversion happens inside the try block but is not an RpcException, so it
                // propagates to the caller instead of becoming Failed.
                var response = _stub.LoopFromList(ClassToMessage.BuildStringArrayMessage(selections), deadline: null);
                Logger.Log(LogLevel.Info, $"GRPC Called CommandHandler_LoopFromList, responseCode = {(ResponseCode)response.ResponseCode}");
                return (ResponseCode)response.ResponseCode;
            }
            catch (RpcException e)
            {
                Logger.Log(LogLevel.Error, $"GRPC CommandHandler_LoopFromList - gRPC exception: {e}");
                return ResponseCode.Failed;
            }
        }

        public ResponseCode UpdateParameters(IParameterValue[] parameterValues)
        {
            try
            {
                // Parameter values are converted with BuildParameterValuesMessage. As with the
                // other builder calls, conversion errors escape the method and only failures of
                // the RPC itself are turned into Failed.
                var response = _stub.UpdateParameters(ClassToMessage.BuildParameterValuesMessage(parameterValues), deadline: null);
                Logger.Log(LogLevel.Info, $"GRPC Called CommandHandler_UpdateParameters, responseCode = {(ResponseCode)response.ResponseCode}");
                return (ResponseCode)response.ResponseCode;
            }
            catch (RpcException e)
            {
                Logger.Log(LogLevel.Error, $"GRPC CommandHandler_UpdateParameters - gRPC exception: {e}");
                return ResponseCode.Failed;
            }
        }

        public ResponseCode UpdateProperties(IPropertyValue[] propertyValues)
        {
            try
            {
                // Property values use a different builder, BuildPropertyValueMessage, from the one
                // used for parameter values, while the reply handling matches the other commands.
                var response = _stub.UpdateProperties(ClassToMessage.BuildPropertyValueMessage(propertyValues), deadline: null);
                Logger.Log(LogLevel.Info, $"GRPC Called CommandHandler_UpdateParameters, responseCode = {(ResponseCode)response.ResponseCode}");
                return (ResponseCode)response.ResponseCode;
            }
            catch (RpcException e)
            {
                Logger.Log(LogLevel.Error, $"GRPC CommandHandler_UpdateParameters - gRPC exception: {e}");
                return ResponseCode.Failed;
            }
        }

        public ResponseCode SelectChannels(bool[] selectedChannels)
        {
            try
            {
                // SelectChannels and SelectHeads share BuildBoolArrayMessage, so they differ only
                // in which RPC receives the converted flags. The array length is not checked here.
                var response = _stub.SelectChannels(ClassToMessage.BuildBoolArrayMessage(selectedChannels), deadline: null);
                Logger.Log(LogLevel.Info, $"GRPC Called CommandHandler_SelectChannels, responseCode = {(ResponseCode)response.ResponseCode}");
                return (ResponseCode)response.ResponseCode;
            }
            catch (RpcException e)
            {
                Logger.Log(LogLevel.Error, $"GRPC CommandHandler_SelectChannels - gRPC exception: {e}");
                return ResponseCode.Failed;
            }
        }

        public ResponseCode SelectHeads(bool[] selectedHeads)
        {
            try
            {
                var response = _stub.SelectHeads(ClassToMessage.BuildBoolArrayMessage(selectedHeads), deadline: null);
                Logger.Log(LogLevel.Info, $"GRPC Called CommandHandler_SelectHeads, responseCode = {(ResponseCode)response.ResponseCode}");
                return (ResponseCode)response.ResponseCode;
            }
            catch (RpcException e)
            {
                Logger.Log(LogLevel.Error, $"GRPC CommandHandler_SelectHeads - gRPC exception: {e}");
                return ResponseCode.Failed;
            }
        }

        public ResponseCode SelectSingleChannel(int selectedChannelIndex)
        {
            try
            {
                // The index is sent unchanged, with no bounds check on this side. For example, -1
                // or an index past the last channel reaches the server as given, and only the
                // returned code shows whether it was accepted.
                var response = _stub.SelectSingleChannel(new IntMessage { Message = selectedChannelIndex }, deadline: null);
                Logger.Log(LogLevel.Info, $"GRPC Called CommandHandler_SelectSingleChannel for selectedChannelIndex = {selectedChannelIndex}, responseCode = {(ResponseCode)response.ResponseCode}");
                return (ResponseCode)response.ResponseCode;
            }
            catch (RpcException e)
            {
                Logger.Log(LogLevel.Error, $"GRPC CommandHandler_SelectSingleChannel for selectedChannelIndex = {selectedChannelIndex} - gRPC exception: {e}");
                return ResponseCode.Failed;
            }
        }

        public ResponseCode SelectSingleHead(int selectedHeadIndex)
        {
            try
            {
                var response = _stub.SelectSingleHead(new IntMessage { Message = selectedHeadIndex }, deadline: null);
                Logger.Log(LogLevel.Info, $"GRPC Called CommandHandler_SelectSingleHead for selectedHeadIndex = {selectedHeadIndex}, responseCode = {(ResponseCode)response.ResponseCode}");
                return (ResponseCode)response.ResponseCode;
            }
            catch (RpcException e)
            {
                Logger.Log(LogLevel.Error, $"GRPC CommandHandler_SelectSingleHead for selectedHeadIndex = {selectedHeadIndex} - gRPC exception: {e}");
                return ResponseCode.Failed;
            }
        }

        public ResponseCode ExportData(string directoryPath)
        {
            try
            {
                // Unlike most string arguments in this class, the path is passed through
                // Utils.AssignString before it is placed in the message. The raw directoryPath is
                // what appears in both log lines.
                var response = _stub.ExportData(new StringMessage { Message = Utils.AssignString(directoryPath)}, deadline: null);
                Logger.Log(LogLevel.Info, $"GRPC Called CommandHandler_ExportData for directoryPath = {directoryPath}, responseCode = {(ResponseCode)response.ResponseCode}");
                return (ResponseCode)response.ResponseCode;
            }
            catch (RpcException e)
            {
                Logger.Log(LogLevel.Error, $"GRPC CommandHandler_ExportData for directoryPath = {directoryPath} - gRPC exception: {e}");
                return ResponseCode.Failed;
            }
        }

        public ResponseCode MigrateParameters(string migrationSourceFilePath, string dncFilePath)
        {
            try
            {
                // The request is built before the call so both paths can go through the
                // AssignString extension. Both paths appear in the log lines exactly as the caller
                // passed them.
                var request = new MigrateParametersMessage
                {
                    MigrationSourceFilePath = migrationSourceFilePath.AssignString(),
                    DncFilePath = dncFilePath.AssignString()
                };
                var response = _stub.MigrateParameters(request, deadline: null);
                Logger.Log(LogLevel.Info, $"GRPC Called CommandHandler_MigrateParameters for migrationSourceFilePath = {migrationSourceFilePath} and dncFilePath = {dncFilePath}, responseCode = {(ResponseCode)response.ResponseCode}");
                return (ResponseCode)response.ResponseCode;
            }
            catch (RpcException e)
            {
                Logger.Log(LogLevel.Error, $"GRPC CommandHandler_MigrateParameters for migrationSourceFilePath = {migrationSourceFilePath} and dncFilePath = {dncFilePath} - gRPC exception: {e}");
                return ResponseCode.Failed;
            }
        }

        public ResponseCode ErrorShutdown()
        {
            try
            {
                // Sends an empty request like Pause and Continue. The server's answer comes back
                // as a ResponseCode, and a lost connection gives Failed.
                var response = _stub.ErrorShutdown(new VoidMessage(), deadline: null);
                Logger.Log(LogLevel.Info, $"GRPC Called CommandHandler_ErrorShutdown, responseCode = {(ResponseCode)response.ResponseCode}");
                return (ResponseCode)response.ResponseCode;
            }
            catch (RpcException e)
            {
                Logger.Log(LogLevel.Error, $"GRPC CommandHandler_ErrorShutdown - gRPC exception: {e}");
                return ResponseCode.Failed;
            }
        }

        public ResponseCode ClearAllAlerts()
        {
            try
            {
                // Takes no arguments, so which alerts are cleared is decided entirely by the
                // server.
                var response = _stub.ClearAllAlerts(new VoidMessage(), deadline: null);
                Logger.Log(LogLevel.Info, $"GRPC Called CommandHandler_ClearAllAlerts, responseCode = {(ResponseCode)response.ResponseCode}");
                return (ResponseCode)response.ResponseCode;
            }
            catch (RpcException e)
            {
                Logger.Log(LogLevel.Error, $"GRPC CommandHandler_ClearAllAlerts - gRPC exception: {e}");
                return ResponseCode.Failed;
            }
        }

        public ResponseCode DisableAxis(Axis axis)
        {
            try
            {
                // The Axis value is sent as its integer, so the numeric values of Axis must match
                // what the server expects. The same AxisMessage shape is reused by HomeAxis,
                // StopSpinAxis, AbortSpinAxis and WaitAxis.
                var response = _stub.DisableAxis(new AxisMessage { Axis = (int)axis }, deadline: null);
                Logger.Log(LogLevel.Info, $"GRPC Called CommandHandler_DisableAxis for axis = {axis}, responseCode = {(ResponseCode)response.ResponseCode}");
                return (ResponseCode)response.ResponseCode;
            }
            catch (RpcException e)
            {
                Logger.Log(LogLevel.Error, $"GRPC CommandHandler_DisableAxis for axis = {axis} - gRPC exception: {e}");
                return ResponseCode.Failed;
            }
        }

        public ResponseCode HomeAxis(Axis axis)
        {
            try
            {
                var response = _stub.HomeAxis(new AxisMessage { Axis = (int)axis }, deadline: null);
                Logger.Log(LogLevel.Info, $"GRPC Called CommandHandler_HomeAxis for axis = {axis}, responseCode = {(ResponseCode)response.ResponseCode}");
                return (ResponseCode)response.ResponseCode;
            }
            catch (RpcException e)
            {
                Logger.Log(LogLevel.Error, $"GRPC CommandHandler_HomeAxis for axis = {axis} - gRPC exception: {e}");
                return ResponseCode.Failed;
            }
        }

        public ResponseCode MoveAxis(Axis axis, float location, int speed)
        {
            try
            {
                // The float location is widened to double, which keeps the value exactly but
                // exposes float rounding. For example, 1.1f arrives as 1.10000002384185791015625,
                // while the log line prints the float as 1.1. Speed is sent as an integer
                // unchanged.
                var response = _stub.MoveAxis(new MoveAxisMessage { Axis = (int)axis, Location = (double)location, Speed = speed }, deadline: null);
                Logger.Log(LogLevel.Info, $"GRPC Called CommandHandler_MoveAxis for axis = {axis}, location = {location}, speed = {speed}, responseCode = {(ResponseCode)response.ResponseCode}");
                return (ResponseCode)response.ResponseCode;
            }
            catch (RpcException e)
            {
                Logger.Log(LogLevel.Error, $"GRPC CommandHandler_MoveAxis for axis = {axis}, location = {location}, speed = {speed} - gRPC exception: {e}");
                return ResponseCode.Failed;
            }
        }

        public ResponseCode SpinAxis(Axis axis, float rps)
        {
            try
            {
                // The revolutions-per-second value is widened from float to double in the same way
                // as MoveAxis, so the server receives the float's exact binary value, not a
                // rounded decimal.
                var response = _stub.SpinAxis(new SpinAxisMessage { Axis = (int)axis, Rps = (double)rps }, deadline: null);
                Logger.Log(LogLevel.Info, $"GRPC Called CommandHandler_SpinAxis for axis = {axis}, rps = {rps}, responseCode = {(ResponseCode)response.ResponseCode}");
                return (ResponseCode)response.ResponseCode;
            }
            catch (RpcException e)
            {
                Logger.Log(LogLevel.Error, $"GRPC CommandHandler_SpinAxis for axis = {axis}, rps = {rps} - gRPC exception: {e}");
                return ResponseCode.Failed;
            }
        }

        public ResponseCode StopSpinAxis(Axis axis)
        {
            try
            {
                // StopSpinAxis and AbortSpinAxis send identical AxisMessage requests to two
                // different RPCs. Any difference in how the axis is brought to rest is decided on
                // the server.
                var response = _stub.StopSpinAxis(new AxisMessage { Axis = (int)axis }, deadline: null);
                Logger.Log(LogLevel.Info, $"GRPC Called CommandHandler_StopSpinAxis for axis = {axis}, responseCode = {(ResponseCode)response.ResponseCode}");
                return (ResponseCode)response.ResponseCode;
            }
            catch (RpcException e)
            {
                Logger.Log(LogLevel.Error, $"GRPC CommandHandler_StopSpinAxis for axis = {axis} - gRPC exception: {e}");
                return ResponseCode.Failed;
            }
        }

        public ResponseCode AbortSpinAxis(Axis axis)
        {
            try
            {
                var response = _stub.AbortSpinAxis(new AxisMessage { Axis = (int)axis }, deadline: null);
                Logger.Log(LogLevel.Info, $"GRPC Called CommandHandler_AbortSpinAxis for axis = {axis}, responseCode = {(ResponseCode)response.ResponseCode}");
                return (ResponseCode)response.ResponseCode;
            }
            catch (RpcException e)
            {
                Logger.Log(LogLevel.Error, $"GRPC CommandHandler_AbortSpinAxis for axis = {axis} - gRPC exception: {e}");
                return ResponseCode.Failed;
            }
        }

        public ResponseCode WaitAxis(Axis axis)
        {
            try
            {
                // No deadline is set, so if the server holds its reply until the axis finishes,
                // the calling thread stays blocked for that whole time, and indefinitely if the
                // reply never comes.
                var response = _stub.WaitAxis(new AxisMessage { Axis = (int)axis }, deadline: null);
                Logger.Log(LogLevel.Info, $"GRPC Called CommandHandler_WaitAxis for axis = {axis}, responseCode = {(ResponseCode)response.ResponseCode}");
                return (ResponseCode)response.ResponseCode;
            }
            catch (RpcException e)
            {
                Logger.Log(LogLevel.Error, $"GRPC CommandHandler_WaitAxis for axis = {axis} - gRPC exception: {e}");
                return ResponseCode.Failed;
            }
        }

        public ResponseCode SetRgbLed(int stripIndex, int red, int green, int blue)
        {
            try
            {
                // The strip index and colour components are sent as raw integers with no clamping
                // here. For example, red = 300 is transmitted as 300, and any range rule is up to
                // the server.
                var response = _stub.SetRgbLed(new SetRgbLedMessage { StripIndex = stripIndex, Red = red, Green = green, Blue = blue }, deadline: null);
                Logger.Log(LogLevel.Info, $"GRPC Called CommandHandler_SetRgbLed for stripIndex = {stripIndex}, red = {red}, green = {green}, blue = {blue}, responseCode = {(ResponseCode)response.ResponseCode}");
                return (ResponseCode)response.ResponseCode;
            }
            catch (RpcException e)
            {
                Logger.Log(LogLevel.Error, $"GRPC CommandHandler_SetRgbLed for stripIndex = {stripIndex}, red = {red}, green = {green}, blue = {blue} - gRPC exception: {e}");
                return ResponseCode.Failed;
            }
        }

        public ResponseCode EnableUv(int intensity)
        {
            try
            {
                // The intensity is passed through unchanged in an IntMessage; no range is enforced
                // by this adapter.
                var response = _stub.EnableUv(new IntMessage { Message = intensity }, deadline: null);
                Logger.Log(LogLevel.Info, $"GRPC Called CommandHandler_EnableUv for intensity = {intensity}, responseCode = {(ResponseCode)response.ResponseCode}");
                return (ResponseCode)response.ResponseCode;
            }
            catch (RpcException e)
            {
                Logger.Log(LogLevel.Error, $"GRPC CommandHandler_EnableUv for intensity = {intensity} - gRPC exception: {e}");
                return ResponseCode.Failed;
            }
        }

        public ResponseCode SetSSLedOn(bool on)
        {
            try
            {
                // Sends the requested state, not a toggle. Calling it twice with true sends the
                // same request twice.
                var response = _stub.SetSSLedOn(new BoolMessage { Message = on }, deadline: null);
                Logger.Log(LogLevel.Info, $"GRPC Called CommandHandler_SetSSLedOn for on = {on}, responseCode = {(ResponseCode)response.ResponseCode}");
                return (ResponseCode)response.ResponseCode;
            }
            catch (RpcException e)
            {
                Logger.Log(LogLevel.Error, $"GRPC CommandHandler_SetSSLedOn for on = {on} - gRPC exception: {e}");
                return ResponseCode.Failed;
            }
        }

        public ResponseCode EnableInterlock(bool enabled)
        {
            try
            {
                // The enabled flag is sent as given. A transport failure leaves the caller with
                // Failed and no confirmation of the state on the server.
                var response = _stub.EnableInterlock(new BoolMessage { Message = enabled }, deadline: null);
                Logger.Log(LogLevel.Info, $"GRPC Called CommandHandler_EnableInterlock for enabled = {enabled}, responseCode = {(ResponseCode)response.ResponseCode}");
                return (ResponseCode)response.ResponseCode;
            }
            catch (RpcException e)
            {
                Logger.Log(LogLevel.Error, $"GRPC CommandHandler_EnableInterlock for enabled = {enabled} - gRPC exception: {e}");
                return ResponseCode.Failed;
            }
        }

        public ResponseCode MoveWastePump(int pumpId, int speed)
        {
            try
            {
                // Pump id and speed are sent unchanged. GetValidPumpIds can be used to learn which
                // ids the server reports, but this method does not check the id against that list.
                var response = _stub.MoveWastePump(new MoveWastePumpMessage { PumpId = pumpId, Speed = speed }, deadline: null);
                Logger.Log(LogLevel.Info, $"GRPC Called CommandHandler_MoveWastePump for pumpId = {pumpId}, speed = {speed}, responseCode = {(ResponseCode)response.ResponseCode}");
                return (ResponseCode)response.ResponseCode;
            }
            catch (RpcException e)
            {
                Logger.Log(LogLevel.Error, $"GRPC CommandHandler_MoveWastePump for pumpId = {pumpId}, speed = {speed} - gRPC exception: {e}");
                return ResponseCode.Failed;
            }
        }

        public ResponseCode EnableWasteCure(int sideDuty, int topDuty)
        {
            try
            {
                // Both duty values are passed through as integers, with no clamping or scaling
                // here.
                var response = _stub.EnableWasteCure(new WasteCureMessage { SideDuty = sideDuty, TopDuty = topDuty }, deadline: null);
                Logger.Log(LogLevel.Info, $"GRPC Called CommandHandler_EnableWasteCure for sideDuty = {sideDuty}, topDuty = {topDuty}, responseCode = {(ResponseCode)response.ResponseCode}");
                return (ResponseCode)response.ResponseCode;
            }
            catch (RpcException e)
            {
                Logger.Log(LogLevel.Error, $"GRPC CommandHandler_EnableWasteCure for sideDuty = {sideDuty}, topDuty = {topDuty} - gRPC exception: {e}");
                return ResponseCode.Failed;
            }
        }

        public ResponseCode EnablePressVac(bool enabled)
        {
            try
            {
                var response = _stub.EnablePressVac(new BoolMessage { Message = enabled }, deadline: null);
                Logger.Log(LogLevel.Info, $"GRPC Called CommandHandler_EnablePressVac for enabled = {enabled}, responseCode = {(ResponseCode)response.ResponseCode}");
                return (ResponseCode)response.ResponseCode;
            }
            catch (RpcException e)
            {
                Logger.Log(LogLevel.Error, $"GRPC CommandHandler_EnablePressVac for enabled = {enabled} - gRPC exception: {e}");
                return ResponseCode.Failed;
            }
        }

        public ResponseCode SetPressvacValve(int valveIndex, bool on)
        {
            try
            {
                // Valve index and state travel together in one message, so one call switches
                // exactly one valve.
                var response = _stub.SetPressvacValve(new SetPressvacValveMessage { ValveIndex = valveIndex, On = on }, deadline: null);
                Logger.Log(LogLevel.Info, $"GRPC Called CommandHandler_SetPressvacValve for valveIndex = {valveIndex}, on = {on}, responseCode = {(ResponseCode)response.ResponseCode}");
                return (ResponseCode)response.ResponseCode;
            }
            catch (RpcException e)
            {
                Logger.Log(LogLevel.Error, $"GRPC CommandHandler_SetPressvacValve for valveIndex = {valveIndex}, on = {on} - gRPC exception: {e}");
                return ResponseCode.Failed;
            }
        }

        public ResponseCode PressvacPumpSpin(float rps)
        {
            try
            {
                // Same float to double widening as SpinAxis. The value goes in a DoubleMessage
                // instead of a dedicated request type, because the call needs no axis or index.
                var response = _stub.PressvacPumpSpin(new DoubleMessage { Message = (double)rps }, deadline: null);
                Logger.Log(LogLevel.Info, $"GRPC Called CommandHandler_PressvacPumpSpin for rps = {rps}, responseCode = {(ResponseCode)response.ResponseCode}");
                return (ResponseCode)response.ResponseCode;
            }
            catch (RpcException e)
            {
                Logger.Log(LogLevel.Error, $"GRPC CommandHandler_PressvacPumpSpin for rps = {rps} - gRPC exception: {e}");
                return ResponseCode.Failed;
            }
        }

        public ResponseCode SetHeaterSetpoints(float blockDegC, float preheaterDegC)
        {
            try
            {
                // The argument preheaterDegC is written to the message field PreheatDegC. Both
                // temperatures are widened from float to double, keeping the float's exact value
                // as in MoveAxis.
                var response = _stub.SetHeaterSetpoints(new SetHeaterSetpointsMessage { BlockDegC = (double)blockDegC, PreheatDegC = (double)preheaterDegC }, deadline: null);
                Logger.Log(LogLevel.Info, $"GRPC Called CommandHandler_SetHeaterSetpoints for blockDegC = {blockDegC}, preheaterDegC = {preheaterDegC}, responseCode = {(ResponseCode)response.ResponseCode}");
                return (ResponseCode)response.ResponseCode;
            }
            catch (RpcException e)
            {
                Logger.Log(LogLevel.Error, $"GRPC CommandHandler_SetHeaterSetpoints for blockDegC = {blockDegC}, preheaterDegC = {preheaterDegC} - gRPC exception: {e}");
                return ResponseCode.Failed;
            }
        }

        public ResponseCode MoveMaterialPump(int cartridge, int speed)
        {
            try
            {
                // The cartridge number is written into the generated field spelled Catridge; the
                // spelling must match the generated message for this to compile.
                var response = _stub.MoveMaterialPump(new MoveMaterialPumpMessage { Catridge = cartridge, Speed = speed }, deadline: null);
                Logger.Log(LogLevel.Info, $"GRPC Called CommandHandler_MoveMaterialPump for cartridge = {cartridge}, speed = {speed}, responseCode = {(ResponseCode)response.ResponseCode}");
                return (ResponseCode)response.ResponseCode;
            }
            catch (RpcException e)
            {
                Logger.Log(LogLevel.Error, $"GRPC CommandHandler_MoveMaterialPump for cartridge = {cartridge}, speed = {speed} - gRPC exception: {e}");
                return ResponseCode.Failed;
            }
        }

        public IServiceControlData GetServiceControlData()
        {
            try
            {
                var response = _stub.GetServiceControlData(new VoidMessage(), deadline: null);
                Logger.Log(LogLevel.Info, $"GRPC Called CommandHandler_GetServiceControlData");
                // Converts the reply with the BuildServiceControlData extension. Any exception
                // thrown during that conversion is not an RpcException and reaches the caller.
                return response.BuildServiceControlData();
            }
            catch (RpcException e)
            {
                Logger.Log(LogLevel.Error, $"GRPC CommandHandler_GetServiceControlData - gRPC exception: {e}");
                // On failure a default-constructed ServiceControlData is returned, so the caller
                // receives an object either way and must not rely on an exception to detect a lost
                // connection.
                return new Common.Services.ServiceControlData();
            }
        }

        public ResponseCode BeginService()
        {
            try
            {
                // BeginService and EndService keep no local flag. Pairing them, and rejecting an
                // EndService without a BeginService, is left to the caller and the server.
                var response = _stub.BeginService(new VoidMessage(), deadline: null);
                Logger.Log(LogLevel.Info, $"GRPC Called CommandHandler_BeginService, responseCode = {(ResponseCode)response.ResponseCode}");
                return (ResponseCode)response.ResponseCode;
            }
            catch (RpcException e)
            {
                Logger.Log(LogLevel.Error, $"GRPC CommandHandler_BeginService - gRPC exception: {e}");
                return ResponseCode.Failed;
            }
        }

        public ResponseCode EndService()
        {
            try
            {
                var response = _stub.EndService(new VoidMessage(), deadline: null);
                Logger.Log(LogLevel.Info, $"GRPC Called CommandHandler_EndService, responseCode = {(ResponseCode)response.ResponseCode}");
                return (ResponseCode)response.ResponseCode;
            }
            catch (RpcException e)
            {
                Logger.Log(LogLevel.Error, $"GRPC CommandHandler_EndService - gRPC exception: {e}");
                return ResponseCode.Failed;
            }
        }

        public ResponseCode EnableFan(int fan, int pwm)
        {
            try
            {
                // Fan number and PWM value are sent as given. Whatever the PWM scale is, it is
                // applied by the server, not checked here.
                var response = _stub.EnableFan(new EnableFanMessage { Fan = fan, Pwm = pwm }, deadline: null);
                Logger.Log(LogLevel.Info, $"GRPC Called CommandHandler_EnableFan for fan = {fan}, pwm = {pwm}, responseCode = {(ResponseCode)response.ResponseCode}");
                return (ResponseCode)response.ResponseCode;
            }
            catch (RpcException e)
            {
                Logger.Log(LogLevel.Error, $"GRPC CommandHandler_EnableFan for fan = {fan}, pwm = {pwm} - gRPC exception: {e}");
                return ResponseCode.Failed;
            }
        }
        public string GetSuperUserPasswordToken()
        {
            try
            {
                // This call omits the deadline argument, which takes the generated stub's default.
                // The token is returned as-is and is not written to the log; only the method name
                // is logged.
                var response = _stub.GetSuperUserPasswordToken(new VoidMessage());
                Logger.Log(LogLevel.Debug, $"GRPC Called GetSuperUserPasswordToken");
                return response.Message;
            }
            catch (RpcException e)
            {
                Logger.Log(LogLevel.Error, $"GRPC GetSuperUserPasswordToken - GetSuperUserPasswordToken failed, e.StatusCode = {e.StatusCode}");
                // An empty string is the failure value, so callers must treat an empty token as
                // "no token" instead of an exception being raised.
                return string.Empty;
            }
        }

        public IList <int> GetValidPumpIds()
        {
            try
            {
                var response = _stub.GetValidPumpIds(new VoidMessage(), deadline: null);
                Logger.Log(LogLevel.Info, $"GRPC Called CommandHandler_GetValidPumpIds, responseCode = {response.IntArray}");
                // The reply's repeated field is returned directly as the IList<int>, without
                // copying into a new list.
                return response.IntArray;
            }
            catch (RpcException e)
            {
                Logger.Log(LogLevel.Error, $"GRPC CommandHandler_GetValidPumpIds - gRPC exception: {e}");
                // On failure an empty list is returned, so an empty result can mean either that
                // the server reported no pumps or that the call failed; only the Error log
                // distinguishes them.
                return new List<int>();
            }
        }

        public ResponseCode StartBitRound()
        {
            try
            {
                // Sends an empty request and returns the server's code like the other
                // argument-free commands. Nothing here waits for the round it starts to finish.
                var response = _stub.StartBitRound(new VoidMessage(), deadline: null);
                Logger.Log(LogLevel.Info, $"GRPC Called CommandHandler_StartBitRound, responseCode = {(ResponseCode)response.ResponseCode}");
                return (ResponseCode)response.ResponseCode;
            }
            catch (RpcException e)
            {
                Logger.Log(LogLevel.Error, $"GRPC CommandHandler_StartBitRound - gRPC exception: {e}");
                return ResponseCode.Failed;
            }
        }

    }
}
