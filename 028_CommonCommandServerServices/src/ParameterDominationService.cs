/*
 * Exposes IParameterDomination over gRPC for materials, mode materials, print modes, rule
 * parameters, waveforms, error recoveries and Mrw entries, plus read-only calibrations and alert
 * actions. Each RPC converts the request with the imported Build helpers, calls the matching
 * IParameterDomination method, converts the result back, and returns an already completed task.
 * Add/update calls return the ids from the domain layer as an IntArrayMessage. Deletes identify
 * their target by a name string, a long value, or a To/From id pair, and reply with an empty
 * VoidMessage. None of the handlers catch exceptions, so a failure in the domain layer ends the
 * call with an error instead of a reply.
 */
using Common.DataAccess.Interfaces;
using Grpc.Core;
using Jaldetia.Common.Utilities.Logging;
using System;
using System.Threading.Tasks;
using static Common.CommandServer.Utilities.ClassToMessage;
using static Common.CommandServer.Utilities.MessageToClass;
using GalleNo;

namespace Common.CommandServer.Services
{
    public class ParameterDominationService : GalleNo.ParameterDominationService.ParameterDominationServiceBase
    {
        /// <summary>
        /// Set once from the constructor, which rejects null, so every RPC can call it without
        /// checking.
        /// </summary>
        private IParameterDomination _parameterDomination;

        public ParameterDominationService(IParameterDomination parameterDomination)
        {
            if (parameterDomination == null) { throw new ArgumentNullException(nameof(parameterDomination)); }

            _parameterDomination = parameterDomination;
        }

        /// <summary>
        /// The whole request array is converted first and then passed in a single call. The domain
        /// layer's returned ids go back unchanged, wrapped by BuildIntArrayMessage.
        /// </summary>
        public override Task<IntArrayMessage> AddUpdateMaterial(MaterialDataArrayMessage request, ServerCallContext context)
        {
            Logger.Log(LogLevel.Debug, "GRPC Received AddUpdateMaterial command");

            var materialDataArray = BuildMaterialDataArray(request);
            var ids = _parameterDomination.AddUpdateMaterial(materialDataArray);
            var message = BuildIntArrayMessage(ids);

            Logger.Log(LogLevel.Debug, "GRPC ended - Received AddUpdateMaterial command");

            return Task.FromResult(message);
        }

        public override Task<VoidMessage> DeleteMaterial(StringMessage request, ServerCallContext context)
        {
            // request.Message carries the material name. Because it is logged before the delete
            // runs, the debug log still shows the name when the delete throws.
            Logger.Log(LogLevel.Debug, $"GRPC Received DeleteMaterial command for materialName = {request.Message}");

            // The empty reply below is produced only if this call returns without throwing, so a
            // successful reply means the delete completed.
            _parameterDomination.DeleteMaterial(request.Message);

            return Task.FromResult(new VoidMessage());
        }

        public override Task<MaterialDataArrayMessage> GetMaterials(VoidMessage request, ServerCallContext context)
        {
            Logger.Log(LogLevel.Debug, "GRPC Received GetMaterials command");

            // The domain result is converted in one step, with no filtering or paging here.
            var materialDataArrayMessage = BuildMaterialDataArrayMessage(_parameterDomination.GetMaterials());
            return Task.FromResult(materialDataArrayMessage);
        }

        public override Task<IntArrayMessage> AddUpdateModeMaterial(ModeMaterialDataArrayWithBypassCacheMessage request,
            ServerCallContext context)
        {
            Logger.Log(LogLevel.Debug, "GRPC Received AddUpdateModeMaterial command");

            // The request wraps the array together with a BypassCache flag. The inner array is
            // unwrapped before conversion, and the flag is forwarded untouched as the second
            // argument.
            var modeMaterialDataArray = BuildModeMaterialDataArray(request.ModeMaterialDataArrayMessage);
            var ids = _parameterDomination.AddUpdateModeMaterial(modeMaterialDataArray, request.BypassCache);
            var message = BuildIntArrayMessage(ids);


            Logger.Log(LogLevel.Debug, "GRPC ended - Received AddUpdateModeMaterial command");

            return Task.FromResult(message);
        }

        public override Task<VoidMessage> DeleteModeMaterial(LongMessage request, ServerCallContext context)
        {
            // Mode materials are deleted by a long id, not by name like materials, print modes,
            // rule parameters and waveforms.
            Logger.Log(LogLevel.Debug, $"GRPC Received DeleteModeMaterial command for ID: {request.Message}");

            _parameterDomination.DeleteModeMaterial(request.Message);

            return Task.FromResult(new VoidMessage());
        }

        public override Task<ModeMaterialDataArrayMessage> GetModeMaterials(VoidMessage request, ServerCallContext context)
        {
            Logger.Log(LogLevel.Debug, "GRPC Received GetModeMaterials command");

            // Always passes false here, as GetWaveforms and GetCalibrations do. Only the two
            // add/update calls that take a BypassCache flag let the client choose that argument.
            var modeMaterialDataArrayMessage = BuildModeMaterialDataArrayMessage(_parameterDomination.GetModeMaterials(false));
            return Task.FromResult(modeMaterialDataArrayMessage);
        }

        public override Task<PrintModeDataArrayMessage> GetPrintModes(VoidMessage request, ServerCallContext context)
        {
            Logger.Log(LogLevel.Debug, "GRPC Received GetPrintModes command");

            var printModeDataArrayMessage = BuildPrintModeDataArrayMessage(_parameterDomination.GetPrintModes());
            return Task.FromResult(printModeDataArrayMessage);
        }

        public override Task<WaveformDataArrayMessage> GetWaveforms(VoidMessage request, ServerCallContext context)
        {
            Logger.Log(LogLevel.Debug, "GRPC Received GetWaveforms command");

            var waveformDataArrayMessage = BuildWaveformDataArrayMessage(_parameterDomination.GetWaveforms(false));
            return Task.FromResult(waveformDataArrayMessage);
        }

        public override Task<IntArrayMessage> AddUpdatePrintMode(PrintModeDataArrayMessage request, ServerCallContext context)
        {
            Logger.Log(LogLevel.Debug, "GRPC Received AddUpdatePrintMode command");

            // Same convert, store and return-ids pattern as AddUpdateMaterial.
            var printModeDataArray = BuildPrintModeDataArray(request);
            var ids = _parameterDomination.AddUpdatePrintMode(printModeDataArray);
            var message = BuildIntArrayMessage(ids);


            Logger.Log(LogLevel.Debug, "GRPC ended - Received AddUpdatePrintMode command");

            return Task.FromResult(message);
        }

        public override Task<VoidMessage> DeletePrintMode(StringMessage request, ServerCallContext context)
        {
            Logger.Log(LogLevel.Debug, $"GRPC Received DeletePrintMode command for printModeName = {request.Message}");

            // request.Message is the print mode name, taken directly from the client without any
            // check here.
            _parameterDomination.DeletePrintMode(request.Message);

            return Task.FromResult(new VoidMessage());
        }
        public override Task<IntArrayMessage> AddUpdateRuleParameter(RuleParameterDataArrayMessage request, ServerCallContext context)
        {
            Logger.Log(LogLevel.Debug, "GRPC Received AddUpdateRuleParameter command");

            // Rule parameters follow the same pattern, with no cache flag, unlike mode materials
            // and waveforms.
            var ruleParameterDataArray = BuildRuleParameterDataArray(request);
            var ids = _parameterDomination.AddUpdateRuleParameter(ruleParameterDataArray);
            var message = BuildIntArrayMessage(ids);


            Logger.Log(LogLevel.Debug, "GRPC ended - Received AddUpdateRuleParameter command");

            return Task.FromResult(message);
        }

        public override Task<VoidMessage> DeleteRuleParameter(StringMessage request, ServerCallContext context)
        {
            Logger.Log(LogLevel.Debug, $"GRPC Received DeleteRuleParameter command for ruleParameterName = {request.Message}");

            // The rule parameter is identified only by its name string.
            _parameterDomination.DeleteRuleParameter(request.Message);

            return Task.FromResult(new VoidMessage());
        }

        public override Task<RuleParameterDataArrayMessage> GetRuleParameters(VoidMessage request, ServerCallContext context)
        {
            Logger.Log(LogLevel.Debug, "GRPC Received GetRuleParameters command");

            var ruleParameterDataArrayMessage = BuildRuleParameterDataArrayMessage(_parameterDomination.GetRuleParameters());
            return Task.FromResult(ruleParameterDataArrayMessage);
        }

        public override Task<IntArrayMessage> AddUpdateWaveform(WaveformDataArrayWithBypassCacheMessage request,
            ServerCallContext context)
        {
            Logger.Log(LogLevel.Debug, "GRPC Received AddUpdateWaveform command");

            // Like AddUpdateModeMaterial, the inner waveform array is unwrapped, and the client's
            // BypassCache flag is passed alongside it.
            var waveformDataArray = BuildWaveformDataArray(request.WaveformDataArrayMessage);
            var ids = _parameterDomination.AddUpdateWaveform(waveformDataArray, request.BypassCache);
            var message = BuildIntArrayMessage(ids);


            Logger.Log(LogLevel.Debug, "GRPC ended - Received AddUpdateWaveform command");

            return Task.FromResult(message);
        }

        public override Task<VoidMessage> DeleteWaveform(StringMessage request, ServerCallContext context)
        {
            Logger.Log(LogLevel.Debug, $"GRPC Received DeleteWaveform command for waveformName = {request.Message}");

            // The waveform is identified by name, while AddUpdateWaveform identifies results by
            // the ids it returns.
            _parameterDomination.DeleteWaveform(request.Message);

            return Task.FromResult(new VoidMessage());
        }

        public override Task<CalibrationValueArray> GetCalibrations(VoidMessage request, ServerCallContext context)
        {
            Logger.Log(LogLevel.Debug, "GRPC Received GetCalibrations command");

            // The reply type is CalibrationValueArray, built by BuildCalibrationValuesArray; there
            // is no add or delete counterpart for calibrations in this service.
            var calibrationsMessage = BuildCalibrationValuesArray(_parameterDomination.GetCalibrations(false));
            return Task.FromResult(calibrationsMessage);
        }

        public override Task<IntArrayMessage> AddUpdateErrorRecovery(ErrorInStateRecoveryArrayMessage request, ServerCallContext context)
        {
            Logger.Log(LogLevel.Debug, "GRPC Received AddUpdateErrorRecovery command");

            // Error recoveries use the same convert, store and return-ids pattern, and are deleted
            // below by a long code.
            var recoveryArray = BuildErrorInStateRecoveryArray(request);
            var ids = _parameterDomination.AddUpdateErrorRecovery(recoveryArray);
            var message = BuildIntArrayMessage(ids);


            Logger.Log(LogLevel.Debug, "GRPC ended - Received AddUpdateErrorRecovery command");

            return Task.FromResult(message);
        }

        public override Task<VoidMessage> DeleteErrorRecovery(LongMessage request, ServerCallContext context)
        {
            Logger.Log(LogLevel.Debug, $"GRPC Received DeleteErrorRecovery command for code = {request.Message}");

            // request.Message here is the numeric code that the log line names, not an id returned
            // by AddUpdateErrorRecovery.
            _parameterDomination.DeleteErrorRecovery(request.Message);

            return Task.FromResult(new VoidMessage());
        }

        public override Task<ErrorInStateRecoveryArrayMessage> GetTheErrorRecoveries(VoidMessage request, ServerCallContext context)
        {
            Logger.Log(LogLevel.Debug, "GRPC Received GetTheErrorRecoveries command");

            var recoverysArray = _parameterDomination.GetTheErrorRecoveries();
            // The recoveries are fetched first, then converted in a separate step, with debug logs
            // around the pair.
            var data = BuildErrorInStateRecoveryArrayMessage(recoverysArray);


            Logger.Log(LogLevel.Debug, "GRPC ended - Received GetTheErrorRecoveries command");

            return Task.FromResult(data);
        }

        public override Task<IntArrayMessage> AddUpdateMrw(MrwDataArrayMessage request, ServerCallContext context)
        {
            Logger.Log(LogLevel.Debug, $"GRPC Received AddUpdateMrw command");

            // Mrw entries are converted and stored as a batch, and the ids come back as for the
            // other add/update calls.
            var mrwDataArray = BuildMrwDataArray(request);
            var ids = _parameterDomination.AddUpdateMrw(mrwDataArray);
            var message = BuildIntArrayMessage(ids);

            Logger.Log(LogLevel.Debug, $"GRPC ended - Received AddUpdateMrw command");

            return Task.FromResult(message);
        }

        public override Task<VoidMessage> DeleteMrw(ToFromIdMessage request, ServerCallContext context)
        {
            Logger.Log(LogLevel.Debug, $"GRPC Received DeleteMrw command for [materialToId = {request.ToId}, materialFromId = {request.FromId}]");

            // An Mrw entry is keyed by two material ids. ToId is passed first and FromId second,
            // matching the log text, so swapping them would address a different pair.
            _parameterDomination.DeleteMrw(request.ToId, request.FromId);

            return Task.FromResult(new VoidMessage());
        }

        public override Task<MrwDataArrayMessage> GetMrwData(VoidMessage request, ServerCallContext context)
        {
            Logger.Log(LogLevel.Debug, "GRPC Received GetMrwData command");

            var masks = _parameterDomination.GetMrwData();
            // The Mrw data read from the domain layer is converted as one array message.
            var data = BuildMrwDataArrayMessage(masks);

            Logger.Log(LogLevel.Debug, $"GRPC ended - GetMrwData command");

            return Task.FromResult(data);
        }
        public override Task<AlertActionsArray> GetAlertActions(VoidMessage request, ServerCallContext context)
        {
            Logger.Log(LogLevel.Debug, "GRPC Received GetAlertActions command");

            // Alert actions are read-only in this service, with no add, update or delete RPC.
            var masks = _parameterDomination.GetAlertActions();
            var data = BuildAlertActionsArray(masks);

            return Task.FromResult(data);
        }
    }
}
