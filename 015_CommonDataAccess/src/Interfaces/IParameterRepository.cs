/*
 * Declares access to the typed settings of the parameter database. Parameters are keyed by
 * ParameterIDs, counters by CounterIDs, and machine configuration by MachineConfigurationIDs and
 * MachineType. It also covers error recovery sequences keyed by error code and ApplicationState,
 * preconditions per sequence name, and virtual channel definitions. Most writes report a
 * ResponseCode. Reads return either full records (IParameter, ICounter) or value views
 * (IParameterValue, ICounterValue).
 */
using System.Collections.Generic;
using Common.DataAccess.Entities;
using Common.Services;
using Common.Services.Errors;
using Common.Services.Interfaces;

namespace Common.DataAccess.Interfaces
{
    /// <summary>
    /// Parameters, counters, machine configuration, error recovery, preconditions and virtual channels of the parameter database.
    /// </summary>
    public interface IParameterRepository
    {
        /// <summary>
        /// This is the interface's one property, and callers can replace the configuration object
        /// as well as read it.
        /// </summary>
        IMachineConfiguration MachineConfiguration { get; set; }

        /// <summary>
        /// The parameter members take bypassCache, which defaults to false, while the counter,
        /// error recovery and virtual channel members do not.
        /// </summary>
        ResponseCode SetParameter(IParameter parameter, bool bypassCache = false);
        IParameter GetParameter(ParameterIDs parameterType, bool bypassCache = false);
        IParameterValue GetParameterValue(ParameterIDs parameterType, bool bypassCache = false);
        IParameter[] GetDbFWParameters(bool bypassCache = false);
        IParameter[] GetParameters(bool bypassCache = false);
        IParameter[] GetParameters(Category category, bool bypassCache = false);
        IParameter[] GetParameters(Category category, SubCategory subCategory, bool bypassCache = false);
        /// <summary>
        /// Selects parameters by a list of raw names instead of by category or ParameterIDs.
        /// </summary>
        IParameter[] GetParameters(IList<string> rawFwNames, bool bypassCache = false);
        IParameterValue[] GetParameterValues(bool bypassCache = false);
        IParameterValue[] GetParameterValues(Category category, bool bypassCache = false);
        IParameterValue[] GetParameterValues(Category category, SubCategory subCategory, bool bypassCache = false);
        int GetNumberOfParameters();
        IList<string> GetParameterNames();
        IParameter[] GetParametersBackupToHasp();
        ResponseCode Clear();
        /// <summary>
        /// Each typed setter has two forms: a plain value, or a tuple whose DefaultValue, Min and
        /// Max fields are nullable beside the new value. The string tuple carries only a default.
        /// </summary>
        ResponseCode SetIntegerValue(ParameterIDs parameterType, int value, bool bypassCache = false);
        ResponseCode SetIntegerValue(ParameterIDs parameterType, (int NewValue, int? DefaultValue, int? Min, int? Max) values, bool bypassCache = false);
        ResponseCode SetFloatValue(ParameterIDs parameterType, float value, bool bypassCache = false);
        ResponseCode SetFloatValue(ParameterIDs parameterType, (float NewValue, float? DefaultValue, float? Min, float? Max) values, bool bypassCache = false);
        ResponseCode SetBooleanValue(ParameterIDs parameterType, bool value, bool bypassCache = false);
        ResponseCode SetBooleanValue(ParameterIDs parameterType, (bool NewValue, bool? DefaultValue, bool? Min, bool? Max) values, bool bypassCache = false);
        ResponseCode SetStringValue(ParameterIDs parameterType, string value, bool bypassCache = false);
        ResponseCode SetStringValue(ParameterIDs parameterType, (string NewValue, string DefaultValue) values, bool bypassCache = false);
        /// <summary>
        /// The signature does not constrain T, so the caller must pick a T that agrees with the
        /// parameter named by ParameterIDs.
        /// </summary>
        T GetValue<T>(ParameterIDs parameterType, bool bypassCache = false);
        ParametersHistory[] GetHistory(ParameterIDs parameterType);

        /// <summary>
        /// Counter reads mirror the parameter reads, with CountersCategory and CountersSubCategory
        /// in place of Category and SubCategory, plus lookups by wizard name and GetFwCounters.
        /// </summary>
        ICounter GetCounter(CounterIDs counterType);
        ICounter[] GetCounters();
        ICounter[] GetCounters(CountersCategory category);
        ICounter[] GetCounters(CountersCategory category, CountersSubCategory subCategory);
        ICounter[] GetCountersAccordingWizardName(string wizardName);
        ICounter[] GetFwCounters();
        ICounterValue GetCounterValue(CounterIDs counterType);
        ICounterValue[] GetCounterValues();
        ICounterValue[] GetCounterValues(CountersCategory category);
        ICounterValue[] GetCounterValues(CountersCategory category, CountersSubCategory subCategory);
        T GetCountersValue<T>(CounterIDs counterType);
        ResponseCode SetCounter(ICounter counter);
        /// <summary>
        /// The counter setters take only the new value, with no tuple form for a default or a
        /// range.
        /// </summary>
        ResponseCode SetIntegerCountersValue(CounterIDs counterType, int value);
        ResponseCode SetFloatCountersValue(CounterIDs counterType, float value);
        ResponseCode SetBooleanCountersValue(CounterIDs counterType, bool value);
        ResponseCode SetStringCountersValue(CounterIDs counterType, string value);
        void UpdateCounterMaterialsData();

        /// <summary>
        /// IParameterDomination declares the same signature, so a class implementing both
        /// interfaces can satisfy both with one method.
        /// </summary>
        ErrorInStateRecovery[] GetTheErrorRecoveries();
        ErrorInStateRecovery GetErrorRecovery(long errorCode);
        ResponseCode SetErrorRecovery(ErrorInStateRecovery er);
        /// <summary>
        /// Returns a bool verdict on the recovery table against an error table keyed by uint,
        /// although error codes are long elsewhere in this interface.
        /// </summary>
        bool IsErrorRecoveryTableValid(IDictionary<uint, Error> errorTable, IList<string> recoveryNames, bool outputToLog);
        /// <summary>
        /// A recovery sequence is stored as a string for each pair of error code and
        /// ApplicationState, and SetRecoverySequence writes to the same pair.
        /// </summary>
        string GetRecoverySequence(long errorCode, ApplicationState state);
        ResponseCode SetRecoverySequence(long errorCode, ApplicationState state, string sequence);

        /// <summary>
        /// Preconditions are grouped by sequence name, and GetPreconditionValue narrows to one
        /// condition within that sequence.
        /// </summary>
        Precondition[] GetPreconditions(string sequenceName);
        IPreconditionValue GetPreconditionValue(string sequenceName, string condition);
        /// <summary>
        /// CommitCache and ClearCache each act on one CacheTable and report a ResponseCode.
        /// </summary>
        ResponseCode CommitCache(CacheTable table);
        ResponseCode ClearCache(CacheTable table);
        /// <summary>
        /// Takes source and destination paths as plain strings and returns nothing, so no
        /// ResponseCode comes back.
        /// </summary>
        void CreateDbBackup(string from, string to);

        /// <summary>
        /// Machine configuration is read per MachineType. The parameter lookup below defaults
        /// isMigration to false and the machine type to MachineType.Solvato.
        /// </summary>
        T GetMachineConfigurationValue<T>(MachineConfigurationIDs parameterType, MachineType machineType);
        IParameter GetMachineConfigurationParameter(MachineConfigurationIDs parameterType, bool isMigration = false, MachineType machineType = MachineType.Solvato);

        /// <summary>
        /// Virtual channel definitions can be read, replaced from data records, cleared, or
        /// bulk-saved from VirtualChannelsDefinition entities.
        /// </summary>
        IVirtualChannelData[] GetVirtualChannelsDefinitions();
        ResponseCode SetVirtualChannelsDefinitions(IVirtualChannelData[] virtualChannelsData);
        ResponseCode ClearVirtualChannelsDefinitionsTable();
        ResponseCode SaveBulkVirtualChannelsDefinitionsTable(List<VirtualChannelsDefinition> virtualChannelsDefinitionsTable);
        ResponseCode UpdateDifferentMachinesTypeParametersAfterUpgrade();
        ResponseCode ResetLoadCellParameters();
        /// <summary>
        /// Writes a float array of print-head Vpp values under the given name, with the same
        /// bypassCache flag as the parameter setters.
        /// </summary>
        ResponseCode UpdatePrintHeadVppValues(string name, float[] printHeadVppArr, bool bypassCache = false);
        int GetIdByMaterialId(int materialId);
        /// <summary>
        /// Looks up a mode-material by print mode id and material id, returning
        /// IModeMaterialDataOnly instead of the IModeMaterialData used by the domination
        /// interfaces.
        /// </summary>
        IModeMaterialDataOnly GetModeMaterialOnly(int printModeId, int materialId);
    }
}
