/*
 * Runs one stage of a platter (tray) height adjustment wizard per instance, with the stage fixed
 * by the configuration at construction. Initialize prepares state for that stage, DoWork runs the
 * stage's action on a worker thread, and Uninitialize undoes what Initialize set up. Stages share
 * state in two places: the print manager's tray-height properties (platter position, thresholds,
 * measurement-OK and finished flags), and a static maintenance-data object that is created on the
 * first Initialize and dropped when an Initialize stage is uninitialized. After changes, that
 * object is posted to the base class's maintenance operation data.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Common.Business.Interfaces;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Interfaces.Managers;
using Common.Business.Interfaces.Operations;
using Common.DataAccess.Interfaces;
using Common.Hardware.Interfaces.Printer;
using Common.Services;
using Common.Services.Interfaces.Errors;
using Newtonsoft.Json;
using Jaldetia.Common.Utilities.Logging;
using Common.Business.Models;

namespace Common.Business.Operations.Primitives
{
    public class TrayHeightAdjustment : Primitive, ITrayHeightAdjustment
    {
        #region Private Members
        /// <summary>
        /// Static, so every instance (one per wizard stage) reads and writes the same object; it is
        /// only created when null and only cleared by Uninitialize of an Initialize or
        /// Initialize_ZStartCalibration stage.
        /// </summary>
        private static TrayHeightAdjustmentMaintenanceData _trayHeightAdjustmentMaintenanceData = null;
        private readonly IPrintManager _printManager;
        /// <summary>
        /// True only while DoWork writes the print manager's platter position in the
        /// FixPlatterPosition stage, so OnPrintManagerPropertyChanged does not copy that write back
        /// into PlatterPosition.
        /// </summary>
        private bool _isFixPlatterPositionStageActive = false;
        /// <summary>
        /// Step added to the platter position in the two AddOneStepUp stages; Initialize reads it
        /// from a stage-specific parameter, and it stays zero for other stages.
        /// </summary>
        private int _addOneStepUpOffset = 0;
        #endregion

        #region Public Members

        /// <summary>
        /// Fixed for the instance's lifetime; every branch in Initialize, DoWork and Uninitialize
        /// keys off it.
        /// </summary>
        public TrayHeightAdjustmentWizardStage WizardStage { get; }

        /// <summary>
        /// Read by the EnterMeasuredModelHeight stage and scaled by 1000 there; Initialize and
        /// Uninitialize of that stage reset it to -1.
        /// </summary>
        public float MeasuredModelHeight { get; set; }

        /// <summary>
        /// Target position for the FixPlatterPosition stage; the PropertyChanged handler keeps it
        /// in step with the print manager's value, and DoWork clamps it between the min and max
        /// thresholds.
        /// </summary>
        public int PlatterPosition { get; set; }
        #endregion

        #region Constructor
        public TrayHeightAdjustment(ITrayHeightAdjustmentConfiguration configuration, IPrinter printer, IErrorHandler errorHandler, IParameterManager parameterManager, IPrintManager printManager) : base(OperationPrimitive.TrayHeightAdjustment, configuration, printer, errorHandler, parameterManager)
        {
            // Rejects a null or invalid configuration and a null print manager before anything is
            // stored.
            if (configuration == null) throw new ArgumentNullException(nameof(configuration));
            if (!configuration.IsValid) throw new ArgumentOutOfRangeException(nameof(configuration));
            if (printManager == null) throw new ArgumentNullException(nameof(printManager));

            _printManager = printManager;
            WizardStage = configuration.WizardStage;
        }
        #endregion

        public override void Initialize(string sequenceName, Guid guid, CancellationToken cancellationToken, IMaintenanceOperationData maintenanceOperationData, IErrorStatus errorStatus = null)
        {
            base.Initialize(sequenceName, guid, cancellationToken, maintenanceOperationData);

            // Must follow base.Initialize and come before the stage branches, because Init and the
            // stage logic post this shared object.
            CreateTrayHeightAdjustmentMaintenanceDataIfNotExists(sequenceName, guid);

            if (WizardStage == TrayHeightAdjustmentWizardStage.Initialize)
            {
                // Only the Initialize stage resets here; ReInitialize and
                // Initialize_ZStartCalibration run Init from DoWork instead.
                Init(WizardStage);
            }
            else if (WizardStage == TrayHeightAdjustmentWizardStage.EnterMeasuredModelHeight)
            {
                // Reset to -1 until the caller sets the measured value before DoWork.
                MeasuredModelHeight = -1;
            }
            else if (WizardStage == TrayHeightAdjustmentWizardStage.FixPlatterPosition)
            {
                PlatterPosition = 0;
                // Removed again in Uninitialize of the same stage; otherwise the print manager
                // would keep referencing this instance and keep invoking the handler.
                _printManager.PropertyChanged += OnPrintManagerPropertyChanged;
            }
            else if (WizardStage == TrayHeightAdjustmentWizardStage.AddOneStepUpForPlatterPosition)
            {
                _addOneStepUpOffset = ParameterManager.GetIntegerValue(ParameterIDs.TrayHeightAdjustment_AddOneStepUpForPlatterPositionOffset); ;
            }
            else if (WizardStage == TrayHeightAdjustmentWizardStage.AddOneStepUpForPlatterPosition_ZStartCalibration)
            {
                _addOneStepUpOffset = ParameterManager.GetIntegerValue(ParameterIDs.ZStartCalibration_AddOneStepUpForPlatterPositionOffset);
            }
        }

        /// <summary>
        /// Resets the print manager's tray-height state and seeds the shared maintenance data. For
        /// Initialize_ZStartCalibration the platter position starts at the PlatterPosition
        /// parameter's default and the measurement counts as OK; for every other stage the position
        /// is zero and the flag false. The three thresholds are set to zero in both cases.
        /// </summary>
        private void Init(TrayHeightAdjustmentWizardStage wizardStage)
        {
            //Reset variables
            _printManager.PlatterMovementCancelled = false;
            _printManager.SuccessfullyFinishedTrayHeightAdjustment = false;
            if (wizardStage == TrayHeightAdjustmentWizardStage.Initialize_ZStartCalibration)
            {
                _printManager.PlatterPositionTrayHeightAdjustment = ((IIntegerParameter)ParameterManager.GetParameter(ParameterIDs.PlatterPosition)).DefaultValue;
                _printManager.IsMeasurementOKTrayHeightAdjustment = true; //to enable the Z start calibration ML results
            }
            else
            {
                _printManager.PlatterPositionTrayHeightAdjustment = 0;
                _printManager.IsMeasurementOKTrayHeightAdjustment = false;
            }
            _printManager.MaxThresholdPlatterPositionTrayHeightAdjustment = 0;
            _printManager.MaxFinalThresholdPlatterPositionTrayHeightAdjustment = 0;
            _printManager.MinThresholdPlatterPositionTrayHeightAdjustment = 0;
            //keep the roller rotations pulses counter value before initialization
            _printManager.KeepRollerRotationsCounterBeforeTrayMoving();

            //prepare maintenance data
            if (_trayHeightAdjustmentMaintenanceData != null && _trayHeightAdjustmentMaintenanceData.TrayHeightAdjustmentWizardData != null)
            {
                // Z-start calibration records the current parameter value as the original, caps at
                // the parameter's declared maximum, and shows a start Z derived from the default
                // position just set.
                if (wizardStage == TrayHeightAdjustmentWizardStage.Initialize_ZStartCalibration)
                {
                    _trayHeightAdjustmentMaintenanceData.TrayHeightAdjustmentWizardData.OriginalPlatterPositionValue = ParameterManager.GetIntegerValue(ParameterIDs.PlatterPosition);
                    _trayHeightAdjustmentMaintenanceData.TrayHeightAdjustmentWizardData.MaxPlatterPositionValue = ((IIntegerParameter)ParameterManager.GetParameter(ParameterIDs.PlatterPosition)).MaxValue;
                    //preset start Z Position as 0 (since in calibration we deny enterning new value manually - for this wizard)
                    _trayHeightAdjustmentMaintenanceData.TrayHeightAdjustmentWizardData.PlatterPositionValue = GetNewStartZPositionValueToDisplayInSolvatoGui();
                }
                else
                {
                    // For the other stages, the current PlatterPosition parameter value becomes
                    // the cap that the AddOneStepUp stage will not exceed.
                    _trayHeightAdjustmentMaintenanceData.TrayHeightAdjustmentWizardData.MaxPlatterPositionValue = ParameterManager.GetIntegerValue(ParameterIDs.PlatterPosition);
                }

                // Posted only when the shared data and its wizard data exist; otherwise nothing is
                // posted.
                PostMaintenanceData();
            }
        }

        public override void Uninitialize(bool cancelled)
        {
            base.Uninitialize(cancelled);

            // Only Initialize stages tear down shared state, so later stages of the same wizard
            // keep the values set earlier.
            if (WizardStage == TrayHeightAdjustmentWizardStage.Initialize || WizardStage == TrayHeightAdjustmentWizardStage.Initialize_ZStartCalibration)
            {
                //Reset variables
                _printManager.PlatterMovementCancelled = false;
                _printManager.SuccessfullyFinishedTrayHeightAdjustment = false;
                _printManager.PlatterPositionTrayHeightAdjustment = 0;
                _printManager.IsMeasurementOKTrayHeightAdjustment = false;
                _printManager.MaxThresholdPlatterPositionTrayHeightAdjustment = 0;
                _printManager.MaxFinalThresholdPlatterPositionTrayHeightAdjustment = 0;
                _printManager.MinThresholdPlatterPositionTrayHeightAdjustment = 0;

                //prepare maintenance data
                _trayHeightAdjustmentMaintenanceData = null;
                // Posts null because the shared field was just cleared; the next Initialize then
                // creates a fresh object.
                PostMaintenanceData();
            }
            else if (WizardStage == TrayHeightAdjustmentWizardStage.FixPlatterPosition)
            {
                PlatterPosition = 0;
                // Matches the subscription made in Initialize for this stage.
                _printManager.PropertyChanged -= OnPrintManagerPropertyChanged;
            }
            else if (WizardStage == TrayHeightAdjustmentWizardStage.EnterMeasuredModelHeight)
            {
                MeasuredModelHeight = -1;
            }
        }

        /// <summary>
        /// Copies the print manager's platter position into PlatterPosition and the maintenance
        /// data, only for the FixPlatterPosition stage and only when the change did not come from
        /// that stage's own DoWork.
        /// </summary>
        private void OnPrintManagerPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "PlatterPositionTrayHeightAdjustment")
            {
                if (WizardStage == TrayHeightAdjustmentWizardStage.FixPlatterPosition && !_isFixPlatterPositionStageActive)
                {
                    Logger.Log(LogLevel.Info, $"Received new PlatterPositionTrayHeightAdjustment value: {_printManager.PlatterPositionTrayHeightAdjustment}");
                    PlatterPosition = (int)_printManager.PlatterPositionTrayHeightAdjustment;

                    //maintenance data update
                    if (_trayHeightAdjustmentMaintenanceData != null && _trayHeightAdjustmentMaintenanceData.TrayHeightAdjustmentWizardData != null)
                    {
                        _trayHeightAdjustmentMaintenanceData.TrayHeightAdjustmentWizardData.PlatterPositionValue = PlatterPosition;
                        PostMaintenanceData();
                    }
                }
            }
        }

        /// <summary>
        /// Runs the stage's action on a thread-pool task. Returns false if any step throws,
        /// including the cancellation raised when the token is already cancelled before Task.Run
        /// starts the delegate. Otherwise it returns true, even when a stage only logged a warning
        /// or error.
        /// </summary>
        protected override async Task<bool> DoWork(CancellationToken cancellationToken)
        {
            try
            {
                Logger.Log(LogLevel.Info, $"Running { DisplayName } ");

                // Do all actions asynchronously
                await Task.Run(() =>
                {
                    Logger.Log(LogLevel.Info, $"TrayHeightAdjustment: {WizardStage} stage.");
                    switch (WizardStage)
                    {
                        //changes platter position according to instruction from devops, signals would take place in getstaggeredlayerdata.cc in fw
                        case TrayHeightAdjustmentWizardStage.Initialize:
                            // The reset for this stage already happened in Initialize, so nothing
                            // is left to do.
                            break;
                        case TrayHeightAdjustmentWizardStage.ReInitialize:
                        case TrayHeightAdjustmentWizardStage.Initialize_ZStartCalibration:
                            Init(WizardStage);
                            break;
                        //user submits measured model height value
                        case TrayHeightAdjustmentWizardStage.EnterMeasuredModelHeight:
                            var originalPlatterPositionValue = ParameterManager.GetIntegerValue(ParameterIDs.PlatterPosition);
                            var modelHeightOffset = ParameterManager.GetIntegerValue(ParameterIDs.TrayHeightAdjustment_ModelHeightOffset);
                            var platterPositionMaxThresholdOffset = ParameterManager.GetIntegerValue(ParameterIDs.TrayHeightAdjustment_PlatterPositionMaxThresholdOffset);
                            var platterPositionMaxFinalThresholdOffset = ParameterManager.GetIntegerValue(ParameterIDs.TrayHeightAdjustment_PlatterPositionFinalMaxThresholdOffset);

                            // Example: original position 50000, model height offset 200 and
                            // measured height 12.5 (12500 after scaling and truncation) give 50000
                            // - 200 - 12500 = 37300, which also becomes the min threshold below.
                            _printManager.PlatterPositionTrayHeightAdjustment = originalPlatterPositionValue - modelHeightOffset - (int)(MeasuredModelHeight * 1000);
                            // With a max threshold offset of 1000 the same numbers give 50000 -
                            // 12500 + 1000 = 38500; the final max threshold applies its own offset
                            // the same way.
                            _printManager.MaxThresholdPlatterPositionTrayHeightAdjustment = originalPlatterPositionValue - (int)(MeasuredModelHeight * 1000) + platterPositionMaxThresholdOffset;
                            _printManager.MaxFinalThresholdPlatterPositionTrayHeightAdjustment = originalPlatterPositionValue - (int)(MeasuredModelHeight * 1000) + platterPositionMaxFinalThresholdOffset;
                            _printManager.MinThresholdPlatterPositionTrayHeightAdjustment = (int)_printManager.PlatterPositionTrayHeightAdjustment;
                            _printManager.IsMeasurementOKTrayHeightAdjustment = true;
                            break;
                        //user fixes platter position height
                        case TrayHeightAdjustmentWizardStage.FixPlatterPosition:
                            // Suppresses the handler while this stage writes the clamped value
                            // below.
                            _isFixPlatterPositionStageActive = true;
                            // Clamps to the thresholds. Example with min 37300 and max 38500: a
                            // requested 39000 becomes 38500 and 37000 becomes 37300, and both
                            // clear the measurement-OK flag; 38000 is applied unchanged.
                            if (PlatterPosition > _printManager.MaxThresholdPlatterPositionTrayHeightAdjustment)
                            {
                                _printManager.PlatterPositionTrayHeightAdjustment = _printManager.MaxThresholdPlatterPositionTrayHeightAdjustment;
                                _printManager.IsMeasurementOKTrayHeightAdjustment = false;
                                Logger.Log(LogLevel.Warn, $"{DisplayName}-{WizardStage}: Warning - max threshold for platter position was reached (= {_printManager.PlatterPositionTrayHeightAdjustment}). The platter height is still not adjusted. Try to measure model height again...");
                            }
                            else if (PlatterPosition < _printManager.MinThresholdPlatterPositionTrayHeightAdjustment)
                            {
                                _printManager.PlatterPositionTrayHeightAdjustment = _printManager.MinThresholdPlatterPositionTrayHeightAdjustment;
                                _printManager.IsMeasurementOKTrayHeightAdjustment = false;
                                Logger.Log(LogLevel.Warn, $"{DisplayName}-{WizardStage}: Warning - min threshold for platter position was reached (= {_printManager.PlatterPositionTrayHeightAdjustment}). The platter height is still not adjusted. Try to measure model height again...");
                            }
                            else
                            {
                                _printManager.PlatterPositionTrayHeightAdjustment = PlatterPosition;
                            }
                            _isFixPlatterPositionStageActive = false;
                            break;

                        //In case no Roller Movement Indication occurres within 30 seconds, we add one-step-up to ask for another measurement
                        case TrayHeightAdjustmentWizardStage.AddOneStepUpForPlatterPosition:
                            if (_trayHeightAdjustmentMaintenanceData != null && _trayHeightAdjustmentMaintenanceData.TrayHeightAdjustmentWizardData != null)
                            {
                                //check if max platter position has not been met - otherwise, we won't be able to add one-step-up
                                if ((_printManager.PlatterPositionTrayHeightAdjustment + _addOneStepUpOffset) > _printManager.MaxThresholdPlatterPositionTrayHeightAdjustment
                                    && (_printManager.PlatterPositionTrayHeightAdjustment + _addOneStepUpOffset) <= _trayHeightAdjustmentMaintenanceData.TrayHeightAdjustmentWizardData.MaxPlatterPositionValue)
                                {
                                    _printManager.PlatterPositionTrayHeightAdjustment = _printManager.MaxThresholdPlatterPositionTrayHeightAdjustment;
                                    _printManager.IsMeasurementOKTrayHeightAdjustment = false;
                                    Logger.Log(LogLevel.Warn, $"{DisplayName}-{WizardStage}: Warning - max threshold for platter position was reached (= {_printManager.PlatterPositionTrayHeightAdjustment}). No Roller Movement indication received. Try to measure model height again...");
                                }
                                else if ((_printManager.PlatterPositionTrayHeightAdjustment + _addOneStepUpOffset) <= _printManager.MaxThresholdPlatterPositionTrayHeightAdjustment
                                    && (_printManager.PlatterPositionTrayHeightAdjustment + _addOneStepUpOffset) <= _trayHeightAdjustmentMaintenanceData.TrayHeightAdjustmentWizardData.MaxPlatterPositionValue)
                                {
                                    _printManager.PlatterPositionTrayHeightAdjustment = _printManager.PlatterPositionTrayHeightAdjustment + _addOneStepUpOffset;
                                }
                                else
                                {
                                    _printManager.PlatterPositionTrayHeightAdjustment = _trayHeightAdjustmentMaintenanceData.TrayHeightAdjustmentWizardData.MaxPlatterPositionValue;
                                    _printManager.IsMeasurementOKTrayHeightAdjustment = false;
                                    Logger.Log(LogLevel.Warn, $"{DisplayName}-{WizardStage}: Warning - max platter position was reached (= {_printManager.PlatterPositionTrayHeightAdjustment}). No roller movement indication received. Try to measure model height again...");
                                }
                            }
                            else
                            {
                                // Without the shared wizard data there is no cap to check against,
                                // so the position is left unchanged and DoWork still returns true.
                                Logger.Log(LogLevel.Error, $"{DisplayName}-{WizardStage}: Error - no TrayHeightAdjustmentWizardData is defined. Cannot proceed.");
                            }
                            break;
                        //In case no Roller Movement Indication occurres within 30 seconds, we add one-step-up to ask for another measurement
                        case TrayHeightAdjustmentWizardStage.AddOneStepUpForPlatterPosition_ZStartCalibration:
                            if (_trayHeightAdjustmentMaintenanceData != null && _trayHeightAdjustmentMaintenanceData.TrayHeightAdjustmentWizardData != null)
                            {
                                // The Z-start variant ignores the thresholds and only caps at the
                                // maximum position value recorded by Init.
                                if ((_printManager.PlatterPositionTrayHeightAdjustment + _addOneStepUpOffset) <= _trayHeightAdjustmentMaintenanceData.TrayHeightAdjustmentWizardData.MaxPlatterPositionValue)
                                {
                                    _printManager.PlatterPositionTrayHeightAdjustment += _addOneStepUpOffset;
                                }
                                else
                                {
                                    _printManager.PlatterPositionTrayHeightAdjustment = _trayHeightAdjustmentMaintenanceData.TrayHeightAdjustmentWizardData.MaxPlatterPositionValue;
                                    _printManager.IsMeasurementOKTrayHeightAdjustment = false;
                                    Logger.Log(LogLevel.Warn, $"{DisplayName}-{WizardStage}: Warning - max platter position was reached (= {_printManager.PlatterPositionTrayHeightAdjustment}). No roller movement indication received. Wizard failed.");
                                }

                                //maintenance data update
                                _trayHeightAdjustmentMaintenanceData.TrayHeightAdjustmentWizardData.PlatterPositionValue = GetNewStartZPositionValueToDisplayInSolvatoGui();
                                // Posts the start Z value refreshed just above from the new
                                // platter position.
                                PostMaintenanceData();
                            }
                            else
                            {
                                Logger.Log(LogLevel.Error, $"{DisplayName}-{WizardStage}: Error - no TrayHeightAdjustmentWizardData is defined. Cannot proceed.");
                            }
                            break;
                        case TrayHeightAdjustmentWizardStage.SuccessfullyFinished:
                            // Only sets the print manager flag; Init and Uninitialize of an
                            // Initialize stage clear it again.
                            _printManager.SuccessfullyFinishedTrayHeightAdjustment = true;
                            break;
                        //after job ends, return Platter to original position
                        case TrayHeightAdjustmentWizardStage.ReturnOriginalPlatterPosition:
                            // Restores the start Z position through the print manager; the Z-start
                            // variant below takes no action.
                            _printManager.ReturnOriginalStartZPlatterPosition();
                            break;
                        case TrayHeightAdjustmentWizardStage.ReturnOriginalPlatterPosition_ZStartCalibration:
                            break;
                        //after tray height calibration, adds a PlatterPos offset in CC
                        case TrayHeightAdjustmentWizardStage.UpdateJobNextSliceZAxis:
                            // Each of these update stages delegates entirely to the print manager.
                            _printManager.UpdatePrintJobDataAfterTrayHeightAdjustment();
                            break;
                        case TrayHeightAdjustmentWizardStage.UpdateStartZPlatterPosition:
                            _printManager.UpdateStartZPlatterPositionAfterTrayHeightAdjustment();
                            break;
                        case TrayHeightAdjustmentWizardStage.UpdateStartZPlatterPosition_ZStartCalibration:
                            _printManager.UpdateStartZPlatterPositionAfterZStartCalibration();
                            break;
                    }

                }, cancellationToken);
            }
            catch (Exception ex)
            {
                // Logs and swallows the exception, so the caller sees failure only as a false
                // result.
                Logger.Log(LogLevel.Error, $"Exception thrown during {DisplayName}");
                Logger.Log(ex);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Start Z shown in the maintenance data is the current platter position minus the Z-start
        /// offset parameter, floored at zero. Example: 40000 with offset 1500 gives 38500; an
        /// offset of 45000 would give -5000, which is logged and replaced by 0.
        /// </summary>
        private int GetNewStartZPositionValueToDisplayInSolvatoGui()
        {
            var zStartCalibrationStartZPositionOffset = ParameterManager.GetIntegerValue(ParameterIDs.ZStartCalibration_StartZPositionOffset);
            var newStartZPositiontoSet = (int)_printManager.PlatterPositionTrayHeightAdjustment - zStartCalibrationStartZPositionOffset;

            //handle negative value (very unlikely)
            if (newStartZPositiontoSet < 0)
            {
                Logger.Log(LogLevel.Error, $"New Start Z Position (PreprintPlatterPosition) is negative: {newStartZPositiontoSet}. PlatterPositionTrayHeightAdjustment = {_printManager.PlatterPositionTrayHeightAdjustment}.");
                return 0;
            }

            return newStartZPositiontoSet;
        }

        private void CreateTrayHeightAdjustmentMaintenanceDataIfNotExists(string sequenceName, Guid guid)
        {
            // Only the first Initialize after a reset creates the object, capturing the sequence
            // name, the guid and the printer's print and on times at that moment.
            if (_trayHeightAdjustmentMaintenanceData == null)
                _trayHeightAdjustmentMaintenanceData = new TrayHeightAdjustmentMaintenanceData(sequenceName, guid, Printer.PrintTime, Printer.OnTime);
        }

        private void PostMaintenanceData()
        {
            // Assigns the shared object, or null after a reset, to the operation's maintenance
            // data.
            MaintenanceOperationData.TrayHeightAdjustmentMaintenanceData = _trayHeightAdjustmentMaintenanceData;
        }
    }
}
