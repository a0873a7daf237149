/*
 * Declares lookups over the tables that drive printing. Each kind of record can be fetched singly,
 * by name or id, or all at once as an array. MRW data can also be queried by a material pair or by
 * target material alone.
 */
using Common.Services.Interfaces;

namespace Common.DataAccess.Interfaces
{
    /// <summary>
    /// Reads the tables that dominate printing: mode-materials, materials, print modes, waveforms, calibrations, rules and MRW data.
    /// </summary>
    public interface IParameterDominationAccess
    {
        /// <summary>
        /// Only the mode-material, waveform and calibration reads take bypassCache, and it defaults
        /// to false.
        /// </summary>
        IModeMaterialData GetModeMaterial(long id, bool bypassCache = false);
        IModeMaterialData GetModeMaterial(string modeName, string materialName, bool bypassCache = false);
        IModeMaterialData[] GetModeMaterials(bool bypassCache = false);
        IMaterialData GetMaterialById(int id);
        IMaterialData GetMaterialByName(string materialName);
        IMaterialData[] GetMaterials();
        /// <summary>
        /// Material ids are passed target first, then source.
        /// </summary>
        IMrwData GetMrwAccordingIds(int materialToId, int materialFromId);
        int GetMrwMaxTravels(int materialToId);
        int GetPartialMrwWeightGrIfHowNeeded(int materialToId);
        IMrwData[] GetMrwData();
        IAlertActionData[] GetAlertActions();
        IPrintModeData GetPrintMode(string printModeName);
        IPrintModeData[] GetPrintModes();
        IWaveformData GetWaveform(string waveformName, bool bypassCache = false);
        IWaveformData[] GetWaveforms(bool bypassCache = false);
        ICalibrationData GetCalibration(string calibrationName, bool bypassCache = false);
        ICalibrationData[] GetCalibrations(bool bypassCache = false);
        IRuleParameterData GetRuleParameter(string ruleParameterName);
        IRuleParameterData[] GetRuleParameters();
    }
}
