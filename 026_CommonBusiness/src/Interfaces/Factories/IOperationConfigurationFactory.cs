using System;
using System.Collections.Generic;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Interfaces.Configuration.Operation;

using Common.Services;
using Common.Services.Errors;
using Common.Services.Interfaces;
using Common.Business.Operations;
using Common.Hardware;

namespace Common.Business.Interfaces.Factories
{
    /// <summary>
    /// Operation configuration factory.
    /// </summary>
    public interface IOperationConfigurationFactory
    {
        // Primitives
        IPrimitivesConfiguration PrimitivesConfiguration { get; }

        // Operations
        IOperationConfiguration CreateDefaultConfiguration(OperationPrimitive primitive);

        /// <summary>
        /// Returns a configuration for the given primitive. Callers should not assume it is a fresh
        /// instance the way CreateDefaultConfiguration is, so they should copy it before changing
        /// per-step values.
        /// </summary>
        IOperationConfiguration GetConfiguration(OperationPrimitive primitive);

        /// <summary>
        /// A separate lookup from GetConfiguration for the same primitive type. Keep the two apart
        /// when adding primitives, because the interface gives them distinct contracts.
        /// </summary>
        IOperationConfiguration GetLogicalConfiguration(OperationPrimitive primitive);

        // Operation sequences
        IOperationSequenceConfiguration CreateSequenceConfiguration(string sequenceName, Guid guid, string description, bool inUse, uint alert, uint retries, IList<IOperationConfiguration> operationSequence, OperationSequenceType sequenceType);

        /// <summary>
        /// This overload takes a TimeSpan interval and no OperationSequenceType, so it suits
        /// sequences that are scheduled by time. Passing TimeSpan.Zero still selects this overload
        /// rather than the typed one above.
        /// </summary>
        IOperationSequenceConfiguration CreateSequenceConfiguration(string sequenceName, Guid guid, string description, bool inUse, uint alert, uint retries, TimeSpan interval, IList<IOperationConfiguration> operationSequence);

        /// <summary>
        /// This overload ties a sequence to error codes and application states instead of a type or
        /// an interval. The errorCounter is a signed int while alert and retries are uint, so a
        /// negative counter is representable here and the caller must keep it in range. Empty
        /// errorCodes or states are accepted by the signature.
        /// </summary>
        IOperationSequenceConfiguration CreateSequenceConfiguration(string sequenceName, Guid guid, string description, bool inUse, uint alert, uint retries, IEnumerable<uint> errorCodes, IEnumerable<ApplicationState> states, IList<IOperationConfiguration> operationSequence, int errorCounter);

        //Logical Operations
        /// <summary>
        /// Create default Init Axis Primitive Configuration
        /// </summary>
        /// <param name="primitive">Operation Primitive</param>
        /// <param name="alias">Operation Alias</param>
        /// <param name="operationId">Operation Id</param>
        /// <param name="nextOperationId">Next Operation Id</param>
        /// <param name="timeout">Operation Timeout</param>
        IOperationConfiguration CreateInitAxisPrimitiveConfiguration(OperationPrimitive primitive, string alias, int operationId, int nextOperationId, TimeSpan timeout);

        /// <summary>
        /// Create default Move Axis Primitive Configuration
        /// </summary>
        /// <param name="primitive">Operation Primitive</param>
        /// <param name="alias">Operation Alias</param>
        /// <param name="index">Operation Id</param>
        /// <param name="nextOperationIndex">Next Operation Id</param>
        /// <param name="timeout">Operation Timeout</param>
        IOperationConfiguration CreateMoveAxisConfiguration(OperationPrimitive primitive, string alias, int index, int nextOperationIndex, TimeSpan timeout, float position, int speed, bool positionFromParameter);

        /// <summary>
        /// Create default Maint Init Configuration
        /// </summary>
        /// <param name="alias">Operation Alias</param>
        /// <param name="index">Operation Id</param>
        /// <param name="nextOperationIndex">Next Operation Id</param>
        /// <param name="timeout">Operation Timeout</param>
        IOperationConfiguration CreateInitMaintConfiguration(string alias, int index, int nextOperationIndex, TimeSpan timeout);

        /// <summary>
        /// Create default Maint Move To Sub Station Configuration
        /// </summary>
        /// <param name="alias">Operation Alias</param>
        /// <param name="index">Operation Id</param>
        /// <param name="nextOperationIndex">Next Operation Id</param>
        /// <param name="timeout">Operation Timeout</param>
        IOperationConfiguration CreateMaintMoveToSsConfiguration(string alias, int index, int nextOperationIndex, TimeSpan timeout);

        /// <summary>
        /// Create default Maint Move To Wipe In Configuration
        /// </summary>
        /// <param name="alias">Operation Alias</param>
        /// <param name="index">Operation Id</param>
        /// <param name="nextOperationIndex">Next Operation Id</param>
        /// <param name="timeout">Operation Timeout</param>
        IOperationConfiguration CreateMaintMoveToWipeInConfiguration(string alias, int index, int nextOperationIndex, TimeSpan timeout);

        /// <summary>
        /// Create default Maint Wipe Configuration
        /// </summary>
        /// <param name="alias">Operation Alias</param>
        /// <param name="index">Operation Id</param>
        /// <param name="nextOperationIndex">Next Operation Id</param>
        /// <param name="timeout">Operation Timeout</param>
        /// <param name="speed">Wipe speed in um per second</param>
        IOperationConfiguration CreateMaintWipeConfiguration(string alias, int index, int nextOperationIndex, TimeSpan timeout, int speed);

        /// <summary>
        /// Create default Maint Wipe In Configuration
        /// </summary>
        /// <param name="alias">Operation Alias</param>
        /// <param name="index">Operation Id</param>
        /// <param name="nextOperationIndex">Next Operation Id</param>
        /// <param name="timeout">Operation Timeout</param>
        /// <param name="speed">Wipe speed in um per second</param>
        IOperationConfiguration CreateMaintWipeInConfiguration(string alias, int index, int nextOperationIndex, TimeSpan timeout, int speed);

        /// <summary>
        /// Create default Create Purge Configuration
        /// </summary>
        /// <param name="alias">Operation Alias</param>
        /// <param name="index">Operation Id</param>
        /// <param name="nextOperationIndex">Next Operation Id</param>
        /// <param name="timeout">Operation Timeout</param>
        /// <param name="buildDuration">Duration of build.</param>
        /// <param name="dwellDuration">Duration of dwell.</param> 
        /// <param name="purgeSequenceConfiguration">purgeSequenceConfiguration.</param>
        IOperationConfiguration CreatePurgeConfiguration(string alias, int index, int nextOperationIndex, TimeSpan timeout, TimeSpan buildDuration, TimeSpan dwellDuration, PurgeSequenceConfiguration purgeSequenceConfiguration);

        /// <summary>
        /// Creates default FireAll operation configration
        /// </summary>
        /// <param name="alias">Operation Alias</param>
        /// <param name="index">Operaiton Id</param>
        /// <param name="nextOperationIndex">Next Operation Id</param>
        /// <param name="oddChannels">Fire odd numbered channels</param>
        /// <param name="evenChannels">Fire even numbered channels</param>
        /// <param name="frequenceHz">The print frequency (Hz)</param>
        /// <param name="numFires">Number of times to fire</param>
        /// <param name="duration">Maximum duration of print to pulse</param>
        /// <param name="useErrorModuleId">Use error module Id from error</param>
        /// <param name="timeout">Timeout of whole operation</param>
        IOperationConfiguration CreateFireAllConfiguration(string alias, int index, int nextOperationIndex, bool oddChannels, bool evenChannels, int frequenceHz, int numFires, TimeSpan duration, bool useErrorModuleId, TimeSpan timeout);

        /// <summary>
        /// Create default Set Block Autofill Configuration
        /// </summary>
        /// <param name="alias">Operation Alias</param>
        /// <param name="index">Operation Id</param>
        /// <param name="nextOperationIndex">Next Operation Id</param>
        /// <param name="oddChannels">Set Autofill of odd channels</param>
        /// <param name="evenChannels">Set Autofill of even channels</param>
        /// <param name="useErrorModuleId">Use error module Id from error</param> 
        /// <returns></returns>
        IOperationConfiguration CreateSetBlockAutofillConfiguration(string alias, int index, int nextOperationIndex, bool oddChannels, bool evenChannels, bool useErrorModuleId);

        /// <summary>
        /// Create default Press Vac pressure Configuration
        /// </summary>
        /// <param name="alias">Operation Alias</param>
        /// <param name="index">Operation Id</param>
        /// <param name="nextOperationIndex">Next Operation Id</param>
        /// <param name="enable">0:disable, 1:enable</param>
        IOperationConfiguration CreatePressVacConfiguration(string alias, int index, int nextOperationIndex, bool enable);

        /// <summary>
        /// The rps speed is a float and runTime is a separate TimeSpan from the operation timeout.
        /// A timeout shorter than runTime can end the step before the roller finishes.
        /// </summary>
        IOperationConfiguration CreateRunRollerConfiguration(string alias, int index, int nextOperationIndex, TimeSpan timeout, float rps, TimeSpan runTime, bool on, bool variable);

        /// <summary>
        /// Configuration for AlongWaste cure (WHIM lib). Controles settings of the LED array power. 
        /// </summary>
        /// <param name="alias">Operation Alias</param>
        /// <param name="index">Operation Id</param>
        /// <param name="nextOperationIndex">Next Operation Id</param>
        /// <param name="ledDuty">LED Duty level (0-100%)</param>
        /// <param name="duration">Cure start to midpoint duration</param>
        IOperationConfiguration CreateAlongWasteCureConfiguration(string alias, int index, int nextOperationIndex, int ledDuty, TimeSpan duration);

        /// <summary>
        /// Configuration for Freeze waste cure (WHIM lib). Controles settings of the LED array power.
        /// </summary>
        /// <param name="alias">Operation Alias</param>
        /// <param name="index">Operation Id</param>
        /// <param name="nextOperationIndex">Next Operation Id</param>
        /// <param name="ledDuty">LED Duty level </param>
        /// <param name="duration">Cure start to midpoint duration</param>
        IOperationConfiguration CreateFreezeWasteConfiguration(string alias, int index, int nextOperationIndex, int ledDuty, TimeSpan duration);

        /// <summary>
        /// Creates operation for pulling retracting material in a channel.
        /// </summary>
        /// <param name="alias">Operation alias.</param>
        /// <param name="index">Operation index.</param>
        /// <param name="nextOperationIndex">Next operation index.</param>
        /// <param name="channel">Channel.</param>
        /// <param name="numSteps">Number of steps.</param>
        IOperationConfiguration CreateRetractMaterialConfiguration(string alias, int index, int nextOperationIndex, int channel, int numSteps);

        /// <summary>
        /// This is a branching step: it has yesOperationId and noOperationId instead of a single
        /// next id. Both targets must be ids that exist in the same sequence for either answer to
        /// lead somewhere.
        /// </summary>
        IOperationConfiguration CreatePromptYesNoConfiguration(string alias, int id, int yesOperationId, int noOperationId, string title, string prompt, bool generateDynamicArguments, TimeSpan timeout);

        /// <summary>
        /// Create Prompt to Continue Configuration
        /// </summary>
        IOperationConfiguration CreatePromptToContinueConfiguration(string alias, int id, int nextOperationId, string prompt, bool readDisplayDataFromDb, bool generateDynamicArguments, PromptToContinueBlockingType blockingType, TimeSpan timeout);

        /// <summary>
        /// Create Recover Wizard Configuration
        /// </summary>
        IOperationConfiguration CreateRecoverWizardConfiguration(string alias, int id, int nextOperationId, string prompt, PromptToContinueBlockingType blockingType, TimeSpan timeout);

        /// <summary>
        /// Loops back to repeatOperationId and continues to nextOperationId. When useParameter is
        /// true, the count comes from the given ParameterIDs instead of numRepeats. The parameter
        /// argument is still required when useParameter is false, so pass a harmless value.
        /// </summary>
        IOperationConfiguration CreateRepeatConfiguration(string alias, int id, int nextOperationId, int repeatOperationId, int numRepeats, bool useParameter, ParameterIDs parameter, bool isUpdateProgress);

        /// <summary>
        /// The wait length is given either by timeout or, when useParameter is set, by the named
        /// parameter. The primitive argument lets one factory method serve more than one wait
        /// primitive.
        /// </summary>
        IOperationConfiguration CreateWaitConfiguration(OperationPrimitive primitive, string alias, int id, int nextOperationId, string prompt, TimeSpan timeout, bool useParameter, ParameterIDs parameter);

        /// <summary>
        /// There is no next id. Each label carries its own target id, so every value in the list
        /// must be a valid operation id in the sequence. An empty list leaves no way forward.
        /// </summary>
        IOperationConfiguration CreateSelectionConfiguration(string alias, int id, IList<KeyValuePair<string, int>> labels, TimeSpan timeout);

        /// <summary>
        /// /// Create EnterValue Configuration
        /// </summary>
        IOperationConfiguration CreateEnterValueConfiguration(string alias, int id, int nextOperationId, IList<Tuple<string, string, string>> propertyMap, TimeSpan timeout);

        /// <summary>
        /// This is the only operation creator without an alias. The repeats count is signed, so
        /// callers should keep it non-negative.
        /// </summary>
        IOperationConfiguration CreateErrorSimulatorConfiguration(int index, int nextOperationIndex, Error error, int repeats);

        /// <summary>
        /// Create default AirBlastConfiguration.
        /// </summary>
        /// <param name="alias">Block name.</param>
        /// <param name="index">Operation index.</param>
        /// <param name="nextOperationIndex">Next operation index.</param>
        /// <param name="pressureMilliPsi">Air pressure in milli PSI.</param>
        /// <param name="buildSpeed">Build speed in 0.01 mm/s.</param>
        /// <param name="buildTimeout">Build speed timeout.</param>
        /// <param name="purgeTime">Purge time.</param>
        /// <param name="purgeSpeed">Purge speed in 0.01 mm/s.</param>
        /// <param name="recoverSpeed">Recover speed in 0.01 mm/s.</param>
        /// <param name="timeout">Operation timeout.</param>
        /// <param name="block2AtmosTimeoutMs">Timeout for moving from block to atmos. Default value of 1000 is prefixed.</param>
        /// <param name="airBlastRecoverMilliPsi">Air pressure during block recovery, default value is 1500.</param>
        /// <param name="airBlastRecover2SwitchTimeoutMs">Moving upwards to recover timeout from block start position, default value is 100.</param>
        IOperationConfiguration CreateAirBlastConfiguration(string alias, int index, int nextOperationIndex, int pressureMilliPsi, int buildSpeed, TimeSpan buildTimeout, TimeSpan purgeTime, int purgeSpeed, int recoverSpeed, TimeSpan timeout, uint block2AtmosTimeoutMs = 1000, uint airBlastRecoverMilliPsi = 1500, uint airBlastRecover2SwitchTimeoutMs = 100);

        /// <summary>
        /// Create operation configuration for writing headboard register.
        /// </summary>
        /// <param name="alias">Operation alias.</param>
        /// <param name="index">Operation index.</param>
        /// <param name="nextOperationIndex">Next operation index.</param>
        /// <param name="address">Register address</param>
        /// <param name="value">Value for register.</param>
        /// <returns></returns>
        IOperationConfiguration CreateWriteHeadboardRegConfiguration(string alias, int index, int nextOperationIndex, uint address, uint value);

        /// <summary>
        /// Create operation configuration for writing headboard driver register.
        /// </summary>
        /// <param name="alias">Operation alias.</param>
        /// <param name="index">Operation index.</param>
        /// <param name="nextOperationIndex">Next operation index.</param>
        /// <param name="address">Register address</param>
        /// <param name="value">Value for register.</param>
        /// <returns></returns>
        IOperationConfiguration CreateWriteHeadboardDriverRegConfiguration(string alias, int index, int nextOperationIndex, uint address, uint value);

        /// <summary>
        /// Create operation configuration for powering down or restarting the computer.
        /// </summary>
        /// <param name="alias">Operation alias.</param>
        /// <param name="index">Operation index.</param>
        /// <param name="nextOperationIndex">Next operation index.</param>
        /// <param name="timeout">Operation timeout.</param>
        /// <param name="isRestart">Should the printer restart.</param>
        /// <param name="commitCache">Should the cache be committed.</param>
        /// <param name="movePhToSs">Move Pressure Head to SS</param>
        IOperationConfiguration CreatePowerDownConfiguration(string alias, int index, int nextOperationIndex, TimeSpan timeout, bool isRestart, bool commitCache, bool movePhToSs);

        /// <summary>
        /// Create Operation configuration to read headboard register.
        /// </summary>
        /// <param name="alias">Operation alias.</param>
        /// <param name="index">Operation index.</param>
        /// <param name="nextOperationIndex">Next operation index.</param>
        /// <param name="address">Register address.</param>
        /// <returns></returns>
        IOperationConfiguration CreateReadHeadboardRegConfiguration(string alias, int index, int nextOperationIndex, int address);

        /// <summary>
        /// Create Operation configuration to Set Vpp.
        /// </summary>
        /// <param name="alias">Operation alias.</param>
        /// <param name="index">Operation index.</param>
        /// <param name="nextOperationIndex">Next operation index.</param>
        /// <param name="head">Head - 0:NA, 1:PH, 2:BH.</param>
        /// <param name="volts">Volts.</param>
        /// <param name="timeout">Timeout for the operation.</param>
        /// <returns></returns>
        IOperationConfiguration CreateSetHeadboardVppConfiguration(string alias, int index, int nextOperationIndex, int head, float volts, TimeSpan timeout);

        /// <summary>
        /// Create Operation configuration to Set Waveform.
        /// </summary>
        /// <param name="alias">Operation alias.</param>
        /// <param name="index">Operation index.</param>
        /// <param name="nextOperationIndex">Next operation index.</param>
        /// <param name="head">Head - 0:NA, 1:PH, 2:BH</param>
        /// <param name="numPulse">Number of Pulses.</param>
        /// <param name="fall1TenNs">Fall 1 ns.</param>
        /// <param name="dwell1TenNs">Dwell 1 ns.</param>
        /// <param name="delay1TenNs">Delay 1 ns.</param>
        /// <param name="width2TenNs">Width 2 ns.</param>
        /// <param name="mn2TenNs">Mn 2 ns.</param>
        /// <param name="hin2TenNs">Holding Injector 2 ns.</param>
        /// <param name="statesDelayTenNs">States Delay ns.</param>
        /// <returns></returns>
        IOperationConfiguration CreateSetHeadboardWaveformConfiguration(string alias, int index, int nextOperationIndex, int head, int numPulse, int fall1TenNs, int dwell1TenNs, int delay1TenNs, int width2TenNs, int mn2TenNs, int hin2TenNs, int statesDelayTenNs);

        /// <summary>
        /// Create embedded sequence configuration.
        /// </summary>
        /// <param name="alias">Alias.</param>
        /// <param name="index">Index.</param>
        /// <param name="nextOperationIndex">Next operation index.</param>
        /// <param name="sequence">Sequence.</param>
        /// <returns></returns>
        IOperationConfiguration CreateEmbeddedSequenceConfiguration(string alias, int index, int nextOperationIndex, string sequence, string hostSequence);

        /// <summary>
        /// Create embedded sequence configuration.
        /// </summary>
        /// <param name="alias">Alias.</param>
        /// <param name="index">Index.</param>
        /// <param name="sequences">Sequences.</param>
        /// <returns></returns>
        IOperationConfiguration CreateEmbeddedSequenceBranchConfiguration(string alias, int index, IList<Tuple<string, int, int>> sequences);

        /// <summary>
        /// RaiseErrorType selects how errorCode is raised. The code is a uint to match the uint
        /// error codes used by CreateSequenceConfiguration and CreateIgnoreErrorConfiguration.
        /// </summary>
        IOperationConfiguration CreateRaiseErrorOperationConfiguration(string alias, int index, int nextOperationIndex, uint errorCode, RaiseErrorType raiseErrorType);

        /// <summary>
        /// Create Operation configution to turn heaters on or off.
        /// </summary>
        /// <param name="alias">Operation alias.</param>
        /// <param name="index">Operation index</param>
        /// <param name="nextOperationIndex">Next operation index.</param>
        /// <param name="state">State.</param>
        /// <param name="blockSetpointMillidegC">Block temperature setpoint.</param>
        /// <param name="preheaterSetpointMillidegC">Pre-heater temperature setpoint</param>
        /// <returns></returns>
        IOperationConfiguration CreateHeatersOnOffConfiguration(string alias, int index, int nextOperationIndex, HeaterState state, int blockSetpointMillidegC, int preheaterSetpointMillidegC);

        /// <summary>
        /// Creates lock/unlock door configuration.
        /// </summary>
        /// <param name="alias">Alias.</param>
        /// <param name="index">Operation index.</param>
        /// <param name="nextOperationIndex">Next operation index.</param>
        /// <param name="lockDoor">Tells whether to lock the door. True if lock door, false otherwise.</param>
        /// <param name="timeout">Operation timeout.</param>
        /// <returns>Configuration for the door lock operation.</returns>
        IOperationConfiguration CreateLockUnlockDoorConfiguration(string alias, int index, int nextOperationIndex, bool lockDoor, TimeSpan timeout);

        /// <summary>
        /// Create operation configuration for setting main LED UV intensity.
        /// </summary>
        /// <param name="alias">Operation alias.</param>
        /// <param name="index">Operation index.</param>
        /// <param name="nextOperationIndex">Next operation index.</param>
        /// <param name="intensity">LED intensity.</param>
        /// <returns></returns>
        IOperationConfiguration CreateSetMainUvIntensityConfiguration(string alias, int index, int nextOperationIndex, int intensity);

        /// <summary>
        /// Create operation configuration for Set Level Sense State
        /// </summary>
        /// <param name="alias">Operation alias.</param>
        /// <param name="index">Operation index.</param>
        /// <param name="nextOperationIndex">Next operation index.</param>
        /// <param name="state">State</param>
        /// <returns></returns>
        IOperationConfiguration CreateSetLevelSenseStateConfiguration(string alias, int index, int nextOperationIndex, MdsLevelSenseState state);

        /// <summary>
        /// Create Disaable Axis Configuration
        /// </summary>
        /// <param name="primitive">Operation Primitive</param>
        /// <param name="alias">Operation Alias</param>
        /// <param name="operationId">Operation Id</param>
        /// <param name="nextOperationId">Next Operation Id</param>
        IOperationConfiguration CreateDisableAxisConfiguration(OperationPrimitive primitive, string alias, int operationId, int nextOperationId);

        /// <summary>
        /// Create Disable Active Cartidge Bay configuration
        /// </summary>
        /// <param name="alias">Operation Alias</param>
        /// <param name="index">Operation index</param>
        /// <param name="nextOperationIndex">Next Operation Index</param>
        /// <param name="useErrorModuleId">Use error module id from error</param>
        /// <returns></returns>
        IOperationConfiguration CreateDisableActiveBayConfiguration(string alias, int index, int nextOperationIndex, bool useErrorModuleId);

        /// <summary>
        /// Create Cleansers MRW Successful configuration
        /// </summary>
        /// <param name="alias">Operation Alias</param>
        /// <param name="index">Operation index</param>
        /// <param name="nextOperationIndex">Next Operation Index</param>
        /// <returns></returns>
        IOperationConfiguration CreateCleansersMrwSuccessfulConfiguration(string alias, int index, int nextOperationIndex);


        /// <summary>
        /// Create Send Mrw Message configuration
        /// </summary>
        /// <param name="alias">Operation Alias</param>
        /// <param name="index">Operation index</param>
        /// <param name="nextOperationIndex">Next Operation Index</param>
        /// <param name="isSendCleansersMrwSuccessful">is Send Cleansers Mrw Successful</param>
        /// <param name="isSendMrwHowSuccessful">is Send Mrw How Successful</param>
        /// <param name="isSendMrwPurgeStarted">is Send Mrw Purge Started</param>
        /// <returns></returns>
        IOperationConfiguration CreateSendMrwMessageConfiguration(string alias, int index, int nextOperationIndex, bool isSendCleansersMrwSuccessful = false, bool isSendMrwHowSuccessful = true, bool isSendMrwPurgeStarted = false);
        /// <summary>
        /// The result branches to trueIndex or falseIndex. The rule tuples are (name, action,
        /// operand value, operand Type, logic combiner). The expression tuples are (name, second
        /// name, math operation, operand, Type). The extended tuples are (name, name, extended
        /// operation, string argument, Type). Each object operand must be convertible to the Type
        /// given beside it.
        /// </summary>
        IOperationConfiguration CreateStatusActionConfiguration(string alias, int id, int trueIndex, int falseIndex, string title, string prompt, IList<Tuple<string, ActionItem, object, Type, LogicItem>> rule, IList<Tuple<string, string, MathOperation, object, Type>> expressions, IList<Tuple<string, string, ExtendedOperation, string, Type>> extendedExpression, bool useErrorModuleId); 
        /// <summary>
        /// This is the parameter-based counterpart of the status action. Rules reference
        /// ParameterIDs directly, so no Type element is needed. bypassCache is passed through so
        /// the read source can be chosen per step.
        /// </summary>
        IOperationConfiguration CreateParameterActionConfiguration(string alias, int id, int trueIndex, int falseIndex, string title, string prompt, IList<Tuple<ParameterIDs, ActionItem, object, LogicItem>> rule, bool bypassCache);

        /// <summary>
        /// Clears the error state.
        /// </summary>
        /// <param name="alias">Alias.</param>
        /// <param name="operationId">Operation id.</param>
        /// <param name="nextOperationId">Next operation id.</param>
        /// <returns>Configuration for the clear error state.</returns>
        IOperationConfiguration CreateClearErrorStateConfiguration(string alias, int operationId, int nextOperationId, bool clearAnyError, bool clearOfflineErros, bool clearActiveErrors);

        /// <summary>
        /// Each tuple is (parameter id, five bool flags, object value, bool flag). The positions of
        /// the bools are the only thing that distinguishes them, so keep the element order when
        /// building lists. mode applies to the whole list, not to each entry.
        /// </summary>
        IOperationConfiguration CreateSetParameterConfiguration(string alias, int id, int nextOperationId, IList<Tuple<ParameterIDs, bool, bool, bool, object, bool, bool>> parameterList, SetParameterMode mode, bool isSetFwCounters, bool bypassCache);

        /// <summary>
        /// Each tuple is (string, string, ParameterIDs): two names followed by the parameter they
        /// are updated from.
        /// </summary>
        IOperationConfiguration CreateUpdateFromParameterConfiguration(string alias, int id, int nextOperationId, IList<Tuple<string, string, ParameterIDs>> parameterList);

        /// <summary>
        /// Each tuple applies a MathOperation with an object operand before saving to the
        /// parameter. The two trailing bools are per-entry flags, so their order matters.
        /// </summary>
        IOperationConfiguration CreateSaveStatusToParameterConfiguration(string alias, int id, int nextOperationId, IList<Tuple<ParameterIDs, MathOperation, object, bool, bool>> parameterList);

        /// <summary>
        /// Vacuum and pressure calibration share one signature with only an explicit timeout. Size
        /// the timeout for the whole calibration, not for a single move.
        /// </summary>
        IOperationConfiguration CreateVacuumCalibrationConfiguration(string alias, int index, int nextOperationIndex, TimeSpan timeout);

        /// <summary>
        /// This mirrors the vacuum calibration signature, so the timeout rules above apply here
        /// too.
        /// </summary>
        IOperationConfiguration CreatePressureCalibrationConfiguration(string alias, int index, int nextOperationIndex, TimeSpan timeout);

        /// <summary>
        /// Create Operation configuration to Set PrinterState
        /// </summary>
        /// <param name="alias">Operation alias.</param>
        /// <param name="index">Operation index.</param>
        /// <param name="nextOperationIndex">Next operation index.</param>
        /// <param name="state">Firmware state</param>
        /// <returns></returns>
        IOperationConfiguration CreateSetFirmwareStateConfiguration(string alias, int index, int nextOperationIndex, PrinterStatus state);

        /// <summary>
        /// The argument order differs from most creators: prompt, selectSingle and alias come
        /// first, and the ids come last. Positional callers can silently swap alias and prompt
        /// because both are strings.
        /// </summary>
        IOperationConfiguration CreateSelectChannelsConfiguration(string prompt, bool selectSingle, string alias, TimeSpan timeout, int id, int nextOperationId);

        /// <summary>
        /// This has the same argument order as the channel selection above, so the same risk of
        /// swapping strings applies.
        /// </summary>
        IOperationConfiguration CreateSelectPrintheadsConfiguration(string prompt, bool selectSingle, string alias, TimeSpan timeout, int id, int nextOperationId);

        /// <summary>
        /// Creates ReadWritePrintheadData configuration.
        /// </summary>
        /// <param name="alias">Alias.</param>
        /// <param name="index">Index.</param>
        /// <param name="nextOperationIndex">Next operation index</param>
        /// <returns>Operation configuration to Read or Write Printheads.</returns>
        IOperationConfiguration CreateReadWritePrintheadDataConfiguration(bool readPrinthead, bool writePrinthead, bool savePrintheadSerialNumbersToDB, string alias, int index, int nextOperationIndex);

        /// <summary>
        /// The print job is identified by a ParameterIDs value, not by a literal job. sequenceName
        /// names the sequence the job runs under.
        /// </summary>
        IOperationConfiguration CreateRunPrintJobConfiguration(string alias, int index, int nextOperationIndex, ParameterIDs printJob, string sequenceName);

        /// <summary>
        /// Create operation configuration for turning FANS on and off.
        /// </summary>
        /// <param name="alias">Operation alias.</param>
        /// <param name="index">Operation index.</param>
        /// <param name="nextOperationIndex">Next operation index.</param>
        /// <param name="state">Environment control state.</param>
        /// <param name="zone">Enironment control zone.</param>
        /// <param name="intensity">Environment fan duty intensity.</param>
        /// <returns></returns>
        IOperationConfiguration CreateEnvironmentFansOnOffConfiguration(string alias, int index, int nextOperationIndex, EnvironmentControlState state, int zone, int intensity);

        /// <summary>
        /// The pump is a signed int index and steps is signed, so a negative step count can be
        /// passed if direction is expressed that way. The timeout bounds the move.
        /// </summary>
        IOperationConfiguration CreatePumpMoveConfiguration(string alias, int index, int nextOperationIndex, int pump, int steps, TimeSpan timeout);

        /// <summary>
        /// Create new Exit loop configuration.
        /// </summary>
        /// <param name="alias">Operation alias.</param>
        /// <param name="id">Operation id.</param>
        /// <param name="trueOperationId">True operation id.</param>
        /// <param name="falseOperationId">False operation id.</param>
        /// <param name="timeout">Operation timeout.</param>
        /// <param name="iterations">Number of iterations.</param>
        /// <param name="wastePumpTimeout">Should task fail due to waste pump timeout.</param>
        /// <param name="errorCode">Error code returned by operation.</param>
        /// <param name="bypassFatalError">Should task fail due to fatal error.</param>
        /// <returns>Exit loop operation configuration.</returns>
        IOperationConfiguration CreateExitLoopConfiguration(string alias, int id, int trueOperationId, int falseOperationId, TimeSpan timeout, int iterations, bool wastePumpTimeout, uint errorCode, bool bypassFatalError);

        /// <summary>
        /// This takes only the linking ids. It has no timeout or other settings to tune.
        /// </summary>
        IOperationConfiguration CreateMaskAlertConfiguration(string alias, int index, int nextOperationIndex);

        /// <summary>
        /// purgeCycles sets how many build and dwell rounds run. The timeout must also cover delay
        /// plus every cycle, for example 3 × (buildDuration + dwellDuration) + delay.
        /// </summary>
        IOperationConfiguration CreateEmptyHeadConfiguration(string alias, int index, int nextOperationIndex, TimeSpan timeout, int purgeCycles, TimeSpan buildDuration, TimeSpan dwellDuration, TimeSpan delay);

        /// <summary>
        /// This has only a yes target and no no target, unlike the yes/no prompt.
        /// </summary>
        IOperationConfiguration CreateRecoverPrintJobConfiguration(string alias, int index, int yesOperationIndex, string prompt, PromptToContinueBlockingType blockingType, TimeSpan timeout);

        /// <summary>
        /// Each of these cancel creators takes a maximum count threshold of its own kind. A value
        /// of 0 sets the threshold itself to zero.
        /// </summary>
        IOperationConfiguration CreateCancelOnTravelIdMismatchConfiguration(string alias, int index, int nextOperationIndex, int maxTravelIdMismatches);

        /// <summary>
        /// This follows the same threshold pattern as the travel id mismatch cancel above.
        /// </summary>
        IOperationConfiguration CreateCancelOnRollerKnockConfiguration(string alias, int index, int nextOperationIndex, int maxRollerKnocks);
        /// <summary>
        /// This takes only a timeout in addition to the linking ids.
        /// </summary>
        IOperationConfiguration CreateParameterDominationConfiguration(string alias, int index, int nextOperationIndex, TimeSpan timeout);

        /// <summary>
        /// When calibrateLevelSensors is true, the level sensors are included, and the timeout
        /// should allow for that.
        /// </summary>
        IOperationConfiguration CreateCalibrateCartridgeConfiguration(string alias, int index, int nextOperationIndex, TimeSpan timeout, bool calibrateLevelSensors);

        /// <summary>
        /// Clears active errors within a bounded time. Compare this with
        /// CreateClearErrorStateConfiguration, which chooses error categories by flags.
        /// </summary>
        IOperationConfiguration CreateClearActiveErrorsConfiguration(string alias, int index, int nextOperationIndex, TimeSpan timeout);

        /// <summary>
        /// The result branches to trueOperationId or falseOperationId based on maximumDuration.
        /// Each tuple pairs a primitive with a string to tell repeated primitives apart.
        /// </summary>
        IOperationConfiguration CreatePrimitiveDurationConfiguration(string alias, int id, int trueOperationId, int falseOperationId, TimeSpan maximumDuration, IList<Tuple<OperationPrimitive, string>> primitives);

        /// <summary>
        /// writeType and readType are System.Type objects that describe the data exchanged.
        /// mustGetData should be set when the step requires that data to be present.
        /// </summary>
        IOperationConfiguration CreateHOWMainConfiguration(string alias, int index, int nextOperationIndex, HowStage stage, bool write, string sourceSequencePrimitive, Type writeType, Type readType, bool mustGetData);

        /// <summary>
        /// isRead chooses between reading and writing. sendToPrinter and backupOnStartUp are
        /// independent flags, and the operation acts on a single axis per step.
        /// </summary>
        IOperationConfiguration CreateReadWritePositionCompensationConfiguration(string alias, int index, int nextOperationIndex, bool isRead, bool sendToPrinter, Axis axis, TimeSpan timeout, bool backupOnStartUp);

        /// <summary>
        /// Finalizes the air blast. Place it after the air blast step in the chain.
        /// </summary>
        IOperationConfiguration CreateAirBlastFinalizeConfiguration(string alias, int index, int nextOperationIndex, TimeSpan timeout);

        /// <summary>
        /// Each stage value is a separate step, so one configuration handles exactly one stage.
        /// </summary>
        IOperationConfiguration CreateHRWMainConfiguration(string alias, int index, int nextOperationIndex, HRWStage headsReplaceStage);

        /// <summary>
        /// Takes a single enable-stop stage per step, together with a timeout.
        /// </summary>
        IOperationConfiguration CreateEnableStopConfiguration(string alias, int index, int nextOperationIndex, TimeSpan timeout, EnableStopStageId enableStopStage);

        /// <summary>
        /// Uses the same rule tuple shape as the status action. The data is read from
        /// sourceSequencePrimitive as readType.
        /// </summary>
        IOperationConfiguration CreateGenericTrueFalseConfiguration(string alias, int id, int trueIndex, int falseIndex, string title, string prompt, IList<Tuple<string, ActionItem, object, Type, LogicItem>> rule, string sourceSequencePrimitive, Type readType);

        /// <summary>
        /// This follows the same max-count cancel pattern as the others.
        /// </summary>
        IOperationConfiguration CreateCancelOnThetaStallConfiguration(string alias, int index, int nextOperationIndex, int maxThetaStalls);

        /// <summary>
        /// This follows the same max-count cancel pattern as the others.
        /// </summary>
        IOperationConfiguration CreateCancelOnFillingTimeoutConfiguration(string alias, int index, int nextOperationIndex, int maxFillingTimeouts);

        /// <summary>
        /// Extends the read/write data shape with exportParameters and ignorePath flags.
        /// </summary>
        IOperationConfiguration CreateGeoCalibrationConfiguration(string alias, int index, int nextOperationIndex, bool write, string sourceSequencePrimitive, Type writeType, Type readType, bool mustGetData, bool exportParameters, bool ignorePath);

        /// <summary>
        /// The true/false branch creators from here on share the shape (alias, id, trueIndex,
        /// falseIndex, title, prompt) plus their own extras.
        /// </summary>
        IOperationConfiguration CreateIsWetWasteEnabledConfiguration(string alias, int id, int trueIndex, int falseIndex, string title, string prompt);

        /// <summary>
        /// The wizard stage chooses which check runs.
        /// </summary>
        IOperationConfiguration CreateIsLoadCellCalibrationEnabledToContinueConfiguration(string alias, int id, int trueIndex, int falseIndex, string title, string prompt, IsLoadCellCalibEnabledToContinueStage wizardStage);

        /// <summary>
        /// The wizard stage chooses which check runs.
        /// </summary>
        IOperationConfiguration CreateIsGeoCalibFileExistConfiguration(string alias, int id, int trueIndex, int falseIndex, string title, string prompt, IsGeoCaliFileExistStage wizardStage);

        /// <summary>
        /// Each tuple compares a parameter against an object operand using a MathOperation.
        /// </summary>
        IOperationConfiguration CreateIsParameterValidConfiguration(string alias, int id, int trueIndex, int falseIndex, string title, string prompt, IList<Tuple<ParameterIDs, MathOperation, object>> parameterList);

        /// <summary>
        /// pumpTimeout is separate from the step timeout, so the pump can be bounded independently.
        /// enableDutyCycle chooses the duty-cycle mode.
        /// </summary>
        IOperationConfiguration CreateWetWastePumpConfiguration(string alias, int id, int nextId, WetWastePumpState state, WetWastePumpSpeed speed, bool enableDutyCycle, TimeSpan timeout, WetWastePumpId pumpId, TimeSpan pumpTimeout);

        /// <summary>
        /// The error code is a uint that matches the codes raised elsewhere, and ignoreErrorType
        /// selects how it is ignored.
        /// </summary>
        IOperationConfiguration CreateIgnoreErrorConfiguration(string alias, int index, int nextOperationIndex, IgnoreErrorType ignoreErrorType, uint errorCode);

        /// <summary>
        /// When useErrorModuleId is true, the module is taken from the current error rather than
        /// from a fixed setting.
        /// </summary>
        IOperationConfiguration CreateSaveExpectedMaterialConfiguration(string alias, int index, int nextOperationIndex, bool useErrorModuleId, bool setCleansersInAllExpectedMaterials);

        /// <summary>
        /// The two flags are independent of each other.
        /// </summary>
        IOperationConfiguration CreateSetErrorPopupableConfiguration(string alias, int index, int nextOperationIndex, bool errorPopupable, bool turnOffPopupForEnabledChannel);

        /// <summary>
        /// Uses the same read/write data shape as the geometry calibration, without the export
        /// flags.
        /// </summary>
        IOperationConfiguration CreateDatabaseMigrationConfiguration(string alias, int index, int nextOperationIndex, bool write, string sourceSequencePrimitive, Type writeType, Type readType, bool mustGetData);

        /// <summary>
        /// Checks one stage per step within the timeout.
        /// </summary>
        IOperationConfiguration CreateCheckMissingNozzlesConfiguration(string alias, int index, int nextOperationIndex, TimeSpan timeout, CheckMissingNozzlesStage missingNozzlesStage);

        /// <summary>
        /// Speed is given in urps, which is an integer as the name shows, and delayMs is a plain
        /// int number of milliseconds.
        /// </summary>
        IOperationConfiguration CreateMoveThetaAbsConfiguration(string alias, int index, int nextOperationIndex, TimeSpan timeout, int speedUrps, int delayMs);

        /// <summary>
        /// The mode selects what kind of block status is produced.
        /// </summary>
        IOperationConfiguration CreateBlockStatusConfiguration(string alias, int index, int nextOperationIndex, BlockStatusMode mode, TimeSpan timeout);

        /// <summary>
        /// The lastOperation flag marks the step, so only one step in a chain should normally set
        /// it.
        /// </summary>
        IOperationConfiguration CreateSetIsLastOperationConfiguration(string alias, int index, int nextOperationIndex, bool lastOperation);

        /// <summary>
        /// terminationMode is a free string, so its value must match what the executing operation
        /// expects.
        /// </summary>
        IOperationConfiguration CreateCancelAllJobsConfiguration(string alias, int index, int nextOperationIndex, string terminationMode);

        /// <summary>
        /// This follows the same max-count cancel pattern as the others.
        /// </summary>
        IOperationConfiguration CreateCancelOnThetaEncoderErrorConfiguration(string alias, int index, int nextOperationIndex, int maxThetaEncoderErrors);

        /// <summary>
        /// The mode selects the cache table action.
        /// </summary>
        IOperationConfiguration CreateCacheTableOperationConfiguration(string alias, int index, int nextOperationIndex, CacheTableOperationMode mode);

        /// <summary>
        /// The meaning of value depends on the stage.
        /// </summary>
        IOperationConfiguration CreateWiperCalibrationConfiguration(string alias, int index, int nextOperationIndex, WiperCalibrationStage stage, int value);

        /// <summary>
        /// The mode selects the LED behaviour.
        /// </summary>
        IOperationConfiguration CreateServiceStationLedConfiguration(string alias, int index, int nextOperationIndex, ServiceStationLedMode mode);

        /// <summary>
        /// This takes only the linking ids.
        /// </summary>
        IOperationConfiguration CreateResetMainboardConfiguration(string alias, int index, int nextOperationIndex);

        /// <summary>
        /// The default selection type sets what is preselected.
        /// </summary>
        IOperationConfiguration CreateSelectCartridgesAndWasteContainerConfiguration(string alias, int index, int nextOperationIndex, SelectCartridgesAndWasteContainerDefaultSelection defaultSelectionType);

        /// <summary>
        /// One stage per step.
        /// </summary>
        IOperationConfiguration CreateLoadCellCalibrationConfiguration(string alias, int index, int nextOperationIndex, LoadCellCalibWizardStage wizardStage);

        /// <summary>
        /// One stage per step.
        /// </summary>
        IOperationConfiguration CreateEnvironmentSettingsConfiguration(string alias, int index, int nextOperationIndex, EnvironmentSettingsWizardStage wizardStage);

        /// <summary>
        /// The state, mode and action are independent enums.
        /// </summary>
        IOperationConfiguration CreateMoveMaterialPumpConfiguration(string alias, int index, int nextOperationIndex, MaterialPumpState onOff, MoveMaterialPumpMode mode, MoveMaterialPumpAction action);

        /// <summary>
        /// wizardName identifies which counters are reset.
        /// </summary>
        IOperationConfiguration CreateResetCountersConfiguration(string alias, int index, int nextOperationIndex, string wizardName);

        /// <summary>
        /// The entered version and serial are passed as strings unchanged.
        /// </summary>
        IOperationConfiguration CreateHaspFileConfiguration(string alias, int index, int nextOperationIndex, HaspFileOperation haspFileOperation, string enteredVersion, string enteredSerial);

        /// <summary>
        /// This takes only the linking ids.
        /// </summary>
        IOperationConfiguration CreateMaterialManagerHowSuccessConfiguration(string alias, int index, int nextOperationIndex);

        /// <summary>
        /// sequenceName names the sequence to start.
        /// </summary>
        IOperationConfiguration CreateStartMrwPrintConfiguration(string alias, int index, int nextOperationIndex, string sequenceName);

        /// <summary>
        /// This takes only the linking ids.
        /// </summary>
        IOperationConfiguration CreateMrwSelectMaterialsConfiguration(string alias, int index, int nextOperationIndex);

        /// <summary>
        /// When isUpdateTypeBegin is true, the snapshot is marked as the beginning; when false, as
        /// the other point.
        /// </summary>
        IOperationConfiguration CreateSaveMrwStatusSnapShotConfiguration(string alias, int index, int nextOperationIndex, bool isUpdateTypeBegin);

        /// <summary>
        /// One stage per step.
        /// </summary>
        IOperationConfiguration CreateInitialPrinterSetupConfiguration(string alias, int index, int nextOperationIndex, InitialPrinterSetupWizardStage wizardStage);

        /// <summary>
        /// This takes only the linking ids.
        /// </summary>
        IOperationConfiguration CreatePostPrintUvScanningConfiguration(string alias, int index, int nextOperationIndex);

        /// <summary>
        /// Both the stage and its category are given.
        /// </summary>
        IOperationConfiguration CreateWetHOWMainConfiguration(string alias, int index, int nextOperationIndex, WetHOWStage wetHowStage, WetHOWStageCategory wetHowStageCategory);

        /// <summary>
        /// The type selects the timer action, and timeout bounds it.
        /// </summary>
        IOperationConfiguration CreateTimerOperationConfiguration(string alias, int index, int nextOperationIndex, TimerOperationType type, TimeSpan timeout);

        /// <summary>
        /// Creates Wet SetHeadboardVpp configuration.
        /// </summary>
        /// <param name="alias">Alias.</param>
        /// <param name="index">Operation index.</param>
        /// <param name="nextOperationIndex">Next operation index.</param>
        /// <param name="timeout">Timeout for the operation.</param>
        /// <returns>Configuration to set wet headboard Vpp.</returns>
        IOperationConfiguration CreateWetHOWSetHeadboardVppConfiguration(string alias, int index, int nextOperationIndex, TimeSpan timeout);

        /// <summary>
        /// Unlike CreateFireAllConfiguration, this has no channel parity or error module flags. The
        /// count parameter is named numOfFires.
        /// </summary>
        IOperationConfiguration CreateWetHOWFireAllConfiguration(string alias, int index, int nextOperationIndex, int frequenceHz, int numOfFires, TimeSpan duration, TimeSpan timeout);

        /// <summary>
        /// When withHistory is true, history is included in the clean.
        /// </summary>
        IOperationConfiguration CreateCleanGCJobQueueConfiguration(string alias, int index, int nextOperationIndex, bool withHistory);

        /// <summary>
        /// This takes only the linking ids.
        /// </summary>
        IOperationConfiguration CreateLaunchInstallerCommandConfiguration(string alias, int index, int nextOperationIndex);

        /// <summary>
        /// Exports well known folder to C2V file
        /// </summary>
        IOperationConfiguration CreateExportC2VFileConfiguration(string alias, int index, int nextOperationIndex, string folderPath, bool exportToUsb);

        /// <summary>
        /// Imports c2v into the device
        /// </summary>
        IOperationConfiguration CreateLoadV2CFileConfiguration(string alias, int index, int nextOperationIndex, string folderPath, bool loadFromUsb);

        /// <summary>
        /// Branches on whether a USB drive is available.
        /// </summary>
        IOperationConfiguration CreateUsbDriveAvailableConfiguration(string alias, int id, int trueIndex, int falseIndex, string title, string prompt);

        /// <summary>
        /// onUsbDrive chooses where filePath is resolved, and the result branches to trueIndex or
        /// falseIndex.
        /// </summary>
        IOperationConfiguration CreateFileExistsConfiguration(bool onUsbDrive, string filePath, string alias, int id, int trueIndex, int falseIndex, string title, string prompt);

        /// <summary>
        /// Branches on the given restrictions.
        /// </summary>
        IOperationConfiguration CreateCheckMachineRestrictionsConfiguration(Restrictions restrictions, string alias, int id, int trueIndex, int falseIndex, string title, string prompt);

        /// <summary>
        /// Create Bofa enable 
        /// </summary>
        /// <param name="alias">Alias.</param>
        /// <param name="index">Index.</param>
        /// <param name="nextOperationIndex">Next operation index.</param>
        /// <param name="isBofaenable">true to enable bofa false to disable</param>
        /// <returns>Configuration to enable/disable bofa</returns>
        IOperationConfiguration CreateBofaEnableConfiguration(string alias, int index, int nextOperationIndex, bool isBofaenable);

        /// <summary>
        /// This takes only a timeout in addition to the linking ids.
        /// </summary>
        IOperationConfiguration CreateBlockFloodSensorCalibrationConfiguration(string alias, int index, int nextOperationIndex, TimeSpan timeout);

        /// <summary>
        /// Creates Wet SelectiveSetVpp configuration.
        /// </summary>
        /// <param name="alias">Alias.</param>
        /// <param name="index">Operation index.</param>
        /// <param name="nextOperationIndex">Next operation index.</param>
        /// <param name="selectiveSetVpp">Whether Vpp is set selectively</param>
        /// <param name="timeout">Timeout for the operation.</param>
        /// <returns>Configuration to set wet headboard Vpp.</returns>
        IOperationConfiguration CreateSelectiveSetHeadboardVppConfiguration(string alias, int index, int nextOperationIndex, bool selectiveSetVpp, TimeSpan timeout);

        /// <summary>
        /// Create Set Active Cartridge Configuration
        /// </summary>
        /// <param name="alias">Alias.</param>
        /// <param name="index">Operation index.</param>
        /// <param name="nextOperationIndex">Next operation index.</param>
        /// <param name="mode">The set active cartridge mode. Selecting horozontal or vertical cartridge</param>
        /// <param name="action">The set active cartridge action. Enable/Disable/CheckStatus Cartridge</param>
        /// <returns></returns>
        IOperationConfiguration CreateSetActiveCartridgeConfiguration(string alias, int index, int nextOperationIndex, SetActiveCartridgeMode mode, SetActiveCartridgeAction action);

        /// <summary>
        /// Create Tray Height Adjustment Configuration
        /// </summary>
        /// <param name="alias">Alias.</param>
        /// <param name="index">Operation index.</param>
        /// <param name="nextOperationIndex">Next operation index.</param>
        /// <param name="stage">The tray height adjustment wizard stage.</param>
        /// <returns></returns>
        IOperationConfiguration CreateTrayHeightAdjustmentConfiguration(string alias, int index, int nextOperationIndex, TrayHeightAdjustmentWizardStage stage);

        /// <summary>
        /// Create Move Platter Axis in Tray Height Adjustment Configuration and Update
        /// </summary>
        /// <param name="alias">Alias.</param>
        /// <param name="index">Operation index.</param>
        /// <param name="nextOperationIndex">Next operation index.</param>
        /// <param name="timeout">The timeout of operation.</param>
        /// <param name="speed">The speed of move.</param>
        /// <returns></returns>
        IOperationConfiguration CreateMovePlatterAxisInTrayHeightAdjustmentConfiguration(string alias, int index, int nextOperationIndex, TimeSpan timeout, int speed);

        /// <summary>
        /// This takes only the linking ids.
        /// </summary>
        IOperationConfiguration CreateUpdateFwParametersFromDbConfiguration(string alias, int index, int nextOperationIndex);

        /// <summary>
        /// This extends the status action tuples with a Units element in each. When abortBitIfFail
        /// is true, the test stops on failure, and failureReason is the text attached to that
        /// failure.
        /// </summary>
        IOperationConfiguration CreateBitConfiguration(string alias, int index, int nextOperationIndex, IList<Tuple<string, ActionItem, object, Type, Units, LogicItem>> rule, IList<Tuple<string, string, MathOperation, object, Type, Units>> expressions, IList<Tuple<string, string, ExtendedOperation, string, Type, Units>> extendedExpressions, bool useStepIdIndex, BitLogicTypes bitLogic, string failureReason, bool abortBitIfFail);

        /// <summary>
        /// Sets the test id that the following test steps use.
        /// </summary>
        IOperationConfiguration CreateSetBitIdConfiguration(string alias, int index, int nextOperationIndex, IGlobalTestId globalTestId);

        /// <summary>
        /// The logic type selects how the reading of currentHeater is captured.
        /// </summary>
        IOperationConfiguration CreateCaptureCurrentHeaterTemperatureConfiguration(string alias, int index, int nextOperationIndex, Heaters currentHeater, CaptureHeaterTemperatureLogicTypes captureHeaterTemperatureLogic);

        /// <summary>
        /// When disableAllOtherHeaters is true, every heater except heaterId is also affected.
        /// </summary>
        IOperationConfiguration CreateEnableHeaterConfiguration(string alias, int index, int nextOperationIndex, Heaters heaterId, bool isEnabled, bool disableAllOtherHeaters);

        /// <summary>
        /// Sets one heater state for the step.
        /// </summary>
        IOperationConfiguration CreateSetHeaterStateConfiguration(string alias, int index, int nextOperationIndex, HeaterState state);

        /// <summary>
        /// Sample rules are (name, Type, Units) only, with no comparison, so nothing fails on a
        /// value.
        /// </summary>
        IOperationConfiguration CreateBitSampleConfiguration(string alias, int index, int nextOperationIndex, IList<Tuple<string, Type, Units>> rule, IList<Tuple<string, string, MathOperation, object, Type, Units>> expressions, IList<Tuple<string, string, ExtendedOperation, string, Type, Units>> extendedExpressions, bool useStepIdIndex);

        /// <summary>
        /// This takes only the linking ids.
        /// </summary>
        IOperationConfiguration CreateHeatersOnMaxTempConfiguration(string alias, int index, int nextOperationIndex);

        /// <summary>
        /// turnOn chooses between on and off.
        /// </summary>
        IOperationConfiguration CreatePreheaterFlushingOnOffConfiguration(string alias, int index, int nextOperationIndex, bool turnOn);

        /// <summary>
        /// For example, 100 cycles with 2 acceptable failures tolerate at most 2 failed read/write
        /// rounds.
        /// </summary>
        IOperationConfiguration CreateBitCheckHeadboardConnectionToMainboardConfiguration(string alias, int index, int nextOperationIndex, int numberOfRWCycles, int maxNumberOfAcceptableFailures);

        /// <summary>
        /// maxRetries bounds the checks, and abortBitIfFail stops the test on failure.
        /// </summary>
        IOperationConfiguration CreateBitCheckFanSpeedConfiguration(string alias, int index, int nextOperationIndex, FansSelectionType fansToCheck, int maxRetries, bool abortBitIfFail);

        /// <summary>
        /// Acts on a single fan by id, unlike the zone-based fan creator.
        /// </summary>
        IOperationConfiguration CreateEnvironmentFansOnOffByIdConfiguration(string alias, int index, int nextOperationIndex, EnvironmentControlState state, int fanId, int dutyCycle);

        /// <summary>
        /// There is no next id: each label carries its target, and defaultLabel supplies the
        /// fallback target.
        /// </summary>
        IOperationConfiguration CreateLoopFromListConfiguration(string alias, int index, IList<KeyValuePair<string, int>> labels, KeyValuePair<string, int> defaultLabel, TimeSpan timeout);

        /// <summary>
        /// Creates configuration for Prevent Resume operation
        /// </summary>
        IOperationConfiguration CreatePreventResumeConfiguration(string alias, int index, int nextOperationIndex, bool preventResume);

        /// <summary>
        /// Creates configuration for Save Data To Zip File operation
        /// </summary>
        IOperationConfiguration CreateSaveDataToZipFileConfiguration(string alias, int index, int nextOperationIndex);
    }
}
