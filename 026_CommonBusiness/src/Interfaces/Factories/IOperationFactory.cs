using Common.Business.Configuration;
using Common.Business.Interfaces.Configuration;
using Common.Business.Interfaces.Configuration.Logical;
using Common.Business.Interfaces.Configuration.Operation;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Interfaces.Managers;
using Common.Business.Interfaces.Operations;
using Common.Business.Operations;
using Common.Services;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Common.Business.Interfaces.Factories
{
    /// <summary>
    /// Defines the <see cref="IOperationFactory" />.
    /// </summary>
    public interface IOperationFactory : IInJobMaintenanceInfo, IOperationConfigurationFactory
    {
        /// <summary>
        /// Gets or sets the WetWasteManager.
        /// </summary>
        IWetWasteManager WetWasteManager { get; set; }

        /// <summary>
        /// Gets or sets the WasteCuringManager.
        /// </summary>
        IWasteCuringManager WasteCuringManager { get; set; }

        /// <summary>
        /// Gets or sets the AlertManager.
        /// </summary>
        IAlertManager AlertManager { get; set; }

        /// <summary>
        /// Gets or sets the MaintenanceManager.
        /// </summary>
        IMaintenanceManager MaintenanceManager { get; set; }

        /// <summary>
        /// Gets or sets the JobQueueManager.
        /// </summary>
        IJobQueueManager JobQueueManager { get; set; }

        /// <summary>
        /// Gets or sets the SystemPowerManager.
        /// </summary>
        ISystemPowerManager SystemPowerManager { get; set; }

        /// <summary>
        /// Defines the <see cref="MaintenanceConfigurationUpdated" />.
        /// </summary>
        event EventHandler<EventArgs> MaintenanceConfigurationUpdated;

        /// <summary>
        /// The CreateSequence.
        /// </summary>
        /// <param name="configuration">The configuration<see cref="IOperationSequenceConfiguration"/>.</param>
        /// <returns>The <see cref="IOperationSequence"/>.</returns>

        IOperationSequence CreateSequence(IOperationSequenceConfiguration configuration);

        /// <summary>
        /// Gets the SequenceNames.
        /// </summary>
        IList<string> SequenceNames { get; }

        /// <summary>
        /// The ConfigurationToOperation.
        /// </summary>
        /// <param name="configuration">The configuration<see cref="IOperationConfiguration"/>.</param>
        /// <returns>The <see cref="IOperation"/>.</returns>
        IOperation ConfigurationToOperation(IOperationConfiguration configuration);

        /// <summary>
        /// Gets the MaintenanceSequenceConfiguration.
        /// </summary>
        IMaintenanceSequenceConfiguration MaintenanceSequenceConfiguration { get; }

        /// <summary>
        /// Gets the AllOperationsList.
        /// </summary>
        IList<IOperationSequence> AllOperationsList { get; }

        /// <summary>
        /// The RunPrimitive.
        /// </summary>
        /// <param name="operationConfigurationJsonString">The operationConfigurationJsonString<see cref="string"/>.</param>
        /// <param name="token">The token<see cref="CancellationToken"/>.</param>
        /// <returns>The <see cref="Task{OperationResult}"/>.</returns>
        Task<OperationResult> RunPrimitive(string operationConfigurationJsonString, CancellationToken token);

        /// <summary>
        /// Gets the PrePrintSequence.
        /// </summary>
        IOperationSequence PrePrintSequence { get; }

        /// <summary>
        /// Gets the PostPrintSequence.
        /// </summary>
        IOperationSequence PostPrintSequence { get; }

        /// <summary>
        /// Gets the ShutdownSequence.
        /// </summary>
        IOperationSequence ShutdownSequence { get; }

        /// <summary>
        /// Gets the RestartSequence.
        /// </summary>
        IOperationSequence RestartSequence { get; }

        /// <summary>
        /// Gets the RestartAfterInstallationSequence.
        /// </summary>
        IOperationSequence RestartAfterInstallationSequence { get; }

        /// <summary>
        /// Gets the StartupSequence.
        /// </summary>
        IOperationSequence StartupSequence { get; }

        /// <summary>
        /// Gets the ReadyToPrintSequence.
        /// </summary>
        IOperationSequence ReadyToPrintSequence { get; }

        /// <summary>
        /// Gets the ServiceSequence.
        /// </summary>
        IOperationSequence ServiceSequence { get; }

        /// <summary>
        /// Gets the BitSequence.
        /// </summary>
        IOperationSequence BitSequence { get; }

        /// <summary>
        /// Gets the WizardSequenceList.
        /// </summary>
        IList<IWizardSequence> WizardSequenceList { get; }

        /// <summary>
        /// Gets the ActiveSequences.
        /// </summary>
        IList<IOperationSequenceConfiguration> ActiveSequences { get; }

        /// <summary>
        /// Gets the ErrorRecoveryList.
        /// </summary>
        IList<Tuple<IErrorRecoverySequenceConfiguration, IErrorRecoverySequence>> ErrorRecoveryList { get; }

        /// <summary>
        /// The UpdateMaintenanceSequenceConfiguration.
        /// </summary>
        /// <param name="configuration">The configuration.</param>
        /// <returns>The <see cref="bool"/>.</returns>
        bool UpdateMaintenanceSequenceConfiguration(MaintenanceSequenceConfiguration configuration);

        /// <summary>
        /// The CreateOperationRunner.
        /// </summary>
        /// <param name="operationSequence">The operationSequence<see cref="IOperationSequence"/>.</param>
        /// <param name="maintenanceOperationDataManager">The maintenanceOperationDataManager<see cref="IMaintenanceOperationDataManager"/>.</param>
        /// <param name="checkRunAllowed">The checkRunAllowed<see cref="Func{bool}"/>.</param>
        /// <param name="creator">The creator<see cref="string"/>.</param>
        /// <returns>The <see cref="IOperationRunner"/>.</returns>
        IOperationRunner CreateOperationRunner(IOperationSequence operationSequence, IMaintenanceOperationDataManager maintenanceOperationDataManager, Func<bool> checkRunAllowed, string creator = "");

        /// <summary>
        /// The CreateOperationRunner.
        /// </summary>
        /// <param name="operationSequence">The operationSequence<see cref="IOperationSequence"/>.</param>
        /// <param name="maintenanceOperationDataManager">The maintenanceOperationDataManager<see cref="IMaintenanceOperationDataManager"/>.</param>
        /// <param name="checkRunAllowed">The checkRunAllowed<see cref="Func{bool}"/>.</param>
        /// <param name="nextIndex">The nextIndex<see cref="int"/>.</param>
        /// <param name="index">The index<see cref="int"/>.</param>
        /// <param name="maintDbRecordId">The maintDbRecordId<see cref="long"/>.</param>
        /// <param name="isTopLevel">The isTopLevel<see cref="bool"/>.</param>
        /// <param name="reloadFromSnapshotDepth">The reloadFromSnapshotDepth<see cref="int"/>.</param>
        /// <param name="creator">The creator<see cref="string"/>.</param>
        /// <returns>The <see cref="IOperationRunner"/>.</returns>
        IOperationRunner CreateOperationRunner(IOperationSequence operationSequence, IMaintenanceOperationDataManager maintenanceOperationDataManager, Func<bool> checkRunAllowed,
            int nextIndex, int index, long maintDbRecordId, bool isTopLevel, int reloadFromSnapshotDepth, string creator = "");

        /// <summary>
        /// The CheckErrorRecoveryTableValidity.
        /// </summary>
        /// <param name="outputToLog">The outputToLog<see cref="bool"/>.</param>
        void CheckErrorRecoveryTableValidity(bool outputToLog);

        /// <summary>
        /// The CreateInitAxisPrimitive.
        /// </summary>
        /// <param name="primitive">The primitive<see cref="OperationPrimitive"/>.</param>
        /// <param name="configuration">The configuration<see cref="IInitAxisPrimitiveConfiguration"/>.</param>
        /// <returns>The <see cref="IPrimitive"/>.</returns>
        IPrimitive CreateInitAxisPrimitive(OperationPrimitive primitive, IInitAxisPrimitiveConfiguration configuration);

        /// <summary>
        /// The CreateMoveAxisPrimitive.
        /// </summary>
        /// <param name="primitive">The primitive<see cref="OperationPrimitive"/>.</param>
        /// <param name="configuration">The configuration<see cref="IAxisMoveConfiguration"/>.</param>
        /// <returns>The <see cref="IPrimitive"/>.</returns>
        IPrimitive CreateMoveAxisPrimitive(OperationPrimitive primitive, IAxisMoveConfiguration configuration);

        /// <summary>
        /// The CreateInitMaintPrimitive.
        /// </summary>
        /// <param name="configuration">The configuration<see cref="IInitMaintConfiguration"/>.</param>
        /// <returns>The <see cref="IPrimitive"/>.</returns>
        IPrimitive CreateInitMaintPrimitive(IInitMaintConfiguration configuration);

        /// <summary>
        /// The CreateMaintMoveToSsPrimitive.
        /// </summary>
        /// <param name="configuration">The configuration<see cref="IMaintMoveToSsConfiguration"/>.</param>
        /// <returns>The <see cref="IPrimitive"/>.</returns>
        IPrimitive CreateMaintMoveToSsPrimitive(IMaintMoveToSsConfiguration configuration);

        /// <summary>
        /// The CreateMaintMoveToWipeInPrimitive.
        /// </summary>
        /// <param name="configuration">The configuration<see cref="IMaintMoveToWipeInConfiguration"/>.</param>
        /// <returns>The <see cref="IPrimitive"/>.</returns>
        IPrimitive CreateMaintMoveToWipeInPrimitive(IMaintMoveToWipeInConfiguration configuration);

        /// <summary>
        /// The CreateMaintWipePrimitive.
        /// </summary>
        /// <param name="configuration">The configuration<see cref="IMaintWipeConfiguration"/>.</param>
        /// <returns>The <see cref="IPrimitive"/>.</returns>
        IPrimitive CreateMaintWipePrimitive(IMaintWipeConfiguration configuration);

        /// <summary>
        /// The CreateMaintWipeInPrimitive.
        /// </summary>
        /// <param name="configuration">The configuration<see cref="IMaintWipeInConfiguration"/>.</param>
        /// <returns>The <see cref="IPrimitive"/>.</returns>
        IPrimitive CreateMaintWipeInPrimitive(IMaintWipeInConfiguration configuration);

        /// <summary>
        /// The CreatePurge.
        /// </summary>
        /// <param name="configuration">The configuration<see cref="IPurgeConfiguration"/>.</param>
        /// <returns>The <see cref="IPrimitive"/>.</returns>
        IPrimitive CreatePurge(IPurgeConfiguration configuration);

        /// <summary>
        /// The CreateFireAll.
        /// </summary>
        /// <param name="configuration">The configuration<see cref="IFireAllConfiguration"/>.</param>
        /// <returns>The <see cref="IPrimitive"/>.</returns>
        IPrimitive CreateFireAll(IFireAllConfiguration configuration);

        /// <summary>
        /// The CreateSetBlockAutofill.
        /// </summary>
        /// <param name="configuration">The configuration<see cref="ISetBlockAutofillConfiguration"/>.</param>
        /// <returns>The <see cref="IPrimitive"/>.</returns>
        IPrimitive CreateSetBlockAutofill(ISetBlockAutofillConfiguration configuration);

        /// <summary>
        /// The CreatePressVac.
        /// </summary>
        /// <param name="configuration">The configuration<see cref="IOperationConfiguration"/>.</param>
        /// <returns>The <see cref="IPrimitive"/>.</returns>
        IPrimitive CreatePressVac(IOperationConfiguration configuration);

        /// <summary>
        /// The CreateRunRoller.
        /// </summary>
        /// <param name="configuration">The configuration<see cref="IRollerConfiguration"/>.</param>
        /// <returns>The <see cref="IPrimitive"/>.</returns>
        IPrimitive CreateRunRoller(IRollerConfiguration configuration);

        /// <summary>
        /// The CreateAlongWasteCure.
        /// </summary>
        /// <param name="configuration">The configuration<see cref="ILedConfiguration"/>.</param>
        /// <returns>The <see cref="IPrimitive"/>.</returns>
        IPrimitive CreateAlongWasteCure(ILedConfiguration configuration);

        /// <summary>
        /// The CreateFreezeWaste.
        /// </summary>
        /// <param name="configuration">The configuration<see cref="ILedConfiguration"/>.</param>
        /// <returns>The <see cref="IPrimitive"/>.</returns>
        IPrimitive CreateFreezeWaste(ILedConfiguration configuration);

        /// <summary>
        /// The CreateRetractMaterial.
        /// </summary>
        /// <param name="configuration">The configuration<see cref="IRetractMaterialConfiguration"/>.</param>
        /// <returns>The <see cref="IPrimitive"/>.</returns>
        IPrimitive CreateRetractMaterial(IRetractMaterialConfiguration configuration);

        /// <summary>
        /// The CreateErrorSimulator.
        /// </summary>
        /// <param name="configuration">The configuration<see cref="IErrorSimulatorConfiguration"/>.</param>
        /// <returns>The <see cref="IPrimitive"/>.</returns>
        IPrimitive CreateErrorSimulator(IErrorSimulatorConfiguration configuration);

        /// <summary>
        /// The CreateAirBlast.
        /// </summary>
        /// <param name="configuration">The configuration<see cref="IAirBlastConfiguration"/>.</param>
        /// <returns>The <see cref="IPrimitive"/>.</returns>
        IPrimitive CreateAirBlast(IAirBlastConfiguration configuration);

        /// <summary>
        /// The CreateRaiseErrorOperation.
        /// </summary>
        /// <param name="configuration">The configuration<see cref="IRaiseErrorOperationConfiguration"/>.</param>
        /// <returns>The <see cref="IPrimitive"/>.</returns>
        IPrimitive CreateRaiseErrorOperation(IRaiseErrorOperationConfiguration configuration);

        /// <summary>
        /// The CreateHeatersOnOff.
        /// </summary>
        /// <param name="configuration">The configuration<see cref="IOperationConfiguration"/>.</param>
        /// <returns>The <see cref="IPrimitive"/>.</returns>
        IPrimitive CreateHeatersOnOff(IOperationConfiguration configuration);

        /// <summary>
        /// The CreateWriteHeadboardReg.
        /// </summary>
        /// <param name="configuration">The configuration<see cref="IWriteHeadboardRegConfiguration"/>.</param>
        /// <returns>The <see cref="IPrimitive"/>.</returns>
        IPrimitive CreateWriteHeadboardReg(IWriteHeadboardRegConfiguration configuration);

        /// <summary>
        /// The CreateWriteHeadboardDriverReg.
        /// </summary>
        /// <param name="configuration">The configuration<see cref="IWriteHeadboardDriverRegConfiguration"/>.</param>
        /// <returns>The <see cref="IPrimitive"/>.</returns>
        IPrimitive CreateWriteHeadboardDriverReg(IWriteHeadboardDriverRegConfiguration configuration);

        /// <summary>
        /// The CreatePowerDown.
        /// </summary>
        /// <param name="configuration">The configuration<see cref="IPowerDownConfiguration"/>.</param>
        /// <returns>The <see cref="IPrimitive"/>.</returns>
        IPrimitive CreatePowerDown(IPowerDownConfiguration configuration);

        /// <summary>
        /// The CreateReadHeadboardReg.
        /// </summary>
        /// <param name="configuration">The configuration<see cref="IReadHeadboardRegConfiguration"/>.</param>
        /// <returns>The <see cref="IPrimitive"/>.</returns>
        IPrimitive CreateReadHeadboardReg(IReadHeadboardRegConfiguration configuration);

        /// <summary>
        /// The CreateSetHeadboardVpp.
        /// </summary>
        /// <param name="configuration">The configuration<see cref="ISetHeadboardVppConfiguration"/>.</param>
        /// <returns>The <see cref="IPrimitive"/>.</returns>
        IPrimitive CreateSetHeadboardVpp(ISetHeadboardVppConfiguration configuration);

        /// <summary>
        /// The CreateSetHeadboardWaveform.
        /// </summary>
        /// <param name="configuration">The configuration<see cref="ISetHeadboardWaveformConfiguration"/>.</param>
        /// <returns>The <see cref="IPrimitive"/>.</returns>
        IPrimitive CreateSetHeadboardWaveform(ISetHeadboardWaveformConfiguration configuration);

        /// <summary>
        /// The CreateLockUnlockDoor.
        /// </summary>
        /// <param name="configuration">The configuration<see cref="ILockUnlockDoorConfiguration"/>.</param>
        /// <returns>The <see cref="IPrimitive"/>.</returns>
        IPrimitive CreateLockUnlockDoor(ILockUnlockDoorConfiguration configuration);

        /// <summary>
        /// The CreateSetMainUvIntensity.
        /// </summary>
        /// <param name="configuration">The configuration<see cref="ISetMainUvIntensityConfiguration"/>.</param>
        /// <returns>The <see cref="IPrimitive"/>.</returns>
        IPrimitive CreateSetMainUvIntensity(ISetMainUvIntensityConfiguration configuration);

        /// <summary>
        /// The CreateSetLevelSenseState.
        /// </summary>
        /// <param name="configuration">The configuration<see cref="ISetLevelSenseStateConfiguration"/>.</param>
        /// <returns>The <see cref="IPrimitive"/>.</returns>
        IPrimitive CreateSetLevelSenseState(ISetLevelSenseStateConfiguration configuration);

        /// <summary>
        /// The CreateDisableAxisPrimitive.
        /// </summary>
        /// <param name="primitive">The primitive<see cref="OperationPrimitive"/>.</param>
        /// <param name="configuration">The configuration<see cref="IDisableAxisPrimitiveConfiguration"/>.</param>
        /// <returns>The <see cref="IPrimitive"/>.</returns>
        IPrimitive CreateDisableAxisPrimitive(OperationPrimitive primitive, IDisableAxisPrimitiveConfiguration configuration);

        /// <summary>
        /// The CreateClearErrorState.
        /// </summary>
        /// <param name="configuration">The configuration<see cref="IClearErrorStateConfiguration"/>.</param>
        /// <returns>The <see cref="IPrimitive"/>.</returns>
        IPrimitive CreateClearErrorState(IClearErrorStateConfiguration configuration);

        /// <summary>
        /// The CreateVacuumCalibration.
        /// </summary>
        /// <param name="configuration">The configuration<see cref="IVacuumCalibrationConfiguration"/>.</param>
        /// <returns>The <see cref="IPrimitive"/>.</returns>
        IPrimitive CreateVacuumCalibration(IVacuumCalibrationConfiguration configuration);

        /// <summary>
        /// The CreatePressureCalibration.
        /// </summary>
        /// <param name="configuration">The configuration<see cref="IPressureCalibrationConfiguration"/>.</param>
        /// <returns>The <see cref="IPrimitive"/>.</returns>
        IPrimitive CreatePressureCalibration(IPressureCalibrationConfiguration configuration);

        /// <summary>
        /// The CreateSetFirmwareState.
        /// </summary>
        /// <param name="configuration">The configuration<see cref="ISetFirmwareStateConfiguration"/>.</param>
        /// <returns>The <see cref="IPrimitive"/>.</returns>
        IPrimitive CreateSetFirmwareState(ISetFirmwareStateConfiguration configuration);

        /// <summary>
        /// The CreateReadWritePrintheadData.
        /// </summary>
        /// <param name="configuration">The configuration<see cref="IReadWritePrintheadDataConfiguration"/>.</param>
        /// <returns>The <see cref="IPrimitive"/>.</returns>
        IPrimitive CreateReadWritePrintheadData(IReadWritePrintheadDataConfiguration configuration);

        /// <summary>
        /// The CreateRunPrintJob.
        /// </summary>
        /// <param name="configuration">The configuration<see cref="IRunPrintJobConfiguration"/>.</param>
        /// <returns>The <see cref="IPrimitive"/>.</returns>
        IPrimitive CreateRunPrintJob(IRunPrintJobConfiguration configuration);

        /// <summary>
        /// The CreateEnvironmentFansOnOffPrimitive.
        /// </summary>
        /// <param name="configuration">The configuration<see cref="IEnvironmentFansOnOffConfiguration"/>.</param>
        /// <returns>The <see cref="IPrimitive"/>.</returns>
        IPrimitive CreateEnvironmentFansOnOffPrimitive(IEnvironmentFansOnOffConfiguration configuration);

        /// <summary>
        /// The CreatePumpMovePrimitive.
        /// </summary>
        /// <param name="configuration">The configuration<see cref="IPumpMoveConfiguration"/>.</param>
        /// <returns>The <see cref="IPrimitive"/>.</returns>
        IPrimitive CreatePumpMovePrimitive(IPumpMoveConfiguration configuration);

        /// <summary>
        /// The CreateMaskAlert.
        /// </summary>
        /// <param name="configuration">The configuration<see cref="IMaskAlertConfiguration"/>.</param>
        /// <returns>The <see cref="IPrimitive"/>.</returns>
        IPrimitive CreateMaskAlert(IMaskAlertConfiguration configuration);

        /// <summary>
        /// The CreateEmptyHead.
        /// </summary>
        /// <param name="configuration">The configuration<see cref="IEmptyHeadConfiguration"/>.</param>
        /// <returns>The <see cref="IPrimitive"/>.</returns>
        IPrimitive CreateEmptyHead(IEmptyHeadConfiguration configuration);

        /// <summary>
        /// The CreateRecoverPrintJob.
        /// </summary>
        /// <param name="configuration">The configuration<see cref="IRecoverPrintJobConfiguration"/>.</param>
        /// <returns>The <see cref="IOperation"/>.</returns>
        IOperation CreateRecoverPrintJob(IRecoverPrintJobConfiguration configuration);

        /// <summary>
        /// The CreateCancelOnTravelIdMismatch.
        /// </summary>
        /// <param name="configuration">The configuration<see cref="ICancelOnTravelIdMismatchConfiguration"/>.</param>
        /// <returns>The <see cref="IPrimitive"/>.</returns>
        IPrimitive CreateCancelOnTravelIdMismatch(ICancelOnTravelIdMismatchConfiguration configuration);

        /// <summary>
        /// The CreateCancelOnRollerKnock.
        /// </summary>
        /// <param name="configuration">The configuration<see cref="ICancelOnRollerKnockConfiguration"/>.</param>
        /// <returns>The <see cref="IPrimitive"/>.</returns>
        IPrimitive CreateCancelOnRollerKnock(ICancelOnRollerKnockConfiguration configuration);

        /// <summary>
        /// The CreateCalibrateCartridge.
        /// </summary>
        /// <param name="configuration">The configuration<see cref="ICalibrateCartridgeConfiguration"/>.</param>
        /// <returns>The <see cref="IPrimitive"/>.</returns>
        IPrimitive CreateCalibrateCartridge(ICalibrateCartridgeConfiguration configuration);

        /// <summary>
        /// The CreateClearActiveErrors.
        /// </summary>
        /// <param name="configuration">The configuration<see cref="IClearActiveErrorsConfiguration"/>.</param>
        /// <returns>The <see cref="IPrimitive"/>.</returns>
        IPrimitive CreateClearActiveErrors(IClearActiveErrorsConfiguration configuration);

        /// <summary>
        /// The CreateReadWritePositionCompensation.
        /// </summary>
        /// <param name="configuration">The configuration<see cref="IReadWritePositionCompensationConfiguration"/>.</param>
        /// <returns>The <see cref="IPrimitive"/>.</returns>
        IPrimitive CreateReadWritePositionCompensation(IReadWritePositionCompensationConfiguration configuration);

        /// <summary>
        /// The CreateAirBlastFinalize.
        /// </summary>
        /// <param name="configuration">The configuration<see cref="IAirBlastFinalizeConfiguration"/>.</param>
        /// <returns>The <see cref="IPrimitive"/>.</returns>
        IPrimitive CreateAirBlastFinalize(IAirBlastFinalizeConfiguration configuration);

        /// <summary>
        /// The CreateHRWMain.
        /// </summary>
        /// <param name="configuration">The configuration<see cref="IHRWMainConfiguration"/>.</param>
        /// <returns>The <see cref="IPrimitive"/>.</returns>
        IPrimitive CreateHRWMain(IHRWMainConfiguration configuration);

        /// <summary>
        /// The CreateCancelOnFillingTimeout.
        /// </summary>
        /// <param name="configuration">The configuration<see cref="ICancelOnFillingTimeoutConfiguration"/>.</param>
        /// <returns>The <see cref="IPrimitive"/>.</returns>
        IPrimitive CreateCancelOnFillingTimeout(ICancelOnFillingTimeoutConfiguration configuration);

        /// <summary>
        /// The CreateCancelOnThetaStall.
        /// </summary>
        /// <param name="configuration">The configuration<see cref="ICancelOnThetaStallConfiguration"/>.</param>
        /// <returns>The <see cref="IPrimitive"/>.</returns>
        IPrimitive CreateCancelOnThetaStall(ICancelOnThetaStallConfiguration configuration);

        /// <summary>
        /// The CreateHowMain.
        /// </summary>
        /// <param name="configuration">The configuration<see cref="IHowMainConfiguration"/>.</param>
        /// <returns>The <see cref="IPrimitive"/>.</returns>
        IPrimitive CreateHowMain(IHowMainConfiguration configuration);

        /// <summary>
        /// The CreateGeoCalibration.
        /// </summary>
        /// <param name="configuration">The configuration<see cref="IGeoCalibrationConfiguration"/>.</param>
        /// <returns>The <see cref="IPrimitive"/>.</returns>
        IPrimitive CreateGeoCalibration(IGeoCalibrationConfiguration configuration);

        /// <summary>
        /// The CreateWetWastePump.
        /// </summary>
        /// <param name="configuration">The configuration<see cref="IWetWastePumpConfiguration"/>.</param>
        /// <returns>The <see cref="IPrimitive"/>.</returns>
        IPrimitive CreateWetWastePump(IWetWastePumpConfiguration configuration);

        /// <summary>
        /// The CreateIgnoreError.
        /// </summary>
        /// <param name="configuration">The configuration<see cref="IIgnoreErrorConfiguration"/>.</param>
        /// <returns>The <see cref="IPrimitive"/>.</returns>
        IPrimitive CreateIgnoreError(IIgnoreErrorConfiguration configuration);

        /// <summary>
        /// The CreateSaveExpectedMaterial.
        /// </summary>
        /// <param name="configuration">The configuration<see cref="ISaveExpectedMaterialConfiguration"/>.</param>
        /// <returns>The <see cref="IPrimitive"/>.</returns>
        IPrimitive CreateSaveExpectedMaterial(ISaveExpectedMaterialConfiguration configuration);

        /// <summary>
        /// The CreateDatabaseMigration.
        /// </summary>
        /// <param name="configuration">The configuration<see cref="IDatabaseMigrationConfiguration"/>.</param>
        /// <returns>The <see cref="IPrimitive"/>.</returns>
        IPrimitive CreateDatabaseMigration(IDatabaseMigrationConfiguration configuration);

        /// <summary>
        /// The CreateCheckMissingNozzles.
        /// </summary>
        /// <param name="configuration">The configuration<see cref="ICheckMissingNozzlesConfiguration"/>.</param>
        /// <returns>The <see cref="IPrimitive"/>.</returns>
        IPrimitive CreateCheckMissingNozzles(ICheckMissingNozzlesConfiguration configuration);

        /// <summary>
        /// The CreateSetErrorPopupable.
        /// </summary>
        /// <param name="configuration">The configuration<see cref="ISetErrorPopupableConfiguration"/>.</param>
        /// <returns>The <see cref="IPrimitive"/>.</returns>
        IPrimitive CreateSetErrorPopupable(ISetErrorPopupableConfiguration configuration);

        /// <summary>
        /// The CreateMoveThetaAbs.
        /// </summary>
        /// <param name="primitive">The primitive<see cref="OperationPrimitive"/>.</param>
        /// <param name="configuration">The configuration<see cref="IMoveThetaAbsConfiguration"/>.</param>
        /// <returns>The <see cref="IPrimitive"/>.</returns>
        IPrimitive CreateMoveThetaAbs(OperationPrimitive primitive, IMoveThetaAbsConfiguration configuration);

        /// <summary>
        /// The CreateEnableStop.
        /// </summary>
        /// <param name="configuration">The configuration<see cref="IEnableStopConfiguration"/>.</param>
        /// <returns>The <see cref="IPrimitive"/>.</returns>
        IPrimitive CreateEnableStop(IEnableStopConfiguration configuration);

        /// <summary>
        /// The CreateBlockStatus.
        /// </summary>
        /// <param name="configuration">The configuration<see cref="IBlockStatusConfiguration"/>.</param>
        /// <returns>The <see cref="IPrimitive"/>.</returns>
        IPrimitive CreateBlockStatus(IBlockStatusConfiguration configuration);

        /// <summary>
        /// The CreateSetIsLastOperation.
        /// </summary>
        /// <param name="configuration">The configuration<see cref="ISetIsLastOperationConfiguration"/>.</param>
        /// <returns>The <see cref="IPrimitive"/>.</returns>
        IPrimitive CreateSetIsLastOperation(ISetIsLastOperationConfiguration configuration);

        /// <summary>
        /// The CreateCancelAllJobs.
        /// </summary>
        /// <param name="configuration">The configuration<see cref="ICancelAllJobsConfiguration"/>.</param>
        /// <returns>The <see cref="IPrimitive"/>.</returns>
        IPrimitive CreateCancelAllJobs(ICancelAllJobsConfiguration configuration);

        /// <summary>
        /// The CreateCancelOnThetaEncoderError.
        /// </summary>
        /// <param name="configuration">The configuration<see cref="ICancelOnThetaEncoderErrorConfiguration"/>.</param>
        /// <returns>The <see cref="IPrimitive"/>.</returns>
        IPrimitive CreateCancelOnThetaEncoderError(ICancelOnThetaEncoderErrorConfiguration configuration);

        /// <summary>
        /// The CreateCacheTableOperation.
        /// </summary>
        /// <param name="configuration">The configuration<see cref="ICacheTableOperationConfiguration"/>.</param>
        /// <returns>The <see cref="IPrimitive"/>.</returns>
        IPrimitive CreateCacheTableOperation(ICacheTableOperationConfiguration configuration);

        /// <summary>
        /// The CreateWiperCalibration.
        /// </summary>
        /// <param name="configuration">The configuration<see cref="IWiperCalibrationConfiguration"/>.</param>
        /// <returns>The <see cref="IPrimitive"/>.</returns>
        IPrimitive CreateWiperCalibration(IWiperCalibrationConfiguration configuration);

        /// <summary>
        /// The CreateServiceStationLed.
        /// </summary>
        /// <param name="configuration">The configuration<see cref="IServiceStationLedConfiguration"/>.</param>
        /// <returns>The <see cref="IPrimitive"/>.</returns>
        IPrimitive CreateServiceStationLed(IServiceStationLedConfiguration configuration);

        /// <summary>
        /// The CreateResetMainboard.
        /// </summary>
        /// <param name="configuration">The configuration<see cref="IResetMainboardConfiguration"/>.</param>
        /// <returns>The <see cref="IPrimitive"/>.</returns>
        IPrimitive CreateResetMainboard(IResetMainboardConfiguration configuration);

        /// <summary>
        /// The CreateSelectCartridgesAndWasteContainer.
        /// </summary>
        /// <param name="configuration">The configuration<see cref="ISelectCartridgesAndWasteContainerConfiguration"/>.</param>
        /// <returns>The <see cref="IPrimitive"/>.</returns>
        IPrimitive CreateSelectCartridgesAndWasteContainer(ISelectCartridgesAndWasteContainerConfiguration configuration);

        /// <summary>
        /// The CreateLoadCellCalibration.
        /// </summary>
        /// <param name="configuration">The configuration<see cref="ILoadCellCalibrationConfiguration"/>.</param>
        /// <returns>The <see cref="IPrimitive"/>.</returns>
        IPrimitive CreateLoadCellCalibration(ILoadCellCalibrationConfiguration configuration);

        /// <summary>
        /// The CreateResetCounters.
        /// </summary>
        /// <param name="configuration">The configuration<see cref="IResetCountersConfiguration"/>.</param>
        /// <returns>The <see cref="IPrimitive"/>.</returns>
        IPrimitive CreateResetCounters(IResetCountersConfiguration configuration);

        /// <summary>
        /// The CreateMoveMaterialPump.
        /// </summary>
        /// <param name="configuration">The configuration<see cref="IMoveMaterialPumpConfiguration"/>.</param>
        /// <returns>The <see cref="IPrimitive"/>.</returns>
        IPrimitive CreateMoveMaterialPump(IMoveMaterialPumpConfiguration configuration);

        /// <summary>
        /// The CreateHaspFile.
        /// </summary>
        /// <param name="configuration">The configuration<see cref="IHaspFileConfiguration"/>.</param>
        /// <returns>The <see cref="IPrimitive"/>.</returns>
        IPrimitive CreateHaspFile(IHaspFileConfiguration configuration);

        /// <summary>
        /// The CreateMaterialManagerHowSuccess.
        /// </summary>
        /// <param name="configuration">The configuration<see cref="IMaterialManagerHowSuccessConfiguration"/>.</param>
        /// <returns>The <see cref="IPrimitive"/>.</returns>
        IPrimitive CreateMaterialManagerHowSuccess(IMaterialManagerHowSuccessConfiguration configuration);

        /// <summary>
        /// The CreateStartMrwPrint.
        /// </summary>
        /// <param name="configuration">The configuration<see cref="IStartMrwPrintConfiguration"/>.</param>
        /// <returns>The <see cref="IPrimitive"/>.</returns>
        IPrimitive CreateStartMrwPrint(IStartMrwPrintConfiguration configuration);

        /// <summary>
        /// The CreateMrwSelectMaterials.
        /// </summary>
        /// <param name="configuration">The configuration<see cref="IMrwSelectMaterialsConfiguration"/>.</param>
        /// <returns>The <see cref="IPrimitive"/>.</returns>
        IPrimitive CreateMrwSelectMaterials(IMrwSelectMaterialsConfiguration configuration);

        /// <summary>
        /// The CreateSaveMrwStatusSnapShot.
        /// </summary>
        /// <param name="configuration">The configuration<see cref="ISaveMrwStatusSnapShotConfiguration"/>.</param>
        /// <returns>The <see cref="IPrimitive"/>.</returns>
        IPrimitive CreateSaveMrwStatusSnapShot(ISaveMrwStatusSnapShotConfiguration configuration);

        /// <summary>
        /// The CreateEnvironmentSettings.
        /// </summary>
        /// <param name="configuration">The configuration<see cref="IEnvironmentSettingsConfiguration"/>.</param>
        /// <returns>The <see cref="IPrimitive"/>.</returns>
        IPrimitive CreateEnvironmentSettings(IEnvironmentSettingsConfiguration configuration);

        /// <summary>
        /// The CreateInitialPrinterSetup.
        /// </summary>
        /// <param name="configuration">The configuration<see cref="IInitialPrinterSetupConfiguration"/>.</param>
        /// <returns>The <see cref="IPrimitive"/>.</returns>
        IPrimitive CreateInitialPrinterSetup(IInitialPrinterSetupConfiguration configuration);

        /// <summary>
        /// The CreatePostPrintUvScanning.
        /// </summary>
        /// <param name="configuration">The configuration<see cref="IPostPrintUvScanningConfiguration"/>.</param>
        /// <returns>The <see cref="IPrimitive"/>.</returns>
        IPrimitive CreatePostPrintUvScanning(IPostPrintUvScanningConfiguration configuration);

        /// <summary>
        /// The CreateWetHOWMain.
        /// </summary>
        /// <param name="configuration">The configuration<see cref="IWetHOWMainConfiguration"/>.</param>
        /// <returns>The <see cref="IPrimitive"/>.</returns>
        IPrimitive CreateWetHOWMain(IWetHOWMainConfiguration configuration);

        /// <summary>
        /// The CreateTimerOperation.
        /// </summary>
        /// <param name="configuration">The configuration<see cref="ITimerOperationConfiguration"/>.</param>
        /// <returns>The <see cref="IPrimitive"/>.</returns>
        IPrimitive CreateTimerOperation(ITimerOperationConfiguration configuration);

        /// <summary>
        /// The CreateWetHOWSetHeadboardVpp.
        /// </summary>
        /// <param name="configuration">The configuration<see cref="IWetHOWSetHeadboardVppConfiguration"/>.</param>
        /// <returns>The <see cref="IPrimitive"/>.</returns>
        IPrimitive CreateWetHOWSetHeadboardVpp(IWetHOWSetHeadboardVppConfiguration configuration);

        /// <summary>
        /// The CreateWetHOWFireAll.
        /// </summary>
        /// <param name="configuration">The configuration<see cref="IWetHOWFireAllConfiguration"/>.</param>
        /// <returns>The <see cref="IPrimitive"/>.</returns>
        IPrimitive CreateWetHOWFireAll(IWetHOWFireAllConfiguration configuration);

        /// <summary>
        /// The CreateExportC2VFile.
        /// </summary>
        /// <param name="configuration">The configuration<see cref="IExportC2VFileConfiguration"/>.</param>
        /// <returns>The <see cref="IPrimitive"/>.</returns>
        IPrimitive CreateExportC2VFile(IExportC2VFileConfiguration configuration);

        /// <summary>
        /// The CreateLoadV2CFile.
        /// </summary>
        /// <param name="configuration">The configuration<see cref="ILoadV2CFileConfiguration"/>.</param>
        /// <returns>The <see cref="IPrimitive"/>.</returns>
        IPrimitive CreateLoadV2CFile(ILoadV2CFileConfiguration configuration);

        /// <summary>
        /// The CreateCleanGCJobQueue.
        /// </summary>
        /// <param name="configuration">The configuration<see cref="ICleanGCJobQueueConfiguration"/>.</param>
        /// <returns>The <see cref="IPrimitive"/>.</returns>
        IPrimitive CreateCleanGCJobQueue(ICleanGCJobQueueConfiguration configuration);

        /// <summary>
        /// The CreateLaunchInstallerCommand.
        /// </summary>
        /// <param name="configuration">The configuration<see cref="ILaunchInstallerCommandConfiguration"/>.</param>
        /// <returns>The <see cref="IPrimitive"/>.</returns>
        IPrimitive CreateLaunchInstallerCommand(ILaunchInstallerCommandConfiguration configuration);

        /// <summary>
        /// The CreateDisableActiveBay.
        /// </summary>
        /// <param name="configuration">The configuration<see cref="IDisableActiveBayConfiguration"/>.</param>
        /// <returns>The <see cref="IPrimitive"/>.</returns>
        IPrimitive CreateDisableActiveBay(IDisableActiveBayConfiguration configuration);

        /// <summary>
        /// The CreateCleansersMrwSuccessful.
        /// </summary>
        /// <param name="configuration">The configuration<see cref="ICleansersMrwSuccessfulConfiguration"/>.</param>
        /// <returns>The <see cref="IPrimitive"/>.</returns>
        IPrimitive CreateCleansersMrwSuccessful(ICleansersMrwSuccessfulConfiguration configuration);

        /// <summary>
        /// The CreateSendMrwMessage.
        /// </summary>
        /// <param name="configuration">The configuration<see cref="ISendMrwMessageConfiguration"/>.</param>
        /// <returns>The <see cref="IPrimitive"/>.</returns>
        IPrimitive CreateSendMrwMessage(ISendMrwMessageConfiguration configuration);

        /// <summary>
        /// The CreateBofaEnable.
        /// </summary>
        /// <param name="configuration">The configuration<see cref="IBofaEnableConfiguration"/>.</param>
        /// <returns>The <see cref="IPrimitive"/>.</returns>
        IPrimitive CreateBofaEnable(IBofaEnableConfiguration configuration);

        /// <summary>
        /// The CreateBlockFloodSensorCalibration.
        /// </summary>
        /// <param name="configuration">The configuration<see cref="IBlockFloodSensorCalibrationConfiguration"/>.</param>
        /// <returns>The <see cref="IPrimitive"/>.</returns>
        IPrimitive CreateBlockFloodSensorCalibration(IBlockFloodSensorCalibrationConfiguration configuration);

        /// <summary>
        /// The CreateSelectiveSetHeadboardVpp.
        /// </summary>
        /// <param name="configuration">The configuration<see cref="ISelectiveSetHeadboardVppConfiguration"/>.</param>
        /// <returns>The <see cref="IPrimitive"/>.</returns>
        IPrimitive CreateSelectiveSetHeadboardVpp(ISelectiveSetHeadboardVppConfiguration configuration);

        /// <summary>
        /// The CreateSetActiveCartridge.
        /// </summary>
        /// <param name="configuration">The configuration<see cref="ISetActiveCartridgeConfiguration"/>.</param>
        /// <returns>The <see cref="IPrimitive"/>.</returns>
        IPrimitive CreateSetActiveCartridge(ISetActiveCartridgeConfiguration configuration);

        /// <summary>
        /// The CreateTrayHeightAdjustment.
        /// </summary>
        /// <param name="configuration">The configuration<see cref="ITrayHeightAdjustmentConfiguration"/>.</param>
        /// <returns>The <see cref="IPrimitive"/>.</returns>
        IPrimitive CreateTrayHeightAdjustment(ITrayHeightAdjustmentConfiguration configuration);

        /// <summary>
        /// The CreateMovePlatterAxisInTrayHeightAdjustment.
        /// </summary>
        /// <param name="configuration">The configuration<see cref="IMovePlatterAxisInTrayHeightAdjustmentConfiguration"/>.</param>
        /// <returns>The <see cref="IPrimitive"/>.</returns>
        IPrimitive CreateMovePlatterAxisInTrayHeightAdjustment(IMovePlatterAxisInTrayHeightAdjustmentConfiguration configuration);

        /// <summary>
        /// The CreateUpdateFwParametersFromDb.
        /// </summary>
        /// <param name="configuration">The configuration<see cref="IUpdateFwParametersFromDbConfiguration"/>.</param>
        /// <returns>The <see cref="IPrimitive"/>.</returns>
        IPrimitive CreateUpdateFwParametersFromDb(IUpdateFwParametersFromDbConfiguration configuration);

        /// <summary>
        /// The CreateBit.
        /// </summary>
        /// <param name="configuration">The configuration<see cref="IBitConfiguration"/>.</param>
        /// <returns>The <see cref="IPrimitive"/>.</returns>
        IPrimitive CreateBit(IBitConfiguration configuration);

        /// <summary>
        /// The CreateSetBitId.
        /// </summary>
        /// <param name="configuration">The configuration<see cref="ISetBitIdConfiguration"/>.</param>
        /// <returns>The <see cref="IPrimitive"/>.</returns>
        IPrimitive CreateSetBitId(ISetBitIdConfiguration configuration);

        /// <summary>
        /// The CreateCaptureCurrentHeaterTemperature.
        /// </summary>
        /// <param name="configuration">The configuration<see cref="ICaptureCurrentHeaterTemperatureConfiguration"/>.</param>
        /// <returns>The <see cref="IPrimitive"/>.</returns>
        IPrimitive CreateCaptureCurrentHeaterTemperature(ICaptureCurrentHeaterTemperatureConfiguration configuration);

        /// <summary>
        /// The CreateEnableHeater.
        /// </summary>
        /// <param name="configuration">The configuration<see cref="IEnableHeaterConfiguration"/>.</param>
        /// <returns>The <see cref="IPrimitive"/>.</returns>
        IPrimitive CreateEnableHeater(IEnableHeaterConfiguration configuration);

        /// <summary>
        /// The CreateSetHeaterState.
        /// </summary>
        /// <param name="configuration">The configuration<see cref="ISetHeaterStateConfiguration"/>.</param>
        /// <returns>The <see cref="IPrimitive"/>.</returns>
        IPrimitive CreateSetHeaterState(ISetHeaterStateConfiguration configuration);

        /// <summary>
        /// The CreateBitSample.
        /// </summary>
        /// <param name="configuration">The configuration<see cref="IBitSampleConfiguration"/>.</param>
        /// <returns>The <see cref="IPrimitive"/>.</returns>
        IPrimitive CreateBitSample(IBitSampleConfiguration configuration);

        /// <summary>
        /// The CreateHeatersOnMaxTemp.
        /// </summary>
        /// <param name="configuration">The configuration<see cref="IHeatersOnMaxTempConfiguration"/>.</param>
        /// <returns>The <see cref="IPrimitive"/>.</returns>
        IPrimitive CreateHeatersOnMaxTemp(IHeatersOnMaxTempConfiguration configuration);

        /// <summary>
        /// The CreatePreheaterFlushingOnOff.
        /// </summary>
        /// <param name="configuration">The configuration<see cref="IPreheaterFlushingOnOffConfiguration"/>.</param>
        /// <returns>The <see cref="IPrimitive"/>.</returns>
        IPrimitive CreatePreheaterFlushingOnOff(IPreheaterFlushingOnOffConfiguration configuration);

        /// <summary>
        /// The CreateBitCheckHeadboardConnectionToMainboard.
        /// </summary>
        /// <param name="configuration">The configuration<see cref="IBitCheckHeadboardConnectionToMainboardConfiguration"/>.</param>
        /// <returns>The <see cref="IPrimitive"/>.</returns>
        IPrimitive CreateBitCheckHeadboardConnectionToMainboard(IBitCheckHeadboardConnectionToMainboardConfiguration configuration);

        /// <summary>
        /// The CreateBitCheckFanSpeed.
        /// </summary>
        /// <param name="configuration">The configuration<see cref="IBitCheckFanSpeedConfiguration"/>.</param>
        /// <returns>The <see cref="IPrimitive"/>.</returns>
        IPrimitive CreateBitCheckFanSpeed(IBitCheckFanSpeedConfiguration configuration);

        /// <summary>
        /// The CreateEnvironmentFansOnOffById.
        /// </summary>
        /// <param name="configuration">The configuration<see cref="IEnvironmentFansOnOffByIdConfiguration"/>.</param>
        /// <returns>The <see cref="IPrimitive"/>.</returns>
        IPrimitive CreateEnvironmentFansOnOffById(IEnvironmentFansOnOffByIdConfiguration configuration);

        /// <summary>
        /// The CreateLoopFromList.
        /// </summary>
        /// <param name="configuration">The configuration<see cref="ILoopFromListConfiguration"/>.</param>
        /// <returns>The <see cref="IOperation"/>.</returns>
        IOperation CreateLoopFromList(ILoopFromListConfiguration configuration);

        /// <summary>
        /// The CreatePreventResume.
        /// </summary>
        /// <param name="configuration">The configuration<see cref="IPreventResumeConfiguration"/>.</param>
        /// <returns>The <see cref="IPrimitive"/>.</returns>
        IPrimitive CreatePreventResume(IPreventResumeConfiguration configuration);

        /// <summary>
        /// The CreateSaveDataToZipFile.
        /// </summary>
        /// <param name="configuration">The configuration<see cref="ISaveDataToZipFileConfiguration"/>.</param>
        /// <returns>The <see cref="IPrimitive"/>.</returns>
        IPrimitive CreateSaveDataToZipFile(ISaveDataToZipFileConfiguration configuration);

        /// <summary>
        /// The CreateCheckMachineRestrictions.
        /// </summary>
        /// <param name="configuration">The configuration<see cref="ICheckMachineRestrictionsConfiguration"/>.</param>
        /// <returns>The <see cref="IOperation"/>.</returns>
        IOperation CreateCheckMachineRestrictions(ICheckMachineRestrictionsConfiguration configuration);

        /// <summary>
        /// The CreateFileExists.
        /// </summary>
        /// <param name="configuration">The configuration<see cref="IFileExistsConfiguration"/>.</param>
        /// <returns>The <see cref="IOperation"/>.</returns>
        IOperation CreateFileExists(IFileExistsConfiguration configuration);

        /// <summary>
        /// The CreateUsbDriveAvailable.
        /// </summary>
        /// <param name="configuration">The configuration<see cref="IUsbDriveAvailableConfiguration"/>.</param>
        /// <returns>The <see cref="IOperation"/>.</returns>
        IOperation CreateUsbDriveAvailable(IUsbDriveAvailableConfiguration configuration);

        /// <summary>
        /// The CreateIsLoadCellCalibrationEnabledToContinue.
        /// </summary>
        /// <param name="configuration">The configuration<see cref="IIsLoadCellCalibrationEnabledToContinueConfiguration"/>.</param>
        /// <returns>The <see cref="IOperation"/>.</returns>
        IOperation CreateIsLoadCellCalibrationEnabledToContinue(IIsLoadCellCalibrationEnabledToContinueConfiguration configuration);

        /// <summary>
        /// The CreateIsParameterValid.
        /// </summary>
        /// <param name="configuration">The configuration<see cref="IIsParameterValidConfiguration"/>.</param>
        /// <returns>The <see cref="IOperation"/>.</returns>
        IOperation CreateIsParameterValid(IIsParameterValidConfiguration configuration);

        /// <summary>
        /// The CreateIsGeoCalibFileExist.
        /// </summary>
        /// <param name="configuration">The configuration<see cref="IIsGeoCalibFileExistConfiguration"/>.</param>
        /// <returns>The <see cref="IOperation"/>.</returns>
        IOperation CreateIsGeoCalibFileExist(IIsGeoCalibFileExistConfiguration configuration);

        /// <summary>
        /// The CreatePromptToContinue.
        /// </summary>
        /// <param name="configuration">The configuration<see cref="IPromptToContinueConfiguration"/>.</param>
        /// <returns>The <see cref="IOperation"/>.</returns>
        IOperation CreatePromptToContinue(IPromptToContinueConfiguration configuration);

        /// <summary>
        /// The CreatePromptYesNo.
        /// </summary>
        /// <param name="configuration">The configuration<see cref="IPromptYesNoConfiguration"/>.</param>
        /// <returns>The <see cref="IOperation"/>.</returns>
        IOperation CreatePromptYesNo(IPromptYesNoConfiguration configuration);

        /// <summary>
        /// The CreateRecoverWizard.
        /// </summary>
        /// <param name="configuration">The configuration<see cref="IRecoverWizardConfiguration"/>.</param>
        /// <returns>The <see cref="IOperation"/>.</returns>
        IOperation CreateRecoverWizard(IRecoverWizardConfiguration configuration);

        /// <summary>
        /// The CreateRepeat.
        /// </summary>
        /// <param name="configuration">The configuration<see cref="IRepeatConfiguration"/>.</param>
        /// <returns>The <see cref="IOperation"/>.</returns>
        IOperation CreateRepeat(IRepeatConfiguration configuration);

        /// <summary>
        /// The CreateWait.
        /// </summary>
        /// <param name="configuration">The configuration<see cref="IParameterWaitConfiguration"/>.</param>
        /// <returns>The <see cref="IOperation"/>.</returns>
        IOperation CreateWait(IParameterWaitConfiguration configuration);

        /// <summary>
        /// The CreateSelection.
        /// </summary>
        /// <param name="configuration">The configuration<see cref="ISelectionConfiguration"/>.</param>
        /// <returns>The <see cref="IOperation"/>.</returns>
        IOperation CreateSelection(ISelectionConfiguration configuration);

        /// <summary>
        /// The CreateEnterValue.
        /// </summary>
        /// <param name="configuration">The configuration<see cref="IEnterValueConfiguration"/>.</param>
        /// <returns>The <see cref="IOperation"/>.</returns>
        IOperation CreateEnterValue(IEnterValueConfiguration configuration);

        /// <summary>
        /// The CreateEmbeddedSequence.
        /// </summary>
        /// <param name="configuration">The configuration<see cref="IEmbeddedSequenceConfiguration"/>.</param>
        /// <returns>The <see cref="IOperation"/>.</returns>
        IOperation CreateEmbeddedSequence(IEmbeddedSequenceConfiguration configuration);

        /// <summary>
        /// The CreateEmbeddedSequenceBranch.
        /// </summary>
        /// <param name="configuration">The configuration<see cref="IEmbeddedSequenceBranchConfiguration"/>.</param>
        /// <returns>The <see cref="IOperation"/>.</returns>
        IOperation CreateEmbeddedSequenceBranch(IEmbeddedSequenceBranchConfiguration configuration);

        /// <summary>
        /// The CreateStatusAction.
        /// </summary>
        /// <param name="configuration">The configuration<see cref="IStatusActionConfiguration"/>.</param>
        /// <returns>The <see cref="IOperation"/>.</returns>
        IOperation CreateStatusAction(IStatusActionConfiguration configuration);

        /// <summary>
        /// The CreateParameterAction.
        /// </summary>
        /// <param name="configuration">The configuration<see cref="IParameterActionConfiguration"/>.</param>
        /// <returns>The <see cref="IOperation"/>.</returns>
        IOperation CreateParameterAction(IParameterActionConfiguration configuration);

        /// <summary>
        /// The CreateSetParameter.
        /// </summary>
        /// <param name="configuration">The configuration<see cref="ISetParameterConfiguration"/>.</param>
        /// <returns>The <see cref="IOperation"/>.</returns>
        IOperation CreateSetParameter(ISetParameterConfiguration configuration);

        /// <summary>
        /// The CreateUpdateFromParameter.
        /// </summary>
        /// <param name="configuration">The configuration<see cref="IUpdateFromParameterConfiguration"/>.</param>
        /// <returns>The <see cref="IOperation"/>.</returns>
        IOperation CreateUpdateFromParameter(IUpdateFromParameterConfiguration configuration);

        /// <summary>
        /// The CreateSaveStatusToParameter.
        /// </summary>
        /// <param name="configuration">The configuration<see cref="ISaveStatusToParameterConfiguration"/>.</param>
        /// <returns>The <see cref="IOperation"/>.</returns>
        IOperation CreateSaveStatusToParameter(ISaveStatusToParameterConfiguration configuration);

        /// <summary>
        /// The CreateSelectChannels.
        /// </summary>
        /// <param name="configuration">The configuration<see cref="ISelectChannelsConfiguration"/>.</param>
        /// <returns>The <see cref="IOperation"/>.</returns>
        IOperation CreateSelectChannels(ISelectChannelsConfiguration configuration);

        /// <summary>
        /// The CreateSelectPrintheads.
        /// </summary>
        /// <param name="configuration">The configuration<see cref="ISelectPrintheadsConfiguration"/>.</param>
        /// <returns>The <see cref="IOperation"/>.</returns>
        IOperation CreateSelectPrintheads(ISelectPrintheadsConfiguration configuration);

        /// <summary>
        /// The CreateExitLoop.
        /// </summary>
        /// <param name="configuration">The configuration<see cref="IExitLoopConfiguration"/>.</param>
        /// <returns>The <see cref="IOperation"/>.</returns>
        IOperation CreateExitLoop(IExitLoopConfiguration configuration);

        /// <summary>
        /// The CreateParameterDominationOperation.
        /// </summary>
        /// <param name="configuration">The configuration<see cref="IParameterDominationOperationConfiguration"/>.</param>
        /// <returns>The <see cref="IPrimitive"/>.</returns>
        IPrimitive CreateParameterDominationOperation(IParameterDominationOperationConfiguration configuration);

        /// <summary>
        /// The CreatePrimitiveDuration.
        /// </summary>
        /// <param name="configuration">The configuration<see cref="IPrimitiveDurationConfiguration"/>.</param>
        /// <returns>The <see cref="IOperation"/>.</returns>
        IOperation CreatePrimitiveDuration(IPrimitiveDurationConfiguration configuration);

        /// <summary>
        /// The CreateGenericTrueFalse.
        /// </summary>
        /// <param name="configuration">The configuration<see cref="IGenericTrueFalseConfiguration"/>.</param>
        /// <returns>The <see cref="IOperation"/>.</returns>
        IOperation CreateGenericTrueFalse(IGenericTrueFalseConfiguration configuration);

        /// <summary>
        /// The CreateIsWetWasteEnabled.
        /// </summary>
        /// <param name="configuration">The configuration<see cref="IIsWetWasteEnabledConfiguration"/>.</param>
        /// <returns>The <see cref="IOperation"/>.</returns>
        IOperation CreateIsWetWasteEnabled(IIsWetWasteEnabledConfiguration configuration);
    }

    /// <summary>
    /// Defines the <see cref="IParameterFactory" />.
    /// </summary>
    public interface IParameterFactory
    {
        /// <summary>
        /// The CreateParameter.
        /// </summary>
        /// <param name="parameterType">The parameterType<see cref="ParameterIDs"/>.</param>
        /// <param name="description">The description<see cref="string"/>.</param>
        /// <param name="category">The category<see cref="Category"/>.</param>
        /// <param name="subCategory">The subCategory<see cref="SubCategory"/>.</param>
        /// <param name="units">The units<see cref="Units"/>.</param>
        /// <param name="fwName">The fwName<see cref="string"/>.</param>
        /// <param name="statusPath">The statusPath<see cref="string"/>.</param>
        /// <param name="accessRights">The accessRights<see cref="AccessRights"/>.</param>
        /// <param name="factoryUpdate">The factoryUpdate<see cref="bool"/>.</param>
        /// <param name="value">The value<see cref="T"/>.</param>
        /// <param name="defaultValue">The defaultValue<see cref="T"/>.</param>
        /// <param name="minValue">The minValue<see cref="T"/>.</param>
        /// <param name="maxValue">The maxValue<see cref="T"/>.</param>
        /// <param name="doCopy">The doCopy<see cref="bool"/>.</param>
        /// <param name="backupToHasp">The backupToHasp<see cref="bool"/>.</param>
        /// <returns>The <see cref="Services.Interfaces.IParameter"/>.</returns>
        Services.Interfaces.IParameter CreateParameter<T>(ParameterIDs parameterType, string description, Category category,
            SubCategory subCategory, Units units, string fwName, string statusPath, AccessRights accessRights, bool factoryUpdate, T value, T defaultValue, T minValue, T maxValue
            , bool doCopy, bool backupToHasp);

        /// <summary>
        /// The CreateParameter.
        /// </summary>
        /// <param name="parameterType">The parameterType<see cref="ParameterIDs"/>.</param>
        /// <param name="description">The description<see cref="string"/>.</param>
        /// <param name="category">The category<see cref="Category"/>.</param>
        /// <param name="subCategory">The subCategory<see cref="SubCategory"/>.</param>
        /// <param name="units">The units<see cref="Units"/>.</param>
        /// <param name="fwName">The fwName<see cref="string"/>.</param>
        /// <param name="statusPath">The statusPath<see cref="string"/>.</param>
        /// <param name="accessRights">The accessRights<see cref="AccessRights"/>.</param>
        /// <param name="factoryUpdate">The factoryUpdate<see cref="bool"/>.</param>
        /// <param name="value">The value<see cref="T"/>.</param>
        /// <param name="defaultValue">The defaultValue<see cref="T"/>.</param>
        /// <param name="doCopy">The doCopy<see cref="bool"/>.</param>
        /// <param name="backupToHasp">The backupToHasp<see cref="bool"/>.</param>
        /// <returns>The <see cref="Services.Interfaces.IParameter"/>.</returns>
        Services.Interfaces.IParameter CreateParameter<T>(ParameterIDs parameterType, string description, Category category, SubCategory subCategory,
            Units units, string fwName, string statusPath, AccessRights accessRights, bool factoryUpdate, T value, T defaultValue, bool doCopy, bool backupToHasp);
    }
}
