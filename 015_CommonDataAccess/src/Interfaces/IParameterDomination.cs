/*
 * Extends the read-only domination access with writes. Each AddUpdate method takes an array of
 * records and returns an int array, and each Delete method removes one entry by the key its
 * signature names: a name, an id, a code or a material pair. Error recovery rows use the
 * ErrorInStateRecovery entity instead of a data interface.
 */
using Common.DataAccess.Entities;
using Common.Services.Interfaces;

namespace Common.DataAccess.Interfaces
{
    /// <summary>
    /// Reads and writes the domination tables and the error recovery table.
    /// </summary>
    public interface IParameterDomination : IParameterDominationAccess
    {
        /// <summary>
        /// Among the writes, bypassCache appears only on methods for mode materials, waveforms and
        /// calibrations, and it defaults to false.
        /// </summary>
        int[] AddUpdateModeMaterial(IModeMaterialData[] modeMaterialDataArray, bool bypassCache = false);
        void DeleteModeMaterial(long id);
        int[] AddUpdatePrintMode(IPrintModeData[] printModeDataArray);
        void DeletePrintMode(string printModeName);
        int[] AddUpdateMrw(IMrwData[] mrwDataArray);
        /// <summary>
        /// The target material id comes before the source id, the same order that
        /// GetMrwAccordingIds uses.
        /// </summary>
        void DeleteMrw(int materialToId, int materialFromId);
        int[] AddUpdateMaterial(IMaterialData[] materialDataArray);
        void DeleteMaterial(string materialName);
        IMaterialData GetMaterialByLicenseName(string materialLicenseName);
        int[] AddUpdateWaveform(IWaveformData[] waveformDataArray, bool bypassCache = false);
        void DeleteWaveform(string waveformName);
        int[] AddUpdateCalibration(ICalibrationData[] calibrationDataArray, bool bypassCache = false);
        /// <summary>
        /// Unlike AddUpdateCalibration, this takes a single record and returns a single int.
        /// </summary>
        int UpdateCalibration(ICalibrationData calibrationData, bool bypassCache = false);
        void DeleteCalibration(string calibrationName, bool bypassCache = false);
        int[] AddUpdateRuleParameter(IRuleParameterData[] ruleParameterDataArray);
        void DeleteRuleParameter(string parameterName);
        int[] AddUpdateErrorRecovery(ErrorInStateRecovery[] errorRecoveryDataArray);
        void DeleteErrorRecovery(long code);
        ErrorInStateRecovery[] GetTheErrorRecoveries();
    }
}
