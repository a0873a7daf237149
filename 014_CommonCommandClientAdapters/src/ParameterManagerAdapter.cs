/*
 * Forwards parameter, counter and calibration operations to a remote gRPC parameter service
 * through a single generated client stub that the constructor creates. Each public method builds a
 * request message, either inline or through the ClassToMessage helpers, makes a blocking call on
 * the stub, and turns the reply into domain objects with the MessageToClass helpers. No exception
 * leaves a method: RpcException and any other exception are logged and mapped to a fallback
 * result, which is null for objects and arrays, 0 or -1 for integers, ResponseCode.Exception for
 * writes, and nothing for void calls. The only state is the stub, so calls are independent and can
 * be made in any order once the constructor has run.
 */
using Common.CommandClient.Interfaces;
using Common.DataAccess.Entities;
using Common.Services;
using Common.Services.Interfaces;
using Google.Protobuf.WellKnownTypes;
using Grpc.Core;
using Jaldetia.Common.Utilities.Logging;
using Jaldetia.Common.Utilities.MVVM;
using System;
using static GalleNo.ParameterManagerService;

namespace Common.CommandClient.Adapters
{
    /// <summary>
    /// Has no fields besides the stub, and each method is one request and reply with no caching or
    /// retry in this class; any cache is reached only through the bypassCache flag passed to the
    /// service.
    /// </summary>
    public class ParameterManagerAdapter : DisposableModelBase, IParameterManagerAdapter
    {
        // client stub
        private ParameterManagerServiceClient _stub;

        /// <summary>
        /// Constructor - initializes the client stub
        /// </summary>
        /// <param name="channel"></param>
        public ParameterManagerAdapter(Channel channel)
        {
            // initializes the client stub
            _stub = new ParameterManagerServiceClient(channel);

            // Registration comes after the stub is assigned, so whatever reads this instance back
            // from the repository under the IParameterManagerAdapter key gets an adapter that can
            // already make calls.
            Utilities.InterfaceRepository.Add(typeof(IParameterManagerAdapter), this);
        }

        ///<inheritdoc/>  
        public IParameter[] GetParameters()
        {
            try
            {
                Logger.Log(Jaldetia.Common.Utilities.Logging.LogLevel.Debug, "GRPC Called ParameterManager_GetParameters");
                // The call takes no arguments, so an empty message is sent and the service returns
                // every parameter.
                GalleNo.VoidMessage request = new();
                var res = _stub.GetParameters(request);
                // The reply is converted to IParameter objects here; on failure the method returns
                // null instead, so callers should check for null before iterating.
                return CommandServer.Utilities.MessageToClass.BuildParameters(res);
            }
            catch (RpcException ex)
            {
                Logger.Log(Jaldetia.Common.Utilities.Logging.LogLevel.Error, $"GRPC ParameterManager_GetParameters - gRPC exception: {ex}");
                // Transport failures such as an unreachable server or a deadline end here; the
                // full exception text goes to the log and the caller only sees null.
                return null;
            }
            catch (Exception ex)
            {
                // Any non-gRPC failure, for example one raised while converting the reply, is
                // logged in two entries: a fixed message, then the exception itself.
                Logger.Log(Jaldetia.Common.Utilities.Logging.LogLevel.Error, "Exception in ParameterManager_GetParameters");
                Logger.Log(ex);
                return null;
            }
        }

        ///<inheritdoc/>  
        public IParameter[] GetParameters(Category category, SubCategory subCategory, bool bypassCache = false)
        {
            try
            {
                Logger.Log(Jaldetia.Common.Utilities.Logging.LogLevel.Debug, $"GRPC Called ParameterManager_GetParameters for Category = {category}, subCategory = {subCategory}, bypassCache = {bypassCache}");
                // Both enums are sent as their integer values inside a nested CategoryMessage. For
                // example, a category with value 3 and a subcategory with value 5 go out as
                // Category = 3, SubCategory = 5, together with the bypass flag.
                GalleNo.CategoryWithBypassCacheMessage request = new GalleNo.CategoryWithBypassCacheMessage() { CategoryMessage = new GalleNo.CategoryMessage { Category = (int)category, SubCategory = (int)subCategory }, BypassCache = bypassCache };
                var res = _stub.GetParametersBySubcategory(request);
                return CommandServer.Utilities.MessageToClass.BuildParameters(res);
            }
            catch (RpcException ex)
            {
                Logger.Log(Jaldetia.Common.Utilities.Logging.LogLevel.Error, $"GRPC ParameterManager_GetParameters - gRPC exception: {ex}");
                return null;
            }
            catch (Exception ex)
            {
                Logger.Log(Jaldetia.Common.Utilities.Logging.LogLevel.Error, "Exception in ParameterManager_GetParameters");
                Logger.Log(ex);
                return null;
            }
        }

        ///<inheritdoc/>  
        public IParameter[] GetParameters(Category category, bool bypassCache = false)
        {
            try
            {
                Logger.Log(Jaldetia.Common.Utilities.Logging.LogLevel.Debug, $"GRPC Called ParameterManager_GetParameters for Category = {category}, bypassCache = {bypassCache}");
                // Only Category is set, so SubCategory keeps its protobuf default of 0; this
                // overload calls GetParametersByCategory instead of GetParametersBySubcategory.
                GalleNo.CategoryWithBypassCacheMessage request = new GalleNo.CategoryWithBypassCacheMessage() { CategoryMessage = new GalleNo.CategoryMessage { Category = (int)category }, BypassCache = bypassCache };
                var res = _stub.GetParametersByCategory(request);
                return CommandServer.Utilities.MessageToClass.BuildParameters(res);
            }
            catch (RpcException ex)
            {
                Logger.Log(Jaldetia.Common.Utilities.Logging.LogLevel.Error, $"GRPC ParameterManager_GetParameters - gRPC exception: {ex}");
                return null;
            }
            catch (Exception ex)
            {
                Logger.Log(Jaldetia.Common.Utilities.Logging.LogLevel.Error, "Exception in ParameterManager_GetParameters");
                Logger.Log(ex);
                return null;
            }
        }

        ///<inheritdoc/>  
        public int GetIntegerValue(ParameterIDs parameterType)
        {
            try
            {
                Logger.Log(Jaldetia.Common.Utilities.Logging.LogLevel.Debug, $"GRPC Called ParameterManager_GetIntegerValue for parameterId = {parameterType}");
                // The parameter id travels as the integer value of the ParameterIDs enum.
                GalleNo.ParameterIDMessage request = new GalleNo.ParameterIDMessage { ParameterType = (int)parameterType };
                var res = _stub.GetIntegerValue(request);
                // The integer comes straight from the reply's Message field with no conversion
                // helper.
                return res.Message;
            }
            catch (RpcException ex)
            {
                Logger.Log(Jaldetia.Common.Utilities.Logging.LogLevel.Error, $"GRPC ParameterManager_GetIntegerValue - gRPC exception: {ex}");
                // A failure returns 0, which the return value alone does not tell apart from a
                // parameter that really holds 0; the log records the cause.
                return 0;
            }
            catch (Exception ex)
            {
                Logger.Log(Jaldetia.Common.Utilities.Logging.LogLevel.Error, "Exception in ParameterManager_GetIntegerValue");
                Logger.Log(ex);
                return 0;
            }
        }

        ///<inheritdoc/>  
        public IParameter GetParameter(ParameterIDs parameterType)
        {
            try
            {
                Logger.Log(Jaldetia.Common.Utilities.Logging.LogLevel.Debug, $"GRPC Called ParameterManager_GetParameter for parameterId = {parameterType}");
                GalleNo.ParameterIDMessage request = new GalleNo.ParameterIDMessage { ParameterType = (int)parameterType };
                // Unlike GetValue, this request has no bypass flag, so the caller cannot ask the
                // service to skip its cache.
                var res = _stub.GetParameter(request);
                return CommandServer.Utilities.MessageToClass.BuildParameter(res);
            }
            catch (RpcException ex)
            {
                Logger.Log(Jaldetia.Common.Utilities.Logging.LogLevel.Error, $"GRPC ParameterManager_GetParameter - gRPC exception: {ex}");
                return null;
            }
            catch (Exception ex)
            {
                Logger.Log(Jaldetia.Common.Utilities.Logging.LogLevel.Error, "Exception in ParameterManager_GetParameter");
                Logger.Log(ex);
                return null;
            }
        }

        ///<inheritdoc/>  
        public object GetValue(ParameterIDs parameterType, bool bypassCache = false)
        {
            try
            {
                Logger.Log(Jaldetia.Common.Utilities.Logging.LogLevel.Debug, $"GRPC Called ParameterManager_GetValue for parameterId = {parameterType}, bypassCache = {bypassCache}");
                // The id is wrapped in a ParameterIDMessage and paired with the bypass flag in a
                // separate outer message.
                GalleNo.ParameterIDWithBypassCacheMessage request = new() { ParameterIDMessage = new GalleNo.ParameterIDMessage() { ParameterType = (int)parameterType }, BypassCache = bypassCache };
                var res = _stub.GetParameterValue(request);
                // BuildValue returns an untyped object, so callers must cast it to the type they
                // expect for that parameter.
                return CommandServer.Utilities.MessageToClass.BuildValue(res);
            }
            catch (RpcException ex)
            {
                Logger.Log(Jaldetia.Common.Utilities.Logging.LogLevel.Error, $"GRPC ParameterManager_GetValue - gRPC exception: {ex}");
                return null;
            }
            catch (Exception ex)
            {
                Logger.Log(Jaldetia.Common.Utilities.Logging.LogLevel.Error, "Exception in ParameterManager_GetValue");
                Logger.Log(ex);
                return null;
            }
        }

        ///<inheritdoc/>  
        public ResponseCode SetParameters(IParameter[] parameters, bool bypassCache = false)
        {
            try
            {
                Logger.Log(Jaldetia.Common.Utilities.Logging.LogLevel.Debug, "GRPC ParameterManager_SetParameters called");
                // ClassToMessage packs the whole array together with the bypass flag into one
                // request, so every parameter goes to the service in a single call.
                var res = _stub.SetParameters(CommandServer.Utilities.ClassToMessage.BuildParametersWithBypassCacheMessage(parameters, bypassCache));
                // The reply's numeric code is cast to ResponseCode; a C# enum cast does not check
                // that the number is a defined member.
                return (ResponseCode)res.ResponseCode;
            }
            catch (RpcException ex)
            {
                Logger.Log(Jaldetia.Common.Utilities.Logging.LogLevel.Error, $"GRPC Get ParameterManager_SetParameters - gRPC exception: {ex}");
                // Transport failures and local failures both come back as ResponseCode.Exception,
                // so the code alone does not show which one happened.
                return ResponseCode.Exception;
            }
            catch (Exception ex)
            {
                Logger.Log(Jaldetia.Common.Utilities.Logging.LogLevel.Error, "Exception in ParameterManager_SetParameters");
                Logger.Log(ex);
                return ResponseCode.Exception;
            }
        }


        ///<inheritdoc/>  
        public ParametersHistory[] GetHistory(ParameterIDs parameterType)
        {
            try
            {
                Logger.Log(Jaldetia.Common.Utilities.Logging.LogLevel.Debug, $"GRPC Called ParameterManager_GetHistory for parameterId = {parameterType}");
                // History is requested by parameter id only, with no bypass flag.
                GalleNo.ParameterIDMessage request = new GalleNo.ParameterIDMessage { ParameterType = (int)parameterType };
                var res = _stub.GetHistory(request);
                // The reply is turned into an array of ParametersHistory entities; null is
                // returned instead if the call or the conversion fails.
                return CommandServer.Utilities.MessageToClass.BuildParametersHistoryArray(res);
            }
            catch (RpcException ex)
            {
                Logger.Log(Jaldetia.Common.Utilities.Logging.LogLevel.Error, $"GRPC ParameterManager_GetHistory - gRPC exception: {ex}");
                return null;
            }
            catch (Exception ex)
            {
                Logger.Log(Jaldetia.Common.Utilities.Logging.LogLevel.Error, "Exception in ParameterManager_GetHistory");
                Logger.Log(ex);
                return null;
            }
        }

        ///<inheritdoc/>  
        public ResponseCode SetCounters(ICounter[] counters)
        {

            try
            {
                Logger.Log(Jaldetia.Common.Utilities.Logging.LogLevel.Debug, "GRPC Called ParameterManager_SetCounters");
                // The counters are serialized with BuildMaintenanceCounterArray, the same builder
                // that ResetCounterClearAlert uses; only the remote method differs.
                var res = _stub.SetCounters(CommandServer.Utilities.ClassToMessage.BuildMaintenanceCounterArray(counters));
                return (ResponseCode)res.ResponseCode;
            }
            catch (RpcException ex)
            {
                Logger.Log(Jaldetia.Common.Utilities.Logging.LogLevel.Error, $"GRPC ParameterManager_SetCounters - gRPC exception: {ex}");
                return ResponseCode.Exception;
            }
            catch (Exception ex)
            {
                Logger.Log(Jaldetia.Common.Utilities.Logging.LogLevel.Error, "Exception in ParameterManager_SetCounters");
                Logger.Log(ex);
                return ResponseCode.Exception;
            }
        }

        ///<inheritdoc/>  

        public ICounter GetCounter(CounterIDs counterType)
        {
            try
            {
                Logger.Log(Jaldetia.Common.Utilities.Logging.LogLevel.Debug, $"GRPC Called ParameterManager_GetCounter for counterID = {counterType}");
                // A counter id is sent in a generic IntMessage, while parameter ids use the
                // dedicated ParameterIDMessage.
                GalleNo.IntMessage request = new GalleNo.IntMessage { Message = (int)counterType };
                var res = _stub.GetCounter(request);
                return CommandServer.Utilities.MessageToClass.BuildCounter(res);
            }
            catch (RpcException ex)
            {
                Logger.Log(Jaldetia.Common.Utilities.Logging.LogLevel.Error, $"GRPC ParameterManager_GetCounter - gRPC exception: {ex}");
                return null;
            }
            catch (Exception ex)
            {
                Logger.Log(Jaldetia.Common.Utilities.Logging.LogLevel.Error, "Exception in ParameterManager_GetCounter");
                Logger.Log(ex);
                return null;
            }
        }

        ///<inheritdoc/>
        public ICounter[] GetCounters()
        {
            try
            {
                Logger.Log(Jaldetia.Common.Utilities.Logging.LogLevel.Debug, "GRPC Called ParameterManager_GetCounters");

                GalleNo.VoidMessage request = new();
                var res = _stub.GetCounters(request);
                // BuildCountersArray converts the reply into ICounter objects; null marks a
                // failure.
                return CommandServer.Utilities.MessageToClass.BuildCountersArray(res);
            }
            catch (RpcException ex)
            {
                Logger.Log(Jaldetia.Common.Utilities.Logging.LogLevel.Error, $"GRPC ParameterManager_GetCounters - gRPC exception: {ex}");
                return null;
            }
            catch (Exception ex)
            {
                Logger.Log(Jaldetia.Common.Utilities.Logging.LogLevel.Error, "Exception in ParameterManager_GetCounters");
                Logger.Log(ex);
                return null;
            }
        }


        ///<inheritdoc/>
        public ResponseCode ResetCounterClearAlert(ICounter[] counters)
        {
            try
            {
                Logger.Log(Jaldetia.Common.Utilities.Logging.LogLevel.Debug, "GRPC Called ParameterManager_ResetCounterClearAlert");

                // The request is built before the call, so an exception thrown while serializing
                // is caught by the general handler and reported as ResponseCode.Exception.
                var request = CommandServer.Utilities.ClassToMessage.BuildMaintenanceCounterArray(counters);

                var res = _stub.ResetCounterClearAlert(request);
                // The service's answer for the reset is passed back as a ResponseCode, cast in the
                // same way as in SetCounters.
                return (ResponseCode)res.ResponseCode;
            }
            catch (RpcException ex)
            {
                Logger.Log(Jaldetia.Common.Utilities.Logging.LogLevel.Error, $"GRPC ParameterManager_ResetCounterClearAlert - gRPC exception: {ex}");
                return ResponseCode.Exception;
            }
            catch (Exception ex)
            {
                Logger.Log(Jaldetia.Common.Utilities.Logging.LogLevel.Error, "Exception in ParameterManager_ResetCounterClearAlert");
                Logger.Log(ex);
                return ResponseCode.Exception;
            }
        }


        ///<inheritdoc/>
        public int AddUpdateCalibration(ICalibrationData calibrationData, bool bypassCache = false)
        {
            try
            {
                Logger.Log(Jaldetia.Common.Utilities.Logging.LogLevel.Debug, "GRPC Called ParameterManager_AddUpdateCalibration");

                // The calibration data and the bypass flag are packed together by ClassToMessage.
                var request = CommandServer.Utilities.ClassToMessage.BuildCalibrationValuesWithBypassCacheMessage(calibrationData, bypassCache);
                var res = _stub.AddUpdateCalibration(request);
                // The reply's integer is returned unchanged; -1 is reserved here for failure.
                return res.Message;
            }
            catch (RpcException ex)
            {
                Logger.Log(Jaldetia.Common.Utilities.Logging.LogLevel.Error, $"GRPC ParameterManager_AddUpdateCalibration - gRPC exception: {ex}");
                // Both failure paths return -1, so callers can tell a failed call from any value
                // the service sends back, as long as the service never sends -1 itself.
                return -1;
            }
            catch (Exception ex)
            {
                Logger.Log(Jaldetia.Common.Utilities.Logging.LogLevel.Error, "Exception in ParameterManager_AddUpdateCalibration");
                Logger.Log(ex);
                return -1;
            }
        }


        ///<inheritdoc/>
        public void DeleteCalibration(string calibrationName, bool bypassCache = false)
        {
            try
            {
                Logger.Log(Jaldetia.Common.Utilities.Logging.LogLevel.Debug, "GRPC Called ParameterManager_DeleteCalibration");

                // The calibration is named by a string, together with the bypass flag; the reply
                // of the call is discarded.
                GalleNo.StringWithBypassCacheMessage request = new() { Name = calibrationName, BypassCache = bypassCache };
                _stub.DeleteCalibration(request);
            }
            catch (RpcException ex)
            {
                // The method returns nothing, so a failed delete is visible only in the log and
                // the caller carries on unaware.
                Logger.Log(Jaldetia.Common.Utilities.Logging.LogLevel.Error, $"GRPC ParameterManager_DeleteCalibration - gRPC exception: {ex}");
            }
            catch (Exception ex)
            {
                Logger.Log(Jaldetia.Common.Utilities.Logging.LogLevel.Error, "Exception in ParameterManager_DeleteCalibration");
                Logger.Log(ex);
            }

        }

        ///<inheritdoc/>
        public ICalibrationData[] GetCalibrations()
        {
            try
            {
                Logger.Log(Jaldetia.Common.Utilities.Logging.LogLevel.Debug, "GRPC Called ParameterManager_GetCalibrations");

                // The empty request is target-typed from the parameter type of
                // GetCalibrationValues, and the reply is converted in the same expression.
                return CommandServer.Utilities.MessageToClass.BuildCalibrationDataArray(_stub.GetCalibrationValues(new()));
            }
            catch (RpcException ex)
            {
                Logger.Log(Jaldetia.Common.Utilities.Logging.LogLevel.Error, $"GRPC ParameterManager_GetCalibrations - gRPC exception: {ex}");
                return null;
            }
            catch (Exception ex)
            {
                Logger.Log(Jaldetia.Common.Utilities.Logging.LogLevel.Error, "Exception in ParameterManager_GetCalibrations");
                Logger.Log(ex);
                return null;
            }
        }


        ///<inheritdoc/>
        public void ClearDatabase()
        {
            try
            {
                Logger.Log(Jaldetia.Common.Utilities.Logging.LogLevel.Debug, "GRPC Called ParameterManager_ClearDatabase");
                GalleNo.VoidMessage request = new GalleNo.VoidMessage();
                // The call's reply is ignored, and like DeleteCalibration, any failure is only
                // logged and never reported to the caller.
                _stub.ClearDatabase(request);
            }
            catch (RpcException ex)
            {
                Logger.Log(Jaldetia.Common.Utilities.Logging.LogLevel.Error, $"GRPC ParameterManager_ClearDatabase - gRPC exception: {ex}");
            }
            catch (Exception ex)
            {
                Logger.Log(Jaldetia.Common.Utilities.Logging.LogLevel.Error, "Exception in ParameterManager_ClearDatabase");
                Logger.Log(ex);
            }
        }
        
    }
}
