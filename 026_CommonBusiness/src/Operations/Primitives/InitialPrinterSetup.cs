/*
 * Records the outcome of one stage of the initial printer setup wizard and publishes it to the
 * operation's maintenance data. Initialize creates a shared result object if none exists yet.
 * DoWork marks the stage results according to the configured WizardStage and posts the object, and
 * Uninitialize discards it after the first-stage failure. Because the result object is static,
 * stages run by different instances and sequences fill the same object until it is reset. Reaching
 * the final stage also clears the wizard-enable flag and its warning alert.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Common.Business.Cleaning.Sequences;
using Common.Business.Interfaces;
using Common.Business.Interfaces.Configuration.Operation;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Interfaces.Managers;
using Common.Business.Interfaces.Operations;
using Common.Business.Models;
using Common.Control.Managers;
using Common.Hardware.Interfaces.Printer;
using Common.Services;
using Common.Services.Errors;
using Common.Services.Interfaces.Errors;
using Jaldetia.Common.Utilities.Logging;
using static Jaldetia.Common.Utilities.Logging.Logger;
using static Common.Services.ParameterIDs;

namespace Common.Business.Operations.Primitives
{
    public class InitialPrinterSetup : Primitive, IInitialPrinterSetup
    {
        /// <summary>
        /// Shared by every instance in the process, so results from an earlier stage remain when a
        /// later stage runs; only Uninitialize for the first-stage failure sets it back to null.
        /// </summary>
        private static InitialPrinterSetupMaintenanceData _initialPrinterSetupMaintenanceData;

        public InitialPrinterSetupWizardStage WizardStage { get; }

        public InitialPrinterSetup(IInitialPrinterSetupConfiguration configuration, IPrinter printer, IErrorHandler errorHandler, IParameterManager parameterManager)
            : base(OperationPrimitive.InitialPrinterSetup, configuration, printer, errorHandler, parameterManager)
        {
            if (configuration == null)
                throw new ArgumentNullException(nameof(configuration));

            if (!configuration.IsValid)
                throw new ArgumentOutOfRangeException(nameof(configuration));

            // Fixed at construction; it chooses both the branch in DoWork and whether Uninitialize
            // resets the shared data.
            WizardStage = configuration.WizardStage;
        }

        public override void Initialize(string sequenceName, Guid guid, CancellationToken cancellationToken,
            IMaintenanceOperationData maintenanceOperationData, IErrorStatus errorStatus = null)
        {
            base.Initialize(sequenceName, guid, cancellationToken, maintenanceOperationData, errorStatus);
            // Creates the shared data only when none exists, so a later stage keeps the sequence
            // name, guid and printer times captured when it was first created.
            CreateInitialPrinterSetupMaintenanceDataIfNotExists(sequenceName, guid);
        }

        public override void Uninitialize(bool cancelled)
        {
            base.Uninitialize(cancelled);
            // For the first-stage failure the shared data is dropped and then posted, which sets
            // the maintenance data's setup entry to null. Other stages leave the data in place for
            // the next run.
            if (WizardStage == InitialPrinterSetupWizardStage.Stage_1_VacuumSensorsCalibrationFailed)
            {
                _initialPrinterSetupMaintenanceData = null;
                PostResults();
            }
        }

        protected override async Task<bool> DoWork(CancellationToken cancellationToken)
        {
            try
            {
                Logger.Log(LogLevel.Debug, $"Running {DisplayName} ");
                var result = await Task.Run(() =>
                {
                    Logger.Log(LogLevel.Debug, $"InitialPrinterSetupWizard {WizardStage} stage.");

                    switch (WizardStage)
                    {
                        case InitialPrinterSetupWizardStage.Stage_1_VacuumSensorsCalibrationFailed:
                            // Results are written only when the data and its result object exist;
                            // PostResults runs either way.
                            if (_initialPrinterSetupMaintenanceData?.InitialPrinterSetupWizardResult != null)
                                _initialPrinterSetupMaintenanceData.InitialPrinterSetupWizardResult.VacuumSensorsCalibrationResult = InitialPrinterSetupWizardStatus.Failed;
                            PostResults();
                            break;

                        case InitialPrinterSetupWizardStage.Stage_2_HeadFillingCalibrationFailed:
                            if (_initialPrinterSetupMaintenanceData?.InitialPrinterSetupWizardResult != null)
                            {
                                // Reaching the head-filling stage implies the vacuum calibration
                                // passed, so that result is set to Succeeded along with the
                                // failure.
                                _initialPrinterSetupMaintenanceData.InitialPrinterSetupWizardResult.VacuumSensorsCalibrationResult = InitialPrinterSetupWizardStatus.Succeeded;
                                _initialPrinterSetupMaintenanceData.InitialPrinterSetupWizardResult.HeadFillingCalibrationResult = InitialPrinterSetupWizardStatus.Failed;
                            }
                            PostResults();
                            break;

                        case InitialPrinterSetupWizardStage.Stage_3_AllSucceeded:
                            // The enable flag is cleared before results are posted, and it is
                            // cleared even when the result object is missing.
                            ResetFlagInDB();
                            if (_initialPrinterSetupMaintenanceData?.InitialPrinterSetupWizardResult != null)
                            {
                                _initialPrinterSetupMaintenanceData.InitialPrinterSetupWizardResult.VacuumSensorsCalibrationResult = InitialPrinterSetupWizardStatus.Succeeded;
                                _initialPrinterSetupMaintenanceData.InitialPrinterSetupWizardResult.HeadFillingCalibrationResult = InitialPrinterSetupWizardStatus.Succeeded;
                                _initialPrinterSetupMaintenanceData.InitialPrinterSetupWizardResult.PrintHeadSerialNumbersSaveResult = InitialPrinterSetupWizardStatus.Succeeded;
                            }
                            PostResults();
                            break;
                    }
                    // Any stage, including values not listed above, yields true; only an exception
                    // makes DoWork return false.
                    return true;
                }, cancellationToken);
                return result;
            }
            catch (Exception e)
            {
                Log(LogLevel.Error, $"Exception thrown during {DisplayName}");
                Log(e);
                return false;
            }
        }
        
        /// <summary>
        /// Clears the wizard flag in three places: the stored parameter, the printer's environment
        /// settings when they are present, and the warning alert when an error manager is
        /// available.
        /// </summary>
        private void ResetFlagInDB()
        {
            var flagResetValue = false;

            // Update critical setting
            ParameterManager.SetValue(IsInitialPrinterSetupWizardEnable, flagResetValue);

            // Update periphery
            if (Printer.EnvironmentSettingsInfo != null)
                Printer.EnvironmentSettingsInfo.IsInitialPrinterSetupWizardEnable = flagResetValue;

            // Clear the alert
            ParameterManager.ErrorManagerReference?.ClearWarningAlert(CycloneErrorsAlerts.InitialPrinterSetupWizardNeededWarning.Code);
        }

        private void CreateInitialPrinterSetupMaintenanceDataIfNotExists(string sequenceName, Guid guid)
        {
            if (_initialPrinterSetupMaintenanceData == null)
                _initialPrinterSetupMaintenanceData = new InitialPrinterSetupMaintenanceData(sequenceName, guid, Printer.PrintTime, Printer.OnTime);
        }

        private void PostResults()
        {
            // Called after each change, so the operation's maintenance data reflects the current
            // shared object, or null after a reset.
            MaintenanceOperationData.InitialPrinterSetupMaintenanceData = _initialPrinterSetupMaintenanceData;
        }
    }
}
