/*
 * Declares the parameter manager contract: typed reads and writes of parameters by ParameterIDs,
 * counters by CounterIDs, machine-configuration values by MachineConfigurationIDs and MachineType,
 * plus calibrations, error-in-state recovery sequences, preconditions, virtual channel definitions
 * and axis compensation tables. GetParameter, GetParameterValue, the GetParameters and
 * GetParameterValues overloads, GetValue by ParameterIDs and the typed Get…Value methods take an
 * optional bypassCache flag defaulting to false. Several writes also take bypassWriteToHasp,
 * likewise false by default. Writes report through ResponseCode, and two Action-based events
 * announce changes.
 */
using Common.Business.Interfaces.Helpers;
using Common.Business.Interfaces.Wrappers;
using Common.Business.Models;
using Common.DataAccess.Entities;
using Common.DataAccess.Interfaces;
using Common.Hardware.Interfaces;
using Common.Hardware.Interfaces.Printer;
using Common.Services;
using Common.Services.Errors;
using Common.Services.Interfaces;
using System;
using System.Collections.Generic;


namespace Common.Business.Interfaces.Managers
{
    public interface IParameterManager : IParameterDominationAccess
    {

        /// <summary>
        /// HaspDataStorageApi, ErrorManagerReference, Printer and MachineConfiguration all have
        /// public setters, so these collaborators can be supplied after construction.
        /// </summary>
        IHaspDataStorageHelper HaspDataStorageApi { get; set; }

        IErrorManager ErrorManagerReference { get; set; }

        IPrinter Printer { get; set; }

        /// <summary>
        /// Current system machine configuration
        /// </summary>
        IMachineConfiguration MachineConfiguration { set; get; }

        Int32 MTConnectAuthorizationStatus { get; set; }

        #region Interface Parameter Data Access

        IParameter GetParameter(ParameterIDs parameterType, bool bypassCache = false);

        IParameterValue GetParameterValue(ParameterIDs parameterType, bool bypassCache = false);

        IParameter[] GetParameters(bool bypassCache = false);

        IParameterValue[] GetParameterValues(bool bypassCache = false);

        IParameter[] GetParameters(Category category, bool bypassCache = false);

        IParameterValue[] GetParameterValues(Category category, bool bypassCache = false);

        IParameter[] GetParameters(IList<ParameterIDs> parameterTypes, bool bypassCache = false);

        IParameterValue[] GetParameterValues(IList<ParameterIDs> parameterTypes, bool bypassCache = false);

        IParameter[] GetParameters(Category category, SubCategory subCategory, bool bypassCache = false);

        IParameterValue[] GetParameterValues(Category category, SubCategory subCategory, bool bypassCache = false);

        /// <summary>
        /// Returns object; the typed variants below return int, float, bool or string for callers
        /// that know the parameter's type.
        /// </summary>
        object GetValue(ParameterIDs parameterType, bool bypassCache = false);

        object GetValue(IParameter parameter);

        int GetIntegerValue(ParameterIDs parameterType, bool bypassCache = false);

        float GetFloatValue(ParameterIDs parameterType, bool bypassCache = false);

        bool GetBooleanValue(ParameterIDs parameterType, bool bypassCache = false);

        string GetStringValue(ParameterIDs parameterType, bool bypassCache = false);

        ResponseCode SetValue(ParameterIDs parameterType, object value, bool bypassCache = false, bool bypassWriteToHasp = false);

        /// <summary>
        /// Sets current value, value, min and max together in one tuple; UpdateMachineConfiguration
        /// takes a dictionary of the same tuple shape keyed by ParameterIDs.
        /// </summary>
        ResponseCode SetAllValues(ParameterIDs parameterType, (object current, object value, object min, object max) values, bool bypassCache = false, bool bypassWriteToHasp = false);

        ResponseCode SetParameters(IParameter[] parameters, bool bypassCache = false, bool bypassWriteToHasp = false);

        ResponseCode SetParametersToPrinterValues(IList<ParameterIDs> parameters, bool bypassCache = false);

        ResponseCode UpdateFwWithDbParameters();

        /// <summary>
        /// Reports through both the bool result and the out isRestartNeeded flag, so the caller
        /// must read both; UpdateFwWithDbParameters instead returns a ResponseCode and has no out
        /// value.
        /// </summary>
        bool UpdateFwWithDbParametersIfDifferentValues(out bool isRestartNeeded, bool bypassCache = false);

        /// <summary>
        /// The comparison and validation methods share one pattern: a bool result plus an out array
        /// of KeyValuePair entries keyed by ParameterIDs that hold the compared strings, here
        /// fwValue and dbValue, currentValue and defaultValue in
        /// CheckIfAllParametersEqualToDefaultValues, and value, min and max in
        /// AreAllDbParametersValid.
        /// </summary>
        bool AreAllFwParametersEqualToDbValues(out KeyValuePair<ParameterIDs, (string fwValue, string dbValue)>[] fwDifferentParams, bool bypassCache = false);

        bool CheckIfAllParametersEqualToDefaultValues(ParameterIDs[] dbParametersIds, out KeyValuePair<ParameterIDs, (string currentValue, string defaultValue)>[] differentParams, bool bypassCache = false);

        bool AreFwParametersValid(IList<ParameterIDs> parameters);

        bool AreAllDbParametersValid(out KeyValuePair<ParameterIDs, (string value, string min, string max)>[] invalidParams, bool bypassCache = false);

        bool AreAllParametersWithBackupToHaspEqualToDefault();

        Tuple<ParameterIDs, object>[] GetFwParameters(IList<ParameterIDs> parameters);

        ParametersHistory[] GetHistory(ParameterIDs parameterType);

        /// <summary>
        /// ParametersChanged passes the changed IParameter array and ParameterValueChanged passes
        /// ParameterValueChangedEventArgs; both are Action delegates, not EventHandler.
        /// </summary>
        event Action<IParameter[]> ParametersChanged;

        event Action<ParameterValueChangedEventArgs> ParameterValueChanged;

        #endregion Interface Parameter Data Access

        #region Calibration Manager

        /// <summary>
        /// Clears the cache in all sections for all tables that can be cached.
        /// </summary>
        /// <returns>Response code informing about indicates success or failure.</returns>
        ResponseCode ClearCacheAllTables();

        /// <summary>
        /// Commits the cache in all sections for all tables that can be cached.
        /// </summary>
        /// <returns>Response code informing about indicates success or failure.</returns>
        ResponseCode CommitCacheAllTables();

        /// <summary>
        /// Commit the cache into the current table.
        /// </summary>
        /// <returns>Response code informing about indicates success or failure.</returns>
        ResponseCode CommitCacheParametersTable();

        /// <summary>
        /// Commit the cache into the current table.
        /// </summary>
        /// <returns>Response code informing about indicates success or failure.</returns>
        ResponseCode CommitCacheCalibrationsTable();

        #endregion Calibration Manager

        #region ParameterManager

        IParameter[] GetParametersBackupToHasp();

        IParameter[] GetDefaultParameters();

        ResponseCode UpdateDifferentMachinesTypeParametersAfterUpgrade();

        #endregion ParameterManager

        #region Error in State Recovery

        ErrorInStateRecovery[] GetTheErrorRecoveries();
        /// <summary>
        /// Recovery lookups take a long error code, while IsErrorRecoveryTableValid receives its
        /// error table keyed by uint.
        /// </summary>
        ErrorInStateRecovery GetErrorRecovery(long errorCode);

        string GetRecoverySequence(long errorCode, ApplicationState state);

        ResponseCode SetRecoverySequence(long errorCode, ApplicationState state, string sequence);

        ResponseCode SetErrorRecovery(ErrorInStateRecovery er);

        bool IsErrorRecoveryTableValid(IDictionary<uint, Error> errorTable, IList<string> recoveryNames, bool outputToLog);

        #endregion Error in State Recovery

        #region ParameterPrecondition

        Precondition[] GetPreconditions(string operationName);

        IPreconditionValue GetPreconditionValue(string operation, string condition);

        #endregion ParameterPrecondition

        #region Calibration

        /// <summary>
        /// AddUpdateCalibration and UpdateCalibrationData both take ICalibrationData with the same
        /// two bypass flags and return an int; DeleteCalibration identifies the entry by name
        /// instead.
        /// </summary>
        int AddUpdateCalibration(ICalibrationData calibrationData, bool bypassCache = false, bool bypassWriteToHasp = false);

        void DeleteCalibration(string calibrationName, bool bypassCache = false);

        void ClearDatabase();
        
        int GetParameterCount();

        IList<string> GetParameterNames();

        #endregion Calibration

        #region Domination

        /// <summary>
        /// Takes a mode name, material names and a defaultParameters value of the same type it
        /// returns.
        /// </summary>
        IDominatedParameters GetDominatedParameters(string modeName, string[] materialNames, IDominatedParameters defaultParameters);

        #endregion Domination

        int UpdateCalibrationData(ICalibrationData calibrationData, bool bypassCache = false, bool bypassWriteToHasp = false);

        #region RAxis & Zaxis Compesnsation

        /// <summary>
        /// The compensation tables pass as strings in both directions; each setter's parameter is
        /// named json.
        /// </summary>
        string GetRAxisPositionCompensationTables();

        ResponseCode SetRAxisPostionCompensationTables(string json);

        string GetZAxisPositionCompensationTables();

        ResponseCode SetZAxisPostionCompensationTables(string json);

        #endregion RAxis & Zaxis Compesnsation

        #region Counters

        ICounter GetCounter(CounterIDs counterType);

        ICounterValue GetCounterValue(CounterIDs counterType);

        ICounter[] GetCounters();

        ICounter[] GetCountersAccordingWizardName(string wizardName);

        ICounterValue[] GetCounterValues();

        ICounter[] GetCounters(CountersCategory category);

        ICounterValue[] GetCounterValues(CountersCategory category);

        ICounter[] GetCounters(IList<CounterIDs> counterTypes);

        ICounterValue[] GetCounterValues(IList<CounterIDs> counterTypes);

        ICounter[] GetCounters(CountersCategory category, CountersSubCategory subCategory);

        ICounterValue[] GetCounterValues(CountersCategory category, CountersSubCategory subCategory);

        object GetCountersValue(ICounter counter);

        object GetCountersValue(CounterIDs counterType);

        object GetCountersThreshold(ICounter counter);

        object GetCountersThreshold(CounterIDs counterType);

        int GetIntegerCountersValue(CounterIDs counterType);

        float GetFloatCountersValue(CounterIDs counterType);

        bool GetBooleanCountersValue(CounterIDs counterType);

        string GetStringCountersValue(CounterIDs counterType);

        /// <summary>
        /// Counter writes take bypassWriteToHasp but no bypassCache, unlike parameter writes;
        /// SetCounters adds forceUpdateByHasp.
        /// </summary>
        ResponseCode SetCountersValue(CounterIDs counterType, object value, bool bypassWriteToHasp = false);

        ResponseCode SetCounters(ICounter[] counters, bool bypassWriteToHasp = false, bool forceUpdateByHasp = false);

        ResponseCode SetCountersToPrinterValues(IList<CounterIDs> counters);

        ResponseCode UpdateFwCounters();

        ResponseCode ResetCounterClearAlert(ICounter[] counter, bool bypassWriteToHasp = false);

        ResponseCode ResetCounterHeadReplacement(ICounter[] countersList, bool bypassWriteToHasp = false);
        /// <summary>
        /// The tuple pairs an int bit mask with a list of int pairs named indexReferInModelsMap, so
        /// the same head change data is passed both as bits and as index pairs.
        /// </summary>
        void SetMaskForCounterHeadReplacement((int changedHeadsBitMask, List<(int,int)> indexReferInModelsMap) headsChangedData);
        void UpdateCounterMaterialsData();

        #endregion Counters

        #region MachineConfiguration

        void UpdateMachineConfiguration(Dictionary<ParameterIDs, (object current, object value, object min, object max)> paramsDict);

        void SanityDropWeight();

        IParameter GetMachineConfigurationParameter(MachineConfigurationIDs machineConfigType);

        /// <summary>
        /// These getters take the MachineType explicitly, so a value can be requested for whatever
        /// type the caller passes, not only the one held in MachineConfiguration.
        /// </summary>
        int GetMachineConfigurationIntegerValue(MachineConfigurationIDs parameterType, MachineType machineType);

        float GetMachineConfigurationFloatValue(MachineConfigurationIDs parameterType, MachineType machineType);

        bool GetMachineConfigurationBooleanValue(MachineConfigurationIDs parameterType, MachineType machineType);

        string GetMachineConfigurationStringValue(MachineConfigurationIDs parameterType, MachineType machineType);

        #endregion MachineConfiguration

        #region Virtual Channels

        ResponseCode SetVirtualChannelsDefinitions(IVirtualChannelData[] virtualChannelsData);

        IVirtualChannelData[] GetVirtualChannelsDefinitions();

        #endregion Virtual Channels

        ResponseCode UpdatePrintHeadVppValues(string name, float[] printHeadVppArr,bool bypassCache = false);

        /// <summary>
        /// Takes the same IntendedMrwPreset type that IMrwManager holds and returns material ids as
        /// ints.
        /// </summary>
        IEnumerable<int> GetMrwMaterialsPresets(IntendedMrwPreset intendedMrwPreset);

        IEnumerable<int> GetExceptedTruDentMaterials();

        IEnumerable<int> GetTrueDentMaterials();

        IEnumerable<int> GetTrueDentToughMaterials();

        /// <summary>
        /// Exposing these objects lets callers lock on the same instances as other holders of this
        /// interface.
        /// </summary>
        object MaterialConsumptionLock { get; }
        
        object PrintHeadCountersLock { get; }
    }
}
