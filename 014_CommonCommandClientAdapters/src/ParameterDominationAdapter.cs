/*
 * Wraps a generated gRPC client stub so the rest of the program can read, add or update, and
 * delete parameter tables as arrays of domain types: materials, mode materials, print modes,
 * waveforms, rule parameters, MRW data and error recoveries, plus read-only calibration and alert
 * action tables. The constructor builds the stub from a caller-supplied channel and then registers
 * the instance under IParameterDominationAdapter in a shared repository. Every method follows the
 * same path: log at Fine level, turn its arguments into a request message, make one blocking unary
 * call, and convert the reply through MessageToClass or into an int array. Exceptions from the
 * call or the conversions are caught and logged, then turned into a null return, or into nothing
 * for the void delete methods.
 */
using Jaldetia.Common.Utilities.MVVM;

using System;
using System.Linq;

using Common.CommandClient.Interfaces;
using Common.CommandServer.Utilities;
using Common.DataAccess.Entities;
using Common.Services.Interfaces;

using Google.Protobuf.WellKnownTypes;

using GalleNo;

using EmptyMessage = GalleNo.VoidMessage;

namespace Common.CommandClient.Adapters
{
	/// <summary>
	/// GRPC client of the parameter domination service
	/// </summary>
	public class ParameterDominationAdapter : DisposableModelBase, IParameterDominationAdapter
    {
        /// <summary>
        /// Readonly and set once in the constructor, so every method of an adapter talks through
        /// the same channel for its whole lifetime; reaching another server means building a new
        /// adapter with a different channel.
        /// </summary>
        private readonly ParameterDominationService.ParameterDominationServiceClient _stub;

        /// <summary>
        /// The channel comes from the caller and is only wrapped here; this constructor neither
        /// opens nor shuts it down, so its lifetime is decided by whoever created it.
        /// </summary>
        public ParameterDominationAdapter(Grpc.Core.Channel channel)
        {
            // Building the stub does not contact the server, so a wrong or unreachable channel
            // shows up only later, as an RpcException inside the first method called. The stub is
            // assigned before the repository registration that follows, so any code that fetches
            // this instance from the repository gets one whose stub is already set.
            _stub = new ParameterDominationService.ParameterDominationServiceClient(channel);

            //Register this instance to the repository
            Common.Utilities.InterfaceRepository.Add(typeof(IParameterDominationAdapter), this);
        }

        #region Parameter API

        /// <summary>
        /// Adds or updates a table of parameter of Materials
        /// </summary>
        /// <param name="materialDataArray"> Array of material data</param>
        public int[] AddUpdateMaterial(IMaterialData[] materialDataArray)
        {
            // The try covers both the request conversion and the call, so an error while building
            // the message is caught by the general handler just as a server error is caught by the
            // RpcException handler. On success two Fine entries are written and the server's int
            // array is returned; on failure one or two Error entries are written and null is
            // returned.
            try
            {
                // The Fine entry is written before any work, so every attempt leaves a trace even
                // when the request builder throws.
                Jaldetia.Common.Utilities.Logging.Logger.Log(Jaldetia.Common.Utilities.Logging.LogLevel.Fine, "GRPC ParameterDomination_AddUpdateMaterial called");
                // The whole batch is packed into one request, so it travels in a single RPC. The
                // reply's IntArray field is copied into a new int[] by Linq's ToArray, which never
                // returns null, so a null return from this method can only come from a catch
                // block. Example: a reply holding 7 and 9 yields new int[] { 7, 9 }, and an empty
                // reply yields an empty array rather than null.
                var result = _stub.AddUpdateMaterial(ClassToMessage.BuildMaterialDataArrayMessage(materialDataArray)).IntArray.ToArray();
                // This entry is written only after the reply has been converted, so a log that
                // shows "called" without "ended" points to a failure in the call or in the
                // conversion.
                Jaldetia.Common.Utilities.Logging.Logger.Log(Jaldetia.Common.Utilities.Logging.LogLevel.Fine, "GRPC ended - ParameterDomination_AddUpdateMaterial called");
                return result;
            }
            catch (Grpc.Core.RpcException ex)
            {
                // RpcException has to be caught before Exception because it derives from it; with
                // the two catch clauses swapped the code would not compile. The interpolated {ex}
                // writes ex.ToString(), so the exception's message and stack trace end up in this
                // single entry.
                Jaldetia.Common.Utilities.Logging.Logger.Log(Jaldetia.Common.Utilities.Logging.LogLevel.Error, $"GRPC Get ParameterDomination_AddUpdateMaterial - gRPC exception: {ex}");
                // The caller gets only null, with no status code; the gRPC status text exists only
                // in the log entry above.
                return null;
            }
            catch(Exception e)
            {
                // The general handler writes a fixed message and then the exception object as a
                // separate entry, so the two entries must be read together to know which method
                // failed and why.
                Jaldetia.Common.Utilities.Logging.Logger.Log(Jaldetia.Common.Utilities.Logging.LogLevel.Error, "Exception in ParameterDomination_AddUpdateMaterial");
                Jaldetia.Common.Utilities.Logging.Logger.Log(e);
                // The same null as the RPC failure path, so without the log a caller cannot tell a
                // transport or server error from a local conversion error.
                return null;
            }
        }

        /// <summary>
        /// Deletes material data of the specified material name
        /// </summary>
        /// <param name="materialName"> Material name </param>
        public void DeleteMaterial(string materialName)
        {
            // Delete methods return void and swallow the exception after logging, so calling code
            // cannot detect a failed delete; the only way to confirm it is to read the table
            // again, for example through GetMaterials.
            try
            {
                // Concatenating a null materialName produces the text with an empty name, so
                // building this log message does not throw on null input.
                Jaldetia.Common.Utilities.Logging.Logger.Log(Jaldetia.Common.Utilities.Logging.LogLevel.Fine, "GRPC ParameterDomination_DeleteMaterial called for materialName = " + materialName);
                // The name is the only key sent, and the reply message is discarded, so anything
                // the server returns is not used.
                _stub.DeleteMaterial(new StringMessage { Message = materialName });
            }
            catch (Grpc.Core.RpcException ex)
            {
                Jaldetia.Common.Utilities.Logging.Logger.Log(Jaldetia.Common.Utilities.Logging.LogLevel.Error, $"GRPC Get ParameterDomination_DeleteMaterial - gRPC exception: {ex}");
            }
            catch(Exception e)
            {
                Jaldetia.Common.Utilities.Logging.Logger.Log(Jaldetia.Common.Utilities.Logging.LogLevel.Error, "Exception in ParameterDomination_DeleteMaterial");
                Jaldetia.Common.Utilities.Logging.Logger.Log(e);
            }
        }

        /// <summary>
        /// Gets materials table (raw data) from the database.
        /// </summary>
        public IMaterialData[] GetMaterials()
        {
            // Every getter sends a fresh EmptyMessage, the alias for VoidMessage, because these
            // RPCs take no input, and the whole table comes back in one reply.
            try
            {
                Jaldetia.Common.Utilities.Logging.Logger.Log(Jaldetia.Common.Utilities.Logging.LogLevel.Fine, "GRPC ParameterDomination_GetMaterials called");
                // The reply goes straight into MessageToClass inside the same try, so a conversion
                // error ends in the general handler with null. Unlike the add/update methods, no
                // "ended" entry is written here, so a successful read leaves only the "called"
                // entry.
                return MessageToClass.BuildMaterialDataArray(_stub.GetMaterials(new EmptyMessage()));
            }
            catch (Grpc.Core.RpcException ex)
            {
                Jaldetia.Common.Utilities.Logging.Logger.Log(Jaldetia.Common.Utilities.Logging.LogLevel.Error, $"GRPC Get ParameterDomination_GetMaterials - gRPC exception: {ex}");
                // Failure is marked by null, not by an empty array, so callers have to check for
                // null before iterating the result.
                return null;
            }
            catch(Exception e)
            {
                Jaldetia.Common.Utilities.Logging.Logger.Log(Jaldetia.Common.Utilities.Logging.LogLevel.Error, "Exception in ParameterDomination_GetMaterials");
                Jaldetia.Common.Utilities.Logging.Logger.Log(e);
                return null;
            }
        }

        /// <summary>
        /// Adds or updates a table of parameter of Modematerials
        /// </summary>
        /// <param name="modeMaterialDataArray"> Array of mode material data</param>
        public int[] AddUpdateModeMaterial(IModeMaterialData[] modeMaterialDataArray, bool bypassCache = false)
        {
            // bypassCache defaults to false, so calls that pass only the array send false. The
            // flag is packed into the same request as the array by the WithBypassCache builder
            // rather than sent as a separate call.
            try
            {
                Jaldetia.Common.Utilities.Logging.Logger.Log(Jaldetia.Common.Utilities.Logging.LogLevel.Fine, "GRPC ParameterDomination_AddUpdateModeMaterial called");
                // The flag is the only extra input; the reply is handled as in AddUpdateMaterial,
                // copied from IntArray into a new int[].
                var result = _stub.AddUpdateModeMaterial(ClassToMessage.BuildModeMaterialDataArrayWithBypassCacheMessage(modeMaterialDataArray, bypassCache)).IntArray.ToArray();
                Jaldetia.Common.Utilities.Logging.Logger.Log(Jaldetia.Common.Utilities.Logging.LogLevel.Fine, "GRPC ended - ParameterDomination_AddUpdateModeMaterial called");
                return result;
            }
            catch (Grpc.Core.RpcException ex)
            {
                Jaldetia.Common.Utilities.Logging.Logger.Log(Jaldetia.Common.Utilities.Logging.LogLevel.Error, $"GRPC Get ParameterDomination_AddUpdateModeMaterial - gRPC exception: {ex}");
                return null;
            }
            catch(Exception e)
            {
                Jaldetia.Common.Utilities.Logging.Logger.Log(Jaldetia.Common.Utilities.Logging.LogLevel.Error, "Exception in ParameterDomination_AddUpdateModeMaterial");
                Jaldetia.Common.Utilities.Logging.Logger.Log(e);
                return null;
            }
        }
        
        /// <summary>
        /// Deletes mode material data of the specified ID
        /// </summary>
        /// <param name="id"> Mode material data ID on the server database</param>
        public void DeleteModeMaterial(long id)
        {
            try
            {
                // Interpolating a long cannot fail, so the ID always appears in this entry,
                // including values like 0 or negative IDs that the client does not check.
                Jaldetia.Common.Utilities.Logging.Logger.Log(Jaldetia.Common.Utilities.Logging.LogLevel.Fine, $"GRPC ParameterDomination_DeleteModeMaterial called for ID = {id}");
                // Mode materials are deleted by numeric ID wrapped in a LongMessage, while
                // materials, print modes, rule parameters and waveforms are deleted by name; an ID
                // that matches no row cannot be detected here because the reply is discarded.
                _stub.DeleteModeMaterial(new LongMessage { Message = id });
            }
            catch (Grpc.Core.RpcException ex)
            {
                Jaldetia.Common.Utilities.Logging.Logger.Log(Jaldetia.Common.Utilities.Logging.LogLevel.Error, $"GRPC Get ParameterDomination_DeleteModeMaterial - gRPC exception: {ex}");
            }
            catch(Exception e)
            {
                Jaldetia.Common.Utilities.Logging.Logger.Log(Jaldetia.Common.Utilities.Logging.LogLevel.Error, "Exception in ParametParameterDomination_DeleteModeMaterial");
                Jaldetia.Common.Utilities.Logging.Logger.Log(e);
            }
        }

        /// <summary>
        /// Gets mode materials table (raw data) from the database.
        /// </summary>
        public IModeMaterialData[] GetModeMaterials()
        {
            try
            {
                Jaldetia.Common.Utilities.Logging.Logger.Log(Jaldetia.Common.Utilities.Logging.LogLevel.Fine, "GRPC ParameterDomination_GetModeMaterials called");
                // Same contract as GetMaterials: a converted array on success, null after any
                // caught exception, and only a "called" entry in the log.
                return MessageToClass.BuildModeMaterialDataArray(_stub.GetModeMaterials(new EmptyMessage()));
            }
            catch (Grpc.Core.RpcException ex)
            {
                Jaldetia.Common.Utilities.Logging.Logger.Log(Jaldetia.Common.Utilities.Logging.LogLevel.Error, $"GRPC Get ParameterDomination_GetModeMaterials - gRPC exception: {ex}");
                return null;
            }
            catch(Exception e)
            {
                Jaldetia.Common.Utilities.Logging.Logger.Log(Jaldetia.Common.Utilities.Logging.LogLevel.Error, "Exception in ParameterDomination_GetModeMaterials");
                Jaldetia.Common.Utilities.Logging.Logger.Log(e);
                return null;
            }
        }

        /// <summary>
        /// Gets print modes table (raw data) from the database.
        /// </summary>
        public IPrintModeData[] GetPrintModes()
        {
            try
            {
                Jaldetia.Common.Utilities.Logging.Logger.Log(Jaldetia.Common.Utilities.Logging.LogLevel.Fine, "GRPC ParameterDomination_GetPrintModes called");
                // The print mode table is read in one call with no filter; any selection has to
                // happen on the returned array.
                return MessageToClass.BuildPrintModeDataArray(_stub.GetPrintModes(new EmptyMessage()));
            }
            catch (Grpc.Core.RpcException ex)
            {
                Jaldetia.Common.Utilities.Logging.Logger.Log(Jaldetia.Common.Utilities.Logging.LogLevel.Error, $"GRPC Get ParameterDomination_GetPrintModes - gRPC exception: {ex}");
                return null;
            }
            catch(Exception e)
            {
                Jaldetia.Common.Utilities.Logging.Logger.Log(Jaldetia.Common.Utilities.Logging.LogLevel.Error, "Exception in ParameterDomination_GetPrintModes");
                Jaldetia.Common.Utilities.Logging.Logger.Log(e);
                return null;
            }
        }

        /// <summary>
        /// Gets waveforms table (raw data) from the database.
        /// </summary>
        public IWaveformData[] GetWaveforms()
        {
            try
            {
                Jaldetia.Common.Utilities.Logging.Logger.Log(Jaldetia.Common.Utilities.Logging.LogLevel.Fine, "GRPC ParameterDomination_GetWaveforms called");
                // Waveforms come back through BuildWaveformDataArray in the same single-reply,
                // null-on-failure way as the other getters.
                return MessageToClass.BuildWaveformDataArray(_stub.GetWaveforms(new EmptyMessage()));
            }
            catch (Grpc.Core.RpcException ex)
            {
                Jaldetia.Common.Utilities.Logging.Logger.Log(Jaldetia.Common.Utilities.Logging.LogLevel.Error, $"GRPC Get ParameterDomination_GetWaveforms - gRPC exception: {ex}");
                return null;
            }
            catch(Exception e)
            {
                Jaldetia.Common.Utilities.Logging.Logger.Log(Jaldetia.Common.Utilities.Logging.LogLevel.Error, "Exception in ParameterDomination_GetWaveforms");
                Jaldetia.Common.Utilities.Logging.Logger.Log(e);
                return null;
            }
        }

        /// <summary>
        /// Adds or updates a table of print modes
        /// </summary>
        /// <param name="printModeDataArray"> Array of print mode data</param>
        public int[] AddUpdatePrintMode(IPrintModeData[] printModeDataArray)
        {            
            // Same shape as AddUpdateMaterial; among the add/update methods in this class, only
            // AddUpdateModeMaterial and AddUpdateWaveform take a bypassCache flag.
            try
            {
                Jaldetia.Common.Utilities.Logging.Logger.Log(Jaldetia.Common.Utilities.Logging.LogLevel.Fine, "GRPC ParameterDomination_AddUpdatePrintMode called");
                // The reply is copied into a new int[]; an empty batch that the server accepts
                // comes back as an empty array, still distinct from the null failure value.
                var result = _stub.AddUpdatePrintMode(ClassToMessage.BuildPrintModeDataArrayMessage(printModeDataArray)).IntArray.ToArray();
                Jaldetia.Common.Utilities.Logging.Logger.Log(Jaldetia.Common.Utilities.Logging.LogLevel.Fine, "GRPC ended - ParameterDomination_AddUpdatePrintMode called");
                return result;
            }
            catch (Grpc.Core.RpcException ex)
            {
                Jaldetia.Common.Utilities.Logging.Logger.Log(Jaldetia.Common.Utilities.Logging.LogLevel.Error, $"GRPC Get ParameterDomination_AddUpdatePrintMode - gRPC exception: {ex}");
                return null;
            }
            catch(Exception e)
            {
                Jaldetia.Common.Utilities.Logging.Logger.Log(Jaldetia.Common.Utilities.Logging.LogLevel.Error, "Exception in ParameterDomination_AddUpdatePrintMode");
                Jaldetia.Common.Utilities.Logging.Logger.Log(e);
                return null;
            }
        }

        /// <summary>
        /// Deletes print mode data of the specified print mode name
        /// </summary>
        /// <param name="printModeName"> Print mode name</param>
        public void DeletePrintMode(string printModeName)
        {
            try
            {
                Jaldetia.Common.Utilities.Logging.Logger.Log(Jaldetia.Common.Utilities.Logging.LogLevel.Fine, "GRPC ParameterDomination_DeletePrintMode called for printModeName = " + printModeName);
                // Print modes are keyed by name here, sent as a StringMessage like material and
                // waveform deletes.
                _stub.DeletePrintMode(new StringMessage { Message = printModeName });
            }
            catch (Grpc.Core.RpcException ex)
            {
                Jaldetia.Common.Utilities.Logging.Logger.Log(Jaldetia.Common.Utilities.Logging.LogLevel.Error, $"GRPC Get ParameterDomination_DeletePrintMode - gRPC exception: {ex}");
            }
            catch(Exception e)
            {
                Jaldetia.Common.Utilities.Logging.Logger.Log(Jaldetia.Common.Utilities.Logging.LogLevel.Error, "Exception in ParameterDomination_DeletePrintMode");
                Jaldetia.Common.Utilities.Logging.Logger.Log(e);
            }
        }

        /// <summary>
        /// Adds or updates a table of rule parameters
        /// </summary>
        /// <param name="ruleParameterDataArray"> Array of rule parameter data</param>
        public int[] AddUpdateRuleParameter(IRuleParameterData[] ruleParameterDataArray)
        {            
            try
            {
                Jaldetia.Common.Utilities.Logging.Logger.Log(Jaldetia.Common.Utilities.Logging.LogLevel.Fine, "GRPC ParameterDomination_AddUpdateRuleParameter called");
                // Rule parameters are written in a single batch request, and the int array from
                // the reply is returned unchanged in order.
                var result = _stub.AddUpdateRuleParameter(ClassToMessage.BuildRuleParameterDataArrayMessage(ruleParameterDataArray)).IntArray.ToArray();
                Jaldetia.Common.Utilities.Logging.Logger.Log(Jaldetia.Common.Utilities.Logging.LogLevel.Fine, "GRPC ended - ParameterDomination_AddUpdateRuleParameter called");
                return result;
            }
            catch (Grpc.Core.RpcException ex)
            {
                Jaldetia.Common.Utilities.Logging.Logger.Log(Jaldetia.Common.Utilities.Logging.LogLevel.Error, $"GRPC Get ParameterDomination_AddUpdateRuleParameter - gRPC exception: {ex}");
                return null;
            }
            catch(Exception e)
            {
                Jaldetia.Common.Utilities.Logging.Logger.Log(Jaldetia.Common.Utilities.Logging.LogLevel.Error, "Exception in ParameterDomination_AddUpdateRuleParameter");
                Jaldetia.Common.Utilities.Logging.Logger.Log(e);
                return null;
            }
        }

        /// <summary>
        /// Deletes rule parameter data of the specified rule parameter name
        /// </summary>
        /// <param name="ruleParameterName"> Rule parameter name</param>
        public void DeleteRuleParameter(string ruleParameterName)
        {
            try
            {
                Jaldetia.Common.Utilities.Logging.Logger.Log(Jaldetia.Common.Utilities.Logging.LogLevel.Fine, "GRPC ParameterDomination_DeleteRuleParameter called for ruleParameterName = " + ruleParameterName);
                // Deleted by name; as with the other deletes, a failure is visible only in the
                // log.
                _stub.DeleteRuleParameter(new StringMessage { Message = ruleParameterName });
            }
            catch (Grpc.Core.RpcException ex)
            {
                Jaldetia.Common.Utilities.Logging.Logger.Log(Jaldetia.Common.Utilities.Logging.LogLevel.Error, $"GRPC Get ParameterDomination_DeleteRuleParameter - gRPC exception: {ex}");
            }
            catch(Exception e)
            {
                Jaldetia.Common.Utilities.Logging.Logger.Log(Jaldetia.Common.Utilities.Logging.LogLevel.Error, "Exception in ParameterDomination_DeleteRuleParameter");
                Jaldetia.Common.Utilities.Logging.Logger.Log(e);
            }
        }

        /// <summary>
        /// Gets rule parameters table (raw data) from the database.
        /// </summary>
        public IRuleParameterData[] GetRuleParameters()
        {
            try
            {
                Jaldetia.Common.Utilities.Logging.Logger.Log(Jaldetia.Common.Utilities.Logging.LogLevel.Fine, "GRPC ParameterDomination_GetRuleParameters called");
                // Returns null after any caught exception, so callers have to distinguish null
                // from an empty rule parameter table.
                return MessageToClass.BuildRuleParameterDataArray(_stub.GetRuleParameters(new EmptyMessage()));
            }
            catch (Grpc.Core.RpcException ex)
            {
                Jaldetia.Common.Utilities.Logging.Logger.Log(Jaldetia.Common.Utilities.Logging.LogLevel.Error, $"GRPC Get ParameterDomination_GetRuleParameters - gRPC exception: {ex}");
                return null;
            }
            catch(Exception e)
            {
                Jaldetia.Common.Utilities.Logging.Logger.Log(Jaldetia.Common.Utilities.Logging.LogLevel.Error, "Exception in ParameterDomination_GetRuleParameters");
                Jaldetia.Common.Utilities.Logging.Logger.Log(e);
                return null;
            }
        }

        /// <summary>
        /// Adds or updates a table of waveforms
        /// </summary>
        /// <param name="waveformDataArray"> Array of waveform data</param>
        public int[] AddUpdateWaveform(IWaveformData[] waveformDataArray, bool bypassCache = false)
        {            
            try
            {
                Jaldetia.Common.Utilities.Logging.Logger.Log(Jaldetia.Common.Utilities.Logging.LogLevel.Fine, "GRPC ParameterDomination_AddUpdateWaveform called");
                // Worked case: AddUpdateWaveform(arr) sends bypassCache false, while
                // AddUpdateWaveform(arr, true) sends true inside the same request as the array.
                var result = _stub.AddUpdateWaveform(ClassToMessage.BuildWaveformDataArrayWithBypassCacheMessage(waveformDataArray, bypassCache)).IntArray.ToArray();
                Jaldetia.Common.Utilities.Logging.Logger.Log(Jaldetia.Common.Utilities.Logging.LogLevel.Fine, "GRPC ended - ParameterDomination_AddUpdateWaveform called");
                return result;
            }
            catch (Grpc.Core.RpcException ex)
            {
                Jaldetia.Common.Utilities.Logging.Logger.Log(Jaldetia.Common.Utilities.Logging.LogLevel.Error, $"GRPC Get ParameterDomination_AddUpdateWaveform - gRPC exception: {ex}");
                return null;
            }
            catch(Exception e)
            {
                Jaldetia.Common.Utilities.Logging.Logger.Log(Jaldetia.Common.Utilities.Logging.LogLevel.Error, "Exception in ParameterDomination_AddUpdateWaveform");
                Jaldetia.Common.Utilities.Logging.Logger.Log(e);
                return null;
            }
        }
        
        /// <summary>
        /// Deletes waveform data of a specified name
        /// </summary>
        /// <param name="waveformName"> Waveform name</param>
        public void DeleteWaveform(string waveformName)
        {
            try
            {
                Jaldetia.Common.Utilities.Logging.Logger.Log(Jaldetia.Common.Utilities.Logging.LogLevel.Fine, "GRPC ParameterDomination_DeleteWaveform called for waveformName = " + waveformName);
                // The reply is discarded, so a waveform name that does not exist on the server
                // looks the same to the caller as a successful delete.
                _stub.DeleteWaveform(new StringMessage { Message = waveformName });
            }
            catch (Grpc.Core.RpcException ex)
            {
                Jaldetia.Common.Utilities.Logging.Logger.Log(Jaldetia.Common.Utilities.Logging.LogLevel.Error, $"GRPC Get ParameterDomination_DeleteWaveform - gRPC exception: {ex}");
            }
            catch(Exception e)
            {
                Jaldetia.Common.Utilities.Logging.Logger.Log(Jaldetia.Common.Utilities.Logging.LogLevel.Error, "Exception in ParameterDomination_DeleteWaveform");
                Jaldetia.Common.Utilities.Logging.Logger.Log(e);
            }
        }

        /// <summary>
        /// Gets calibration table (raw data) from the database.
        /// </summary>
        public ICalibrationData[] GetCalibrations()
        {
            try
            {
                Jaldetia.Common.Utilities.Logging.Logger.Log(Jaldetia.Common.Utilities.Logging.LogLevel.Fine, "GRPC ParameterDomination_GetCalibrations called");
                // Calibrations and alert actions can only be read through this adapter; it has no
                // add, update or delete method for either table.
                return MessageToClass.BuildCalibrationDataArray(_stub.GetCalibrations(new EmptyMessage()));
            }
            catch (Grpc.Core.RpcException ex)
            {
                Jaldetia.Common.Utilities.Logging.Logger.Log(Jaldetia.Common.Utilities.Logging.LogLevel.Error, $"GRPC Get ParameterDomination_GetCalibrations - gRPC exception: {ex}");
                return null;
            }
            catch(Exception e)
            {
                Jaldetia.Common.Utilities.Logging.Logger.Log(Jaldetia.Common.Utilities.Logging.LogLevel.Error, "Exception in ParameterDomination_GetCalibrations");
                Jaldetia.Common.Utilities.Logging.Logger.Log(e);
                return null;
            }
        }

        /// <summary>
        /// Adds or updates a table of error recoveries
        /// </summary>
        /// <param name="errorRecoveryDataArray"> Array of error recovery data</param>
        public int[] AddUpdateErrorRecovery(ErrorInStateRecovery[] errorRecoveryDataArray)
        {
            try
            {
                Jaldetia.Common.Utilities.Logging.Logger.Log(Jaldetia.Common.Utilities.Logging.LogLevel.Fine, "GRPC ParameterDomination_AddUpdateErrorRecovery called");
                // Error recoveries are passed as concrete ErrorInStateRecovery objects rather than
                // through an interface like the other tables, and are packed into one request by
                // BuildErrorInStateRecoveryArrayMessage.
                var result = _stub.AddUpdateErrorRecovery(ClassToMessage.BuildErrorInStateRecoveryArrayMessage(errorRecoveryDataArray)).IntArray.ToArray();
                Jaldetia.Common.Utilities.Logging.Logger.Log(Jaldetia.Common.Utilities.Logging.LogLevel.Fine, "GRPC ended - ParameterDomination_AddUpdateErrorRecovery called");
                return result;
            }
            catch (Grpc.Core.RpcException ex)
            {
                Jaldetia.Common.Utilities.Logging.Logger.Log(Jaldetia.Common.Utilities.Logging.LogLevel.Error, $"GRPC Get ParameterDomination_AddUpdateErrorRecovery - gRPC exception: {ex}");
                return null;
            }
            catch(Exception e)
            {
                Jaldetia.Common.Utilities.Logging.Logger.Log(Jaldetia.Common.Utilities.Logging.LogLevel.Error, "Exception in ParameterDomination_AddUpdateErrorRecovery");
                Jaldetia.Common.Utilities.Logging.Logger.Log(e);
                return null;
            }
        }

        /// <summary>
        /// Deletes error recovery data
        /// </summary>
        /// <param name="code"> The error code</param>
        public void DeleteErrorRecovery(long code)
        {
            try
            {
                Jaldetia.Common.Utilities.Logging.Logger.Log(Jaldetia.Common.Utilities.Logging.LogLevel.Fine, $"GRPC ParameterDomination_DeleteErrorRecovery called for code = {code}");
                // The error code itself is the key, sent as a long in a LongMessage.
                _stub.DeleteErrorRecovery(new LongMessage { Message = code });
            }
            catch (Grpc.Core.RpcException ex)
            {
                Jaldetia.Common.Utilities.Logging.Logger.Log(Jaldetia.Common.Utilities.Logging.LogLevel.Error, $"GRPC Get ParameterDomination_DeleteErrorRecovery - gRPC exception: {ex}");
            }
            catch(Exception e)
            {
                Jaldetia.Common.Utilities.Logging.Logger.Log(Jaldetia.Common.Utilities.Logging.LogLevel.Error, "Exception in ParameterDomination_DeleteErrorRecovery");
                Jaldetia.Common.Utilities.Logging.Logger.Log(e);
            }
        }

        /// <summary>
        /// Gets all the error recoveries
        /// </summary>
        public ErrorInStateRecovery[] GetTheErrorRecoveries()
        {
            try
            {
                Jaldetia.Common.Utilities.Logging.Logger.Log(Jaldetia.Common.Utilities.Logging.LogLevel.Fine, "GRPC ParameterDomination_GetTheErrorRecoveries called");
                // The reply is kept in a local so the "ended" entry can be written between the RPC
                // and the conversion.
                var result = _stub.GetTheErrorRecoveries(new EmptyMessage());
                // Here "ended" is logged before conversion, so a conversion failure leaves
                // "called", "ended" and then the "Exception in" entries; in this method "ended"
                // proves only that the server replied.
                Jaldetia.Common.Utilities.Logging.Logger.Log(Jaldetia.Common.Utilities.Logging.LogLevel.Fine, "GRPC ended - ParameterDomination_GetTheErrorRecoveries called");
                return MessageToClass.BuildErrorInStateRecoveryArray(result);
            }
            catch (Grpc.Core.RpcException ex)
            {
                Jaldetia.Common.Utilities.Logging.Logger.Log(Jaldetia.Common.Utilities.Logging.LogLevel.Error, $"GRPC Get ParameterDomination_GetTheErrorRecoveries - gRPC exception: {ex}");
                return null;
            }
            catch(Exception e)
            {
                Jaldetia.Common.Utilities.Logging.Logger.Log(Jaldetia.Common.Utilities.Logging.LogLevel.Error, "Exception in ParameterDomination_GetTheErrorRecoveries");
                Jaldetia.Common.Utilities.Logging.Logger.Log(e);
                return null;
            }
        }




        /// <summary>
        /// Adds or updates a table of MRW Parameters
        /// </summary>
        /// <param name="mrwDataArray"> Array of MRW data</param>
        public int[] AddUpdateMrw(IMrwData[] mrwDataArray)
        {            
            try
            {
                Jaldetia.Common.Utilities.Logging.Logger.Log(Jaldetia.Common.Utilities.Logging.LogLevel.Fine, "GRPC ParameterDomination_AddUpdateMrw called");
                // MRW rows are written in one batch, and the reply handling matches the other
                // add/update methods.
                var result = _stub.AddUpdateMrw(ClassToMessage.BuildMrwDataArrayMessage(mrwDataArray)).IntArray.ToArray();
                Jaldetia.Common.Utilities.Logging.Logger.Log(Jaldetia.Common.Utilities.Logging.LogLevel.Fine, "GRPC ended - ParameterDomination_AddUpdateMrw called");
                return result;
            }
            catch (Grpc.Core.RpcException ex)
            {
                Jaldetia.Common.Utilities.Logging.Logger.Log(Jaldetia.Common.Utilities.Logging.LogLevel.Error, $"GRPC Get ParameterDomination_AddUpdateMrw - gRPC exception: {ex}");
                return null;
            }
            catch(Exception e)
            {
                Jaldetia.Common.Utilities.Logging.Logger.Log(Jaldetia.Common.Utilities.Logging.LogLevel.Error, "Exception in ParameterDomination_AddUpdateMrw");
                Jaldetia.Common.Utilities.Logging.Logger.Log(e);
                return null;
            }
        }

        /// <summary>
        /// Deletes MRW data of the specified material pair
        /// </summary>
        /// <param name="materialToId"> To material ID of material pair </param>
        /// <param name="materialFromId"> From material ID of material pair </param>
        public void DeleteMrw(int materialToId, int materialFromId)
        {
            try
            {
                Jaldetia.Common.Utilities.Logging.Logger.Log(Jaldetia.Common.Utilities.Logging.LogLevel.Fine, $"GRPC ParameterDomination_DeleteMrw called for [materialToId = {materialToId}, materialFromId = {materialFromId}]");
                // The parameters are mapped by name into the message. DeleteMrw(5, 3) sends ToId =
                // 5 and FromId = 3; swapping the arguments would send ToId = 3 and FromId = 5, a
                // different key, with no error raised.
                _stub.DeleteMrw(new ToFromIdMessage { ToId = materialToId, FromId = materialFromId });
            }
            catch (Grpc.Core.RpcException ex)
            {
                Jaldetia.Common.Utilities.Logging.Logger.Log(Jaldetia.Common.Utilities.Logging.LogLevel.Error, $"GRPC Get ParameterDomination_DeleteMrw - gRPC exception: {ex}");
            }
            catch(Exception e)
            {
                Jaldetia.Common.Utilities.Logging.Logger.Log(Jaldetia.Common.Utilities.Logging.LogLevel.Error, "Exception in ParameterDomination_DeleteMrw");
                Jaldetia.Common.Utilities.Logging.Logger.Log(e);
            }
        }

        /// <summary>
        /// Gets MRW data table (raw data) from the database.
        /// </summary>
        public IMrwData[] GetMrwData()
        {
            try
            {
                Jaldetia.Common.Utilities.Logging.Logger.Log(Jaldetia.Common.Utilities.Logging.LogLevel.Fine, "GRPC ParameterDomination_GetMrwData called");
                // As in GetTheErrorRecoveries, the reply is held in a local so that "ended" is
                // logged after the call but before conversion.
                var result = _stub.GetMrwData(new EmptyMessage());
                Jaldetia.Common.Utilities.Logging.Logger.Log(Jaldetia.Common.Utilities.Logging.LogLevel.Fine, "GRPC ended - ParameterDomination_GetMrwData called");
                // A failure here comes from the conversion only, because the server has already
                // replied; it is still caught by the general handler and returns null.
                return MessageToClass.BuildMrwDataArray(result);
            }
            catch (Grpc.Core.RpcException ex)
            {
                Jaldetia.Common.Utilities.Logging.Logger.Log(Jaldetia.Common.Utilities.Logging.LogLevel.Error, $"GRPC Get ParameterDomination_GetMrwData - gRPC exception: {ex}");
                return null;
            }
            catch(Exception e)
            {
                Jaldetia.Common.Utilities.Logging.Logger.Log(Jaldetia.Common.Utilities.Logging.LogLevel.Error, "Exception in ParameterDomination_GetMrwData");
                Jaldetia.Common.Utilities.Logging.Logger.Log(e);
                return null;
            }
        }




        /// <summary>
        /// Gets alert actions table (raw data) from the database.
        /// </summary>
        public IAlertActionData[] GetAlertActions()
        {
            try
            {
                Jaldetia.Common.Utilities.Logging.Logger.Log(Jaldetia.Common.Utilities.Logging.LogLevel.Fine, "GRPC ParameterDomination_GetAlertActions called");
                // Alert actions are read-only here and follow the same contract as the other
                // getters: a converted array on success, or null after any caught exception.
                return MessageToClass.BuildAlertActionDataArray(_stub.GetAlertActions(new EmptyMessage()));
            }
            catch (Grpc.Core.RpcException ex)
            {
                Jaldetia.Common.Utilities.Logging.Logger.Log(Jaldetia.Common.Utilities.Logging.LogLevel.Error, $"GRPC Get ParameterDomination_GetAlertActions - gRPC exception: {ex}");
                return null;
            }
            catch(Exception e)
            {
                Jaldetia.Common.Utilities.Logging.Logger.Log(Jaldetia.Common.Utilities.Logging.LogLevel.Error, "Exception in ParameterDomination_GetAlertActions");
                Jaldetia.Common.Utilities.Logging.Logger.Log(e);
                return null;
            }
        }

        #endregion
    }
}
