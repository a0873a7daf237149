/*
 * Seven tables, from materials through MRW entries, each offer a whole-set read, a batch
 * add-or-update returning an int array and a single delete; calibrations and alert actions are
 * read-only here.
 */
using Common.DataAccess.Entities;
using Common.Services.Interfaces;

namespace Common.CommandClient.Interfaces
{
    /// <summary>
    /// The back end's material, mode, waveform, rule, error recovery, MRW and alert tables.
    /// </summary>
    public interface IParameterDominationAdapter
    {
        int[] AddUpdateMaterial(IMaterialData[] materialDataArray);
        /// <summary>
        /// Mode materials and error recoveries are deleted by numeric id, MRW entries by a pair of
        /// material ids, the rest by name.
        /// </summary>
        void DeleteMaterial(string materialName);
        IMaterialData[] GetMaterials();
        /// <summary>
        /// bypassCache defaults to false, as on AddUpdateWaveform; no other write here takes it.
        /// </summary>
        int[] AddUpdateModeMaterial(IModeMaterialData[] modeMaterialDataArray, bool bypassCache = false);
        void DeleteModeMaterial(long id);
        IModeMaterialData[] GetModeMaterials();
        IPrintModeData[] GetPrintModes();
        IWaveformData[] GetWaveforms();
        int[] AddUpdatePrintMode(IPrintModeData[] printModeDataArray);
        void DeletePrintMode(string printModeName);
        int[] AddUpdateRuleParameter(IRuleParameterData[] ruleParameterDataArray);
        void DeleteRuleParameter(string ruleParameterName);
        IRuleParameterData[] GetRuleParameters();
        int[] AddUpdateWaveform(IWaveformData[] waveformDataArray, bool bypassCache = false);
        void DeleteWaveform(string waveformName);
        ICalibrationData[] GetCalibrations();
        int[] AddUpdateErrorRecovery(ErrorInStateRecovery[] errorRecoveryDataArray);
        void DeleteErrorRecovery(long code);
        ErrorInStateRecovery[] GetTheErrorRecoveries();
        int[] AddUpdateMrw(IMrwData[] mrwDataArray);
        /// <summary>
        /// The target material id comes first, then the source id.
        /// </summary>
        void DeleteMrw(int materialToId, int materialFromId);
        IMrwData[] GetMrwData();
        IAlertActionData[] GetAlertActions();
    }
}
