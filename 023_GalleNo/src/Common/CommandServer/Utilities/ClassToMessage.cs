/*
 * Translates the printer's business, hardware, configuration and job-manager objects into the
 * Google.Protobuf message types that the command server sends to its clients. Every builder is a
 * static function: it allocates a fresh message, copies or casts each source field, and returns
 * it, so no state is kept between calls. Composite builders such as BuildPrinterState,
 * BuildServiceControlData, BuildMachineConfiguration and BuildModeMaterialDataMessage call the
 * smaller builders for their nested parts, and lists go through ProtobufUtils.SafeAdd or
 * ProtobufUtils.ConvertAll with a per-element builder lambda. Typed parameters, properties and
 * parameter values are dispatched on their ValueType to one of four per-type builders. Most
 * builders return a default message on null input, some with an IsEmpty or IsNull marker, and
 * dates pass through BuildTimestamp to be normalised to UTC.
 */
using Common.Business.Models;
using Common.Business.Models.PrintJobs;
using Common.Hardware;
using Common.Services;
using Common.Services.Interfaces;
using Google.Protobuf.Collections;
using Google.Protobuf.WellKnownTypes;
using Enum = System.Enum;
using ValueType = Common.Services.ValueType;
using PrinterState = GalleNo.PrinterState;
using ParameterBase = GalleNo.ParameterBase;
using IntegerParameter = GalleNo.IntegerParameter;
using BooleanParameter = GalleNo.BooleanParameter;
using StringParameter = GalleNo.StringParameter;
using LoadCellCalibrationResult = GalleNo.LoadCellCalibrationResult;
using CartridgeLoadCellCalibrationResult = GalleNo.CartridgeLoadCellCalibrationResult;
using LoadCellCalibrationWizardResult = GalleNo.LoadCellCalibrationWizardResult;
using InitialPrinterSetupWizardResult = GalleNo.InitialPrinterSetupWizardResult;
using TrayHeightAdjustmentWizardData = GalleNo.TrayHeightAdjustmentWizardData;
using CollectServiceDataWizardResult = GalleNo.CollectServiceDataWizardResult;
using MaterialConsumption = GalleNo.MaterialConsumption;
using HowCalibrationResult = GalleNo.HowCalibrationResult;
using CartridgeInfo = GalleNo.CartridgeInfo;
using ChannelInfo = GalleNo.ChannelInfo;
using LinearAxisData = GalleNo.LinearAxisData;
using RotationalAxisData = GalleNo.RotationalAxisData;
using DoorData = GalleNo.DoorData;
using WasteCuringData = GalleNo.WasteCuringData;
using EnvironmentData = GalleNo.EnvironmentData;
using PrintBlockData = GalleNo.PrintBlockData;
using FanData = GalleNo.FanData;
using RgbLedStripData = GalleNo.RgbLedStripData;
using ServiceControlData = GalleNo.ServiceControlData;
using AlertActions = GalleNo.AlertActions;
using GlobalTestId = GalleNo.GlobalTestId;
using BitResult = GalleNo.BitResult;
using HardwareInformation = GalleNo.HardwareInformation;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using JobManagerService;
using System;
using Common.JobManagerClient.Interfaces;
using Common.Services.Interfaces.Configurations;
using Common.DataAccess.Entities;
using Common.Business.Interfaces;
using Common.Business.Interfaces.Managers;
using Common.Business.Interfaces.Models;
using GalleNo;
using Common.Hardware.Interfaces.Resources;
using Common.CommandServer;
using Common.DataAccess.Values;
using Common.Business.Operations;
using Common.Business;
using Common.Hardware.Interfaces.Printer;
using Common.DataAccess.Counters;
using Common.DataAccess.Parameters;
using Common.Business.Interfaces.Wrappers;
using Common.Hardware.Simulation.Devices;
using Common.Hardware.Configuration;

namespace Common.CommandServer.Utilities
{
    /// <summary>
    /// The class has no fields, so nothing is shared between calls and builders can be called in
    /// any order. Many short type names above are aliased to the GalleNo message types, which is
    /// why several methods spell out the Common.Business.Models or Common.DataAccess type of their
    /// argument in full.
    /// </summary>
    public static class ClassToMessage
    {
        /// <summary>
        /// Builds the current-print-job message from the concrete PrintJobModel behind the
        /// interface. The cast runs before the null check; casting a null reference yields null
        /// without throwing, so a null job still reaches the empty branch. A non-null job of any
        /// other IPrintJob class throws InvalidCastException at the cast.
        /// </summary>
        public static CurrentPrintJob BuildCurrentPrintJob(IPrintJob printJob)
        {
            var printJobModel = (PrintJobModel)printJob;

            var printJobMessage = new CurrentPrintJob();

            // With no job, only IsEmpty is set, so the receiver can tell "no job" apart from a job
            // whose numeric fields happen to be zero.
            if (printJob == null)
            {
                printJobMessage.IsEmpty = true;
                return printJobMessage;
            }

            printJobMessage.JobId = printJobModel.JobId;
            printJobMessage.JobName = Utils.AssignString(printJobModel.JobName);
            printJobMessage.Owner = Utils.AssignString(printJobModel.Owner);
            printJobMessage.DurationSeconds = printJobModel.DurationSeconds;
            // Status is sent as the enum's numeric value; the receiver must use the same enum
            // ordering to read it back.
            printJobMessage.Status = (int)printJobModel.Status;
            printJobMessage.PercentComplete = printJobModel.PercentComplete;
            printJobMessage.StartTime = Utils.AssignString(printJobModel.StartTime);
            printJobMessage.EndTime = Utils.AssignString(printJobModel.EndTime);
            printJobMessage.TimeRemaining = printJobModel.TimeRemaining;
            printJobMessage.CurrentSliceId = printJobModel.CurrentSliceId;
            printJobMessage.LastPrintedTravelId = printJobModel.LastPrintedTravelId;
            // IsEmpty is written explicitly even though false is the protobuf default, which keeps
            // this branch symmetric with the null branch above.
            printJobMessage.IsEmpty = false;

            return printJobMessage;
        }

        /// <summary>
        /// Wraps a job in the CurrentJob envelope, which uses an IsNull flag rather than IsEmpty.
        /// For a non-null job the payload comes from BuildJob, so all field mapping for jobs lives
        /// in one place.
        /// </summary>
        public static CurrentJob BuildCurrentJob(IJobData curJob)
        {
            var message = new CurrentJob();

            if (curJob == null)
                message.IsNull = true;
            else
            {
                message.IsNull = false;
                // CurJob is only assigned when a job exists, so for a null job the message carries
                // IsNull = true and an unset CurJob.
                message.CurJob = BuildJob(curJob);
            }

            return message;
        }

        /// <summary>
        /// Produces the job the printer can resume from the studio side: name, id and the slice to
        /// restart at. A null input yields a message with only IsEmpty set.
        /// </summary>
        public static ResumeStudioJob BuildResumeStudioJob(IResumeStudioJob studioJob)
        {
            var resumeStudioJob = new ResumeStudioJob();
            if (studioJob == null)
            {
                resumeStudioJob.IsEmpty = true;
                return resumeStudioJob;
            }
            else
            {
                // Only these three fields and the empty flag are carried; ResumeJobAtSlice is
                // passed through unchanged as the restart point.
                resumeStudioJob.JobName = Utils.AssignString(studioJob.JobName);
                resumeStudioJob.JobId = studioJob.JobId;
                resumeStudioJob.ResumeJobAtSlice = studioJob.ResumeJobAtSlice;
                resumeStudioJob.IsEmpty = false;
            }

            return resumeStudioJob;
        }

        /// <summary>
        /// Copies one head calibration result. A null result returns an all-default message with no
        /// empty marker, so a receiver sees head index 0 and zero values rather than a flag.
        /// </summary>
        public static HowCalibrationResult BuildHowCalibrtionResults(IHowCalibrationResult result)
        {
            var howCalibrationResult = new HowCalibrationResult();
            if (result == null)
                return howCalibrationResult;

            howCalibrationResult.HeadIndex = result.HeadIndex;
            howCalibrationResult.CalibratedVoltage = result.CalibratedVoltage;
            howCalibrationResult.TargetWeight = result.TargetWeight;
            howCalibrationResult.ErrorPercent = result.Gain;
            // The calibration status enum is flattened to its integer value for the message.
            howCalibrationResult.Status = (int)result.Status;
            return howCalibrationResult;
        }

        /// <summary>
        /// Copies the head replacement details used by the maintenance section of
        /// BuildPrinterState. A null entry gives a default message, so a list with null elements
        /// still keeps one message per element.
        /// </summary>
        public static HeadsReplacementData BuildHeadsReplacementData(IHRWMainResult result)
        {
            var headsReplacementData = new HeadsReplacementData();
            if (result == null)
                return headsReplacementData;

            headsReplacementData.IndexToReplace = result.IndexToReplace;
            headsReplacementData.HeadIndex = result.HeadIndex;
            headsReplacementData.LastReplacedHead = Utils.AssignString(result.LastReplacedHead);
            return headsReplacementData;
        }

        /// <summary>
        /// Its argument type is written with the full namespace because the short name
        /// LoadCellCalibrationResult is aliased at the top to the GalleNo message type returned
        /// here.
        /// </summary>
        public static LoadCellCalibrationResult BuildLoadCellCalibrationResult(Common.Business.Models.LoadCellCalibrationResult result)
        {
            var loadCellCalibrationResult = new LoadCellCalibrationResult();
            // The IsEmpty marker set here is also what BuildCartridgeLoadCellCalibrationResult and
            // the waste entry of BuildLoadCellCalibrationWizardResult pass on when their inner
            // result is missing.
            if (result == null)
            {
                loadCellCalibrationResult.IsEmpty = true;
                return loadCellCalibrationResult;
            }

            loadCellCalibrationResult.IsItemSelectedInWizard = result.IsItemSelectedInWizard;
            loadCellCalibrationResult.Status = (int)result.Status;
            // The error mask is copied as-is; its bit meanings are defined by the source model,
            // not here.
            loadCellCalibrationResult.LoadCellCalibErrorsMask = result.LoadCellCalibErrorsMask;
            loadCellCalibrationResult.IsEmpty = false;

            return loadCellCalibrationResult;
        }

        /// <summary>
        /// Pairs a cartridge id with its load-cell calibration result. A null input returns a
        /// default message with Cartridge 0 and an unset Result.
        /// </summary>
        public static CartridgeLoadCellCalibrationResult BuildCartridgeLoadCellCalibrationResult(Common.Business.Models.CartridgeLoadCellCalibrationResult result)
        {
            var cartridgeLoadCellCalibrationResult = new CartridgeLoadCellCalibrationResult();

            if (result == null)
                return cartridgeLoadCellCalibrationResult;

            cartridgeLoadCellCalibrationResult.Cartridge = result.Cartridge;
            // Delegates to BuildLoadCellCalibrationResult, so a cartridge whose inner result is
            // null still gets a Result message, with IsEmpty true.
            cartridgeLoadCellCalibrationResult.Result = BuildLoadCellCalibrationResult(result.Result);

            return cartridgeLoadCellCalibrationResult;
        }

        /// <summary>
        /// Builds the whole load-cell calibration wizard result: one entry per cartridge plus the
        /// waste load cell. On null input the returned message has no WasteCalibResult at all,
        /// unlike the placeholder BuildPrinterState prepares, which has an empty-flagged waste
        /// result.
        /// </summary>
        public static LoadCellCalibrationWizardResult BuildLoadCellCalibrationWizardResult(ILoadCellCalibrationWizardResult result)
        {
            var loadCellCalibrationWizardResult = new LoadCellCalibrationWizardResult();


            if (result == null)
                return loadCellCalibrationWizardResult;

            // Each cartridge result is converted with BuildCartridgeLoadCellCalibrationResult into
            // the repeated CartridgesCalibResults field.
            ProtobufUtils.ConvertAll(loadCellCalibrationWizardResult.CartridgesCalibResults, result.CartridgesCalibResults, (value) => BuildCartridgeLoadCellCalibrationResult(value));
            loadCellCalibrationWizardResult.WasteCalibResult = BuildLoadCellCalibrationResult(result.WasteCalibResult);
            loadCellCalibrationWizardResult.IsTissueLicensed = result.IsTissueLicensed;

            return loadCellCalibrationWizardResult;
        }

        /// <summary>
        /// Wraps an integer array of address parts in an IPStruct; used three times by
        /// BuildEnvironmentSettingsMaintenanceData for the current address, subnet mask and
        /// gateway. There is no null check here; the array goes straight to ProtobufUtils.SafeAdd.
        /// </summary>
        public static IPStruct BuildIpAddrPart(int[] result)
        {
            var networkSettingsWizardResult = new IPStruct();
            ProtobufUtils.SafeAdd(networkSettingsWizardResult.IpAddrPart, result);
            return networkSettingsWizardResult;
        }

        /// <summary>
        /// Maps the environment settings wizard result (languages, network, host name, date/time,
        /// pass code and MT-Connect settings) onto its message. A null input returns only IsEmpty =
        /// true.
        /// </summary>
        public static EnvironmentSettingsWizardResult BuildEnvironmentSettingsMaintenanceData(EnvironmentSettingsResult result)
        {
            var environmentSettingsWizardResult = new EnvironmentSettingsWizardResult();
            if (result == null)
            {
                environmentSettingsWizardResult.IsEmpty = true;
                return environmentSettingsWizardResult;
            }

            // The supported languages list is added element by element into the repeated field.
            ProtobufUtils.SafeAdd(environmentSettingsWizardResult.SupportedLanguages, result.SupportedLanguages);
            environmentSettingsWizardResult.PrinterModel = Utils.AssignString(result.PrinterModel);
            // Network status, network settings error, host-name error, authorization status and
            // MT-Connect configuration error are all enums flattened to int values.
            environmentSettingsWizardResult.NetworkStatus = (int)result.NetworkStatus;
            environmentSettingsWizardResult.NetworkSettingsError = (int)result.NetworkSettingsError;
            environmentSettingsWizardResult.IsDynamicNetwork = result.IsDynamicNetwork;
            // Each of the three address arrays gets its own IPStruct message through
            // BuildIpAddrPart.
            environmentSettingsWizardResult.CurrentIPAddress = BuildIpAddrPart(result.CurrentIPAddress);
            environmentSettingsWizardResult.CurrentSubnetMask = BuildIpAddrPart(result.CurrentSubnetMask);
            environmentSettingsWizardResult.CurrentGatewayAddress = BuildIpAddrPart(result.CurrentGatewayAddress);
            environmentSettingsWizardResult.HostNameChangeError = (int)result.HostNameChangeError;
            environmentSettingsWizardResult.IsDateTimeChangeOK = result.IsDateTimeChangeOK;
            environmentSettingsWizardResult.IsEmpty = false;
            environmentSettingsWizardResult.CurrentPassCode = Utils.AssignString(result.CurrentPassCode);
            environmentSettingsWizardResult.CurrentMtConnectGatewayAddress = Utils.AssignString(result.CurrentMtConnectGatewayAddress);
            environmentSettingsWizardResult.CurrentAuthorizationStatus = (int)result.CurrentAuthorizationStatus;
            environmentSettingsWizardResult.MtConnectConfigurationError = (int)result.MtConnectConfigurationError;
            environmentSettingsWizardResult.IsBringUp = result.IsBringUp;
            // The source property IsMasterSerial maps onto the generated field name
            // Ismasterserial.
            environmentSettingsWizardResult.Ismasterserial = result.IsMasterSerial;

            return environmentSettingsWizardResult;
        }
        /// <summary>
        /// Reports the three initial-setup steps: vacuum sensor calibration, head filling
        /// calibration and saving the print-head serial numbers. Each step result is an enum sent
        /// as an int; a null input sets IsEmpty only.
        /// </summary>
        public static InitialPrinterSetupWizardResult BuildInitialPrinterSetupWizardResult(Common.Business.Models.InitialPrinterSetupWizardResult result)
        {
            var initialPrinterSetupWizardResult = new InitialPrinterSetupWizardResult();
            if (result == null)
            {
                initialPrinterSetupWizardResult.IsEmpty = true;
                return initialPrinterSetupWizardResult;
            }

            initialPrinterSetupWizardResult.VacuumSensorsCalibrationResult = (int)result.VacuumSensorsCalibrationResult;
            initialPrinterSetupWizardResult.HeadFillingCalibrationResult = (int)result.HeadFillingCalibrationResult;
            initialPrinterSetupWizardResult.PrintHeadSerialNumbersSaveResult = (int)result.PrintHeadSerialNumbersSaveResult;
            initialPrinterSetupWizardResult.IsEmpty = false;

            return initialPrinterSetupWizardResult;
        }
        /// <summary>
        /// Carries the tray height values the adjustment wizard shows: the current, maximum and
        /// original platter positions. A null input returns only IsEmpty = true.
        /// </summary>
        public static TrayHeightAdjustmentWizardData BuildTrayHeightAdjustmentWizardData(Common.Business.Models.TrayHeightAdjustmentWizardData data)
        {
            var trayHeightAdjustmentWizardData = new TrayHeightAdjustmentWizardData();

            if (data == null)
            {
                trayHeightAdjustmentWizardData.IsEmpty = true;
                return trayHeightAdjustmentWizardData;
            }

            // IsEmpty is cleared before the values are copied; the order does not matter since all
            // assignments are independent.
            trayHeightAdjustmentWizardData.IsEmpty = false;
            trayHeightAdjustmentWizardData.PlatterPositionValue = data.PlatterPositionValue;
            trayHeightAdjustmentWizardData.MaxPlatterPositionValue = data.MaxPlatterPositionValue;
            trayHeightAdjustmentWizardData.OriginalPlatterPositionValue = data.OriginalPlatterPositionValue;

            return trayHeightAdjustmentWizardData;
        }
        /// <summary>
        /// Sends the collect-service-data wizard outcome: its status as an int and the size of the
        /// produced zip file in megabytes. Null input sets IsEmpty only.
        /// </summary>
        public static CollectServiceDataWizardResult BuildCollectServiceDataWizardResult(Common.Business.Models.CollectServiceDataWizardResult data)
        {
            var collectServiceDataWizardResult = new CollectServiceDataWizardResult();

            if (data == null)
            {
                collectServiceDataWizardResult.IsEmpty = true;
                return collectServiceDataWizardResult;
            }

            collectServiceDataWizardResult.IsEmpty = false;
            collectServiceDataWizardResult.Status = (int)data.Status;
            collectServiceDataWizardResult.ZipFileSizeMb = data.ZipFileSizeMb;

            return collectServiceDataWizardResult;
        }

        /// <summary>
        /// Builds the full printer state snapshot, the largest message here. It copies the scalar
        /// state, nested parameters and properties, alerts, the current print job and resume job,
        /// then fills the wizard result sections: first with empty placeholders, then, if
        /// maintenance operation data is present, with the results parsed from it.
        /// </summary>
        public static PrinterState BuildPrinterState(IPrinterState printerState)
        {
            // printerStateCls and printerState refer to the same object; the concrete
            // Common.Services.PrinterState type is needed for members the interface does not
            // expose. A non-null state of another class makes this cast throw
            // InvalidCastException.
            var printerStateCls = (Common.Services.PrinterState)printerState;
            PrinterState printerStateMessage = new PrinterState();

            // On null the message is returned with all protobuf defaults and none of the
            // empty-flagged wizard placeholders set further down.
            if (printerState == null)
                return printerStateMessage;

            printerStateMessage.ApplicationState = (int)printerStateCls.ApplicationState;
            printerStateMessage.SystemState = Utils.AssignString(printerStateCls.SystemState);
            printerStateMessage.AcknowledgementRequired = (int)printerStateCls.AcknowledgementRequired;
            // The select-from and loop-from lists are copied element by element into their
            // repeated fields.
            ProtobufUtils.SafeAdd(printerStateMessage.SelectFromList, printerStateCls.SelectFromList);
            ProtobufUtils.SafeAdd(printerStateMessage.LoopFromList, printerStateCls.LoopFromList);
            // Parameters and properties go through the array overloads of BuildParameterMessage
            // and BuildPropertiesMessage, which sort entries into per-type lists by ValueType.
            printerStateMessage.UpdateParameters = BuildParameterMessage(printerState.UpdateParameters);
            printerStateMessage.UpdateProperties = BuildPropertiesMessage(printerState.UpdateProperties);
            printerStateMessage.UserPrompt = Utils.AssignString(printerStateCls.UserPrompt);
            ProtobufUtils.SafeAdd(printerStateMessage.UserPromptArgs, printerStateCls.UserPromptArgs);
            printerStateMessage.MaintenanceSequence = Utils.AssignString(printerStateCls.MaintenanceSequence);
            printerStateMessage.CurrentOperation = Utils.AssignString(printerStateCls.CurrentOperation);
            printerStateMessage.CurrentOperationAlias = Utils.AssignString(printerStateCls.CurrentOperationAlias);
            // Each alert is converted with BuildAlert, which gives both a formatted string and a
            // UTC Timestamp for its time.
            ProtobufUtils.ConvertAll(printerStateMessage.Alerts, printerStateCls.Alerts, (alert) => BuildAlert(alert));
            // Delegates to BuildCurrentPrintJob, which sets IsEmpty when no job is running.
            printerStateMessage.CurrentPrintJob = BuildCurrentPrintJob(printerStateCls.CurrentPrintJob);
            printerStateMessage.ResumeStudioJob = new ResumeStudioJob();
            printerStateMessage.ResumeStudioJob = BuildResumeStudioJob(printerState.ResumeStudioJob);
            // StopWizard is an enum flattened to its integer value.
            printerStateMessage.StopWizard = (int)printerState.StopWizard;
            printerStateMessage.IsLastOperation = printerStateCls.IsLastOperation;
            printerStateMessage.WizardName = Utils.AssignString(printerState.WizardName);
            // The two head temperatures are nullable in the source; when unknown they are sent as
            // 0, so a receiver cannot tell an unknown temperature from 0.
            printerStateMessage.PrintHeadsSetTemperature = printerStateCls.PrintHeadsSetTemperature ?? 0;
            printerStateMessage.PrintHeadsAverageTemperature = printerStateCls.PrintHeadsAverageTemperature ?? 0;
            printerStateMessage.IsInstallerReady = printerStateCls.IsInstallerReady;
            printerStateMessage.IsUsbInstallerReady = printerStateCls.IsUsbInstallerReady;
            printerStateMessage.ShowLowerPlatterPositionWarning = printerStateCls.ShowLowerPlatterPositionWarning;
            printerStateMessage.IsTrayHeightAdjustmentWizardEnable = printerStateCls.IsTrayHeightAdjustmentWizardEnable;
            printerStateMessage.IsEmergencyStopAvailable = printerStateCls.IsEmergencyStopAvailable;
            // The firmware update progress index and the printing preconditions mask are both cast
            // to int; the mask's bit meanings come from the source type.
            printerStateMessage.FirmwareUpdateProgressIndex = (int)printerStateCls.FirmwareUpdateProgressIndex;
            printerStateMessage.PrintingPreconditionsMask = (int)printerStateCls.PrintingPreconditionsMask;
            printerStateMessage.PrintingPreconditionsNeededMaterial = printerStateCls.PrintingPreconditionsNeededMaterial;
            printerStateMessage.CancelDisabled = printerStateCls.CancelDisabled;
            printerStateMessage.IsCycloneInitialized = printerStateCls.IsCycloneInitialized;
            printerStateMessage.CurrentWorkingMode = printerState.CurrentWorkingMode;
            // Virtual channel associations are copied element by element into the repeated field.
            ProtobufUtils.SafeAdd(printerStateMessage.VirtualChannelAssociations, printerState.VirtualChannelAssociations);
            printerStateMessage.IsTranslationMode = printerStateCls.IsTranslationMode;
            printerStateMessage.ServicePasswordToken = Utils.AssignString(printerState.ServicePasswordToken);
            printerStateMessage.IsBitRunning = printerStateCls.IsBitRunning;
            // Every wizard section is first given a placeholder. These must be set before the
            // maintenance block below, because that block only replaces a section when the
            // matching maintenance data exists; any section it skips keeps its placeholder.
            printerStateMessage.LoadCellCalibrationWizardResult = new LoadCellCalibrationWizardResult();
            printerStateMessage.LoadCellCalibrationWizardResult.WasteCalibResult = new LoadCellCalibrationResult();
            printerStateMessage.EnvironmentSettingsWizardResult = new EnvironmentSettingsWizardResult();
            printerStateMessage.InitialPrinterSetupWizardResult = new InitialPrinterSetupWizardResult();
            printerStateMessage.TrayHeightAdjustmentWizardData = new TrayHeightAdjustmentWizardData();
            printerStateMessage.CollectServiceDataWizardResult = new CollectServiceDataWizardResult();
            // The placeholders are marked empty so the receiver treats them as "no result". For
            // the load-cell wizard the flag sits on the waste result, since that wizard message
            // has no flag of its own.
            printerStateMessage.LoadCellCalibrationWizardResult.WasteCalibResult.IsEmpty = true;
            printerStateMessage.EnvironmentSettingsWizardResult.IsEmpty = true;
            printerStateMessage.InitialPrinterSetupWizardResult.IsEmpty = true;
            printerStateMessage.TrayHeightAdjustmentWizardData.IsEmpty = true;
            printerStateMessage.CollectServiceDataWizardResult.IsEmpty = true;
            // The raw maintenance data string is sent as-is, in addition to the typed sections
            // parsed from it below.
            printerStateMessage.MaintenanceOperationData = Utils.AssignString(printerStateCls.MaintenanceOperationData);
            // Only a non-null maintenance string is deserialized; with none, every wizard section
            // keeps its empty placeholder.
            if (printerState.MaintenanceOperationData != null)
            {
                // The deserialized object may hold several wizard sections at once; each one that
                // is non-null is converted independently below.
                var maintenanceData = MaintenanceOperationDataHelper.DeserialzieMaintenanceOperationData(printerState.MaintenanceOperationData);
                // HOW calibration results are appended one message per result into
                // HowCalibrationResults.
                if (maintenanceData.HowMainMaintenanceData != null)
                {
                    IList<IHowCalibrationResult> howCalibrationResult = maintenanceData.HowMainMaintenanceData.HowCalibrationResults;
                    ProtobufUtils.ConvertAll(printerStateMessage.HowCalibrationResults, howCalibrationResult, (value) => BuildHowCalibrtionResults(value));
                }
                // Heads replacement entries are appended into HeadsReplacementDataArray, one per
                // entry.
                if (maintenanceData.HRWMainMaintenanceData != null)
                {
                    IList<IHRWMainResult> headsReplacementData = maintenanceData.HRWMainMaintenanceData.HeadsReplacementData;
                    ProtobufUtils.ConvertAll(printerStateMessage.HeadsReplacementDataArray, headsReplacementData, (value) => BuildHeadsReplacementData(value));
                }

                // The placeholder load-cell wizard result is replaced by the built one. If the
                // inner wizard result is null, the replacement has no WasteCalibResult, so the
                // empty flag set above no longer applies.
                if (maintenanceData.LoadCellCalibrationMaintenanceData != null)
                {
                    Common.Business.Models.LoadCellCalibrationWizardResult loadCellCalibrationMaintenanceData = maintenanceData.LoadCellCalibrationMaintenanceData.LoadCellCalibrationWizardResult;
                    printerStateMessage.LoadCellCalibrationWizardResult = BuildLoadCellCalibrationWizardResult(loadCellCalibrationMaintenanceData);
                }
                // The environment placeholder is replaced; a null inner result still gives IsEmpty
                // = true through BuildEnvironmentSettingsMaintenanceData.
                if (maintenanceData.EnvironmentSettingsMaintenanceData != null)
                {
                    EnvironmentSettingsResult environmentMaintenanceResult = maintenanceData.EnvironmentSettingsMaintenanceData.EnvironmentSettingsResult;
                    printerStateMessage.EnvironmentSettingsWizardResult = BuildEnvironmentSettingsMaintenanceData(environmentMaintenanceResult);
                }
                // The initial setup placeholder is replaced; the builder keeps the IsEmpty
                // convention for a null inner result.
                if (maintenanceData.InitialPrinterSetupMaintenanceData != null)
                {
                    Common.Business.Models.InitialPrinterSetupWizardResult initialPrinterSetupWizardResult = maintenanceData.InitialPrinterSetupMaintenanceData.InitialPrinterSetupWizardResult;
                    printerStateMessage.InitialPrinterSetupWizardResult = BuildInitialPrinterSetupWizardResult(initialPrinterSetupWizardResult);
                }
                // The tray height placeholder is replaced in the same way.
                if (maintenanceData.TrayHeightAdjustmentMaintenanceData != null)
                {
                    Common.Business.Models.TrayHeightAdjustmentWizardData trayHeightAdjustmentWizardData = maintenanceData.TrayHeightAdjustmentMaintenanceData.TrayHeightAdjustmentWizardData;
                    printerStateMessage.TrayHeightAdjustmentWizardData = BuildTrayHeightAdjustmentWizardData(trayHeightAdjustmentWizardData);
                }
                // The collect-service-data placeholder is replaced in the same way.
                if (maintenanceData.CollectServiceDataMaintenanceData != null)
                {
                    Common.Business.Models.CollectServiceDataWizardResult collectServiceDataWizardResult = maintenanceData.CollectServiceDataMaintenanceData.CollectServiceDataWizardResult;
                    printerStateMessage.CollectServiceDataWizardResult = BuildCollectServiceDataWizardResult(collectServiceDataWizardResult);
                }
            }

            // The generic progress fields are copied after the maintenance block; they do not
            // depend on it.
            printerStateMessage.GenericPercentComplete = printerStateCls.GenericPercentComplete;
            printerStateMessage.GenericSecondsLeft = printerStateCls.GenericSecondsLeft;
            printerStateMessage.GenericEstimatedEndTime = Utils.AssignString(printerStateCls.GenericEstimatedEndTime);

            return printerStateMessage;
        }

        /// <summary>
        /// Reports the outcome of evaluating a material replacement (MRW) selection: rejection
        /// reasons, whether HOW is needed, waste capacity, time estimate, material id lists and
        /// per-cartridge rejections. A null evaluation returns a default message.
        /// </summary>
        public static EvaluateMrwSelectionStatus BuildEvaluateMrwSelectionStatus(IMrwSelectionEvaluation mrwSelectionEval)
        {
            var evaluateMrwSelectionStatus = new EvaluateMrwSelectionStatus();

            if (mrwSelectionEval == null)
                return evaluateMrwSelectionStatus;

            // Each rejection reason is converted to its integer value in the same order it appears
            // in the source list.
            ProtobufUtils.ConvertAll(evaluateMrwSelectionStatus.Rejections, mrwSelectionEval.Rejections, (value) => (int)value);
            evaluateMrwSelectionStatus.HowNeeded = mrwSelectionEval.HowNeeded;
            evaluateMrwSelectionStatus.SufficientWasteCapacity = mrwSelectionEval.SufficientWasteCapacity;
            evaluateMrwSelectionStatus.TimeEstimateSec = mrwSelectionEval.TimeEstimateSec;
            evaluateMrwSelectionStatus.IntendedPresetsNeeded = mrwSelectionEval.IntendedPresetsNeeded;

            // The three material id lists are copied element by element.
            ProtobufUtils.SafeAdd(evaluateMrwSelectionStatus.Truedentmaterialsids, mrwSelectionEval.TrueDentMaterialsIds);
            ProtobufUtils.SafeAdd(evaluateMrwSelectionStatus.Truedenttoughmaterialsids, mrwSelectionEval.TrueDentToughMaterialsIds);
            ProtobufUtils.SafeAdd(evaluateMrwSelectionStatus.Expectedmaterialsids, mrwSelectionEval.ExpectedMaterialsIds);
            evaluateMrwSelectionStatus.Loadedmrwpreset = mrwSelectionEval.LoadedMrwPreset;
            evaluateMrwSelectionStatus.Istruedenttoughexists = mrwSelectionEval.IsTrueDentToughExists;
            evaluateMrwSelectionStatus.IsMrwWithoutFlushAvailable = mrwSelectionEval.IsMrwWithoutFlushAvailable;
            evaluateMrwSelectionStatus.IntendedMrwWithoutFlush = mrwSelectionEval.IntendedMrwWithoutFlush;
            evaluateMrwSelectionStatus.IsPartialMrwAvailable = mrwSelectionEval.IsPartialMrwAvailable;
            evaluateMrwSelectionStatus.IntendedPartialMrw = mrwSelectionEval.IntendedPartialMrw;


            // CartridgeRejections.GetList yields cartridge/cause pairs; each pair becomes one
            // CartridgeRejectionDetails entry, so a cartridge with no rejection is simply absent
            // from the list.
            foreach (KeyValuePair<CartridgeIndex, CartridgeRejectionCause> cartridgeRejection in mrwSelectionEval.CartridgeRejections.GetList())
            {
                ProtobufUtils.SafeAdd(evaluateMrwSelectionStatus.CartridgeRejectionList, BuildCartridgeRejectionDetails(cartridgeRejection));
            }

            return evaluateMrwSelectionStatus;
        }

        /// <summary>
        /// Converts one cartridge/cause pair. The cartridge index enum becomes CartridgeId and the
        /// cause becomes RejectionMask, both cast to uint, so the cause value is read as a bit mask
        /// by the receiver.
        /// </summary>
        private static CartridgeRejectionDetails BuildCartridgeRejectionDetails(KeyValuePair<CartridgeIndex, CartridgeRejectionCause> cartridgeRejection)
        {
            var cartridgeRejectionDetails = new CartridgeRejectionDetails();
            cartridgeRejectionDetails.CartridgeId = (uint)cartridgeRejection.Key;
            cartridgeRejectionDetails.RejectionMask = (uint)cartridgeRejection.Value;
            return cartridgeRejectionDetails;
        }

        /// <summary>
        /// Copies one installer version entry; a null entry becomes an all-default message so
        /// arrays keep their length.
        /// </summary>
        public static InstallerVersionInfo BuildInstallerVersionInfo(IInstallerVersionInfo info)
        {
            if (info == null)
                return new InstallerVersionInfo();

            return new InstallerVersionInfo()
            {
                UserFriendlyName = Utils.AssignString(info.UserFriendlyName),
                VersionName = Utils.AssignString(info.VersionName),
                ArrivedInstallationFileVerion = (int)info.ArrivedInstallationFileVerion,
                IsJobManagerFile = info.IsJobManagerFile
            };
        }

        /// <summary>
        /// Converts an array of installer version entries with BuildInstallerVersionInfo; a null
        /// array returns an empty message.
        /// </summary>
        public static InstallerVersionInfoArray BuildInstallerVersionInfoArray(IInstallerVersionInfo[] installerInfo)
        {
            var message = new InstallerVersionInfoArray();
            if (installerInfo == null)
                return message;

            ProtobufUtils.ConvertAll(message.InstallerVersionsInfo, installerInfo, (value) => BuildInstallerVersionInfo(value));

            return message;
        }

        /// <summary>
        /// Built exactly like BuildInstallerVersionInfoArray; the separate method gives the USB
        /// installer list its own entry point.
        /// </summary>
        public static InstallerVersionInfoArray BuildUsbInstallerVersionInfoArray(IInstallerVersionInfo[] installerInfo)
        {
            var message = new InstallerVersionInfoArray();
            if (installerInfo == null)
                return message;

            ProtobufUtils.ConvertAll(message.InstallerVersionsInfo, installerInfo, (value) => BuildInstallerVersionInfo(value));

            return message;
        }

        /// <summary>
        /// Copies one licensed material's id, license name and display name. There is no null
        /// check, so the caller must pass a value with a readable LicenseName and UserFriendlyName.
        /// </summary>
        public static LicensedMaterialsInfo BuildLicensedMaterialInfo(LicensedMaterialInformation materialInfo)
        {
            return new LicensedMaterialsInfo()
            {
                Id = materialInfo.Id,
                LicenseName = Utils.AssignString(materialInfo.LicenseName),
                UserFriendlyName = Utils.AssignString(materialInfo.UserFriendlyName),
            };
        }

        /// <summary>
        /// Builds the printer configuration message: share folder, licensing lists, dongle and
        /// hardware info, firmware and board versions, language and supported modes. A null
        /// configuration returns a default message.
        /// </summary>
        public static PrinterConfiguration BuildPrinterConfiguration(IConfiguration printerConfig)
        {
            var printerConfiguration = new PrinterConfiguration();

            if (printerConfig == null)
                return printerConfiguration;

            printerConfiguration.ShareFolderPath = Utils.AssignString(printerConfig.ShareFolderPath);
            ProtobufUtils.SafeAdd(printerConfiguration.MaintenanceOperations, printerConfig.MaintenanceOperations);
            ProtobufUtils.SafeAdd(printerConfiguration.LicensedPackages, printerConfig.LicensedPackages);
            ProtobufUtils.SafeAdd(printerConfiguration.LicensedMaterials, printerConfig.LicensedMaterials);
            // The licensed materials info list is converted one entry at a time with
            // BuildLicensedMaterialInfo.
            ProtobufUtils.ConvertAll(printerConfiguration.LicensedMaterialsInfo, printerConfig.LicensedMaterialsInfo, (material) => BuildLicensedMaterialInfo(material));
            ProtobufUtils.SafeAdd(printerConfiguration.LicensedTrayProperties, printerConfig.LicensedTrayProperties);
            ProtobufUtils.SafeAdd(printerConfiguration.LicensedModes, printerConfig.LicensedModes);
            // DongleInfo is read without a null check, so a non-null configuration must carry
            // dongle info or this throws NullReferenceException.
            printerConfiguration.DongleInfo = new LicenseDongle()
            {
                HostName = Utils.AssignString(printerConfig.DongleInfo.HostName),
                PlugId = Utils.AssignString(printerConfig.DongleInfo.PlugId),
                PlugModel = Utils.AssignString(printerConfig.DongleInfo.PlugModel),
                LicenseType = Utils.AssignString(printerConfig.DongleInfo.LicenseType),
            };
            printerConfiguration.PrinterSerialNumber = Utils.AssignString(printerConfig.PrinterSerialNumber);
            printerConfiguration.CycloneVersion = Utils.AssignString(printerConfig.CycloneVersion);
            // The message field SolvatoModel is filled from the configuration's MachineModel.
            printerConfiguration.SolvatoModel = Utils.AssignString(printerConfig.MachineModel);
            printerConfiguration.FwVersion = Utils.AssignString(printerConfig.FwVersion);
            printerConfiguration.FpgaVersion = Utils.AssignString(printerConfig.FpgaVersion);
            printerConfiguration.ExpansionBoardVersion = Utils.AssignString(printerConfig.ExpansionBoardVersion);
            printerConfiguration.HeadBoardVersion = Utils.AssignString(printerConfig.HeadBoardVersion);
            printerConfiguration.CurrentLanguage = Utils.AssignString(printerConfig.CurrentLanguage);
            printerConfiguration.TmbVersion = Utils.AssignString(printerConfig.TmbVersion);
            // bool.Parse accepts only "True" or "False" in any letter case, with surrounding white
            // space allowed; any other text throws FormatException and null throws
            // ArgumentNullException, which aborts the whole configuration message.
            printerConfiguration.ProAeroIsInstalled = bool.Parse(printerConfig.BofaIsInstalled);
            printerConfiguration.IsInitialPrinterSetupWizardEnable = printerConfig.IsInitialPrinterSetupWizardEnable;
            printerConfiguration.DaughterBoardVersion = Utils.AssignString(printerConfig.DaughterBoardVersion);
            // The message field MainBoardHardwareRevision takes the configuration's BoardRevision.
            printerConfiguration.MainBoardHardwareRevision = Utils.AssignString(printerConfig.BoardRevision);
            printerConfiguration.HeadBoardAssemblyVersion = Utils.AssignString(printerConfig.HeadBoardAssemblyVersion);
            ProtobufUtils.SafeAdd(printerConfiguration.SupportedModes, printerConfig.SupportedModes);
            ProtobufUtils.SafeAdd(printerConfiguration.CurrentSupportedModes, printerConfig.CurrentSupportedModes);
            // CustomerSupportPortal is assigned directly rather than through Utils.AssignString.
            printerConfiguration.CustomerSupportPortal = printerConfig.CustomerSupportPortal;
            // HardwareInfo is also dereferenced without a null check; every hardware string goes
            // through Utils.AssignString.
            printerConfiguration.HardwareInfo = new HardwareInformation()
            {
                DaughterBoardType = Utils.AssignString(printerConfig.HardwareInfo.DaughterBoardType),
                BuildTimeVersion = Utils.AssignString(printerConfig.HardwareInfo.BuildTimeVersion),
                PartIdMainboard = Utils.AssignString(printerConfig.HardwareInfo.PartIdMainboard),
                SerialNumberMainboard = Utils.AssignString(printerConfig.HardwareInfo.SerialNumberMainboard),
                PrintHeadsConnectionMask = Utils.AssignString(printerConfig.HardwareInfo.PrintHeadsConnectionMask),
                TmbConnectionMask = Utils.AssignString(printerConfig.HardwareInfo.TmbConnectionMask),
                DtbConnectionMask = Utils.AssignString(printerConfig.HardwareInfo.DtbConnectionMask),
                TmbBoardVersion = Utils.AssignString(printerConfig.HardwareInfo.TmbBoardVersion),
                MiniBootLoaderVersion = Utils.AssignString(printerConfig.HardwareInfo.MiniBootLoaderVersion),
                BootLoaderVersion = Utils.AssignString(printerConfig.HardwareInfo.BootLoaderVersion),
                ExpansionBoardFwVersion = Utils.AssignString(printerConfig.HardwareInfo.ExpansionBoardFwVersion),
                ExpansionBoardHwVersion = Utils.AssignString(printerConfig.HardwareInfo.ExpansionBoardHwVersion)
            };
            return printerConfiguration;
        }

        /// <summary>
        /// Copies one cartridge's identity, state, weights and statuses. A null cartridge returns a
        /// default message so arrays of cartridges keep their positions.
        /// </summary>
        public static CartridgeInfo BuildCartridgeInfo(ICartridgeInfo cartridge)
        {
            if (cartridge == null)
            {
                return new CartridgeInfo();
            }

            // The expiration date is formatted with a four-digit year, then two-digit month and
            // two-digit day separated by dashes, so the time of day is dropped. The *Mg source
            // weights map onto message fields without the suffix, and LoadCellAtoD is cast to int.
            return new CartridgeInfo()
            {
                Cartridge = cartridge.CartridgeIndex,
                Active = cartridge.Active,
                Present = cartridge.Present,
                Enabled = cartridge.Enabled,
                LicenseName = Utils.AssignString(cartridge.LicenseName),
                Id = cartridge.Id,
                SerialNumber = Utils.AssignString(cartridge.SerialNumber),
                ExpirationDate = Utils.AssignString(cartridge.ExpirationDate.ToString("yyyy-MM-dd")),
                BatchNumber = Utils.AssignString(cartridge.BatchNumber),
                LoadCellAtoD = (int)cartridge.LoadCellAtoD,
                WeightCounter = cartridge.WeightCounterMg,
                NetWeight = cartridge.NetWeightMg,
                InitialWeight = cartridge.InitialWeightMg,
                LeftoverWeight = cartridge.LeftoverWeightMg,
                SelfWeight = cartridge.SelfWeightMg,
                ExtraWeight = cartridge.ExtraWeightMg,
                CartridgeStatus = (int)cartridge.CartridgeStatus,
                AuthenticationStatus = (int)cartridge.AuthenticationStatus,
                ActiveChannel = cartridge.ActiveChannel
            };
        }

        /// <summary>
        /// Converts the cartridges collection into CartridgeInfoArray using BuildCartridgeInfo for
        /// each element; a null collection returns an empty array message.
        /// </summary>
        public static CartridgeInfoArray BuildCartridgeInfoArray(ICartridgesInfo cartInfoArr)
        {
            var cartInfoArray = new CartridgeInfoArray();
            if (cartInfoArr == null)
                return cartInfoArray;

            ProtobufUtils.ConvertAll(cartInfoArray.CartridgeInfos, cartInfoArr.Cartridges, (value) => BuildCartridgeInfo((value)));
            return cartInfoArray;
        }

        /// <summary>
        /// Fills the fields shared by all four typed parameter messages. It casts to the concrete
        /// Common.DataAccess ParameterBase, so a parameter of another class throws
        /// InvalidCastException. Enum fields are flattened to int, and the parameter's DateTime
        /// goes through BuildTimestamp so it is sent in UTC.
        /// </summary>
        public static ParameterBase BuildParametersBase(IParameter param)
        {
            var parameterBase = (Common.DataAccess.Parameters.ParameterBase)param;

            var paramTimes = new ParameterBase();
            paramTimes.ParameterType = parameterBase.ParameterTypeVal;
            paramTimes.Name = Utils.AssignString(parameterBase.Name);
            paramTimes.Description = Utils.AssignString(parameterBase.Description);
            paramTimes.Category = (int)parameterBase.Category;
            paramTimes.SubCategory = (int)parameterBase.SubCategory;
            paramTimes.ValueType = (int)parameterBase.ValueType;
            paramTimes.Units = (int)parameterBase.Units;
            paramTimes.AccessRights = (int)parameterBase.AccessRights;
            paramTimes.FwName = Utils.AssignString(parameterBase.FwName);
            paramTimes.StatusPath = Utils.AssignString(parameterBase.StatusPath);
            paramTimes.FactoryUpdate = parameterBase.FactoryUpdate;
            paramTimes.DoCopy = parameterBase.DoCopy;
            paramTimes.BackupToHasp = parameterBase.BackupToHasp;
            paramTimes.DateTime = BuildTimestamp(parameterBase.DateTime);

            return paramTimes;
        }

        /// <summary>
        /// Builds an integer parameter: the shared base part from BuildParametersBase, then value,
        /// min, max and default. The cast requires the concrete IntegerParameter class, which
        /// BuildParameterMessage guarantees only when ValueType is INTEGER and the object matches
        /// it.
        /// </summary>
        public static IntegerParameter BuildIntegerParameter(IParameter param)
        {
            var paramInteger = new IntegerParameter();

            var intPar = (Common.DataAccess.Parameters.IntegerParameter)param;

            paramInteger.ParameterBase = BuildParametersBase(param);
            paramInteger.Value = intPar.Value;
            paramInteger.Min = intPar.MinValue;
            paramInteger.Max = intPar.MaxValue;
            paramInteger.Default = intPar.DefaultValue;

            return paramInteger;
        }

        /// <summary>
        /// Builds a double parameter from a FloatParameter; the message's Value, Min, Max and
        /// Default are filled from the float parameter's fields. The variable name intPar is kept
        /// from the integer builder.
        /// </summary>
        public static DoubleParameter BuildDoubleParameter(IParameter param)
        {
            var paramFloat = new DoubleParameter();

            var intPar = (FloatParameter)param;

            paramFloat.ParameterBase = BuildParametersBase(param);
            paramFloat.Value = intPar.Value;
            paramFloat.Min = intPar.MinValue;
            paramFloat.Max = intPar.MaxValue;
            paramFloat.Default = intPar.DefaultValue;

            return paramFloat;
        }

        /// <summary>
        /// Builds a boolean parameter with only value and default; booleans have no range.
        /// </summary>
        public static BooleanParameter BuildBooleanParameter(IParameter param)
        {
            var BooleanParam = new BooleanParameter();

            var boolPar = (Common.DataAccess.Parameters.BooleanParameter)param;

            BooleanParam.ParameterBase = BuildParametersBase(param);
            BooleanParam.Value = boolPar.Value;
            BooleanParam.Default = boolPar.DefaultValue;

            return BooleanParam;
        }

        /// <summary>
        /// Builds a string parameter; value and default go through Utils.AssignString.
        /// </summary>
        public static StringParameter BuildStringParameter(IParameter param)
        {
            var strParam = new StringParameter();

            var strPar = (Common.DataAccess.Parameters.StringParameter)param;

            strParam.ParameterBase = BuildParametersBase(param);

            strParam.Value = Utils.AssignString(strPar.Value);
            strParam.Default = Utils.AssignString(strPar.DefaultValue);

            return strParam;
        }

        /// <summary>
        /// Sorts an array of parameters into four typed lists by ValueType. A parameter whose
        /// ValueType is none of the four cases is skipped without error, and a null element would
        /// throw at the switch. A null array returns an empty message.
        /// </summary>
        public static ParametersMessage BuildParameterMessage(IParameter[] parameters)
        {
            var message = new ParametersMessage();

            if (parameters == null)
                return message;

            // The order within each typed list follows the input array, but the split into four
            // lists loses the relative order between parameters of different types.
            foreach (IParameter tmpParameter in parameters)
            {
                switch (tmpParameter.ValueType)
                {
                    case ValueType.INTEGER:
                        ProtobufUtils.SafeAdd(message.IntegerParameters, BuildIntegerParameter(tmpParameter));
                        break;

                    case ValueType.FLOAT:
                        ProtobufUtils.SafeAdd(message.DoubleParameters, BuildDoubleParameter(tmpParameter));
                        break;

                    case ValueType.BOOLEAN:
                        ProtobufUtils.SafeAdd(message.BooleanParameters, BuildBooleanParameter(tmpParameter));
                        break;

                    case ValueType.STRING:
                        ProtobufUtils.SafeAdd(message.StringParameters, BuildStringParameter(tmpParameter));
                        break;
                }
            }

            return message;
        }

        /// <summary>
        /// Fills the shared part of a typed property message. It uses ValueTypeVal and UnitsVal,
        /// the numeric forms the source already exposes, rather than casting enums.
        /// </summary>
        public static PropertyValue BuildPropertyValue(ICoreValue prop)
        {
            var propertyValue = new PropertyValue();

            propertyValue.Name = Utils.AssignString(prop.Name);
            propertyValue.Description = Utils.AssignString(prop.Description);
            propertyValue.ValueType = prop.ValueTypeVal;
            propertyValue.Units = prop.UnitsVal;

            return propertyValue;
        }

        /// <summary>
        /// Builds an integer property; the value is read after casting to IntegerCoreValue, so a
        /// property whose class does not match throws InvalidCastException.
        /// </summary>
        public static IntegerProperty BuildIntegerProperty(ICoreValue prop)
        {
            var intProp = new IntegerProperty();

            intProp.PropertyBase = BuildPropertyValue(prop);
            intProp.Value = ((IntegerCoreValue)prop).Value;

            return intProp;
        }

        /// <summary>
        /// Builds a double property from a FloatCoreValue.
        /// </summary>
        public static DoubleProperty BuildDoubleProperty(ICoreValue prop)
        {
            var floatProp = new DoubleProperty();

            floatProp.PropertyBase = BuildPropertyValue(prop);
            floatProp.Value = ((FloatCoreValue)prop).Value;

            return floatProp;
        }

        /// <summary>
        /// Builds a boolean property from a BooleanCoreValue.
        /// </summary>
        public static BooleanProperty BuildBooleanProperty(ICoreValue prop)
        {
            var boolProp = new BooleanProperty();

            boolProp.PropertyBase = BuildPropertyValue(prop);
            boolProp.Value = ((BooleanCoreValue)prop).Value;

            return boolProp;
        }

        /// <summary>
        /// Builds a string property from a StringCoreValue; the value goes through
        /// Utils.AssignString.
        /// </summary>
        public static StringProperty BuildStringProperty(ICoreValue prop)
        {
            var strProp = new StringProperty();

            strProp.PropertyBase = BuildPropertyValue(prop);
            strProp.Value = Utils.AssignString(((StringCoreValue)prop).Value);

            return strProp;
        }

        /// <summary>
        /// Sorts properties into four typed lists by ValueType, the same way BuildParameterMessage
        /// does for parameters: unknown value types are skipped and a null array yields an empty
        /// message.
        /// </summary>
        public static PropertyMessage BuildPropertiesMessage(ICoreValue[] properties)
        {
            var message = new PropertyMessage();

            if (properties == null)
                return message;

            foreach (var tmpProperty in properties)
            {
                switch (tmpProperty.ValueType)
                {
                    case ValueType.INTEGER:
                        ProtobufUtils.SafeAdd(message.IntegerProperties, BuildIntegerProperty(tmpProperty));
                        break;

                    case ValueType.FLOAT:
                        ProtobufUtils.SafeAdd(message.DoubleProperties, BuildDoubleProperty(tmpProperty));
                        break;

                    case ValueType.BOOLEAN:
                        ProtobufUtils.SafeAdd(message.BooleanProperties, BuildBooleanProperty(tmpProperty));
                        break;

                    case ValueType.STRING:
                        ProtobufUtils.SafeAdd(message.StringProperties, BuildStringProperty(tmpProperty));
                        break;
                }
            }

            return message;
        }

        /// <summary>
        /// Converts one alert, giving its time in two forms: a formatted string and a protobuf
        /// Timestamp. A null alert returns a default message.
        /// </summary>
        public static Alert BuildAlert(IAlert alert)
        {
            if (alert == null)
                return new Alert();

            return new Alert()
            {
                Code = alert.Code,
                Description = Utils.AssignString(alert.Description),
                DateAndTime = Utils.AssignString(alert.DateAndTime.ToString("yyyy-MM-ddThh:mm:ss tt")),
                ErrorPopupable = alert.ErrorPopupable,
                DateTime = BuildTimestamp(alert.DateAndTime)
            };
        }

        /// <summary>
        /// Copies one material channel's weights, expected material, status, compatible material
        /// ids and the cartridges currently in transition for it. A null channel returns a default
        /// message.
        /// </summary>
        public static ChannelInfo BuildChannelInfoMsg(IChannelBase channel)
        {
            if (channel == null)
                return new ChannelInfo();

            var channelRet = new ChannelInfo()
            {
                NetWeight = channel.TotalWeight,
                InitialWeight = channel.InitialWeightMg,
                ExpectedMaterial = Utils.AssignString(channel.ExpectedMaterial),
                ChannelStatus = (int)channel.CurrentChannelStatus,
            };
            ProtobufUtils.SafeAdd(channelRet.CompatibleMaterialIDs, channel.CompatibleMaterialIDs);

            // Each (cartridge, grams) pair from the channel is turned into a
            // CartridgeRelatedToChannelInTransitionInfo entry.
            ProtobufUtils.ConvertAll(channelRet.RelatedCartridgeInTransitionInfoArray, channel.RelatedCartridgesInTransitionInfoListForQt, (value) => BuildRelatedCartridgeInTransitionInfo(value));

            return channelRet;
        }

        /// <summary>
        /// Item1 is the cartridge index, cast to int, and Item2 the in-transition amount in grams.
        /// </summary>
        public static CartridgeRelatedToChannelInTransitionInfo BuildRelatedCartridgeInTransitionInfo((CartridgeIndex, int) cartridgeInTransitionInfo)
        {
            var cartridgeInfo = new CartridgeRelatedToChannelInTransitionInfo
            {
                CartridgeIdx = (int)cartridgeInTransitionInfo.Item1,
                InTransitionCounterGrams = cartridgeInTransitionInfo.Item2
            };

            return cartridgeInfo;
        }

        /// <summary>
        /// Converts the channels collection with BuildChannelInfoMsg for each element; a null input
        /// returns an empty array message.
        /// </summary>
        public static ChannelInfoArray BuildChannelInfo(IChannelsForQt channelInfo)
        {
            if (channelInfo == null)
                return new ChannelInfoArray();

            var channelInfoMessage = new ChannelInfoArray();

            if (channelInfo == null)
                return channelInfoMessage;

            ProtobufUtils.ConvertAll(channelInfoMessage.ChannelInfos, channelInfo.Channels, (value) => BuildChannelInfoMsg(value));
            return channelInfoMessage;
        }

        /// <summary>
        /// Maps the wet-waste data onto WasteInfo; the source's WetWaste* names become Waste*
        /// fields. A null input returns a default message.
        /// </summary>
        public static WasteInfo BuildWasteInfo(IWetWasteInfo wasteInfo)
        {
            if (wasteInfo == null)
                return new WasteInfo();

            return new WasteInfo()
            {
                WasteWeightInPercent = wasteInfo.WetWasteWeightInPercent,
                WasteInPlace = wasteInfo.WetWasteInPlace,
                WasteAlmostFull = wasteInfo.WetWasteAlmostFull,
                WasteFull = wasteInfo.WetWasteFull,
                WasteLoadCellDisconnected = wasteInfo.WasteLoadCellDisconnected,
                LoadCellAtoD = wasteInfo.LoadCellAtoD,
                WasteWeight = wasteInfo.WetWasteWeight,
                RollerPumpStatus = wasteInfo.RollerPumpStatus,
                ServiceStationPumpStatus = wasteInfo.ServiceStationPumpStatus
            };
        }

        /// <summary>
        /// Copies one maintenance item's alert level (as an int), sequence name, when it was last
        /// done, how long it took and when it is due.
        /// </summary>
        public static MaintenanceInfo BuildMaintenanceInfo(IMaintenanceInfo maintInfo)
        {
            if (maintInfo == null)
                return new MaintenanceInfo();

            return new MaintenanceInfo()
            {
                Alert = (int)maintInfo.Alert,
                MaintenanceSequence = Utils.AssignString(maintInfo.MaintenanceSequence),
                LastPerformed = Utils.AssignString(maintInfo.LastPerformed),
                LastDuration = maintInfo.LastDuration,
                DueAt = Utils.AssignString(maintInfo.DueAt)
            };
        }

        /// <summary>
        /// Copies a linear axis's enabled, moving and homed flags, its position, whether it is in
        /// range, and its limits. Used four times by BuildServiceControlData.
        /// </summary>
        public static LinearAxisData BuildLinearAxisData(ILinearAxisData linearAxisData)
        {
            if (linearAxisData == null)
                return new LinearAxisData();

            return new LinearAxisData()
            {
                Enabled = linearAxisData.Enabled,
                Moving = linearAxisData.Moving,
                Homed = linearAxisData.Homed,
                CurrentPosition = linearAxisData.CurrentPosition,
                InRange = linearAxisData.InRange,
                LimitMin = linearAxisData.LimitMin,
                LimitMax = linearAxisData.LimitMax
            };
        }

        /// <summary>
        /// Copies a rotational axis's enabled and moving flags and its rotation speed; used for the
        /// theta and roller axes.
        /// </summary>
        public static RotationalAxisData BuildRotationalAxisData(IRotationalAxisData axisData)
        {
            if (axisData == null)
                return new RotationalAxisData();

            return new RotationalAxisData()
            {
                Enabled = axisData.Enabled,
                Moving = axisData.Moving,
                RotationSpeed = axisData.RotationSpeed
            };
        }

        /// <summary>
        /// Copies the main UV lamp's ready flag and intensity percent.
        /// </summary>
        public static UvData BuildUvData(IMainUvLampData uvData)
        {
            if (uvData == null)
                return new UvData();

            return new UvData()
            {
                Ready = uvData.Ready,
                IntensityPercent = uvData.IntensityPercent,
            };
        }

        /// <summary>
        /// Builds DoorData from an IDoorData: lock power, lock active and the per-door open states
        /// copied into DoorsOpen.
        /// </summary>
        public static DoorData BuildDoorData(IDoorData doorData)
        {
            if (doorData == null)
                return new DoorData();

            DoorData doorsData = new DoorData()
            {
                LockPowered = doorData.LockPowered,
                LockActive = doorData.LockActive,
            };

            ProtobufUtils.SafeAdd(doorsData.DoorsOpen, doorData.Doors);

            return doorsData;
        }

        /// <summary>
        /// Produces the same DoorData message as BuildDoorData, but reads it from an ISafety
        /// source, so both sources look the same to the receiver.
        /// </summary>
        public static DoorData BuildSafetyData(ISafety safety)
        {
            if (safety == null)
                return new DoorData();

            DoorData doorsData = new DoorData()
            {
                LockPowered = safety.LockPowered,
                LockActive = safety.LockActive,
            };

            ProtobufUtils.SafeAdd(doorsData.DoorsOpen, safety.Doors);

            return doorsData;
        }

        /// <summary>
        /// Copies the waste curing unit's presence, level sensor readings (top and bottom
        /// references, raw and percent) and its side and top duty values.
        /// </summary>
        public static WasteCuringData BuildWasteCuringData(IWasteCuringData wastecuringData)
        {
            if (wastecuringData == null)
                return new WasteCuringData();

            return new WasteCuringData()
            {
                Present = wastecuringData.Present,
                LevelTopReferenceReading = wastecuringData.LevelTopReferenceReading,
                LevelBottomReferenceReading = wastecuringData.LevelBottomReferenceReading,
                LevelReading = wastecuringData.LevelReading,
                LevelPercent = wastecuringData.LevelPercent,
                SideDuty = wastecuringData.SideDuty,
                TopDuty = wastecuringData.TopDuty
            };
        }

        /// <summary>
        /// Copies the upper and build chamber temperatures in degrees Celsius.
        /// </summary>
        public static EnvironmentData BuildEnvironmentData(IEnvironmentData data)
        {
            if (data == null)
                return new EnvironmentData();

            return new EnvironmentData()
            {
                UpperChamberDegC = data.UpperChamberDegC,
                BuildChamberDegC = data.BuildChamberDegC
            };
        }

        /// <summary>
        /// Copies the pressure/vacuum unit's state; the valve status enum is sent as an int, with
        /// readings in inches of water and psi as the names state.
        /// </summary>
        public static PressVacData BuildPressVacData(IPressvacData data)
        {
            if (data == null)
                return new PressVacData();

            return new PressVacData()
            {
                Enabled = data.Enabled,
                ValveStatus = (int)data.ValveStatus,
                VacuumReadingInH2O = data.VacuumReadingInH2O,
                PressureReadingPsi = data.PressureReadingPsi,
                SetpointInH2O = data.SetpointInH2O,
                PumpRps = data.PumpRps
            };
        }

        /// <summary>
        /// Copies the print block readings. The level-sense, heater temperature and pump speed
        /// arrays are copied element by element, and the single preheater and minimum block
        /// temperatures are plain fields.
        /// </summary>
        public static PrintBlockData BuildPrintBlockData(IPrintBlockData data)
        {
            var printBlockData = new PrintBlockData();

            if (data == null)
                return printBlockData;

            ProtobufUtils.SafeAdd(printBlockData.LevelSenseThermistorCounts, data.LevelSenseThermistorCounts);
            ProtobufUtils.SafeAdd(printBlockData.LevelSenseThermistorThreshold, data.LevelSenseThermistorThreshold);
            ProtobufUtils.SafeAdd(printBlockData.LevelSenseThermistorIsFull, data.LevelSenseThermistorIsFull);
            ProtobufUtils.SafeAdd(printBlockData.BlockHeaterTempsDegC, data.BlockHeaterTempsDegC);
            ProtobufUtils.SafeAdd(printBlockData.PrintheadHeaterTempsDegC, data.PrintheadHeaterTempsDegC);
            printBlockData.PreheaterTempDegC = data.PreheaterTempDegC;
            ProtobufUtils.SafeAdd(printBlockData.PumpSpeedsSps, data.PumpSpeedsSps);
            printBlockData.LevelSenseMinBlockTempDegC = data.LevelSenseMinBlockTempDegC;

            return printBlockData;
        }

        /// <summary>
        /// Copies one fan's zone, duty cycle, measured RPM and its RPM limits.
        /// </summary>
        public static FanData BuildFanData(IFanData data)
        {
            if (data == null)
                return new FanData();

            return new FanData()
            {
                Zone = data.Zone,
                DutyCycle = data.DutyCycle,
                Rpm = data.Rpm,
                LowerRpmLimit = data.LowerRpmLimit,
                UpperRpmLimit = data.UpperRpmLimit
            };
        }

        /// <summary>
        /// Sends one LED strip's combined RGB value, cast to int.
        /// </summary>
        public static RgbLedStripData BuildRgbLedStripData(IRgbLedStripData data)
        {
            if (data == null)
                return new RgbLedStripData();

            return new RgbLedStripData()
            {
                Rgb = (int)data.RgbValue
            };
        }

        /// <summary>
        /// Copies the three roller pump statuses and the service station pump status.
        /// </summary>
        public static WastePumpsData BuildWastePumpData(IWetWastePumpsData data)
        {
            if (data == null)
                return new WastePumpsData();

            return new WastePumpsData()
            {
                RollerPumpInnerStatus = data.RollerPumpInnerStatus,
                RollerPumpMiddleStatus = data.RollerPumpMiddleStatus,
                RollerPumpOuterStatus = data.RollerPumpOuterStatus,
                ServiceStationPumpStatus = data.ServiceStationPumpStatus
            };
        }

        /// <summary>
        /// Copies one material pump's cartridge and speed.
        /// </summary>
        public static MaterialPumpStatusData BuildMaterialPumpStatusData(IMaterialPumpStatus data)
        {
            if (data == null)
                return new MaterialPumpStatusData();

            return new MaterialPumpStatusData()
            {
                Cartridge = data.Cartridge,
                PumpSpeed = data.PumpSpeed
            };
        }

        /// <summary>
        /// Assembles the whole service control snapshot from the axis, UV, door, waste curing,
        /// environment, press/vac, print block, fan, LED strip and pump builders. Each of these
        /// returns a default message for a null input, so missing hardware data shows up as default
        /// sub-messages rather than unset fields.
        /// </summary>
        public static ServiceControlData BuildServiceControlData(IServiceControlData data)
        {
            var serviceControlData = new ServiceControlData();

            if (data == null)
                return serviceControlData;

            serviceControlData.RAxis = BuildLinearAxisData(data.RAxis);
            serviceControlData.ZAxis = BuildLinearAxisData(data.ZAxis);
            serviceControlData.UvAxis = BuildLinearAxisData(data.UvAxis);
            serviceControlData.ServiceStationAxis = BuildLinearAxisData(data.ServiceStationAxis);
            serviceControlData.ThetaAxis = BuildRotationalAxisData(data.ThetaAxis);
            serviceControlData.RollerAxis = BuildRotationalAxisData(data.RollerAxis);
            serviceControlData.MainUv = BuildUvData(data.MainUv);
            serviceControlData.SsLed = data.SsLed;
            serviceControlData.Doors = BuildDoorData(data.Doors);
            serviceControlData.WasteCuring = BuildWasteCuringData(data.WasteCuring);
            serviceControlData.Environment = BuildEnvironmentData(data.Environment);
            serviceControlData.PressVac = BuildPressVacData(data.PressVac);
            serviceControlData.PrintBlock = BuildPrintBlockData(data.PrintBlock);
            // Fans, LED strips and material pump statuses are lists, each converted one element at
            // a time.
            ProtobufUtils.ConvertAll(serviceControlData.Fans, data.Fans, (value) => BuildFanData(value));
            ProtobufUtils.ConvertAll(serviceControlData.RgbStrips, data.RgbLedStrips, (value) => BuildRgbLedStripData(value));
            serviceControlData.WastePumps = BuildWastePumpData(data.WetWastePumps);
            ProtobufUtils.ConvertAll(serviceControlData.MaterialsPumpsStatuses, data.MaterialsPumpsStatuses, (value) => BuildMaterialPumpStatusData(value));
            // The flood and purge unit flags map onto generated names Cabinetfloodok and
            // Purgeunitinplace.
            serviceControlData.Cabinetfloodok = data.CabinetFloodOk;
            serviceControlData.Purgeunitinplace = data.PurgeUnitInPlace;

            return serviceControlData;
        }

        /// <summary>
        /// Single-parameter counterpart of the array overload: only the typed field that matches
        /// ValueType is set, and an unknown ValueType gives a message with none set. A null
        /// parameter also returns an empty message.
        /// </summary>
        public static ParameterMessage BuildParameterMessage(IParameter param)
        {
            var parameterMessage = new ParameterMessage();

            if (param == null)
                return parameterMessage;

            switch (param.ValueType)
            {
                case ValueType.INTEGER:
                    parameterMessage.IntegerParameter = BuildIntegerParameter(param);
                    break;

                case ValueType.FLOAT:
                    parameterMessage.DoubleParameter = BuildDoubleParameter(param);
                    break;

                case ValueType.BOOLEAN:
                    parameterMessage.BooleanParameter = BuildBooleanParameter(param);
                    break;

                case ValueType.STRING:
                    parameterMessage.StringParameter = BuildStringParameter(param);
                    break;
            }

            return parameterMessage;
        }

        /// <summary>
        /// Converts an integer parameter value by casting to IIntegerParameterValue; a value of
        /// another kind throws InvalidCastException. A null input gives a default message.
        /// </summary>
        public static IntegerParameterValue BuildIntegerParameterValue(IParameterValue val)
        {
            if (val == null)
                return new IntegerParameterValue();

            var iPv = (Common.Services.Interfaces.IIntegerParameterValue)val;
            return new IntegerParameterValue()
            {
                ParameterType = iPv.ParameterTypeVal,
                ValueType = iPv.ValueTypeVal,
                Value = iPv.Value
            };
        }

        /// <summary>
        /// Converts a float parameter value into the double message type through
        /// IFloatParameterValue.
        /// </summary>
        public static DoubleParameterValue BuildDoubleParameterValue(IParameterValue val)
        {
            if (val == null)
                return new DoubleParameterValue();

            var fPv = (Common.Services.Interfaces.IFloatParameterValue)val;
            return new DoubleParameterValue()
            {
                ParameterType = fPv.ParameterTypeVal,
                ValueType = fPv.ValueTypeVal,
                Value = fPv.Value
            };
        }

        /// <summary>
        /// Converts a boolean parameter value through IBooleanParameterValue.
        /// </summary>
        public static BooleanParameterValue BuildBooleanParameterValue(IParameterValue val)
        {
            if (val == null)
                return new BooleanParameterValue();

            var bPv = (Common.Services.Interfaces.IBooleanParameterValue)val;
            return new BooleanParameterValue()
            {
                ParameterType = bPv.ParameterTypeVal,
                ValueType = bPv.ValueTypeVal,
                Value = bPv.Value
            };
        }

        /// <summary>
        /// Converts a string parameter value through IStringParameterValue; the text goes through
        /// Utils.AssignString.
        /// </summary>
        public static StringParameterValue BuildStringParameterValue(IParameterValue val)
        {
            if (val == null)
                return new StringParameterValue();

            var sPv = (Common.Services.Interfaces.IStringParameterValue)val;
            return new StringParameterValue()
            {
                ParameterType = sPv.ParameterTypeVal,
                ValueType = sPv.ValueTypeVal,
                Value = Utils.AssignString(sPv.Value)
            };
        }

        /// <summary>
        /// Wraps one parameter value in the field that matches its ValueType. Unlike
        /// BuildParameterMessage, it has no null check, so paramValue must not be null.
        /// </summary>
        public static ParameterValueMessage BuildParameterValueMessage(IParameterValue paramValue)
        {
            var message = new ParameterValueMessage();

            switch (paramValue.ValueType)
            {
                case ValueType.INTEGER:
                    message.IntegerParameterValue = BuildIntegerParameterValue(paramValue);
                    break;

                case ValueType.FLOAT:
                    message.DoubleParameterValue = BuildDoubleParameterValue(paramValue);
                    break;

                case ValueType.BOOLEAN:
                    message.BooleanParameterValue = BuildBooleanParameterValue(paramValue);
                    break;

                case ValueType.STRING:
                    message.StringParameterValue = BuildStringParameterValue(paramValue);
                    break;
            }

            return message;
        }

        /// <summary>
        /// Copies an integer maintenance counter. It casts to the concrete IntegerCounter class, so
        /// other counter kinds throw InvalidCastException. A null counter gives a default message.
        /// </summary>
        public static MaintenanceCounter BuildMaintenanceCounter(ICounter counter)
        {
            var message = new MaintenanceCounter();

            if (counter == null)
                return message;

            var intCounter = (IntegerCounter)counter;

            message.Value = intCounter.Value;
            message.MinValue = intCounter.MinValue;
            message.MaxValue = intCounter.MaxValue;
            message.DefaultValue = intCounter.DefaultValue;

            // The counter id enum is sent as an int. Category, sub-category and access rights are
            // sent twice, in the plain fields and in their *Val twins, both from the same numeric
            // source.
            message.CounterID = (int)intCounter.CounterIDs;
            message.Category = intCounter.CategoryVal;
            message.SubCategory = intCounter.SubCategoryVal;
            message.FwName = Utils.AssignString(intCounter.FwName);
            message.WizardName = Utils.AssignString(intCounter.WizardName);
            message.AccessRights = intCounter.AccessRightsVal;
            message.FactoryUpdate = intCounter.FactoryUpdate;

            message.CounterTypeVal = intCounter.CounterTypeVal;
            message.CategoryVal = intCounter.CategoryVal;
            message.SubCategoryVal = intCounter.SubCategoryVal;
            message.AccessRightsVal = intCounter.AccessRightsVal;

            message.DoCopy = intCounter.DoCopy;
            message.Threshold = intCounter.Threshold;
            message.LastSystemOnTime = intCounter.LastSystemOnTime;
            message.LastPrintTime = intCounter.LastPrintTime;
            // A missing LastUpdatedTime becomes DateTime.MinValue through GetValueOrDefault before
            // BuildTimestamp converts it.
            message.LastUpdatedTime = BuildTimestamp(intCounter.LastUpdatedTime.GetValueOrDefault());
            message.IsResetable = intCounter.IsResetable;

            message.Name = Utils.AssignString(intCounter.Name);
            message.Description = Utils.AssignString(intCounter.Description);
            // ValueType and Units are cast from their enums, while ValueTypeVal and UnitsVal carry
            // the numeric forms the counter already exposes.
            message.ValueType = (int)intCounter.ValueType;
            message.Units = (int)intCounter.Units;
            message.ValueTypeVal = intCounter.ValueTypeVal;
            message.UnitsVal = intCounter.UnitsVal;

            return message;
        }

        /// <summary>
        /// Converts an array of counters with BuildMaintenanceCounter; a null array returns an
        /// empty message.
        /// </summary>
        public static MaintenanceCountersArray BuildMaintenanceCounterArray(ICounter[] counters)
        {
            var array = new MaintenanceCountersArray();
            if (counters == null)
                return array;

            ProtobufUtils.ConvertAll(array.MaintenanceCounters, counters, (value) => BuildMaintenanceCounter((value)));
            return array;
        }

        /// <summary>
        /// Copies one named calibration set: the per-head Vpp and drop weight arrays and the Vpp
        /// limits. Also used inside BuildWaveformDataMessage.
        /// </summary>
        public static CalibrationValues BuildCalibrationValues(ICalibrationData val)
        {
            if (val == null)
                return new CalibrationValues();

            var cV = new CalibrationValues()
            {
                Name = Utils.AssignString(val.Name)
            };

            ProtobufUtils.SafeAdd(cV.PrintHeadVppArr, val.PrintHeadVppArr);
            // The source's PrintheadDropWeightArr fills the message field PrintHeadDropdWeightArr.
            ProtobufUtils.SafeAdd(cV.PrintHeadDropdWeightArr, val.PrintheadDropWeightArr);
            cV.MinPrintHeadVppValue = val.MinPrintHeadVppValue;
            cV.MaxPrintHeadVppValue = val.MaxPrintHeadVppValue;

            return cV;
        }

        /// <summary>
        /// Converts an array of calibration sets one by one; a null array returns an empty message.
        /// </summary>
        public static CalibrationValueArray BuildCalibrationValuesArray(ICalibrationData[] vals)
        {
            var cVa = new CalibrationValueArray();

            if (vals == null)
                return cVa;

            ProtobufUtils.ConvertAll(cVa.CalibrationValues, vals, (value) => BuildCalibrationValues((value)));
            return cVa;
        }

        /// <summary>
        /// Sorts parameter values into four typed lists by ValueType, skipping unknown types, like
        /// BuildParameterMessage does for full parameters.
        /// </summary>
        public static ParameterValuesMessage BuildParameterValuesMessage(IParameterValue[] parameterValues)
        {
            var message = new ParameterValuesMessage();

            if (parameterValues == null)
                return message;

            foreach (var tmpParameterValue in parameterValues)
            {
                switch (tmpParameterValue.ValueType)
                {
                    case ValueType.INTEGER:
                        ProtobufUtils.SafeAdd(message.IntegerParameterValues, BuildIntegerParameterValue(tmpParameterValue));
                        break;

                    case ValueType.FLOAT:
                        ProtobufUtils.SafeAdd(message.DoubleParameterValues, BuildDoubleParameterValue(tmpParameterValue));
                        break;

                    case ValueType.BOOLEAN:
                        ProtobufUtils.SafeAdd(message.BooleanParameterValues, BuildBooleanParameterValue(tmpParameterValue));
                        break;

                    case ValueType.STRING:
                        ProtobufUtils.SafeAdd(message.StringParameterValues, BuildStringParameterValue(tmpParameterValue));
                        break;
                }
            }

            return message;
        }

        /// <summary>
        /// Copies one alert action: the code cast to uint, the description, the GUI action type as
        /// an int and its GUI name.
        /// </summary>
        public static AlertActions BuildAlertActions(IAlertActionData alertAction)
        {
            if (alertAction == null)
                return new AlertActions();

            return new AlertActions()
            {
                Code = (uint)alertAction.Code,
                AlertDescription = Utils.AssignString(alertAction.AlertDescription),
                AlertActionGuiType = (int) alertAction.AlertActionGuiType,
                AlertActionGuiName = Utils.AssignString(alertAction.AlertActionGuiName)
            };
        }

        /// <summary>
        /// Converts an array of alert actions; a null array returns an empty message.
        /// </summary>
        public static AlertActionsArray BuildAlertActionsArray(IAlertActionData[] data)
        {
            var array = new AlertActionsArray();
            if (data == null)
                return array;

            ProtobufUtils.ConvertAll(array.AlertActions, data, (value) => BuildAlertActions((value)));
            return array;
        }

        /// <summary>
        /// Builds the machine layout message: model, counts of channels, cartridges, pumps, nozzles
        /// and heads, enabled heads, waste setup, monitor/actuator definitions, and four per-mode
        /// maps linking cartridges, channels and their titles. A null configuration returns a
        /// default message.
        /// </summary>
        public static MachineConfiguration BuildMachineConfiguration(IMachineConfiguration machineConfiguration)
        {
            MachineConfiguration configMsg = new MachineConfiguration();

            if (machineConfiguration == null)
                return configMsg;

            configMsg.ModelName = Utils.AssignString(machineConfiguration.MachineModel);
            configMsg.NumOfChannels = machineConfiguration.NumberOfChannels;
            // Both the cartridge count and, further down, the material load-cell count are taken
            // from the length of CartridgeList, so each cartridge is counted as one load cell.
            configMsg.NumOfCartridges = machineConfiguration.CartridgeList.Length;
            configMsg.NumOfMaterialPumps = machineConfiguration.NumOfMaterialPumps;
            configMsg.NumOfWastePumps = machineConfiguration.NumOfWastePumps;
            configMsg.NumOfNozzles = machineConfiguration.NumberOfNozzles;
            configMsg.NumOfHeads = machineConfiguration.NumberOfHeads;
            ProtobufUtils.SafeAdd(configMsg.EnabledHeads, machineConfiguration.HeadsInUse);
            configMsg.NumOfMaterialLoadCells = machineConfiguration.CartridgeList.Length;
            configMsg.NumOfWasteLoadCells = machineConfiguration.NumOfWasteLoadCells;
            configMsg.WasteLocation = (int)machineConfiguration.WasteLocation;
            configMsg.MaterialDoorPresent = machineConfiguration.MaterialDoorPresent;
            configMsg.Isdaughterboardinstalled = machineConfiguration.IsDaughterBoardInstalled;
            // Each monitor/actuator definition is converted by BuildMonitorActuatorDefinition,
            // which also fills the type-specific sub-message.
            ProtobufUtils.ConvertAll(configMsg.MonitorsActuatorsDefinitions, machineConfiguration.MonitorsActuators, (value) => BuildMonitorActuatorDefinition(value));
            configMsg.NumOfLoadCellCycles = machineConfiguration.NumOfLoadCellCycles;
            configMsg.MachineType = (int)machineConfiguration.MachineType;

            // For each mode, the list of channel lists becomes one CartridgeToChannelListArray
            // keyed by the mode's int value. For example, a mode whose list is [[0,1],[2]] becomes
            // two CartridgeToChannelList entries, the first with channels 0 and 1, the second with
            // channel 2. The map is fresh, so Add cannot meet an existing key.
            machineConfiguration.CartridgeToChannelsListByMode.Keys.ToList().ForEach((mode) =>
            {
                var vals = new CartridgeToChannelListArray();
                configMsg.CartridgeToChannelsDictionaryByMode.Add((int)mode, vals);
                machineConfiguration.CartridgeToChannelsListByMode[mode].ForEach((channels) =>
                {
                    var subvals = new CartridgeToChannelList();
                    vals.CartridgeToChannelListArray_.Add(subvals);
                    channels.ForEach((channel) =>
                    {
                        subvals.ChannelIdx.Add(channel);
                    });
                });
            });

            // Same shape in the other direction: for each mode, each channel's cartridge list
            // becomes one ChannelToCartridgeList, with cartridge indices cast to int.
            machineConfiguration.ChannelToCartridgeListByMode.Keys.ToList().ForEach((mode) =>
            {
                var vals = new ChannelToCartridgeListArray();
                configMsg.ChannelToCartridgeDictionaryByMode.Add((int)mode, vals);
                machineConfiguration.ChannelToCartridgeListByMode[mode].ForEach((cartridges) =>
                {
                    var subvals = new ChannelToCartridgeList();
                    vals.ChannelToCartridgeListArray_.Add(subvals);
                    cartridges.ForEach((cartridge) =>
                    {
                        subvals.CartridgeIdx.Add((int)cartridge);
                    });
                });
            });

            // Channel titles are stored per mode as one flat TitleList, in the order of the source
            // list.
            machineConfiguration.ChannelTitleListByMode.Keys.ToList().ForEach((mode) =>
            {
                var vals = new TitleList();
                configMsg.ChannelTitleDictionaryByMode.Add((int)mode, vals);
                machineConfiguration.ChannelTitleListByMode[mode].ForEach((channelTitle) =>
                {
                    vals.Title.Add(channelTitle);
                });
            });

            // Cartridge titles are stored per mode the same way.
            machineConfiguration.CartridgeTitleListByMode.Keys.ToList().ForEach((mode) =>
            {
                var vals = new TitleList();
                configMsg.CartridgeTitleDictionaryByMode.Add((int)mode, vals);
                machineConfiguration.CartridgeTitleListByMode[mode].ForEach((cartridgeTitle) =>
                {
                    vals.Title.Add(cartridgeTitle);
                });
            });

            return configMsg;
        }

        /// <summary>
        /// Copies the common fields of a monitor/actuator definition, then fills exactly one
        /// type-specific sub-message chosen by the runtime interface of the object.
        /// </summary>
        public static MonitorActuatorDefinition BuildMonitorActuatorDefinition(IMonitorActuatorDefinition monitorActuator)
        {
            var monitorActuatorDefinition = new MonitorActuatorDefinition();
            if (monitorActuator == null)
                return monitorActuatorDefinition;

            monitorActuatorDefinition.Name = Utils.AssignString(monitorActuator.Name);
            monitorActuatorDefinition.GroupName = Utils.AssignString(monitorActuator.GroupName);
            monitorActuatorDefinition.Type = (int)monitorActuator.Type;
            monitorActuatorDefinition.MonitorId = (int)monitorActuator.Id;
            monitorActuatorDefinition.IsActuator = monitorActuator.IsActuator;
            monitorActuatorDefinition.IsMonitor = monitorActuator.isMonitor;
            ProtobufUtils.SafeAdd(monitorActuatorDefinition.ElementsNames, monitorActuator.ElementsNames);
            monitorActuatorDefinition.ArraySize = monitorActuator.ArraySize;

            // Cases are tested top to bottom and the first match wins, so an object implementing
            // more than one of these interfaces only gets the sub-message of the earliest matching
            // case; reordering the cases changes the output for such objects. An object matching
            // none keeps only the common fields.
            switch (monitorActuator)
            {
                case IAxisMonitorActuatorDefinition axis:
                    monitorActuatorDefinition.AxisMonitorActuatorDefinition = BuildAxisMonitorActuatorDefinition(axis);
                    break;

                case IThermistorsMonitorActuatorDefinition therm:
                    monitorActuatorDefinition.ThermistorsMonitorActuatorDefinition = BuildThermistorsMonitorActuatorDefinition(therm);
                    break;

                case IFloatMonitorActuatorDefinition fp:
                    monitorActuatorDefinition.FloatMonitorActuatorDefinition = BuildFloatMonitorActuatorDefinition(fp);
                    break;

                case IIntMonitorActuatorDefinition ip:
                    monitorActuatorDefinition.IntMonitorActuatorDefinition = BuildIntMonitorActuatorDefinition(ip);
                    break;

                case IMonitorsActuatorsGroupDefinition mag:
                    monitorActuatorDefinition.MonitorsActuatorsGroupDefinition = BuildMonitorsActuatorsGroupDefinition(mag);
                    break;
            }

            return monitorActuatorDefinition;
        }

        /// <summary>
        /// The thermistor count is taken from the definition's ArraySize, together with its display
        /// name.
        /// </summary>
        public static ThermistorsMonitorActuatorDefinition BuildThermistorsMonitorActuatorDefinition(IThermistorsMonitorActuatorDefinition monitorActuator)
        {
            if (monitorActuator == null)
                return new ThermistorsMonitorActuatorDefinition();

            return new ThermistorsMonitorActuatorDefinition()
            {
                NumOfThermistors = monitorActuator.ArraySize,
                DisplayName = Utils.AssignString(monitorActuator.DisplayName)
            };

        }

        /// <summary>
        /// Copies an axis definition: the axis id as an int, which buttons and LEDs are enabled,
        /// whether it rotates, units, display name, value, step and alarm ranges, decimals and
        /// default.
        /// </summary>
        public static AxisMonitorActuatorDefinition BuildAxisMonitorActuatorDefinition(IAxisMonitorActuatorDefinition monitorActuator)
        {
            if (monitorActuator == null)
                return new AxisMonitorActuatorDefinition();

            return new AxisMonitorActuatorDefinition()
            {
                AxisId = (int)monitorActuator.AxisId,
                IsLed1Enabled = monitorActuator.IsLed1Enabled,
                IsLed2Enabled = monitorActuator.IsLed2Enabled,
                IsGoFrontEnabled = monitorActuator.IsGoFrontEnabled,
                IsGoHomeEnabled = monitorActuator.IsGoHomeEnabled,
                IsInitEnabled = monitorActuator.IsInitEnabled,
                IsRotating = monitorActuator.IsRotating,
                Units = Utils.AssignString(monitorActuator.Units),
                DisplayName = Utils.AssignString(monitorActuator.DisplayName),
                MinRange = monitorActuator.MinRange,
                MaxRange = monitorActuator.MaxRange,
                MinStepRange = monitorActuator.MinStepRange,
                MaxStepRange = monitorActuator.MaxStepRange,
                MinAlarmRange = monitorActuator.MinAlarmRange,
                MaxAlaramRange = monitorActuator.MaxAlarmRange,
                MinStepAlarmRange = monitorActuator.MinStepAlarmRange,
                MaxStepAlarmRange = monitorActuator.MaxStepAlarmRange,
                Decimals = monitorActuator.Decimals,
                DefaultValue = monitorActuator.DefaultValue
            };
        }

        /// <summary>
        /// Copies an integer monitor/actuator definition: description, enabled controls, read-only
        /// flag, units, value and step ranges, alarm ranges, display names, default and the
        /// secondary name and units.
        /// </summary>
        public static IntMonitorActuatorDefinition BuildIntMonitorActuatorDefinition(IIntMonitorActuatorDefinition monitorActuator)
        {
            if (monitorActuator == null)
                return new IntMonitorActuatorDefinition();

            return new IntMonitorActuatorDefinition()
            {
                Description = Utils.AssignString(monitorActuator.Description),
                IsLed1Enabled = monitorActuator.IsLed1Enabled,
                IsGoEnabled = monitorActuator.IsGoEnabled,
                IsSpinBoxEnabled = monitorActuator.IsSpinBoxEnabled,
                IsReadOnly = monitorActuator.IsReadOnly,
                IsEnableEnabled = monitorActuator.IsEnableEnabled,
                IsDualEnabled = monitorActuator.IsDualEnabled,
                Units = Utils.AssignString(monitorActuator.Units),
                MinRange = monitorActuator.MinRange,
                MaxRange = monitorActuator.MaxRange,
                MinStepRange = monitorActuator.MinStepRange,
                MaxStepRange = monitorActuator.MaxStepRange,
                DisplayName = Utils.AssignString(monitorActuator.DisplayName),
                MinAlarmRange = monitorActuator.MinAlarmRange,
                MaxAlaramRange = monitorActuator.MaxAlarmRange,
                StepDisplayName = Utils.AssignString(monitorActuator.StepDisplayName),
                MinStepAlarmRange = monitorActuator.MinStepAlarmRange,
                MaxStepAlarmRange = monitorActuator.MaxStepAlarmRange,
                DefaultValue = monitorActuator.DefaultValue,
                SecondaryName = Utils.AssignString(monitorActuator.SecondaryName),
                SecondaryUnits = Utils.AssignString(monitorActuator.SecondaryUnits)
            };
        }

        /// <summary>
        /// Copies a float monitor/actuator definition; it carries Decimals where the integer
        /// variant carries DefaultValue and the secondary name and units.
        /// </summary>
        public static FloatMonitorActuatorDefinition BuildFloatMonitorActuatorDefinition(IFloatMonitorActuatorDefinition monitorActuator)
        {
            if (monitorActuator == null)
                return new FloatMonitorActuatorDefinition();

            return new FloatMonitorActuatorDefinition()
            {
                Description = Utils.AssignString(monitorActuator.Description),
                IsLed1Enabled = monitorActuator.IsLed1Enabled,
                IsEnableEnabled = monitorActuator.IsEnableEnabled,
                IsGoEnabled = monitorActuator.IsGoEnabled,
                IsSpinBoxEnabled = monitorActuator.IsSpinBoxEnabled,
                IsReadOnly = monitorActuator.IsReadOnly,
                Units = Utils.AssignString(monitorActuator.Units),
                MinRange = monitorActuator.MinRange,
                MaxRange = monitorActuator.MaxRange,
                MinStepRange = monitorActuator.MinStepRange,
                MaxStepRange = monitorActuator.MaxStepRange,
                DisplayName = Utils.AssignString(monitorActuator.DisplayName),
                MinAlarmRange = monitorActuator.MinAlarmRange,
                MaxAlaramRange = monitorActuator.MaxAlarmRange,
                StepDisplayName = Utils.AssignString(monitorActuator.StepDisplayName),
                MinStepAlarmRange = monitorActuator.MinStepAlarmRange,
                MaxStepAlarmRange = monitorActuator.MaxStepAlarmRange,
                Decimals = monitorActuator.Decimals
            };
        }

        public static MonitorsActuatorsGroupDefinition BuildMonitorsActuatorsGroupDefinition(IMonitorsActuatorsGroupDefinition monitorsActuatorsGroup)
        {
            return new MonitorsActuatorsGroupDefinition();
        }

        /// <summary>
        /// Copies the current and total slice numbers from the job manager's status into the *Field
        /// message fields.
        /// </summary>
        public static JobStatusMessage BuildJobStatusMessage(JobManagerService.JobStatusExtern data)
        {
            JobStatusMessage message = new JobStatusMessage();
            if (data == null)
                return message;

            message.CurrentSliceNumField = data.CurrentSliceNum;
            message.TotalNumSlicesField = data.TotalNumSlices;
            return message;
        }

        /// <summary>
        /// Copies the job snapshot's length and its data. ByteString.CopyFrom takes a copy of the
        /// bytes, so later changes to the source buffer do not reach the message.
        /// </summary>
        public static jobSnapshotMessage BuildGetJobSnapshotMessage(JobManagerService.JobSnapshotStream getJobSnapshotResult)
        {
            jobSnapshotMessage message = new jobSnapshotMessage();
            if (getJobSnapshotResult == null)
                return message;

            message.Length = getJobSnapshotResult.Length;
            message.ByteStream = Google.Protobuf.ByteString.CopyFrom(getJobSnapshotResult.Stream);
            return message;
        }

        /// <summary>
        /// Converts the job list with BuildJob for each entry; a null list returns an empty
        /// message.
        /// </summary>
        public static getJobListMessage BuildGetJobListMessage(IJobData[] jobListResult)
        {
            getJobListMessage jobListMessage = new getJobListMessage();
            if (jobListResult == null)
                return jobListMessage;

            ProtobufUtils.ConvertAll(jobListMessage.JobList, jobListResult, (value) => BuildJob((value)));
            return jobListMessage;
        }

        /// <summary>
        /// Turns one dictionary entry into MaterialInfo: the key is the material display name and
        /// the value its quantity.
        /// </summary>
        public static MaterialInfo BuildMaterialInfo(KeyValuePair<string, float> materialInfo)
        {
            return new MaterialInfo()
            {
                MaterialDisplayName = Utils.AssignString(materialInfo.Key),
                Quantity = materialInfo.Value,
            };
        }

        /// <summary>
        /// Turns one dictionary entry into MaterialNames: the key is the display name, the value
        /// the license name.
        /// </summary>
        public static MaterialNames BuildMaterialNames(KeyValuePair<string, string> materialNames)
        {
            return new MaterialNames()
            {
                MaterialDisplayName = Utils.AssignString(materialNames.Key),
                MaterialLicenseName = Utils.AssignString(materialNames.Value),
            };
        }

        /// <summary>
        /// Copies one job's identity, image, timing, status history, slice progress, flags and
        /// printing mode, then its three material collections. A null job returns a default
        /// message.
        /// </summary>
        public static JobData BuildJob(IJobData job)
        {
            if (job == null)
                return new JobData();

            JobData comJob = new JobData()
            {
                JobId = job.JobId,
                Guid = Utils.AssignString(job.Guid),
                JobPosition = job.JobPositon,
                JobName = Utils.AssignString(job.JobName),
                UserName = Utils.AssignString(job.UserName),
                EncodedImage = Utils.AssignString(job.EncodedImage),
                Duration = job.Duration,
                JobStatus = Utils.AssignString(job.JobStatus),
                JobStatusHistory1 = Utils.AssignString(job.JobStatusHistory1),
                JobStatusHistory2 = Utils.AssignString(job.JobStatusHistory2),
                StartTime = job.StartTime,
                EndTime = job.EndTime,
                TimeRemaining = job.TimeRemaining,
                CurrentSliceNum = job.CurrentSliceNum,
                TotalNumSlices = job.TotalNumSlices,
                IsMissingJobFile = job.IsMissingJobFile,
                IsPrintingStarted = job.IsPrintingStarted,
                PrintingMode = job.PrintingMode,
                IsReadingError = job.IsReadingError
            };

            // Materials info and current consumption both map (display name, quantity) entries
            // through BuildMaterialInfo; material names map (display name, license name) entries
            // through BuildMaterialNames.
            ProtobufUtils.ConvertAll(comJob.MaterialsInfo, job.MaterialsInfo, (value) => BuildMaterialInfo(value));
            ProtobufUtils.ConvertAll(comJob.CurrentConsumptionMaterials, job.CurrentConsumptionMaterials, (value) => BuildMaterialInfo(value));
            ProtobufUtils.ConvertAll(comJob.MaterialsNames, job.MaterialsNames, (value) => BuildMaterialNames(value));
            return comJob;
        }

        /// <summary>
        /// Converts the job manager's material consumption array one entry at a time; a null array
        /// returns an empty message.
        /// </summary>
        public static MaterialConsumptionMessage BuildConsumptionsMessage(JobManagerService.MaterialConsumption[] result)
        {
            MaterialConsumptionMessage message = new MaterialConsumptionMessage();
            if (result == null)
                return message;

            ProtobufUtils.ConvertAll(message.MaterialConsumptionArray, result, (value) => BuildMaterialConsumption((value)));
            return message;
        }

        /// <summary>
        /// Copies one consumption entry's display name, material name and quantity into the *Field
        /// message fields.
        /// </summary>
        public static MaterialConsumption BuildMaterialConsumption(JobManagerService.MaterialConsumption res)
        {
            MaterialConsumption matCon = new MaterialConsumption();
            if (res == null)
                return matCon;

            matCon.MaterialDisplayNameField = Utils.AssignString(res.MaterialDisplayName);
            matCon.MaterialNameField = Utils.AssignString(res.MaterialName);
            matCon.QuantityField = res.Quantity;


            return matCon;
        }

        /// <summary>
        /// Converts an array of (string, float, string) tuples one by one with
        /// BuildConsumptionTuple.
        /// </summary>
        public static consumptionTupleMessage BuildConsumptionTupleMessage(Tuple<string, float, string>[] result)
        {
            consumptionTupleMessage message = new consumptionTupleMessage();
            if (result == null)
                return message;

            ProtobufUtils.ConvertAll(message.ConsumptionTupleArray, result, (value) => BuildConsumptionTuple((value)));
            return message;
        }

        /// <summary>
        /// Maps a tuple to First, Second and Third in item order: Item1 and Item3 as strings, Item2
        /// as the float.
        /// </summary>
        public static consumptionTuple BuildConsumptionTuple(Tuple<string, float, string> res)
        {
            consumptionTuple ct = new consumptionTuple();
            if (res == null)
                return ct;

            ct.First = Utils.AssignString(res.Item1);
            ct.Second = res.Item2;
            ct.Third = Utils.AssignString(res.Item3);

            return ct;
        }

        /// <summary>
        /// Converts the job manager's tray state by casting the enum's hash code to the message's
        /// nested eTrayState type, so the two enums are matched by number rather than by name.
        /// </summary>
        public static eTrayStateMessage GetETrayStateMessage(JobManagerService.eTrayState eTray)
        {
            eTrayStateMessage state = new eTrayStateMessage
            {
                ETray = (eTrayStateMessage.Types.eTrayState)eTray.GetHashCode()
            };

            return state;
        }

        /// <summary>
        /// Converts tray history tuples one by one with BuildHistoryEntry; a null array returns an
        /// empty message.
        /// </summary>
        public static historyListMessage BuildHistoryListMessage(Tuple<long, eTrayState, string>[] result)
        {
            historyListMessage message = new historyListMessage();
            if (result == null)
                return message;

            ProtobufUtils.ConvertAll(message.HistoryEntryList, result, (value) => BuildHistoryEntry((value)));
            return message;
        }

        /// <summary>
        /// Item1 (a long) becomes First, the tray state becomes Second as its int value, and Item3
        /// becomes Third.
        /// </summary>
        public static historyEntry BuildHistoryEntry(Tuple<long, eTrayState, string> res)
        {
            historyEntry res1 = new historyEntry();
            if (res == null)
                return res1;

            res1.First = res.Item1;
            res1.Second = (int)res.Item2;
            res1.Third = Utils.AssignString(res.Item3);

            return res1;
        }

        /// <summary>
        /// Builds the firmware version report: build info, firmware and FPGA versions, and the head
        /// board, expansion board, TMB and daughter board parts. The machine configuration decides
        /// which board fields are replaced by "N/A", and must be non-null whenever version is,
        /// because BuildExpansionBoardResource reads it without a check.
        /// </summary>
        public static VersionResourceMessage BuildVersionResourceMessage(IVersionResource version, IMachineConfiguration machineConfiguration)
        {
            VersionResourceMessage message = new VersionResourceMessage();
            if (version == null)
                return message;

            message.Error = version.Error;
            message.BuildTime = Utils.AssignString(version.BuildTime);
            message.Branch = Utils.AssignString(version.Branch);
            message.BootRevision = Utils.AssignString(version.BootRevision);
            message.CompilerVersion = Utils.AssignString(version.CompilerVersion);
            message.FirmwareVersion = Utils.AssignString(version.FirmwareVersion);
            message.PartId = Utils.AssignString(version.PartId);
            message.SerialNumber = Utils.AssignString(version.SerialNumber);
            message.HasTcl = version.HasTcl;
            message.MainBoardFpgaVersion = Utils.AssignString(version.MainBoardFpgaVersion);
            message.Headboard = BuildHeadboardResource(version.Headboard);
            message.ExpansionBoardVersion = Utils.AssignString(BuildExpansionBoardResource(version.ExpansionBoardVersion, machineConfiguration));
            message.Tmb = BuildTmbResource(version.Tmb, machineConfiguration);
            message.DaughterBoardVersion = BuildDaughterBoardResource(version.DaughterBoardVersion, machineConfiguration);
            message.BoardRevision = Utils.AssignString(version.BoardRevision);
            message.DaughterBoardType = Utils.AssignString(version.DaughterBoardType);
            message.CurrentSecondaryBoard = Utils.AssignString(version.CurrentSecondaryBoard);
            // The boot loader versions are DateTime values, sent as UTC Timestamps through
            // BuildTimestamp.
            message.MiniBootLoaderVersion = BuildTimestamp(version.MiniBootLoaderVersion);
            message.BootLoaderVersion = BuildTimestamp(version.BootLoaderVersion);
            message.ExpansionBoardFwVersion = Utils.AssignString(version.ExpansionBoardFwVersion);
            message.ExpansionBoardHwVersion = Utils.AssignString(version.ExpansionBoardHwVersion);

            return message;
        }

        /// <summary>
        /// Copies the head board's version, build year, month and day, agile number, assembly
        /// version and daughter board type.
        /// </summary>
        public static HeadboardResource BuildHeadboardResource(IHeadboardResource headboard)
        {
            HeadboardResource message = new HeadboardResource();
            if (headboard == null)
                return message;

            message.Version = headboard.Version;
            message.Year = headboard.Year;
            message.Month = headboard.Month;
            message.Day = headboard.Day;
            message.AgileNumber = headboard.AgileNumber;
            message.AssemblyVersion = headboard.AssemblyVersion;
            message.DaughterBoardType = headboard.DaughterBoardType;
            return message;
        }

        /// <summary>
        /// Returns "N/A" when a daughter board is installed and the given version otherwise; with
        /// no daughter board the real expansion board version is reported.
        /// </summary>
        public static string BuildExpansionBoardResource(string expansionBoardVersion, IMachineConfiguration machineConfiguration)
        {
            return machineConfiguration.IsDaughterBoardInstalled ? "N/A" : expansionBoardVersion;
        }

        /// <summary>
        /// On machines of type e132 all four TMB fields read "N/A"; on any other type the TMB's own
        /// values are sent. A null TMB gives a default message before the configuration is read.
        /// </summary>
        public static TmbResource BuildTmbResource(ITmbResource tmb, IMachineConfiguration machineConfiguration)
        {
            TmbResource message = new TmbResource();
            if (tmb == null)
                return message;

            message.Id = Utils.AssignString(machineConfiguration.MachineType != MachineType.e132 ? tmb.Id : "N/A");
            message.Version = Utils.AssignString(machineConfiguration.MachineType != MachineType.e132 ? tmb.Version : "N/A");
            message.Board = Utils.AssignString(machineConfiguration.MachineType != MachineType.e132 ? tmb.Board : "N/A");
            message.BoardVersion = Utils.AssignString(machineConfiguration.MachineType != MachineType.e132 ? tmb.BoardVersion : "N/A");
            return message;
        }

        /// <summary>
        /// The three daughter board fields carry real values only when the configuration says a
        /// daughter board is installed; otherwise each reads "N/A".
        /// </summary>
        public static DaughterBoardResource BuildDaughterBoardResource(IDaughterBoardResource daughterBoardVersion, IMachineConfiguration machineConfiguration)
        {
            DaughterBoardResource message = new DaughterBoardResource();
            if (daughterBoardVersion == null)
                return message;

            message.Id = Utils.AssignString(machineConfiguration.IsDaughterBoardInstalled ? daughterBoardVersion.Id : "N/A");
            message.Version = Utils.AssignString(machineConfiguration.IsDaughterBoardInstalled ? daughterBoardVersion.Version : "N/A");
            message.Board = Utils.AssignString(machineConfiguration.IsDaughterBoardInstalled ? daughterBoardVersion.Board : "N/A");
            
            return message;
        }

        /// <summary>
        /// Wraps a TimeSpan in TimeSpanMessage through BuildDuration; used for maintenance sequence
        /// intervals.
        /// </summary>
        public static TimeSpanMessage BuildTimeSpanMessage(TimeSpan timeSpan)
        {
            return new TimeSpanMessage()
            {
                Duration = BuildDuration(timeSpan)
            };
        }

        /// <summary>
        /// Duration.FromTimeSpan converts the span to protobuf seconds and nanoseconds.
        /// </summary>
        public static Duration BuildDuration(TimeSpan timeSpan)
        {
            return Duration.FromTimeSpan(timeSpan);
        }

        /// <summary>
        /// Timestamp.FromDateTime throws unless the DateTime's Kind is Utc, so Local and
        /// Unspecified values are converted first; ToUniversalTime treats an Unspecified value as
        /// local time. A value already in UTC is used unchanged.
        /// </summary>
        public static Timestamp BuildTimestamp(DateTime dateTime)
        {
            if (dateTime.Kind != DateTimeKind.Utc)
                return Timestamp.FromDateTime(dateTime.ToUniversalTime());
            return Timestamp.FromDateTime(dateTime);
        }

        /// <summary>
        /// Copies one heater's current and set temperatures, PWM and its at-temperature and
        /// over-heated flags; also used for each channel heater.
        /// </summary>
        public static HeaterMessage BuildHeaterMessage(IHeater heater)
        {
            HeaterMessage message = new HeaterMessage();
            if (heater == null)
                return message;

            message.CurrentTemperature = heater.CurrentTemperature;
            message.SetTemperature = heater.SetTemperature;
            message.Pwm = heater.Pwm;
            message.AtTemperature = heater.AtTemperature;
            message.OverHeated = heater.OverHeated;

            return message;
        }

        /// <summary>
        /// Converts the print-head list with BuildPrinthead; a null list returns an empty message.
        /// </summary>
        public static PrintheadsMessage BuildPrintheadsMessage(System.Collections.Generic.IList<IPrinthead> printheadsList)
        {
            PrintheadsMessage message = new PrintheadsMessage();
            if (printheadsList == null)
                return message;

            ProtobufUtils.ConvertAll(message.PrintheadsList, printheadsList, (value) => BuildPrinthead(value));
            return message;
        }

        /// <summary>
        /// Copies one print head's channel, its status cast to the message's nested
        /// ePrintheadStatus enum by number, its heater and its material reservoir status.
        /// </summary>
        public static Printhead BuildPrinthead(IPrinthead printhead)
        {
            if (printhead == null)
                return new Printhead();

            return new Printhead()
            {
                Channel = printhead.Channel,
                EStatus = (Printhead.Types.ePrintheadStatus)printhead.Status,
                Heater = BuildChannelHeater(printhead.Heater),
                MaterialReservoirStatus = BuildChannelMaterialReservoirStatus(printhead.MaterialReservoirStatus)
            };
        }

        /// <summary>
        /// Wraps a channel heater: the channel number plus the heater readings built by
        /// BuildHeaterMessage from the same object.
        /// </summary>
        public static ChannelHeater BuildChannelHeater(IChannelHeater heater)
        {
            ChannelHeater message = new ChannelHeater();
            if (heater == null)
                return message;

            message.Channel = heater.Channel;
            message.Heater = BuildHeaterMessage(heater);

            return message;
        }

        /// <summary>
        /// Wraps a reservoir status with its channel; the same object is passed to
        /// BuildMaterialReservoirStatus for the readings.
        /// </summary>
        public static ChannelMaterialReservoirStatus BuildChannelMaterialReservoirStatus(IChannelMaterialReservoirStatus materialReservoirStatus)
        {
            ChannelMaterialReservoirStatus message = new ChannelMaterialReservoirStatus();
            if (materialReservoirStatus == null)
                return message;

            message.Channel = materialReservoirStatus.Channel;
            message.MaterialReservoirStatus = BuildMaterialReservoirStatus(materialReservoirStatus);

            return message;
        }

        /// <summary>
        /// Copies the reservoir's full flag, level, threshold, pump speed and pump turn-on counter.
        /// </summary>
        public static MaterialReservoirStatus BuildMaterialReservoirStatus(IMaterialReservoirStatus materialReservoirStatus)
        {
            if (materialReservoirStatus == null)
                return new MaterialReservoirStatus();

            return new MaterialReservoirStatus()
            {
                IsFull = materialReservoirStatus.IsFull,
                Level = materialReservoirStatus.Level,
                Threshold = materialReservoirStatus.Threshold,
                PumpSpeedSps = materialReservoirStatus.PumpSpeedSps,
                PumpTurnOnCounter = materialReservoirStatus.PumpTurnOnCounter
            };
        }

        /// <summary>
        /// Converts the channel heater list one by one; a null list returns an empty message.
        /// </summary>
        public static ChannelHeatersMessage BuildChannelHeatersMessage(System.Collections.Generic.IList<IChannelHeater> channelHeatersList)
        {
            ChannelHeatersMessage message = new ChannelHeatersMessage();
            if (channelHeatersList == null)
                return message;

            ProtobufUtils.ConvertAll(message.ChannelHeatersList, channelHeatersList, (value) => BuildChannelHeater(value));
            return message;
        }

        /// <summary>
        /// Converts the RGB LED strip list one by one; a null list returns an empty message.
        /// </summary>
        public static RgbLedStripsMessage BuildRgbLedStripsMessage(System.Collections.Generic.IList<IRgbLedStrip> rgbLedStripsList)
        {
            RgbLedStripsMessage message = new RgbLedStripsMessage();
            if (rgbLedStripsList == null)
                return message;

            ProtobufUtils.ConvertAll(message.RgbLedStripsList, rgbLedStripsList, (value) => BuildRgbLedStrip(value));
            return message;
        }

        /// <summary>
        /// Copies a strip's name, index, separate red, green and blue values, and the combined RGB
        /// value.
        /// </summary>
        public static RgbLedStrip BuildRgbLedStrip(IRgbLedStrip rgbLedStrip)
        {
            if (rgbLedStrip == null)
                return new RgbLedStrip();

            return new RgbLedStrip()
            {
                Name = Utils.AssignString(rgbLedStrip.Name),
                Index = rgbLedStrip.Index,
                Red = rgbLedStrip.Red,
                Green = rgbLedStrip.Green,
                Blue = rgbLedStrip.Blue,
                RgbValue = rgbLedStrip.RgbValue
            };
        }

        /// <summary>
        /// Copies the pressure/vacuum unit's enabled flag, current and set levels, pressure, valve
        /// status, pump speed and block flood sensor reading.
        /// </summary>
        public static PressVacMessage BuildPressVacMessage(IPressVac pressVac)
        {
            PressVacMessage message = new PressVacMessage();
            if (pressVac == null)
                return message;

            message.Enabled = pressVac.Enabled;
            message.CurrentLevel = pressVac.CurrentLevel;
            message.CurrentPressurePsi = pressVac.CurrentPressurePsi;
            message.SetLevel = pressVac.SetLevel;
            message.ValveStatus = pressVac.ValveStatus;
            message.PumpRps = pressVac.PumpRps;
            message.BlockFloodSensorReading = pressVac.BlockFloodSensorReading;

            return message;
        }

        /// <summary>
        /// For example, a PrinterStatus whose numeric value is 0 becomes ePrinterStatus 1, and 4
        /// becomes 5, so no printer status is ever sent as 0.
        /// </summary>
        public static PrinterStatusMessage.Types.ePrinterStatus ConvertPrinterStatus(PrinterStatus printerStatus)
        {
            // PrinterStatus is zero based. We want ePrinterStatus to be one based, so that 0 has a special value.
            return (PrinterStatusMessage.Types.ePrinterStatus)(((int)printerStatus) + 1);
        }

        /// <summary>
        /// Sorts property values into four typed lists by ValueType, skipping unknown types; a null
        /// array returns an empty message.
        /// </summary>
        public static PropertyValueMessage BuildPropertyValueMessage(IPropertyValue[] propertyValues)
        {
            PropertyValueMessage message = new PropertyValueMessage();
            if (propertyValues == null)
                return message;

            foreach (var tmpPropertyValue in propertyValues)
            {
                switch (tmpPropertyValue.ValueType)
                {
                    case ValueType.INTEGER:
                        ProtobufUtils.SafeAdd(message.IntegerPropertyValues, BuildIntegerPropertyValue(tmpPropertyValue));
                        break;

                    case ValueType.FLOAT:
                        ProtobufUtils.SafeAdd(message.DoublePropertyValues, BuildDoublePropertyValue(tmpPropertyValue));
                        break;

                    case ValueType.BOOLEAN:
                        ProtobufUtils.SafeAdd(message.BooleanPropertyValues, BuildBooleanPropertyValue(tmpPropertyValue));
                        break;

                    case ValueType.STRING:
                        ProtobufUtils.SafeAdd(message.StringPropertyValues, BuildStringPropertyValue(tmpPropertyValue));
                        break;
                }
            }

            return message;
        }

        /// <summary>
        /// Converts an integer property value through IIntegerPropertyValue: name, description and
        /// value.
        /// </summary>
        public static IntegerPropertyValue BuildIntegerPropertyValue(IPropertyValue val)
        {
            if (val == null)
                return new IntegerPropertyValue();

            var iPv = (Common.Services.Interfaces.IIntegerPropertyValue)val;
            return new IntegerPropertyValue()
            {
                Name = Utils.AssignString(iPv.Name),
                Description = Utils.AssignString(iPv.Description),
                Value = iPv.Value
            };
        }

        /// <summary>
        /// Converts a float property value into the double message type through
        /// IFloatPropertyValue.
        /// </summary>
        public static DoublePropertyValue BuildDoublePropertyValue(IPropertyValue val)
        {
            if (val == null)
                return new DoublePropertyValue();

            var fPv = (Common.Services.Interfaces.IFloatPropertyValue)val;
            return new DoublePropertyValue()
            {
                Name = Utils.AssignString(fPv.Name),
                Description = Utils.AssignString(fPv.Description),
                Value = fPv.Value
            };
        }

        /// <summary>
        /// Converts a boolean property value through IBooleanPropertyValue.
        /// </summary>
        public static BooleanPropertyValue BuildBooleanPropertyValue(IPropertyValue val)
        {
            if (val == null)
                return new BooleanPropertyValue();

            var bPv = (Common.Services.Interfaces.IBooleanPropertyValue)val;
            return new BooleanPropertyValue()
            {
                Name = Utils.AssignString(bPv.Name),
                Description = Utils.AssignString(bPv.Description),
                Value = bPv.Value
            };
        }

        /// <summary>
        /// Converts a string property value through IStringPropertyValue; name, description and
        /// value go through Utils.AssignString.
        /// </summary>
        public static StringPropertyValue BuildStringPropertyValue(IPropertyValue val)
        {
            if (val == null)
                return new StringPropertyValue();

            var sPv = (Common.Services.Interfaces.IStringPropertyValue)val;
            return new StringPropertyValue()
            {
                Name = Utils.AssignString(sPv.Name),
                Description = Utils.AssignString(sPv.Description),
                Value = Utils.AssignString(sPv.Value)
            };
        }

        /// <summary>
        /// BoolArrayMessage
        /// </summary>
        public static BoolArrayMessage BuildBoolArrayMessage(bool[] values)
        {
            // The array is handed straight to ProtobufUtils.SafeAdd; there is no null check in
            // this method.
            var message = new BoolArrayMessage();
            ProtobufUtils.SafeAdd(message.BoolArray, values);

            return message;
        }

        /// <summary>
        /// IntArrayMessage
        /// </summary>
        public static IntArrayMessage BuildIntArrayMessage(int[] values)
        {
            // Wraps an int array in IntArrayMessage in the same way.
            var message = new IntArrayMessage();
            ProtobufUtils.SafeAdd(message.IntArray, values);

            return message;
        }

        /// <summary>
        /// UintArrayMessage
        /// </summary>
        public static UintArrayMessage BuildUintArrayMessage(uint[] values)
        {
            // Wraps a uint array in UintArrayMessage in the same way.
            var message = new UintArrayMessage();
            ProtobufUtils.SafeAdd(message.UintArray, values);

            return message;
        }

        /// <summary>
        /// StringArrayMessage
        /// </summary>
        public static StringArrayMessage BuildStringArrayMessage(string[] values)
        {
            // Wraps a string array in StringArrayMessage in the same way.
            var message = new StringArrayMessage();
            ProtobufUtils.SafeAdd(message.StringArray, values);

            return message;
        }

        /// <summary>
        /// Converts the materials array with BuildMaterialMessage; a null array returns an empty
        /// message.
        /// </summary>
        public static MaterialsArrayMessage BuildMaterialsArrayMessage(IMaterial[] materials)
        {
            var message = new MaterialsArrayMessage();

            if (materials == null)
                return message;

            ProtobufUtils.ConvertAll(message.MaterialMessages, materials, (value) => BuildMaterialMessage(value));

            return message;
        }

        /// <summary>
        /// Combines a material's cartridge info with its cure factor.
        /// </summary>
        public static MaterialMessage BuildMaterialMessage(IMaterial material)
        {
            var message = new MaterialMessage();

            if (material == null)
                return message;

            message.CartridgeInfo = BuildCartridgeInfoForCycloneGUI(material.CartridgeInfo);
            // When the material has no configuration, the cure factor is sent as 0.
            message.CureFactor = material.Configuration?.CureFactor ?? 0;

            return message;
        }

        /// <summary>
        /// Variant of the cartridge info message for the GUI. Unlike BuildCartridgeInfo, it sends
        /// the expiration date as a UTC Timestamp, keeps LoadCellAtoD without a cast, keeps the Mg
        /// field names, and adds the calculated weight and expected material.
        /// </summary>
        public static CartridgeInfoForCycloneGUI BuildCartridgeInfoForCycloneGUI(ICartridgeInfo cartridgeInfo)
        {
            var message = new CartridgeInfoForCycloneGUI();

            if (cartridgeInfo == null)
                return message;

            message.Cartridge = cartridgeInfo.CartridgeIndex;
            message.Active = cartridgeInfo.Active;
            message.Present = cartridgeInfo.Present;
            message.Enabled = cartridgeInfo.Enabled;
            message.LicenseName = Utils.AssignString(cartridgeInfo.LicenseName);
            message.Id = cartridgeInfo.Id;
            message.SerialNumber = Utils.AssignString(cartridgeInfo.SerialNumber);
            message.ExpirationDate = BuildTimestamp(cartridgeInfo.ExpirationDate);
            message.BatchNumber = Utils.AssignString(cartridgeInfo.BatchNumber);
            message.LoadCellAtoD = cartridgeInfo.LoadCellAtoD;
            message.WeightCounterMg = cartridgeInfo.WeightCounterMg;
            message.CalculatedWeightMg = cartridgeInfo.CalculatedWeightMg;
            message.NetWeightMg = cartridgeInfo.NetWeightMg;
            message.InitialWeightMg = cartridgeInfo.InitialWeightMg;
            message.LeftoverWeightMg = cartridgeInfo.LeftoverWeightMg;
            message.SelfWeightMg = cartridgeInfo.SelfWeightMg;
            message.ExtraWeightMg = cartridgeInfo.ExtraWeightMg;
            message.ExpectedMaterial = Utils.AssignString(cartridgeInfo.ExpectedMaterial);
            message.AuthenticationStatus = (int) cartridgeInfo.AuthenticationStatus;

            return message;
        }

        /// <summary>
        /// Builds one message per non-null GM cartridge entry. The Cartridge number is a running
        /// counter that only advances for non-null entries, so for the input [a, null, b] entry a
        /// gets 0 and entry b gets 1, not 2.
        /// </summary>
        public static CartridgeGmInfoArrayMessage BuildCartridgeGmInfoArrayMessage(ICartridgeGmInfo[] gmCartridges)
        {
            var message = new CartridgeGmInfoArrayMessage();

            if (gmCartridges == null)
                return message;
            int tmpCartridge = 0;

            foreach (var gmCartridge in gmCartridges)
            {
                if (gmCartridge == null)
                    continue;

                var cartridgeMessage = new CartridgeGmInfoMessage();
                cartridgeMessage.Cartridge = tmpCartridge;
                cartridgeMessage.AuthenticationStatus = (int)gmCartridge.AuthenticationStatus;
                cartridgeMessage.MaterialId = gmCartridge.MaterialId;
                cartridgeMessage.BatchNumber = Utils.AssignString(gmCartridge.BatchNumber);
                cartridgeMessage.SerialNumber = Utils.AssignString(gmCartridge.SerialNumber);
                cartridgeMessage.ExpirationDate = BuildTimestamp(gmCartridge.ExpirationDate);
                cartridgeMessage.InitialWeight = gmCartridge.InitialWeight;
                cartridgeMessage.ExtraWeight = gmCartridge.ExtraWeight;
                cartridgeMessage.LeftoverWeight = gmCartridge.LeftoverWeight;
                cartridgeMessage.SelfWeight = gmCartridge.SelfWeight;
                cartridgeMessage.WeightCounter = gmCartridge.WeightCounter;
                cartridgeMessage.IsEmpty = gmCartridge.IsEmpty;

                ProtobufUtils.SafeAdd(message.GmCartridgeMessages, cartridgeMessage);
                tmpCartridge++;
            }

            return message;
        }

        /// <summary>
        /// Same fields as one entry of BuildCartridgeGmInfoArrayMessage, but the cartridge number
        /// is supplied by the caller. A null cartridge returns a default message with Cartridge
        /// left at 0.
        /// </summary>
        public static CartridgeGmInfoMessage BuildCartridgeGmInfoMessage(int cartridge, ICartridgeGmInfo gmCartridge)
        {
            var message = new CartridgeGmInfoMessage();

            if (gmCartridge == null)
                return message;

            message.Cartridge = cartridge;
            message.AuthenticationStatus = (int)gmCartridge.AuthenticationStatus;
            message.MaterialId = gmCartridge.MaterialId;
            message.BatchNumber = Utils.AssignString(gmCartridge.BatchNumber);
            message.SerialNumber = Utils.AssignString(gmCartridge.SerialNumber);
            message.ExpirationDate = BuildTimestamp(gmCartridge.ExpirationDate);
            message.InitialWeight = gmCartridge.InitialWeight;
            message.ExtraWeight = gmCartridge.ExtraWeight;
            message.LeftoverWeight = gmCartridge.LeftoverWeight;
            message.SelfWeight = gmCartridge.SelfWeight;
            message.WeightCounter = gmCartridge.WeightCounter;
            message.IsEmpty = gmCartridge.IsEmpty;

            return message;
        }

        /// <summary>
        /// Converts the simulated main board's firmware cartridges; null entries are skipped. The
        /// message's Cartridge field is filled from each entry's Channel.
        /// </summary>
        public static SimulatedFwCartridgesArrayMessage BuildSimulatedFwCartridgesArrayMessage(SimulatedMainBoardDevice.FwCartridge[] fwCartridges)
        {
            var message = new SimulatedFwCartridgesArrayMessage();

            if (fwCartridges == null)
                return message;

            foreach (var fwCartridge in fwCartridges)
            {
                if (fwCartridge == null)
                    continue;

                var fwCartridgeMessage = new SimulatedFwCartridgeMessage();
                fwCartridgeMessage.Cartridge = fwCartridge.Channel;
                fwCartridgeMessage.InPlace = fwCartridge.InPlace;
                fwCartridgeMessage.LoadCellAtoD = fwCartridge.LoadCellAtoD;
                fwCartridgeMessage.Active = fwCartridge.Active;

                ProtobufUtils.SafeAdd(message.SimulatedFwCartridgeMessages, fwCartridgeMessage);
            }

            return message;
        }

        /// <summary>
        /// Converts door configurations one by one; a null list returns an empty message.
        /// </summary>
        public static DoorConfigurationArrayMessage BuildDoorConfigurationArrayMessage(IList<DoorConfiguration> doorConfigurations)
        {
            var message = new DoorConfigurationArrayMessage();

            if (doorConfigurations == null)
                return message;

            ProtobufUtils.ConvertAll(message.DoorConfigurationMessages, doorConfigurations, (value) => BuildDoorConfigurationMessage((value)));

            return message;
        }

        /// <summary>
        /// Copies a door's index, name and enabled flag.
        /// </summary>
        public static DoorConfigurationMessage BuildDoorConfigurationMessage(DoorConfiguration doorConfiguration)
        {
            if (doorConfiguration == null)
                return new DoorConfigurationMessage();

            return new DoorConfigurationMessage()
            {
                Index = doorConfiguration.Index,
                Name = Utils.AssignString(doorConfiguration.Name),
                Enabled = doorConfiguration.Enabled
            };
        }

        /// <summary>
        /// Converts fan configurations one by one; a null list returns an empty message.
        /// </summary>
        public static FanConfigurationArrayMessage BuildFanConfigurationArrayMessage(IList<FanConfiguration> fanConfigurations)
        {
            var message = new FanConfigurationArrayMessage();

            if (fanConfigurations == null)
                return message;

            ProtobufUtils.ConvertAll(message.FanConfigurationMessages, fanConfigurations, (value) => BuildFanConfigurationMessage((value)));

            return message;
        }

        /// <summary>
        /// Copies a fan's index and name only.
        /// </summary>
        public static FanConfigurationMessage BuildFanConfigurationMessage(FanConfiguration fanConfiguration)
        {
            if (fanConfiguration == null)
                return new FanConfigurationMessage();

            return new FanConfigurationMessage()
            {
                Index = fanConfiguration.Index,
                Name = Utils.AssignString(fanConfiguration.Name),
            };
        }

        /// <summary>
        /// MaterialDataArrayMessage
        /// </summary>
        public static MaterialDataArrayMessage BuildMaterialDataArrayMessage(IMaterialData[] materialDataArray)
        {
            // Converts material definitions one by one with BuildMaterialDataMessage.
            var message = new MaterialDataArrayMessage();

            if (materialDataArray == null)
                return message;

            ProtobufUtils.ConvertAll(message.MaterialDataMessages, materialDataArray, (value) => BuildMaterialDataMessage(value));

            return message;
        }

        /// <summary>
        /// MaterialDataMessage
        /// </summary>
        public static MaterialDataMessage BuildMaterialDataMessage(IMaterialData materialData)
        {
            if (materialData == null)
                return new MaterialDataMessage();

            // Copies the material's identity, family and properties, level-sense slope and offset,
            // empty threshold, counters and offsets; the usage group enum is sent as an int.
            return new MaterialDataMessage()
            {
                UserFriendlyName = Utils.AssignString(materialData.UserFriendlyName),
                LicenseName = Utils.AssignString(materialData.LicenseName),
                MaterialId = materialData.MaterialId,
                SupportGridPriority = materialData.SupportGridPriority,
                Family = materialData.Family,
                CureFactor = materialData.CureFactor,
                IsSupport = materialData.IsSupport,
                Density = materialData.Density,
                WetHowDensity = materialData.WetHowDensity,
                SchemaVersion = materialData.SchemaVersion,
                CartridgeLevelSenseMaterialSlope = materialData.CartridgeLevelSenseMaterialSlope,
                CartridgeLevelSenseMaterialOffset = materialData.CartridgeLevelSenseMaterialOffset,
                CartridgeEmptyThreshold = materialData.CartridgeEmptyThreshold,
                IsFlexMaterial = materialData.IsFlexMaterial,
                IsToughMaterial = materialData.IsToughMaterial,
                IsBioCompatible = materialData.IsBioCompatible,
                IsWssCarpet = materialData.IsWssCarpet,
                FilterCounterFactor = materialData.FilterCounterFactor,
                VppOffset = materialData.VppOffset,
                GelMatrixMRWMixRank = materialData.GelMatrixMRWMixRank,
                UsageGroup = (int)materialData.UsageGroup,
                PartialMrwWeightGrIfHowNeeded = materialData.PartialMrwWeightGrIfHowNeeded
            };
        }

        /// <summary>
        /// ModeMaterialDataArrayMessage
        /// </summary>
        public static ModeMaterialDataArrayMessage BuildModeMaterialDataArrayMessage(IModeMaterialData[] modeMaterialDataArray)
        {
            // Converts mode/material combinations one by one with BuildModeMaterialDataMessage.
            var message = new ModeMaterialDataArrayMessage();

            if (modeMaterialDataArray == null)
                return message;

            ProtobufUtils.ConvertAll(message.ModeMaterialDataMessages, modeMaterialDataArray, (value) => BuildModeMaterialDataMessage(value));

            return message;
        }

        /// <summary>
        /// ModeMaterialDataMessage
        /// </summary>
        public static ModeMaterialDataMessage BuildModeMaterialDataMessage(IModeMaterialData modeMaterialData)
        {
            if (modeMaterialData == null)
                return new ModeMaterialDataMessage();

            // Copies the per-mode material settings and nests three full sub-messages: the print
            // mode, the material and the waveform, each built by its own builder. The maintenance
            // interval goes through BuildTimeSpanMessage as a protobuf Duration.
            return new ModeMaterialDataMessage()
            {
                Id = modeMaterialData.Id,
                VppScaleFactor = modeMaterialData.VppScaleFactor,
                TargetDropWeightForHow = modeMaterialData.TargetDropWeightForHow,
                TargetDropWeightForWetHow = modeMaterialData.TargetDropWeightForWetHow,
                MaintSequenceName = Utils.AssignString(modeMaterialData.MaintSequenceName),
                MaintSequenceInterval = BuildTimeSpanMessage(modeMaterialData.MaintSequenceInterval),
                RollerSpeed = modeMaterialData.RollerSpeed,
                UvIntensityFactor = modeMaterialData.UvIntensityFactor,
                ModelCoolingFanDutyCycleFactor = modeMaterialData.ModelCoolingFanDutyCycleFactor,
                BuildChamberFanDutyCycleFactor = modeMaterialData.BuildChamberFanDutyCycleFactor,
                PrintblockMillidegC = modeMaterialData.PrintblockMillidegC,
                PrintheadChannelMillidegC = modeMaterialData.PrintheadChannelMillidegC,
                PrintModeDataMessage = BuildPrintModeDataMessage(modeMaterialData.PrintModeData),
                MaterialDataMessage = BuildMaterialDataMessage(modeMaterialData.MaterialData),
                WaveformDataMessage = BuildWaveformDataMessage(modeMaterialData.WaveformData),
                ModelFanDuty1Swath = modeMaterialData.ModelFanDuty1Swath,
                ModelFanDuty2Swath = modeMaterialData.ModelFanDuty2Swath,
                ModelFanDuty3Swath = modeMaterialData.ModelFanDuty3Swath,
                BuildMinFanDuty = modeMaterialData.BuildMinFanDuty,
                PWMCh0 = modeMaterialData.PWMCh0,
                PWMCh1 = modeMaterialData.PWMCh1,
                PWMCh2 = modeMaterialData.PWMCh2,
                PWMCh3 = modeMaterialData.PWMCh3,
                PWMCh4 = modeMaterialData.PWMCh4,
                PWMCh5 = modeMaterialData.PWMCh5
            };
        }

        /// <summary>
        /// A null array returns the message with BypassCache left false, so the caller's flag is
        /// only carried when there is data.
        /// </summary>
        public static ModeMaterialDataArrayWithBypassCacheMessage BuildModeMaterialDataArrayWithBypassCacheMessage(IModeMaterialData[] modeMaterialDataArray, bool bypassCache)
        {
            var message = new ModeMaterialDataArrayWithBypassCacheMessage();

            if (modeMaterialDataArray == null)
                return message;

            message.ModeMaterialDataArrayMessage = BuildModeMaterialDataArrayMessage(modeMaterialDataArray);
            message.BypassCache = bypassCache;

            return message;
        }

        /// <summary>
        /// Same rule for waveforms: BypassCache is set only when the waveform array is non-null.
        /// </summary>
        public static WaveformDataArrayWithBypassCacheMessage BuildWaveformDataArrayWithBypassCacheMessage(IWaveformData[] waveformDataArray, bool bypassCache)
        {
            var message = new WaveformDataArrayWithBypassCacheMessage();

            if (waveformDataArray == null)
                return message;

            message.WaveformDataArrayMessage = BuildWaveformDataArrayMessage(waveformDataArray);
            message.BypassCache = bypassCache;

            return message;
        }

        /// <summary>
        /// PrintModeDataMessage
        /// </summary>
        public static PrintModeDataMessage BuildPrintModeDataMessage(IPrintModeData printModeData)
        {
            // Copies a print mode's name, layer height, DPI values, travels per swath, scattering
            // nozzle count, roller waste percent, fire frequency, the eight interlace vector
            // values and GUI visibility.
            if (printModeData == null)
                return new PrintModeDataMessage();

            return new PrintModeDataMessage()
            {
                Name = Utils.AssignString(printModeData.Name),
                LayerHeight = printModeData.LayerHeight,
                RadialDPI = printModeData.RadialDPI,
                TangentialDPI = printModeData.TangentialDPI,
                TravelsPerSwath = printModeData.TravelsPerSwath,
                NumberOfNozzlesForScattering = printModeData.NumberOfNozzlesForScattering,
                RollerWastePercent = printModeData.RollerWastePercent,
                FireFrequency = printModeData.FireFrequency,
                InterlaceVector0 = printModeData.InterlaceVector0,
                InterlaceVector1 = printModeData.InterlaceVector1,
                InterlaceVector2 = printModeData.InterlaceVector2,
                InterlaceVector3 = printModeData.InterlaceVector3,
                InterlaceVector4 = printModeData.InterlaceVector4,
                InterlaceVector5 = printModeData.InterlaceVector5,
                InterlaceVector6 = printModeData.InterlaceVector6,
                InterlaceVector7 = printModeData.InterlaceVector7,
                VisibleToGui = printModeData.VisibleToGui
            };
        }

        /// <summary>
        /// WaveformDataMessage
        /// </summary>
        public static WaveformDataMessage BuildWaveformDataMessage(IWaveformData waveformData)
        {
            if (waveformData == null)
                return new WaveformDataMessage();

            // Copies a waveform's timing values (in units of ten nanoseconds as the names state),
            // pulse count and drop weight, and nests its calibration data through
            // BuildCalibrationValues.
            return new WaveformDataMessage()
            {
                Name = Utils.AssignString(waveformData.Name),
                Delay1TenNs = waveformData.Delay1TenNs,
                Dwell1TenNs = waveformData.Dwell1TenNs,
                Fall1TenNs = waveformData.Fall1TenNs,
                Hin2TenNs = waveformData.Hin2TenNs,
                Min2TenNs = waveformData.Min2TenNs,
                NumPulses = waveformData.NumPulses,
                StatesDelayTenNs = waveformData.StatesDelayTenNs,
                Width2TenNs = waveformData.Width2TenNs,
                DropWeight = waveformData.DropWeight,
                CalibrationDataMessage = BuildCalibrationValues(waveformData.CalibrationData)
            };
        }

        /// <summary>
        /// PrintModeDataArrayMessage
        /// </summary>
        public static PrintModeDataArrayMessage BuildPrintModeDataArrayMessage(IPrintModeData[] printModeDataArray)
        {
            // Converts print modes one by one; a null array returns an empty message.
            var message = new PrintModeDataArrayMessage();

            if (printModeDataArray == null)
                return message;

            ProtobufUtils.ConvertAll(message.PrintModeDataMessages, printModeDataArray, (value) => BuildPrintModeDataMessage(value));

            return message;
        }

        /// <summary>
        /// WaveformDataArrayMessage
        /// </summary>
        public static WaveformDataArrayMessage BuildWaveformDataArrayMessage(IWaveformData[] waveformDataArray)
        {
            // Converts waveforms one by one; also used by
            // BuildWaveformDataArrayWithBypassCacheMessage.
            var message = new WaveformDataArrayMessage();

            if (waveformDataArray == null)
                return message;

            ProtobufUtils.ConvertAll(message.WaveformDataMessages, waveformDataArray, (value) => BuildWaveformDataMessage(value));

            return message;
        }

        /// <summary>
        /// RuleParameterDataArrayMessage
        /// </summary>
        public static RuleParameterDataArrayMessage BuildRuleParameterDataArrayMessage(IRuleParameterData[] ruleParameterDataArray)
        {
            // Converts rule parameters one by one; a null array returns an empty message.
            var message = new RuleParameterDataArrayMessage();

            if (ruleParameterDataArray == null)
                return message;

            ProtobufUtils.ConvertAll(message.RuleParameterDataMessages, ruleParameterDataArray, (value) => BuildRuleParameterDataMessage(value));

            return message;
        }

        /// <summary>
        /// RuleParameterDataMessage
        /// </summary>
        public static RuleParameterDataMessage BuildRuleParameterDataMessage(IRuleParameterData ruleParameterData)
        {
            if (ruleParameterData == null)
                return new RuleParameterDataMessage();

            // Sends the parameter name and the rule enum as its int value.
            return new RuleParameterDataMessage()
            {
                ParameterName = Utils.AssignString(ruleParameterData.ParameterName),
                Rule = (int)ruleParameterData.Rule
            };
        }

        /// <summary>
        /// ErrorInStateRecoveryArrayMessage
        /// </summary>
        public static ErrorInStateRecoveryArrayMessage BuildErrorInStateRecoveryArrayMessage(ErrorInStateRecovery[] errorInStateRecoveryArray)
        {
            // Converts the error recovery table rows one by one; a null array returns an empty
            // message.
            var message = new ErrorInStateRecoveryArrayMessage();

            if (errorInStateRecoveryArray == null)
                return message;

            ProtobufUtils.ConvertAll(message.ErrorInStateRecoveryMessages, errorInStateRecoveryArray, (value) => BuildErrorInStateRecoveryMessage(value));

            return message;
        }

        /// <summary>
        /// ErrorInStateRecoveryMessage
        /// </summary>
        public static ErrorInStateRecoveryMessage BuildErrorInStateRecoveryMessage(ErrorInStateRecovery errorInStateRecovery)
        {
            if (errorInStateRecovery == null)
                return new ErrorInStateRecoveryMessage();

            // Each printer state has its own string column for this error, so the row is copied
            // column by column along with its id, source, priority, code and description.
            return new ErrorInStateRecoveryMessage()
            {
                Id = errorInStateRecovery.Id,
                PrepareForReady = Utils.AssignString(errorInStateRecovery.PrepareForReady),
                Transitioning = Utils.AssignString(errorInStateRecovery.Transitioning),
                ErrorHandler = Utils.AssignString(errorInStateRecovery.ErrorHandler),
                Error = Utils.AssignString(errorInStateRecovery.Error),
                Alert = Utils.AssignString(errorInStateRecovery.Alert),
                Shutdown = Utils.AssignString(errorInStateRecovery.Shutdown),
                FirmwareUpdate = Utils.AssignString(errorInStateRecovery.FirmwareUpdate),
                PostPrint = Utils.AssignString(errorInStateRecovery.PostPrint),
                Resuming = Utils.AssignString(errorInStateRecovery.Resuming),
                Paused = Utils.AssignString(errorInStateRecovery.Paused),
                Pausing = Utils.AssignString(errorInStateRecovery.Pausing),
                InJobMaintenance = Utils.AssignString(errorInStateRecovery.InJobMaintenance),
                Printing = Utils.AssignString(errorInStateRecovery.Printing),
                PrePrint = Utils.AssignString(errorInStateRecovery.PrePrint),
                Maintenance = Utils.AssignString(errorInStateRecovery.Maintenance),
                Idle = Utils.AssignString(errorInStateRecovery.Idle),
                PowerUp = Utils.AssignString(errorInStateRecovery.PowerUp),
                Source = Utils.AssignString(errorInStateRecovery.Source),
                Priority = Utils.AssignString(errorInStateRecovery.Priority),
                Code = errorInStateRecovery.Code,
                Description = Utils.AssignString(errorInStateRecovery.Description),
                ReadyToPrint = Utils.AssignString(errorInStateRecovery.ReadyToPrint),
                Service = Utils.AssignString(errorInStateRecovery.Service)
            };
        }

        /// <summary>
        /// MrwDataArrayMessage
        /// </summary>
        public static MrwDataArrayMessage BuildMrwDataArrayMessage(IMrwData[] mrwDataArray)
        {
            // Converts material replacement (MRW) entries one by one.
            var message = new MrwDataArrayMessage();

            if (mrwDataArray == null)
                return message;

            ProtobufUtils.ConvertAll(message.MrwDataMessages, mrwDataArray, (value) => BuildMrwDataMessage(value));

            return message;
        }

        /// <summary>
        /// MrwDataMessage
        /// </summary>
        public static MrwDataMessage BuildMrwDataMessage(IMrwData mrwData)
        {
            if (mrwData == null)
                return new MrwDataMessage();

            // Copies the target and source material ids, travel count and the head-sharing and
            // HOW-needed flags.
            return new MrwDataMessage()
            {
                MaterialToId = mrwData.MaterialToId,
                MaterialFromId = mrwData.MaterialFromId,
                TravelCount = mrwData.TravelCount,
                CanShareHead = mrwData.CanShareHead,
                IsHowNeeded = mrwData.IsHowNeeded
            };
        }

        /// <summary>
        /// ParametersWithBypassCacheMessage
        /// </summary>
        public static ParametersWithBypassCacheMessage BuildParametersWithBypassCacheMessage(IParameter[] parameters, bool bypassCache)
        {
            // As with the other bypass-cache wrappers, BypassCache stays false when parameters is
            // null; otherwise the parameters are sorted into typed lists by BuildParameterMessage.
            var message = new ParametersWithBypassCacheMessage();

            if (parameters == null)
                return message;

            message.ParametersMessage = BuildParameterMessage(parameters);
            message.BypassCache = bypassCache;

            return message;
        }

        /// <summary>
        /// ParametersHistoryArrayMessage
        /// </summary>
        public static ParametersHistoryArrayMessage BuildParametersHistoryArrayMessage(ParametersHistory[] parametersHistoryArray)
        {
            // Converts parameter history rows one by one; a null array returns an empty message.
            var message = new ParametersHistoryArrayMessage();

            if (parametersHistoryArray == null)
                return message;

            ProtobufUtils.ConvertAll(message.ParametersHistoryMessages, parametersHistoryArray, (value) => BuildParametersHistoryMessage(value));

            return message;
        }

        /// <summary>
        /// ParametersHistoryMessage
        /// </summary>
        public static ParametersHistoryMessage BuildParametersHistoryMessage(ParametersHistory parametersHistory)
        {
            if (parametersHistory == null)
                return new ParametersHistoryMessage();

            // Copies a history row's ids and stored value text; its DateTime becomes a UTC
            // Timestamp.
            return new ParametersHistoryMessage()
            {
                Id = parametersHistory.Id,
                ParameterId = parametersHistory.ParameterId,
                DateTime = BuildTimestamp(parametersHistory.DateTime),
                Value = Utils.AssignString(parametersHistory.Value)
            };
        }

        /// <summary>
        /// Wraps one calibration set with the bypass-cache flag; a null set leaves both fields
        /// unset.
        /// </summary>
        public static CalibrationValuesWithBypassCacheMessage BuildCalibrationValuesWithBypassCacheMessage(ICalibrationData calibrationData, bool bypassCache)
        {
            var message = new CalibrationValuesWithBypassCacheMessage();

            if (calibrationData == null)
                return message;

            message.CalibrationValues = BuildCalibrationValues(calibrationData);
            message.BypassCache = bypassCache;

            return message;
        }

        /// <summary>
        /// Converts (operation primitive, category name) pairs one by one.
        /// </summary>
        public static PrimitiveConfigurationCategoriesArrayMessage BuildPrimitiveConfigurationCategoriesArrayMessage(Tuple<OperationPrimitive, string>[] categories)
        {
            var message = new PrimitiveConfigurationCategoriesArrayMessage();

            if (categories == null)
                return message;

            ProtobufUtils.ConvertAll(message.PrimitiveConfigurationCategoriesMessages, categories, (value) => BuildPrimitiveConfigurationCategoriesMessage(value));

            return message;
        }

        public static PrimitiveConfigurationCategoriesMessage BuildPrimitiveConfigurationCategoriesMessage(Tuple<OperationPrimitive, string> category)
        {
            if (category == null)
                return new PrimitiveConfigurationCategoriesMessage();
            
            // The operation primitive enum is sent as its int value.
            return new PrimitiveConfigurationCategoriesMessage()
            {
                OperationPrimitive = (int)category.Item1,
                CategoryName = Utils.AssignString(category.Item2)
            };
        }

        /// <summary>
        /// Packs every license value into one message. The nine lists go through SafeAdd, the
        /// strings through Utils.AssignString, and the tray-properties bit mask is copied as a
        /// plain uint.
        /// </summary>
        public static MaterialsLicenseAllValuesMessage BuildMaterialsLicenseAllValuesMessage(
            string[] licensedPackageNameList, 
            string[] licensedPackagesTypeList, 
            uint[] licensedHaspFeatureList,
            string[] licensedMaterialList, 
            string[] licensedDigitalMaterialsList, 
            string[] licensedTrayPropertiesName, 
            uint licensedTrayPropertiesBitMask, 
            string licensedAdditionalHostParamsList,
            string[] licensedModesListShortName,
            string[] licensedModesListFullName,
            string[] licensedModesListTag, 
            string hostName, 
            string plugId, 
            string plugModel, 
            string licenseType
        )
        {
            var message = new MaterialsLicenseAllValuesMessage();

            ProtobufUtils.SafeAdd(message.LicensedPackageNameList, licensedPackageNameList);
            ProtobufUtils.SafeAdd(message.LicensedPackagesTypeList, licensedPackagesTypeList);
            ProtobufUtils.SafeAdd(message.LicensedHaspFeatureList, licensedHaspFeatureList);
            ProtobufUtils.SafeAdd(message.LicensedMaterialList, licensedMaterialList);
            ProtobufUtils.SafeAdd(message.LicensedDigitalMaterialsList, licensedDigitalMaterialsList);
            ProtobufUtils.SafeAdd(message.LicensedTrayPropertiesName, licensedTrayPropertiesName);
            message.LicensedTrayPropertiesBitMask = licensedTrayPropertiesBitMask;
            message.LicensedAdditionalHostParamsList = Utils.AssignString(licensedAdditionalHostParamsList);
            ProtobufUtils.SafeAdd(message.LicensedModesListShortName, licensedModesListShortName);
            ProtobufUtils.SafeAdd(message.LicensedModesListFullName, licensedModesListFullName);
            ProtobufUtils.SafeAdd(message.LicensedModesListTag, licensedModesListTag);
            message.HostName = Utils.AssignString(hostName);
            message.PlugId = Utils.AssignString(plugId);
            message.PlugModel = Utils.AssignString(plugModel);
            message.LicenseType = Utils.AssignString(licenseType);

            return message;
        }

        /// <summary>
        /// Converts maintenance records one by one; a null array returns an empty message.
        /// </summary>
        public static MaintenanceDataArrayMessage BuildMaintenanceDataArrayMessage(IMaintenanceData[] maintenanceDataArray)
        {
            var message = new MaintenanceDataArrayMessage();

            if (maintenanceDataArray == null)
                return message;

            ProtobufUtils.ConvertAll(message.MaintenanceDataMessages, maintenanceDataArray, (value) => BuildMaintenanceDataMessage(value));

            return message;
        }

        /// <summary>
        /// Copies a maintenance record. Action and status enums are sent as ints, start and end
        /// times become UTC Timestamps, and the JSON display text is passed through unchanged.
        /// </summary>
        public static MaintenanceDataMessage BuildMaintenanceDataMessage(IMaintenanceData maintenanceData)
        {
            var message = new MaintenanceDataMessage();

            if (maintenanceData == null)
                return message;

            message.Id = maintenanceData.Id;
            message.Action = (int)maintenanceData.Action;
            message.StartDateTime = BuildTimestamp(maintenanceData.StartDateTime);
            message.EndDateTime = BuildTimestamp(maintenanceData.EndDateTime);
            message.Status = (int)maintenanceData.Status;
            message.Alert = maintenanceData.Alert;
            message.JsonDisplayData = Utils.AssignString(maintenanceData.JsonDisplayData);

            return message;
        }

        /// <summary>
        /// FirmwareUpdateManagerProgressMessage
        /// </summary>
        public static FirmwareUpdateManagerProgressMessage BuildFirmwareUpdateManagerProgressMessage(FirmwareUpdateManagerEventArgs firmwareUpdateManagerEventArgs)
        {
            // Converts firmware update progress events; image type, package state and status enums
            // are all cast to uint.
            var message = new FirmwareUpdateManagerProgressMessage();

            if (firmwareUpdateManagerEventArgs == null)
                return message;

            message.FirmwareImageType = (uint)firmwareUpdateManagerEventArgs.ImageType;
            message.Progress = firmwareUpdateManagerEventArgs.Progress;
            message.PackageState = (uint)firmwareUpdateManagerEventArgs.PackageState;
            message.Status = (uint)firmwareUpdateManagerEventArgs.Status;
            
            return message;
        }

        /// <summary>
        /// BuildContainerInfo
        /// </summary>
        public static QuavaVio.TContainerInfo BuildContainerInfo(TContainerInfo containerInfo)
        {
            // Converts the program's TContainerInfo into the QuavaVio message of the same name.
            // There is no null check on containerInfo, and the related cartridges are added only
            // when their list is non-null.
            var message = new QuavaVio.TContainerInfo();

            message.ContainerExists = containerInfo.ContainerExists;
            message.ContainerWeight = containerInfo.ContainerWeight;
            message.ResinName = containerInfo.ResinName;
            message.ChannelIndex = containerInfo.ChannelIndex;

            if (containerInfo.RelatedCartridges != null)
            {
                foreach (var tmpRelatedCartrdige in containerInfo.RelatedCartridges)
                {
                    // Each (bay, amount) tuple becomes a TRelatedCartridge: Item1 cast to int as
                    // the bay index and Item2 as the remaining consumption.
                    message.RelatedCartridges.Add(new QuavaVio.TRelatedCartridge { BayIndex = (int)tmpRelatedCartrdige.Item1, ConsumptionRemaining = tmpRelatedCartrdige.Item2 });
                }
            }

            return message;
        }

        /// <summary>
        /// Presents the waste container as a QuavaVio container. The weight is the capacity
        /// parameter scaled by the part not yet filled: with a capacity of 2000 and
        /// WetWasteWeightInPercent 25, the result is 2000 * 75 / 100 = 1500.
        /// </summary>
        public static QuavaVio.TContainerInfo BuildWasteInfo(IWetWasteInfo wasteInfo, IParameterManager parameterManager)
        {
            var message = new QuavaVio.TContainerInfo();

            message.ContainerExists = wasteInfo.WetWasteInPlace;
            message.ContainerWeight = (parameterManager.GetIntegerValue(ParameterIDs.CURE_STATION_CAPACITY_IN_GRMS, false) * (100 - wasteInfo.WetWasteWeightInPercent) / 100); // convert percent to grms
            // The resin name is the fixed text "Waste", and ChannelIndex and RelatedCartridges are
            // left at their defaults.
            message.ResinName = "Waste";

            return message;
        }

        /// <summary>
        /// BuildPrinterConfigurationMessage
        /// </summary>
        public static QuavaVio.PrinterConfigurationMessage BuildPrinterConfigurationMessage(string hostprotocol, IList<QuavaVio.TSwHwVersion> HwSwList,
                                                                                        IList<uint> operationModesList, uint printerType, IList<string> licensedMaterials)
        {
            // The three lists are copied with identity lambdas, so each element is placed in the
            // message unchanged.
            var message = new QuavaVio.PrinterConfigurationMessage();

            message.HostPrinterProtocol = hostprotocol;
            ProtobufUtils.ConvertAll(message.HwSwList, HwSwList, (val) => val);
            ProtobufUtils.ConvertAll(message.OperationModes, operationModesList, (val) => val);
            message.PrinterType = printerType;
            ProtobufUtils.ConvertAll(message.LicensedMaterials, licensedMaterials, (val) => val);

            return message;
        }

        /// <summary>
        /// BuildCartridgeInfo
        /// </summary>
        public static QuavaVio.TCartridgeInfo BuildCartridgeInfo(TCartridgeInfo cartridgeInfo)
        {
            // Converts a TCartridgeInfo to the QuavaVio message; the cartridge index becomes
            // BayIndex and the cartridge title becomes BayPosition.
            var message = new QuavaVio.TCartridgeInfo();

            message.BayIndex = cartridgeInfo.CartridgeIndex;
            message.State = cartridgeInfo.State;
            message.MaterialName = cartridgeInfo.MaterialName;
            message.CurrentWeight = cartridgeInfo.CurrentWeight;
            message.NominalWeight = cartridgeInfo.NominalWeight;
            message.ExpirationDate = cartridgeInfo.ExpirationDate;
            message.BatchNumber = cartridgeInfo.BatchNumber;
            message.SerialNumber = cartridgeInfo.SerialNumber;
            message.BayPosition = cartridgeInfo.CartridgeTitle;

            return message;
        }

        /// <summary>
        /// BuildPrinterCurrentStatusMessage
        /// </summary>
        public static QuavaVio.PrinterCurrentStatusMessage BuildPrinterCurrentStatusMessage(uint printerState, uint lastSliceNum, QuavaVio.TContainerInfo wasteInfo,
                                                                IList<TContainerInfo> loadedModelTContainers, IList<TContainerInfo> loadedSupportTContainers, IList<TCartridgeInfo> loadedTCartridges)
        {
            // Combines the printer state, last printed slice and the already built waste container
            // with the model containers, support containers and cartridges, each converted by the
            // matching builder above.
            var message = new QuavaVio.PrinterCurrentStatusMessage
            {
                PrinterState = printerState,
                LastPrintedSlice = lastSliceNum,
                WasteContainer = wasteInfo,
            };

            ProtobufUtils.ConvertAll(message.ModelContainers, loadedModelTContainers, (value) => BuildContainerInfo((value)));
            ProtobufUtils.ConvertAll(message.SupportContainers, loadedSupportTContainers, (value) => BuildContainerInfo((value)));
            ProtobufUtils.ConvertAll(message.Cartridges, loadedTCartridges, (value) => BuildCartridgeInfo((value)));

            return message;
        }

        /// <summary>
        /// RemoteSessionAllActiveRepresentatives
        /// </summary>
        public static RemoteSessionAllActiveRepresentatives BuildRemoteSessionAllActiveRepresentatives((IEnumerable<IRepresentativeInfo>, RemoteSessionResponseCode) repsListResult)
        {
            // The response code is set before the null check, so it is sent even when no
            // representatives list came back.
            RemoteSessionAllActiveRepresentatives message = new RemoteSessionAllActiveRepresentatives();
            message.ResponseCode = new RemoteSessionResponseCodeMessage { ResponseCode = (int)repsListResult.Item2 };
            if (repsListResult.Item1 == null)
                return message;

            ProtobufUtils.ConvertAll(message.RemoteSessionRepresentativeInfoArray, repsListResult.Item1, (value) => BuildRemoteSessionRepresentativeInfo(value));

            return message;
        }

        /// <summary>
        /// BuildRemoteSessionRepresentativeInfo
        /// </summary>
        public static RemoteSessionRepresentativeInfo BuildRemoteSessionRepresentativeInfo(IRepresentativeInfo rep)
        {
            // Copies a representative's id and display name; rep must not be null.
            RemoteSessionRepresentativeInfo message = new RemoteSessionRepresentativeInfo()
            {
                Id = rep.Id,
                Name = rep.DisplayName,
            };

            return message;
        }

        /// <summary>
        /// BuildBitDataList
        /// </summary>
        public static BitDataList BuildBitDataListMessage((IGlobalTestId, string)[] bitDataList)
        {
            // Converts (test id, test name) pairs one by one with BuildBitData; a null array
            // returns an empty message.
            var bitDataListResponse = new BitDataList();
            if (bitDataList == null)
                return bitDataListResponse;
            ProtobufUtils.ConvertAll(bitDataListResponse.BitDataArray, bitDataList, (value) => BuildBitData(value));
            return bitDataListResponse;
        }

        /// <summary>
        /// BuildBitData
        /// </summary>
        public static BitData BuildBitData((IGlobalTestId, string) bitData)
        {
            // The test id goes through BuildGlobalTestId, which handles a null id, and Item2
            // becomes the test name.
            var bitDataResponse = new BitData();
            bitDataResponse.GlobalTestId = BuildGlobalTestId(bitData.Item1);
            bitDataResponse.TestName = Utils.AssignString(bitData.Item2);
            return bitDataResponse;
        }

        /// <summary>
        /// BuildGlobalTestId
        /// </summary>
        public static GlobalTestId BuildGlobalTestId(IGlobalTestId globalTestId)
        {
            // A null id gives a default message; otherwise the group, test and step ids are
            // copied.
            if(globalTestId == null)
                return new GlobalTestId();
            var globalTestIdMsg = new GlobalTestId()
            {
                GroupId = globalTestId.GroupId,
                TestId = globalTestId.TestId,
                StepId = globalTestId.StepId,
            };
            return globalTestIdMsg;
        }

        /// <summary>
        /// BuildBitResultList
        /// </summary>
        public static BitResultList BuildBitResultListMessage(IBitResult[] bitResults)
        {
            // Converts built-in test results one by one; a null array returns an empty message.
            var bitResultList = new BitResultList();
            if (bitResults == null)
                return bitResultList;
            ProtobufUtils.ConvertAll(bitResultList.BitResultArray, bitResults, (value) => BuildBitResult(value));
            return bitResultList;
        }

        /// <summary>
        /// BuildBitResult
        /// </summary>
        public static BitResult BuildBitResult(IBitResult bitResult)
        {
            // Copies a result's test name and status text; bitResult must not be null.
            var bitResultResult = new BitResult()
            {
                TestName = Utils.AssignString(bitResult.TestName),
                Status = Utils.AssignString(bitResult.Status),
            };
            return bitResultResult;
        }

        /// <summary>
        /// BuildBitPreconditions
        /// </summary>
        public static BitPreconditions BuildBitPreconditionsMessage(IBitPreconditions bitPreconditions)
        {
            // Copies the front-door-opened precondition; bitPreconditions must not be null.
            var bitPreconditionsResult = new BitPreconditions()
            {
                FrontDoorOpened = bitPreconditions.FrontDoorOpened
            };
            return bitPreconditionsResult;
        }

        /// <summary>
        /// BuildConnectivityDataMessage
        /// </summary>
        public static ConnectivityDataMessage BuildConnectivityDataMessage(IConnectivityInfo connectivityInfo)
        {
            // Copies the connectivity fields as they come from the source: commissioning and
            // certificate status, gateway address, name and timestamp, MT-Connect agent status and
            // printer connection status and start time. A null input returns a default message.
            var connectivityInfoData = new ConnectivityDataMessage();

            if (connectivityInfo == null)
                return connectivityInfoData;

            connectivityInfoData.CommissioningStatus = connectivityInfo.commissioningStatus;
            connectivityInfoData.CertificatesStatus = connectivityInfo.certificatesStatus;
            connectivityInfoData.GatewayIPAddress = connectivityInfo.gatewayIPAddress;
            connectivityInfoData.GatewayComputerName = connectivityInfo.gatewayComputerName;
            connectivityInfoData.MTConnectAgentStatus = connectivityInfo.MTConnectAgentStatus;
            connectivityInfoData.GatewayTimestamp = connectivityInfo.gatewayTimestamp;
            connectivityInfoData.PrinterConnectivityStatus = connectivityInfo.printerConnectivityStatus;
            connectivityInfoData.PrinterConnectedSince = connectivityInfo.printerConnectedSince;

            return connectivityInfoData;
        }
    }
}
