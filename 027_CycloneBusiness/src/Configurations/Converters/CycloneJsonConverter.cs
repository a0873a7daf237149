/*
 * Gives Json.NET a converter that claims a fixed set of configuration, status-array, hardware and
 * service types, and holds the lookup tables that pair those types and primitive names with
 * concrete classes. CanConvert answers only from the keys of ConvertibleTypes. CanWrite is false,
 * so Json.NET never calls this converter when writing. ConvertiblePrimitiveTypes maps lowercased
 * OperationPrimitive names to concrete configuration classes, and VerifyAllPrimitivesConfigured
 * checks that table against the enum. GetSequenceType turns a name into an OperationSequenceType
 * regardless of letter case. All state lives in static readonly fields that are built once when
 * the type initializes and shared by every instance.
 */
using System;
using System.Collections.Generic;
using Common.Business;
using Common.Business.Configuration;
using Common.Business.Configuration.Logical;
using Common.Business.Configuration.Operation;
using Common.Business.Configuration.Primitives;
using Common.Business.Interfaces.Configuration;
using Common.Business.Interfaces.Configuration.Logical;
using Common.Business.Interfaces.Configuration.Operation;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Interfaces.DataSharing;
using Common.Business.Interfaces.Models;
using Common.Business.Models;
using Common.Business.Operations;
using Common.Business.Operations.DataSharing;
using Common.Hardware;
using Common.Hardware.Configuration;
using Common.Hardware.Interfaces.Configuration;
using Common.Hardware.Interfaces.Resources;
using Common.Hardware.Resources;
using Common.Services;
using Common.Services.Configurations;
using Common.Services.Interfaces;
using Common.Services.Interfaces.Configurations;
using Common.Services.Models;
using Cyclone.Business.Interfaces.Configurations;
using Newtonsoft.Json;

namespace Cyclone.Business.Configurations.Converters;

public partial class CycloneJsonConverter : JsonConverter
{
    /// <summary>
    /// Maps each type this converter claims to the concrete class for it. CanConvert reads only the
    /// keys, so being listed is all that routes a type here. Matching is exact: a derived
    /// interface, the concrete class itself, or a List&lt;ParameterValue&gt; in place of
    /// ParameterValue[] is not matched. IOperationSequenceConfiguration, IOperationConfiguration
    /// and the value arrays map to null, so they are claimed but get no concrete class from here.
    /// The initializer calls Add, so a repeated key throws during type initialization and any later
    /// use of the class fails with TypeInitializationException. Nothing checks that a value
    /// implements its key.
    /// </summary>
    private static readonly Dictionary<Type, Type> ConvertibleTypes = new()
    {
        //Business - configuration
        {typeof(IOperationSequenceConfiguration), null},
        {typeof(ISaveDataToZipFileConfiguration), typeof(SaveDataToZipFileConfiguration)},
        {typeof(IPreventResumeConfiguration), typeof(PreventResumeConfiguration)},
        {typeof(IBitCheckHeadboardConnectionToMainboardConfiguration), typeof(BitCheckHeadboardConnectionToMainboardConfiguration)},
        {typeof(IEnvironmentFansOnOffByIdConfiguration), typeof(EnvironmentFansOnOffByIdConfiguration)},
        {typeof(IBitCheckFanSpeedConfiguration), typeof(BitCheckFanSpeedConfiguration)},
        {typeof(ILoopFromListConfiguration), typeof(LoopFromListConfiguration)},
        {typeof(IPreheaterFlushingOnOffConfiguration), typeof(PreheaterFlushingOnOffConfiguration)},
        {typeof(IHeatersOnMaxTempConfiguration), typeof(HeatersOnMaxTempConfiguration)},
        {typeof(IBitSampleConfiguration), typeof(BitSampleConfiguration)},
        {typeof(ISetHeaterStateConfiguration), typeof(SetHeaterStateConfiguration)},
        {typeof(IEnableHeaterConfiguration), typeof(EnableHeaterConfiguration)},
        {typeof(ICaptureCurrentHeaterTemperatureConfiguration), typeof(CaptureCurrentHeaterTemperatureConfiguration)},
        {typeof(ISetBitIdConfiguration), typeof(SetBitIdConfiguration)},
        {typeof(IBitConfiguration), typeof(BitConfiguration)},
        {typeof(IGlobalTestId), typeof(GlobalTestId)},
        {typeof(IUpdateFwParametersFromDbConfiguration), typeof(UpdateFwParametersFromDbConfiguration)},
        {typeof(IMovePlatterAxisInTrayHeightAdjustmentConfiguration), typeof(MovePlatterAxisInTrayHeightAdjustmentConfiguration)},
        {typeof(IDisablePlatterThetaConfiguration), typeof(DisablePlatterThetaConfiguration)},
        {typeof(IDisableRollerConfiguration), typeof(DisableRollerConfiguration)},
        {typeof(ITrayHeightAdjustmentConfiguration), typeof(TrayHeightAdjustmentConfiguration)},
        {typeof(ISelectiveSetHeadboardVppConfiguration), typeof(SelectiveSetHeadboardVppConfiguration)},
        {typeof(IBlockFloodSensorCalibrationConfiguration), typeof(BlockFloodSensorCalibrationConfiguration)},
        {typeof(IBofaEnableConfiguration), typeof(BofaEnableConfiguration)},
        {typeof(ISetActiveCartridgeConfiguration), typeof(SetActiveCartridgeConfiguration)},
        {typeof(ICleansersMrwSuccessfulConfiguration), typeof(CleansersMrwSuccessfulConfiguration)},
        {typeof(ISendMrwMessageConfiguration), typeof(SendMrwMessageConfiguration)},
        {typeof(ICheckMachineRestrictionsConfiguration), typeof(CheckMachineRestrictionsConfiguration)},
        {typeof(IDisableActiveBayConfiguration), typeof(DisableActiveBayConfiguration)},
        {typeof(IFileExistsConfiguration), typeof(FileExistsConfiguration)},
        {typeof(IUsbDriveAvailableConfiguration), typeof(UsbDriveAvailableConfiguration)},
        {typeof(ILoadV2CFileConfiguration), typeof(LoadV2CFileConfiguration)},
        {typeof(IExportC2VFileConfiguration), typeof(ExportC2VFileConfiguration)},
        {typeof(ILaunchInstallerCommandConfiguration), typeof(LaunchInstallerCommandConfiguration)},
        {typeof(ICleanGCJobQueueConfiguration), typeof(CleanGCJobQueueConfiguration)},
        {typeof(IMoveThetaAxisConfiguration), typeof(MoveThetaAxisConfiguration)},
        {typeof(IWetHOWFireAllConfiguration), typeof(WetHOWFireAllConfiguration)},
        {typeof(IWetHOWSetHeadboardVppConfiguration), typeof(WetHOWSetHeadboardVppConfiguration)},
        {typeof(ITimerOperationConfiguration), typeof(TimerOperationConfiguration)},
        {typeof(IWetHOWMainConfiguration), typeof(WetHOWMainConfiguration)},
        {typeof(IPostPrintUvScanningConfiguration), typeof(PostPrintUvScanningConfiguration)},
        {typeof(IInitialPrinterSetupConfiguration), typeof(InitialPrinterSetupConfiguration)},
        {typeof(IIsParameterValidConfiguration), typeof(IsParameterValidConfiguration)},
        {typeof(IIsGeoCalibFileExistConfiguration), typeof(IsGeoCalibFileExistConfiguration)},
        {typeof(ISaveMrwStatusSnapShotConfiguration), typeof(SaveMrwStatusSnapShotConfiguration)},
        {typeof(IHaspFileConfiguration), typeof(HaspFileConfiguration)},
        {typeof(IMoveMaterialPumpConfiguration), typeof(MoveMaterialPumpConfiguration)},
        {typeof(IStartMrwPrintConfiguration), typeof(StartMrwPrintConfiguration)},
        {typeof(IMrwSelectMaterialsConfiguration), typeof(MrwSelectMaterialsConfiguration)},
        {typeof(IMaterialManagerHowSuccessConfiguration), typeof(MaterialManagerHowSuccessConfiguration)},
        {typeof(IEnvironmentSettingsConfiguration), typeof(EnvironmentSettingsConfiguration)},
        {typeof(IServiceStationLedConfiguration), typeof(ServiceStationLedConfiguration)},
        {typeof(IWiperCalibrationConfiguration), typeof(WiperCalibrationConfiguration)},
        {typeof(ICacheTableOperationConfiguration), typeof(CacheTableOperationConfiguration)},
        {typeof(IResetMainboardConfiguration), typeof(ResetMainboardConfiguration)},
        {typeof(IIsLoadCellCalibrationEnabledToContinueConfiguration), typeof(IsLoadCellCalibrationEnabledToContinueConfiguration)},
        {typeof(ILoadCellCalibrationConfiguration), typeof(LoadCellCalibrationConfiguration)},
        {typeof(ISelectCartridgesAndWasteContainerConfiguration), typeof(SelectCartridgesAndWasteContainerConfiguration)},
        {typeof(IResetCountersConfiguration), typeof(ResetCountersConfiguration)},
        {typeof(ICancelAllJobsConfiguration), typeof(CancelAllJobsConfiguration)},
        {typeof(IOperationConfiguration), null},
        //business statuses
        {typeof(ParameterValue[]), null},
        {typeof(IParameterValue[]), null},
        {typeof(CounterValue[]), null},
        {typeof(ICounterValue[]), null},
        {typeof(PropertyValue[]), null},
        {typeof(IPropertyValue[]), null},
        {typeof(ICoreValue[]), null},
        //Business
        {typeof(IHardwareConfiguration), typeof(HardwareConfiguration)},
        {typeof(ISystemConfiguration), typeof(SystemConfiguration)},
        {typeof(IApplicationConfiguration), typeof(ApplicationConfiguration)},
        //Hardware
        {typeof(IMainBoardConfiguration), typeof(MainBoardConfiguration)},
        {typeof(IHeadBoardConfiguration), typeof(HeadBoardConfiguration)},
        //Service
        {typeof(ITcpConfiguration), typeof(TcpConfiguration)},
        //Business - configuration
        {typeof(IPrimitivesConfiguration), typeof(PrimitivesConfiguration)},
        {typeof(IWasteCuringConfiguration), typeof(WasteCuringConfiguration)},
        {typeof(IInJobMaintenanceSequenceConfiguration), typeof(InJobMaintenanceSequenceConfiguration)},
        {typeof(IErrorRecoverySequenceConfiguration), typeof(ErrorRecoverySequenceConfiguration)},
        {typeof(IWizardSequenceConfiguration), typeof(WizardSequenceConfiguration)},
        {typeof(IMovePlatterAxisConfiguration), typeof(MovePlatterAxisConfiguration)},
        {typeof(IMovePrintheadAxisConfiguration), typeof(MovePrintheadAxisConfiguration)},
        {typeof(IMoveServiceStationAxisConfiguration), typeof(MoveServiceStationAxisConfiguration)},
        {typeof(IMoveUvAxisConfiguration), typeof(MoveUvAxisConfiguration)},
        {typeof(IPurgeConfiguration), typeof(PurgeConfiguration)},
        {typeof(IFireAllConfiguration), typeof(FireAllConfiguration)},
        {typeof(IRollerConfiguration), typeof(RollerConfiguration)},
        {typeof(IAlongWasteCureConfiguration), typeof(AlongWasteCureConfiguration)},
        {typeof(IFreezeWasteConfiguration), typeof(FreezeWasteConfiguration)},
        {typeof(IWasteInletConfiguration), typeof(WasteInletConfiguration)},
        {typeof(IRaiseErrorOperationConfiguration), typeof(RaiseErrorOperationConfiguration)},
        {typeof(IRetractMaterialConfiguration), typeof(RetractMaterialConfiguration)},
        {typeof(IInitPlatterAxisConfiguration), typeof(InitPlatterAxisConfiguration)},
        {typeof(IInitPrintheadAxisConfiguration), typeof(InitPrintheadAxisConfiguration)},
        {typeof(IInitUvAxisConfiguration), typeof(InitUvAxisConfiguration)},
        {typeof(IInitServiceStationAxisConfiguration), typeof(InitServiceStationAxisConfiguration)},
        {typeof(IInitMaintConfiguration), typeof(InitMaintConfiguration)},
        {typeof(IMaintMoveToSsConfiguration), typeof(MaintMoveToSsConfiguration)},
        {typeof(IMaintWipeConfiguration), typeof(MaintWipeConfiguration)},
        {typeof(ISetBlockAutofillConfiguration), typeof(SetBlockAutofillConfiguration)},
        {typeof(IPressVacConfiguration), typeof(PressVacConfiguration)},
        {typeof(IErrorSimulatorConfiguration), typeof(ErrorSimulatorConfiguration)},
        {typeof(IAirBlastConfiguration), typeof(AirBlastConfiguration)},
        {typeof(IWriteHeadboardRegConfiguration), typeof(WriteHeadboardRegConfiguration)},
        {typeof(IWriteHeadboardDriverRegConfiguration), typeof(WriteHeadboardDriverRegConfiguration)},
        {typeof(IPowerDownConfiguration), typeof(PowerDownConfiguration)},
        {typeof(IReadHeadboardRegConfiguration), typeof(ReadHeadboardRegConfiguration)},
        {typeof(ISetHeadboardVppConfiguration), typeof(SetHeadboardVppConfiguration)},
        {typeof(ISetHeadboardWaveformConfiguration), typeof(SetHeadboardWaveformConfiguration)},
        {typeof(IConnectionConfiguration), typeof(ConnectionConfiguration)},
        {typeof(IDrawingPrimitiveConfiguration), typeof(DrawingPrimitiveConfiguration)},
        {typeof(ISelectionConfiguration), typeof(SelectionConfiguration)},
        {typeof(IPromptUserConfiguration), typeof(PromptUserConfiguration)},
        {typeof(IPromptToContinueConfiguration), typeof(PromptToContinueConfiguration)},
        {typeof(IHeatersOnOffConfiguration), typeof(HeatersOnOffConfiguration)},
        {typeof(ILockUnlockDoorConfiguration), typeof(LockUnlockDoorConfiguration)},
        {typeof(ISetMainUvIntensityConfiguration), typeof(SetMainUvIntensityConfiguration)},
        {typeof(ISetLevelSenseStateConfiguration), typeof(SetLevelSenseStateConfiguration)},
        {typeof(IDisablePlatterAxisConfiguration), typeof(DisablePlatterAxisConfiguration)},
        {typeof(IDisablePrintheadAxisConfiguration), typeof(DisablePrintheadAxisConfiguration)},
        {typeof(IDisableServiceStationAxisConfiguration), typeof(DisableServiceStationAxisConfiguration)},
        {typeof(IDisableUvAxisConfiguration), typeof(DisableUvAxisConfiguration)},
        {typeof(IStatusActionConfiguration), typeof(StatusActionConfiguration)},
        {typeof(IParameterActionConfiguration), typeof(ParameterActionConfiguration)},
        {typeof(IClearErrorStateConfiguration), typeof(ClearErrorStateConfiguration)},
        {typeof(ISetParameterConfiguration), typeof(SetParameterConfiguration)},
        {typeof(IUpdateFromParameterConfiguration), typeof(UpdateFromParameterConfiguration)},
        {typeof(ISaveStatusToParameterConfiguration), typeof(SaveStatusToParameterConfiguration)},
        {typeof(IVacuumCalibrationConfiguration), typeof(VacuumCalibrationConfiguration)},
        {typeof(IPressureCalibrationConfiguration), typeof(PressureCalibrationConfiguration)},
        {typeof(ISelectChannelsConfiguration), typeof(SelectChannelsConfiguration)},
        {typeof(ISelectPrintheadsConfiguration), typeof(SelectPrintheadsConfiguration)},
        {typeof(ISetFirmwareStateConfiguration), typeof(SetFirmwareStateConfiguration)},
        {typeof(IReadWritePrintheadDataConfiguration), typeof(ReadWritePrintheadDataConfiguration)},
        {typeof(IMaintMoveToWipeInConfiguration), typeof(MaintMoveToWipeInConfiguration)},
        {typeof(IMaintWipeInConfiguration), typeof(MaintWipeInConfiguration)},
        {typeof(IRunPrintJobConfiguration), typeof(RunPrintJobConfiguration)},
        {typeof(IEnterValueConfiguration), typeof(EnterValueConfiguration)},
        {typeof(IEnvironmentFansOnOffConfiguration), typeof(EnvironmentFansOnOffConfiguration)},
        {typeof(IPumpMoveConfiguration), typeof(PumpMoveConfiguration)},
        {typeof(IExitLoopConfiguration), typeof(ExitLoopConfiguration)},
        {typeof(IEmptyHeadConfiguration), typeof(EmptyHeadConfiguration)},
        {typeof(ICancelOnTravelIdMismatchConfiguration), typeof(CancelOnTravelIdMismatchConfiguration)},
        {typeof(IParameterDominationOperationConfiguration),typeof(ParameterDominationOperationConfiguration) },
        {typeof(ICancelOnRollerKnockConfiguration), typeof(CancelOnRollerKnockConfiguration)},
        {typeof(ICalibrateCartridgeConfiguration), typeof(CalibrateCartridgeConfiguration)},
        {typeof(IClearActiveErrorsConfiguration), typeof(ClearActiveErrorsConfiguration)},
        {typeof(IPrimitiveDurationConfiguration), typeof(PrimitiveDurationConfiguration)},
        {typeof(IReadWritePositionCompensationConfiguration), typeof(ReadWritePositionCompensationConfiguration)},
        {typeof(IAirBlastFinalizeConfiguration), typeof(AirBlastFinalizeConfiguration)},
        {typeof(IGenericTrueFalseConfiguration), typeof(GenericTrueFalseConfiguration)},
        //Business
        {typeof(ICartridgeInfo), typeof(CartridgeInfo)},
        {typeof(IHeadboardInfoResource), typeof(HeadboardInfoResource)},
        {typeof(IHeadInstallLogEntry), typeof(HeadInstallLogEntry)},
        {typeof(IPrintheadInfoResource), typeof(PrintheadInfoResource)},
        {typeof(ILogicalPrintheadInfoResource), typeof(LogicalPrintheadInfoResource)},
        //Hardware
        {typeof(IVppCalibrationLogEntry), typeof(VppCalibrationLogEntry)},
        {typeof(IMaterialLogEntry), typeof(MaterialLogEntry)},
        //Business - configuration
        {typeof(IMaskAlertConfiguration), typeof(MaskAlertConfiguration)},
        {typeof(IRecoverPrintJobConfiguration), typeof(RecoverPrintJobConfiguration)},
        {typeof(IRecoverablePrintJob), typeof(RecoverablePrintJob)},
        {typeof(IPrintJobMaintenanceData), typeof(PrintJobMaintenanceData)},
        {typeof(ISequenceTimingList), typeof(SequenceTimingList)},
        {typeof(ISequenceTiming), typeof(SequenceTiming)},
        {typeof(IPrimitiveTiming), typeof(PrimitiveTiming)},
        {typeof(IHowSharedData), typeof(HowSharedData)},
        {typeof(ICancelOnFillingTimeoutConfiguration), typeof(CancelOnFillingTimeoutConfiguration)},
        {typeof(IHowMainConfiguration), typeof(HowMainConfiguration)},
        {typeof(IHowCalibrationResult), typeof(HowCalibrationResult)},
        {typeof(ICancelOnThetaStallConfiguration), typeof(CancelOnThetaStallConfiguration)},
        {typeof(IGeoCalibrationConfiguration), typeof(GeoCalibrationConfiguration)},
        {typeof(IGeoCalSharedData), typeof(GeoCalSharedData)},
        {typeof(IDatabaseMigrationConfiguration), typeof(DatabaseMigrationConfiguration)},
        {typeof(IDatabaseMigrationSharedData), typeof(DatabaseMigrationSharedData)},
        {typeof(IIsWetWasteEnabledConfiguration), typeof(IsWetWasteEnabledConfiguration)},
        {typeof(IWetWastePumpConfiguration), typeof(WetWastePumpConfiguration)},
        {typeof(IIgnoreErrorConfiguration), typeof(IgnoreErrorConfiguration)},
        {typeof(ISaveExpectedMaterialConfiguration), typeof(SaveExpectedMaterialConfiguration)},
        {typeof(IRecoverWizardConfiguration), typeof(RecoverWizardConfiguration)},
        {typeof(IHRWMainResult), typeof(HRWMainResult)},
        {typeof(ICheckMissingNozzlesConfiguration),typeof(CheckMissingNozzlesConfiguration)},
        {typeof(IPatternTestData), typeof(PatternTestData)},
        {typeof(ISetErrorPopupableConfiguration), typeof(SetErrorPopupableConfiguration)},
        {typeof(IEnableStopConfiguration), typeof(EnableStopConfiguration)},
        {typeof(IMoveThetaAbsConfiguration), typeof(MoveThetaAbsConfiguration)},
        {typeof(IBlockStatusConfiguration), typeof(BlockStatusConfiguration)},
        {typeof(IBlockStatusData), typeof(BlockStatusData)},
        {typeof(ISetIsLastOperationConfiguration), typeof(SetIsLastOperationConfiguration)},
        {typeof(ICancelOnThetaEncoderErrorConfiguration), typeof(CancelOnThetaEncoderErrorConfiguration)},

        //Service
        {typeof(IMachineConfiguration), typeof(MachineConfigurationSolvato)},
    };
        
    /// <summary>
    /// Maps an OperationPrimitive member name, lowercased with ToString().ToLower(), to the
    /// concrete configuration class for that primitive. For example, OperationPrimitive.RunRoller
    /// becomes the key "runroller" and resolves to RollerConfiguration. Names and classes need not
    /// line up: SelectFromList gives SelectionConfiguration, InJobBranch gives
    /// EmbeddedSequenceBranchConfiguration, and HOWMain becomes "howmain" with
    /// HowMainConfiguration. Values such as ConditionalConfiguration, RepeatConfiguration,
    /// WaitConfiguration and HRWMainConfiguration have no key in ConvertibleTypes. ToLower follows
    /// the current culture, so any name looked up here has to be lowered the same way to hit. As
    /// with ConvertibleTypes, a repeated key makes Add throw while the type initializes.
    /// </summary>
    private static readonly Dictionary<string, Type> ConvertiblePrimitiveTypes = new()
    {
        {OperationPrimitive.InitPlatterAxis.ToString().ToLower(), typeof(InitPlatterAxisConfiguration)},
        { OperationPrimitive.SaveDataToZipFile.ToString().ToLower(), typeof(SaveDataToZipFileConfiguration)},
        { OperationPrimitive.PreventResume.ToString().ToLower(), typeof(PreventResumeConfiguration)},
        { OperationPrimitive.BitCheckHeadboardConnectionToMainboard.ToString().ToLower(), typeof(BitCheckHeadboardConnectionToMainboardConfiguration)},
        { OperationPrimitive.EnvironmentFansOnOffById.ToString().ToLower(), typeof(EnvironmentFansOnOffByIdConfiguration)},
        { OperationPrimitive.BitCheckFanSpeed.ToString().ToLower(), typeof(BitCheckFanSpeedConfiguration)},
        { OperationPrimitive.LoopFromList.ToString().ToLower(), typeof(LoopFromListConfiguration)},
        { OperationPrimitive.PreheaterFlushingOnOff.ToString().ToLower(), typeof(PreheaterFlushingOnOffConfiguration)},
        { OperationPrimitive.HeatersOnMaxTemp.ToString().ToLower(), typeof(HeatersOnMaxTempConfiguration)},
        { OperationPrimitive.BitSample.ToString().ToLower(), typeof(BitSampleConfiguration)},
        { OperationPrimitive.SetHeaterState.ToString().ToLower(), typeof(SetHeaterStateConfiguration)},
        { OperationPrimitive.EnableHeater.ToString().ToLower(), typeof(EnableHeaterConfiguration)},
        { OperationPrimitive.CaptureCurrentHeaterTemperature.ToString().ToLower(), typeof(CaptureCurrentHeaterTemperatureConfiguration)},
        { OperationPrimitive.SetBitId.ToString().ToLower(), typeof(SetBitIdConfiguration)},
        { OperationPrimitive.Bit.ToString().ToLower(), typeof(BitConfiguration)},
        { OperationPrimitive.UpdateFwParametersFromDb.ToString().ToLower(), typeof(UpdateFwParametersFromDbConfiguration)},
        { OperationPrimitive.MovePlatterAxisInTrayHeightAdjustment.ToString().ToLower(), typeof(MovePlatterAxisInTrayHeightAdjustmentConfiguration)},
        { OperationPrimitive.DisablePlatterTheta.ToString().ToLower(), typeof(DisablePlatterThetaConfiguration)},
        { OperationPrimitive.DisableRoller.ToString().ToLower(), typeof(DisableRollerConfiguration)},
        { OperationPrimitive.TrayHeightAdjustment.ToString().ToLower(), typeof(TrayHeightAdjustmentConfiguration)},
        { OperationPrimitive.SelectiveSetHeadboardVpp.ToString().ToLower(), typeof(SelectiveSetHeadboardVppConfiguration)},
        { OperationPrimitive.BlockFloodSensorCalibration.ToString().ToLower(), typeof(BlockFloodSensorCalibrationConfiguration)},
        { OperationPrimitive.BofaEnable.ToString().ToLower(), typeof(BofaEnableConfiguration)},
        { OperationPrimitive.SetActiveCartridge.ToString().ToLower(), typeof(SetActiveCartridgeConfiguration)},
        { OperationPrimitive.CleansersMrwSuccessful.ToString().ToLower(), typeof(CleansersMrwSuccessfulConfiguration)},
        { OperationPrimitive.SendMrwMessage.ToString().ToLower(), typeof(SendMrwMessageConfiguration)},
        { OperationPrimitive.CheckMachineRestrictions.ToString().ToLower(), typeof(CheckMachineRestrictionsConfiguration)},
        { OperationPrimitive.DisableActiveBay.ToString().ToLower(), typeof(DisableActiveBayConfiguration)},
        { OperationPrimitive.FileExists.ToString().ToLower(), typeof(FileExistsConfiguration)},
        { OperationPrimitive.UsbDriveAvailable.ToString().ToLower(), typeof(UsbDriveAvailableConfiguration)},
        { OperationPrimitive.LoadV2CFile.ToString().ToLower(), typeof(LoadV2CFileConfiguration)},
        { OperationPrimitive.ExportC2VFile.ToString().ToLower(), typeof(ExportC2VFileConfiguration)},
        { OperationPrimitive.LaunchInstallerCommand.ToString().ToLower(), typeof(LaunchInstallerCommandConfiguration)},
        { OperationPrimitive.CleanGCJobQueue.ToString().ToLower(), typeof(CleanGCJobQueueConfiguration)},
        { OperationPrimitive.MoveThetaAxis.ToString().ToLower(), typeof(MoveThetaAxisConfiguration)},
        { OperationPrimitive.WetHOWFireAll.ToString().ToLower(), typeof(WetHOWFireAllConfiguration)},
        { OperationPrimitive.WetHOWSetHeadboardVpp.ToString().ToLower(), typeof(WetHOWSetHeadboardVppConfiguration)},
        { OperationPrimitive.TimerOperation.ToString().ToLower(), typeof(TimerOperationConfiguration)},
        { OperationPrimitive.WetHOWMain.ToString().ToLower(), typeof(WetHOWMainConfiguration)},
        { OperationPrimitive.PostPrintUvScanning.ToString().ToLower(), typeof(PostPrintUvScanningConfiguration)},
        { OperationPrimitive.InitialPrinterSetup.ToString().ToLower(), typeof(InitialPrinterSetupConfiguration)},
        { OperationPrimitive.IsParameterValid.ToString().ToLower(), typeof(IsParameterValidConfiguration)},
        { OperationPrimitive.IsGeoCalibFileExist.ToString().ToLower(), typeof(IsGeoCalibFileExistConfiguration)},
        { OperationPrimitive.SaveMrwStatusSnapShot.ToString().ToLower(), typeof(SaveMrwStatusSnapShotConfiguration)},
        { OperationPrimitive.HaspFile.ToString().ToLower(), typeof(HaspFileConfiguration)},
        { OperationPrimitive.MoveMaterialPump.ToString().ToLower(), typeof(MoveMaterialPumpConfiguration)},
        { OperationPrimitive.StartMrwPrint.ToString().ToLower(), typeof(StartMrwPrintConfiguration)},
        { OperationPrimitive.MrwSelectMaterials.ToString().ToLower(), typeof(MrwSelectMaterialsConfiguration)},
        { OperationPrimitive.MaterialManagerHowSuccess.ToString().ToLower(), typeof(MaterialManagerHowSuccessConfiguration)},
        { OperationPrimitive.EnvironmentSettings.ToString().ToLower(), typeof(EnvironmentSettingsConfiguration)},
        { OperationPrimitive.ServiceStationLed.ToString().ToLower(), typeof(ServiceStationLedConfiguration)},
        { OperationPrimitive.WiperCalibration.ToString().ToLower(), typeof(WiperCalibrationConfiguration)},
        { OperationPrimitive.CacheTableOperation.ToString().ToLower(), typeof(CacheTableOperationConfiguration)},
        { OperationPrimitive.ResetMainboard.ToString().ToLower(), typeof(ResetMainboardConfiguration)},
        { OperationPrimitive.IsLoadCellCalibrationEnabledToContinue.ToString().ToLower(), typeof(IsLoadCellCalibrationEnabledToContinueConfiguration)},
        { OperationPrimitive.LoadCellCalibration.ToString().ToLower(), typeof(LoadCellCalibrationConfiguration)},
        { OperationPrimitive.SelectCartridgesAndWasteContainer.ToString().ToLower(), typeof(SelectCartridgesAndWasteContainerConfiguration)},
        { OperationPrimitive.ResetCounters.ToString().ToLower(), typeof(ResetCountersConfiguration)},
        { OperationPrimitive.CancelAllJobs.ToString().ToLower(), typeof(CancelAllJobsConfiguration)},
        { OperationPrimitive.InitUvAxis.ToString().ToLower(), typeof(InitUvAxisConfiguration) },
        { OperationPrimitive.InitPrintheadAxis.ToString().ToLower(), typeof(InitPrintheadAxisConfiguration) },
        { OperationPrimitive.InitServiceStationAxis.ToString().ToLower(), typeof(InitServiceStationAxisConfiguration) },
        { OperationPrimitive.MovePlatterAxis.ToString().ToLower(), typeof(MovePlatterAxisConfiguration) },
        { OperationPrimitive.MoveUvAxis.ToString().ToLower(), typeof(MoveUvAxisConfiguration) },
        { OperationPrimitive.MovePrintheadAxis.ToString().ToLower(), typeof(MovePrintheadAxisConfiguration) },
        { OperationPrimitive.MoveServiceStationAxis.ToString().ToLower(), typeof(MoveServiceStationAxisConfiguration) },
        { OperationPrimitive.InitMaint.ToString().ToLower(), typeof(InitMaintConfiguration) },
        { OperationPrimitive.MaintMoveToSs.ToString().ToLower(), typeof(MaintMoveToSsConfiguration) },
        { OperationPrimitive.MaintWipe.ToString().ToLower(), typeof(MaintWipeConfiguration) },
        { OperationPrimitive.Purge.ToString().ToLower(), typeof(PurgeConfiguration) },
        { OperationPrimitive.FireAll.ToString().ToLower(), typeof(FireAllConfiguration) },
        { OperationPrimitive.RaiseErrorOperation.ToString().ToLower(), typeof(RaiseErrorOperationConfiguration) },
        { OperationPrimitive.PressVac.ToString().ToLower(), typeof(PressVacConfiguration) },
        { OperationPrimitive.SetBlockAutofill.ToString().ToLower(), typeof(SetBlockAutofillConfiguration) },
        { OperationPrimitive.RunRoller.ToString().ToLower(), typeof(RollerConfiguration)},
        { OperationPrimitive.AlongWasteCure.ToString().ToLower(), typeof(AlongWasteCureConfiguration)},
        { OperationPrimitive.FreezeWaste.ToString().ToLower(), typeof(FreezeWasteConfiguration)},
        { OperationPrimitive.RetractMaterial.ToString().ToLower(), typeof(RetractMaterialConfiguration)},
        { OperationPrimitive.ErrorSimulator.ToString().ToLower(), typeof(ErrorSimulatorConfiguration)},
        { OperationPrimitive.AirBlast.ToString().ToLower(), typeof(AirBlastConfiguration)},
        { OperationPrimitive.WriteHeadboardReg.ToString().ToLower(), typeof(WriteHeadboardRegConfiguration)},
        { OperationPrimitive.WriteHeadboardDriverReg.ToString().ToLower(), typeof(WriteHeadboardDriverRegConfiguration)},
        { OperationPrimitive.PowerDown.ToString().ToLower(), typeof(PowerDownConfiguration)},
        { OperationPrimitive.ReadHeadboardReg.ToString().ToLower(), typeof(ReadHeadboardRegConfiguration)},
        { OperationPrimitive.SetHeadboardVpp.ToString().ToLower(), typeof(SetHeadboardVppConfiguration)},
        { OperationPrimitive.SetHeadboardWaveform.ToString().ToLower(), typeof(SetHeadboardWaveformConfiguration)},
        { OperationPrimitive.Conditional.ToString().ToLower(), typeof(ConditionalConfiguration)},
        { OperationPrimitive.PromptUser.ToString().ToLower(), typeof(PromptUserConfiguration)},
        { OperationPrimitive.PromptToContinue.ToString().ToLower(), typeof(PromptToContinueConfiguration)},
        { OperationPrimitive.PromptYesNo.ToString().ToLower(), typeof(PromptYesNoConfiguration)},
        { OperationPrimitive.Repeat.ToString().ToLower(), typeof(RepeatConfiguration)},
        { OperationPrimitive.Wait.ToString().ToLower(), typeof(WaitConfiguration)},
        { OperationPrimitive.SelectFromList.ToString().ToLower(), typeof(SelectionConfiguration)},
        { OperationPrimitive.EnterValue.ToString().ToLower(), typeof(EnterValueConfiguration)},
        { OperationPrimitive.EmbeddedSequence.ToString().ToLower(), typeof(EmbeddedSequenceConfiguration)},
        { OperationPrimitive.InJobBranch.ToString().ToLower(), typeof(EmbeddedSequenceBranchConfiguration)},
        { OperationPrimitive.HeatersOnOff.ToString().ToLower(), typeof(HeatersOnOffConfiguration)},
        { OperationPrimitive.LockUnlockDoor.ToString().ToLower(), typeof(LockUnlockDoorConfiguration)},
        { OperationPrimitive.SetMainUvIntensity.ToString().ToLower(), typeof(SetMainUvIntensityConfiguration)},
        { OperationPrimitive.SetLevelSenseState.ToString().ToLower(), typeof(SetLevelSenseStateConfiguration)},
        { OperationPrimitive.DisablePlatterAxis.ToString().ToLower(), typeof(DisablePlatterAxisConfiguration)},
        { OperationPrimitive.DisablePrintheadAxis.ToString().ToLower(), typeof(DisablePrintheadAxisConfiguration)},
        { OperationPrimitive.DisableServiceStationAxis.ToString().ToLower(), typeof(DisableServiceStationAxisConfiguration)},
        { OperationPrimitive.DisableUvAxis.ToString().ToLower(), typeof(DisableUvAxisConfiguration)},
        { OperationPrimitive.StatusAction.ToString().ToLower(), typeof(StatusActionConfiguration)},
        { OperationPrimitive.ParameterAction.ToString().ToLower(), typeof(ParameterActionConfiguration)},
        { OperationPrimitive.ClearErrorState.ToString().ToLower(), typeof(ClearErrorStateConfiguration)},
        { OperationPrimitive.SetParameter.ToString().ToLower(), typeof(SetParameterConfiguration)},
        { OperationPrimitive.UpdateFromParameter.ToString().ToLower(), typeof(UpdateFromParameterConfiguration)},
        { OperationPrimitive.SaveStatusToParameter.ToString().ToLower(), typeof(SaveStatusToParameterConfiguration)},
        { OperationPrimitive.VacuumCalibration.ToString().ToLower(), typeof(VacuumCalibrationConfiguration)},
        { OperationPrimitive.PressureCalibration.ToString().ToLower(), typeof(PressureCalibrationConfiguration)},
        { OperationPrimitive.SelectChannels.ToString().ToLower(), typeof(SelectChannelsConfiguration)},
        { OperationPrimitive.SelectPrintheads.ToString().ToLower(), typeof(SelectPrintheadsConfiguration)},
        { OperationPrimitive.SetFirmwareState.ToString().ToLower(), typeof(SetFirmwareStateConfiguration)},
        { OperationPrimitive.ReadWritePrintheadData.ToString().ToLower(), typeof(ReadWritePrintheadDataConfiguration)},
        { OperationPrimitive.MaintMoveToWipeIn.ToString().ToLower(), typeof(MaintMoveToWipeInConfiguration)},
        { OperationPrimitive.MaintWipeIn.ToString().ToLower(), typeof(MaintWipeInConfiguration)},
        { OperationPrimitive.RunPrintJob.ToString().ToLower(), typeof(RunPrintJobConfiguration)},
        { OperationPrimitive.EnvironmentFansOnOff.ToString().ToLower(), typeof(EnvironmentFansOnOffConfiguration)},
        { OperationPrimitive.PumpMove.ToString().ToLower(), typeof(PumpMoveConfiguration)},
        { OperationPrimitive.ExitLoop.ToString().ToLower(), typeof(ExitLoopConfiguration)},
        { OperationPrimitive.MaskAlert.ToString().ToLower(), typeof(MaskAlertConfiguration)},
        { OperationPrimitive.EmptyHead.ToString().ToLower(), typeof(EmptyHeadConfiguration)},
        { OperationPrimitive.RecoverPrintJob.ToString().ToLower(), typeof(RecoverPrintJobConfiguration)},
        { OperationPrimitive.CancelOnTravelIdMismatch.ToString().ToLower(), typeof(CancelOnTravelIdMismatchConfiguration)},
        { OperationPrimitive.ParameterDominationOperation.ToString().ToLower(), typeof(ParameterDominationOperationConfiguration)},
        { OperationPrimitive.CancelOnRollerKnock.ToString().ToLower(), typeof(CancelOnRollerKnockConfiguration)},
        { OperationPrimitive.CalibrateCartridge.ToString().ToLower(), typeof(CalibrateCartridgeConfiguration)},
        { OperationPrimitive.ClearActiveErrors.ToString().ToLower(), typeof(ClearActiveErrorsConfiguration)},
        { OperationPrimitive.PrimitiveDuration.ToString().ToLower(), typeof(PrimitiveDurationConfiguration)},
        { OperationPrimitive.ReadWritePositionCompensation.ToString().ToLower(), typeof(ReadWritePositionCompensationConfiguration)},
        { OperationPrimitive.AirBlastFinalize.ToString().ToLower(), typeof(AirBlastFinalizeConfiguration)},
        { OperationPrimitive.GenericTrueFalse.ToString().ToLower(), typeof(GenericTrueFalseConfiguration)},
        { OperationPrimitive.CancelOnFillingTimeout.ToString().ToLower(), typeof(CancelOnFillingTimeoutConfiguration) },
        { OperationPrimitive.CancelOnThetaStall.ToString().ToLower(), typeof(CancelOnThetaStallConfiguration) },
        { OperationPrimitive.HOWMain.ToString().ToLower(), typeof(HowMainConfiguration) },
        { OperationPrimitive.GeoCalibration.ToString().ToLower(), typeof(GeoCalibrationConfiguration)},
        { OperationPrimitive.DatabaseMigration.ToString().ToLower(), typeof(DatabaseMigrationConfiguration)},
        { OperationPrimitive.IsWetWasteEnabled.ToString().ToLower(), typeof(IsWetWasteEnabledConfiguration)},
        { OperationPrimitive.WetWastePump.ToString().ToLower(), typeof(WetWastePumpConfiguration)},
        { OperationPrimitive.IgnoreError.ToString().ToLower(), typeof(IgnoreErrorConfiguration)},
        { OperationPrimitive.SaveExpectedMaterial.ToString().ToLower(), typeof(SaveExpectedMaterialConfiguration)},
        { OperationPrimitive.RecoverWizard.ToString().ToLower(), typeof(RecoverWizardConfiguration)},
        { OperationPrimitive.HRWMain.ToString().ToLower(), typeof(HRWMainConfiguration)},
        { OperationPrimitive.CheckMissingNozzles.ToString().ToLower(), typeof(CheckMissingNozzlesConfiguration)},
        { OperationPrimitive.SetErrorPopupable.ToString().ToLower(), typeof(SetErrorPopupableConfiguration)},
        { OperationPrimitive.EnableStop.ToString().ToLower(), typeof(EnableStopConfiguration)},
        { OperationPrimitive.MoveThetaAbs.ToString().ToLower(), typeof(MoveThetaAbsConfiguration)},
        { OperationPrimitive.BlockStatus.ToString().ToLower(), typeof(BlockStatusConfiguration)},
        { OperationPrimitive.SetIsLastOperation.ToString().ToLower(), typeof(SetIsLastOperationConfiguration)},
        { OperationPrimitive.CancelOnThetaEncoderError.ToString().ToLower(), typeof(CancelOnThetaEncoderErrorConfiguration)},
    };
        
    /// <summary>
    /// Takes no arguments and sets nothing, because both lookup tables are static and every
    /// instance shares them. Being public and parameterless, it lets callers create the converter
    /// with new, or through reflection as Activator.CreateInstance requires. It does not run
    /// VerifyAllPrimitivesConfigured, so creating a converter does not report a primitive that is
    /// missing from ConvertiblePrimitiveTypes. Any failure from a duplicate key in either table
    /// shows up here as a TypeInitializationException on the first use of the class.
    /// </summary>
    public CycloneJsonConverter()
    {
    }

    /// <summary>
    /// Json.NET asks this for each type it is about to handle to decide whether this converter
    /// takes it. The answer comes from the ConvertibleTypes keys alone, so keys mapped to null
    /// still return true. For example, typeof(ISaveDataToZipFileConfiguration) returns true.
    /// typeof(SaveDataToZipFileConfiguration) returns false because only its interface is a key.
    /// IParameterValue[] returns true, but IParameterValue on its own returns false, since only the
    /// array form is listed.
    /// </summary>
    public override bool CanConvert(Type objectType)
    {
        // ContainsKey uses the default equality of Type, so only the identical Type object
        // matches, with no check for assignability or generic form. A null objectType makes
        // ContainsKey throw ArgumentNullException instead of returning false.
        bool canConvert = ConvertibleTypes.ContainsKey(objectType);
            
        // There is no fallback to base types or implemented interfaces, so a new type has to be
        // added to ConvertibleTypes under its own exact Type before Json.NET will route it here.
        return canConvert;
    }

    /// <summary>
    /// With CanWrite false, Json.NET does not call WriteJson on this converter. Objects of the
    /// claimed types are written through the serializer's default handling for their runtime class,
    /// and this converter adds nothing to the output.
    /// </summary>
    public override bool CanWrite => false;

    /// <summary>
    /// Checks that every OperationPrimitive member except None has a key in
    /// ConvertiblePrimitiveTypes. It throws InvalidOperationException at the first member without
    /// one and returns true when all are present, so it never returns false. Adding an enum member
    /// without adding its lowercased name to the table makes this check fail. A name whose
    /// lowercasing under the current culture differs from the table key also makes it fail.
    /// </summary>
    private bool VerifyAllPrimitivesConfigured()
    {
        // Enum.GetValues yields each defined member as a boxed value, in order of underlying
        // value. Calling ToString on that box gives the member name that the table keys are built
        // from.
        foreach (var p in Enum.GetValues(typeof(OperationPrimitive)))
        {
            // None is matched by comparing names rather than values. The table has no "none" key,
            // so without this skip the check would throw on every run.
            if (p.ToString() == OperationPrimitive.None.ToString())
                continue;
            // Builds the key exactly as the table does, member name followed by current-culture
            // ToLower. For example, CancelOnThetaEncoderError is looked up as
            // "cancelonthetaencodererror". The exception message shows the member in its original
            // case, which makes the missing entry easy to find in the enum.
            if (!ConvertiblePrimitiveTypes.ContainsKey(p.ToString().ToLower()))
                throw new InvalidOperationException($"ConvertiblePrimitiveTypes does not contain {p}");
        }
        // Reached only after every member other than None was found, so true here means the table
        // covers the whole enum.
        return true;
    }

    /// <summary>
    /// Resolves a sequence type name to its OperationSequenceType member by comparing it with each
    /// member name under invariant culture, ignoring case, and returning the first match. Only
    /// names are tried: unlike Enum.Parse, a numeric string such as "1", or a name with leading or
    /// trailing spaces, matches nothing. Any input that matches no name throws
    /// InvalidOperationException rather than returning a default member.
    /// </summary>
    private OperationSequenceType GetSequenceType(string sequenceTypeName)
    {
        // Walks every defined member of OperationSequenceType and leaves the loop at the first
        // name that matches, so at most one member is returned.
        foreach (var p in Enum.GetValues(typeof(OperationSequenceType)))
        {
            // string.Compare returns 0 only for text that is equal under invariant
            // case-insensitive rules, so inputs differing from a member name only in letter case,
            // such as all capitals or all lowercase, resolve to that member. A null input compares
            // as less than any name and never matches, and neither does an empty string.
            if (string.Compare(sequenceTypeName, Enum.GetName(typeof(OperationSequenceType), p),StringComparison.InvariantCultureIgnoreCase)==0)
                return (OperationSequenceType)p;
        }
        // Reached when no member name matched, including for null or empty input. With null, the
        // concatenation produces just "Invalid sequence type: " with nothing after it.
        throw new InvalidOperationException("Invalid sequence type: " + sequenceTypeName);
    }
}
