/*
 * Exposes a parameter manager over gRPC. Each override turns its request message into enum IDs or
 * business objects (via MessageToClass or plain casts), calls the matching method on the shared
 * IParameterManager, and wraps the result in a reply (via ClassToMessage or a small scalar
 * message). Every handler logs an Info line first and then works synchronously, returning an
 * already-completed task from Task.FromResult. Any exception from the manager or the converters is
 * therefore thrown straight out of the override rather than stored in the returned task. The
 * manager is fetched once in the constructor and reused for every call.
 */
using System;
using System.Threading.Tasks;
using Common.Business.Interfaces.Managers;
using Common.Services;
using Grpc.Core;
using Jaldetia.Common.Utilities.Logging;
using GalleNo;
using Common.Utilities;
using Common.CommandServer.Utilities;

namespace Common.CommandServer.Services
{
    public class ParameterManagerService : GalleNo.ParameterManagerService.ParameterManagerServiceBase
    {
        /// <summary>
        /// Set only in the constructor and never reassigned here; every handler delegates to it.
        /// </summary>
        private IParameterManager _parameterManager;

        public ParameterManagerService()
        {
            // If the repository yields null, construction fails with ArgumentNullException, so a
            // live service instance never holds a null manager.
            _parameterManager = InterfaceRepository.Get<IParameterManager>();

            if (_parameterManager == null)
                throw new ArgumentNullException(nameof(_parameterManager));
        }
        
        /// <summary>
        /// Converts the incoming parameter list into business objects and stores them, honouring
        /// BypassCache. The manager's result is converted to int and returned in ResponseCode.
        /// </summary>
        public override Task<ResponseCodeMessage> SetParameters(ParametersWithBypassCacheMessage request,
            ServerCallContext context)
        {
            Logger.Log(LogLevel.Info, "Received SetParameters command");

            return Task.FromResult(new ResponseCodeMessage()
            {
                ResponseCode =
                    (int)_parameterManager.SetParameters(MessageToClass.BuildParameters (request.ParametersMessage), request.BypassCache)
            });
        }

        /// <summary>
        /// Unlike the category variants, this takes no bypass flag and calls the manager's
        /// parameterless overload.
        /// </summary>
        public override Task<ParametersMessage> GetParameters(VoidMessage request, ServerCallContext context)
        {
            Logger.Log(LogLevel.Info, "Received GetParameters command");

            return Task.FromResult(
                ClassToMessage.BuildParameterMessage(_parameterManager.GetParameters()));
        }
        
        /// <summary>
        /// The integer category is cast straight to Category. C# does not range-check enum casts,
        /// so a number with no matching member still reaches the manager unchanged; the same holds
        /// for every cast to an enum below.
        /// </summary>
        public override Task<ParametersMessage> GetParametersByCategory(CategoryWithBypassCacheMessage request,
            ServerCallContext context)
        {
            Logger.Log(LogLevel.Info, $"Received GetParametersByCategory command for Category = {request.CategoryMessage.Category}, BypassCache = {request.BypassCache}");

            return Task.FromResult(ClassToMessage.BuildParameterMessage(
                _parameterManager.GetParameters((Category) request.CategoryMessage.Category, request.BypassCache)));
        }

        public override Task<ParametersMessage> GetParametersBySubcategory(CategoryWithBypassCacheMessage request,
            ServerCallContext context)
        {
            // The casts happen before logging, so the log prints member names, or the raw number
            // when no member matches. Both values come from the same CategoryMessage that the
            // category-only call uses.
            Category category = (Category)request.CategoryMessage.Category;
            SubCategory subCategory = (SubCategory) request.CategoryMessage.SubCategory;

            Logger.Log(LogLevel.Info, $"Received GetParametersBySubcategory command for Category = {category}, Subcategory = {subCategory}, BypassCache = {request.BypassCache}");
            
            return Task.FromResult(ClassToMessage.BuildParameterMessage(
                _parameterManager.GetParameters(category, subCategory, request.BypassCache)));
        }


        /// <summary>
        /// Returns the manager's integer for one parameter ID; this path has no bypass flag.
        /// </summary>
        public override Task<IntMessage> GetIntegerValue (ParameterIDMessage request,
            ServerCallContext context)
        {
            ParameterIDs id = (ParameterIDs) request.ParameterType;
            
            Logger.Log(LogLevel.Info, $"Received GetIntegerValue command for parameterId = {id}");
            
            return Task.FromResult(new IntMessage()
                {
                    Message =_parameterManager.GetIntegerValue(id)
                }
            );
        }

        /// <summary>
        /// Fetches the whole parameter record, whereas GetParameterValue returns only the value and
        /// also accepts BypassCache.
        /// </summary>
        public override Task<ParameterMessage> GetParameter(ParameterIDMessage request,
            ServerCallContext context)
        {
            ParameterIDs id = (ParameterIDs) request.ParameterType;

            Logger.Log(LogLevel.Info, $"Received GetParameter command for parameterId = {id}");

            return Task.FromResult(
             ClassToMessage.BuildParameterMessage(_parameterManager.GetParameter(id)));
        }

        public override Task<ParameterValueMessage> GetParameterValue (ParameterIDWithBypassCacheMessage request,
            ServerCallContext context)
        {
            ParameterIDs id = (ParameterIDs) request.ParameterIDMessage.ParameterType;

            Logger.Log(LogLevel.Info, $"Received GetParameterValue command for parameterId = {id}, bypassCache = {request.BypassCache}");

            return Task.FromResult(
                ClassToMessage.BuildParameterValueMessage(_parameterManager.GetParameterValue(id, request.BypassCache)));
        }

        /// <summary>
        /// Converts the manager's history for one ID into an array message.
        /// </summary>
        public override Task<ParametersHistoryArrayMessage> GetHistory (ParameterIDMessage request,
            ServerCallContext context)
        {
            ParameterIDs id = (ParameterIDs) request.ParameterType;
            
            Logger.Log(LogLevel.Info, $"Received GetHistory command for parameterId = {id}");
            
            return Task.FromResult(
                ClassToMessage.BuildParametersHistoryArrayMessage(_parameterManager.GetHistory(id)));
        }
        
        /// <summary>
        /// Builds the counters array from the whole request and returns the manager's result as an
        /// int code.
        /// </summary>
        public override Task<ResponseCodeMessage> SetCounters(MaintenanceCountersArray request,
            ServerCallContext context)
        {
            Logger.Log(LogLevel.Info, "Received SetCounters command");

            return Task.FromResult(
                new ResponseCodeMessage()
                {
                    ResponseCode = (int)_parameterManager .SetCounters ( MessageToClass.BuildCountersArray (request))
                });
        }

        public override Task<MaintenanceCountersArray> GetCounters (VoidMessage request,
            ServerCallContext context)
        {
            Logger.Log(LogLevel.Info, "Received GetCounters command");
            
            return Task.FromResult(ClassToMessage.BuildMaintenanceCounterArray(_parameterManager.GetCounters()));
        }

        /// <summary>
        /// The counter ID arrives as a plain IntMessage and is cast to CounterIDs without a range
        /// check.
        /// </summary>
        public override Task<MaintenanceCounter> GetCounter (IntMessage request,
            ServerCallContext context)
        {
            Logger.Log(LogLevel.Info, "Received GetCounter command");
            
            return Task.FromResult(ClassToMessage.BuildMaintenanceCounter(_parameterManager.GetCounter((CounterIDs) request.Message)));
        }

        /// <summary>
        /// Uses the same BuildCountersArray conversion as SetCounters but calls a different manager
        /// operation.
        /// </summary>
        public override Task<ResponseCodeMessage> ResetCounterClearAlert (MaintenanceCountersArray request,
            ServerCallContext context)
        {
            Logger.Log(LogLevel.Info, "Received ResetCounterClearAlert command");
            
            return Task.FromResult(
                new ResponseCodeMessage()
                {
                    ResponseCode = (int)_parameterManager .ResetCounterClearAlert(MessageToClass.BuildCountersArray (request))
                }
                );
        }

        /// <summary>
        /// The manager's integer result is passed back unchanged in IntMessage.Message.
        /// </summary>
        public override Task<IntMessage> AddUpdateCalibration (CalibrationValuesWithBypassCacheMessage request, ServerCallContext context)
        {
            Logger.Log(LogLevel.Info, "Received AddUpdateCalibration command");
            
            return Task.FromResult(new IntMessage()
            {
                Message = _parameterManager.AddUpdateCalibration(MessageToClass.BuildCalibrationData(request.CalibrationValues), request.BypassCache)
            });
        }

        /// <summary>
        /// Deletes by name and replies with an empty message. The reply carries no success flag, so
        /// a failure can only reach the client as an exception thrown from this method.
        /// </summary>
        public override Task<VoidMessage> DeleteCalibration (StringWithBypassCacheMessage request,
            ServerCallContext context)
        {
            Logger.Log(LogLevel.Info, $"Received DeleteCalibration command for calibrationName = {request.Name}, bypassCache = {request.BypassCache}");

            _parameterManager .DeleteCalibration (request.Name, request.BypassCache);
            
            return Task.FromResult(new VoidMessage { });
        }

        public override Task<CalibrationValueArray> GetCalibrationValues (VoidMessage request,
            ServerCallContext context)
        {
            Logger.Log(LogLevel.Info, "Received GetCalibrationValues command");
            
            // This call passes false, unlike the other calls, which take bypassCache from the
            // request.
            return Task.FromResult(ClassToMessage.BuildCalibrationValuesArray(_parameterManager.GetCalibrations(false)));
        }
        
        public override Task<VoidMessage> ClearDatabase(VoidMessage request,
            ServerCallContext context)
        {
            Logger.Log(LogLevel.Info, "Received ClearDatabase command");
            // The clear runs synchronously before the empty reply is built, so the client gets its
            // reply only after ClearDatabase returns.
            _parameterManager.ClearDatabase();
            
            return Task.FromResult(new VoidMessage { });
        }

    }
}
