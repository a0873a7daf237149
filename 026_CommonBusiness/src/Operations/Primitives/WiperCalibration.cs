/*
 * Runs one stage of the wiper contact angle calibration, chosen by configuration, against the
 * stored contact angle parameter. Init saves the current angle on the print manager and writes the
 * configured angle. Decrease and Increase step the stored angle by the configured amount. These
 * three check the result against the parameter's limits and tell the printer whether calibration
 * is valid. Validate compares the stored angle with a threshold and records the outcome, and
 * Restore writes back the angle that Init saved. The stages share state through the parameter
 * store and PrintManager.WiperContactAngleValue, so Restore returns to the value saved by the last
 * Init.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Interfaces.Managers;
using Common.Business.Interfaces.Operations;
using Common.DataAccess.Interfaces;
using Common.Hardware.Interfaces.Printer;
using Common.Services;
using Common.Services.Errors;
using Common.Services.Interfaces.Errors;
using Jaldetia.Common.Utilities.Helpers;
using Jaldetia.Common.Utilities.Logging;

namespace Common.Business.Operations.Primitives
{
    public class WiperCalibration : Primitive, IWiperCalibration
    {
        #region Fields

        private readonly IParameterManager _parameterManager;
        private readonly IPrinter _printer;
        private readonly IPrintManager _printManager;
        /// <summary>
        /// Fixed at construction, so one instance always runs the same stage.
        /// </summary>
        private readonly WiperCalibrationStage _stage;
        /// <summary>
        /// The meaning depends on the stage: the new angle for Init, the step for Decrease and
        /// Increase, and the pass threshold for Validate. Restore ignores it.
        /// </summary>
        private readonly int _value;
        #endregion

        #region Constructors

        public WiperCalibration(IWiperCalibrationConfiguration configuration, IPrinter printer,
            IErrorHandler errorHandler, IParameterManager parameterManager, IPrintManager printManager)
		: base(OperationPrimitive.WiperCalibration, configuration, printer, errorHandler, parameterManager)
        {
            #region Error Handling

            if (configuration == null)
                throw new ArgumentNullException("configuration");

            if (configuration.IsValid == false)
                throw new ArgumentOutOfRangeException("configuration");

            if (printManager == null)
                throw new ArgumentNullException("printManager");

            #endregion

            _stage = configuration.WiperCalibrationStage;
            _value = configuration.Value;
            _parameterManager = parameterManager;
            _printer = printer;
            _printManager = printManager;
        }

        #endregion
        #region Methods

        /// <summary>
        /// All stage logic runs on a pool thread. Any exception, cancellation included, is logged
        /// and turned into false.
        /// </summary>
        protected override async Task<bool> DoWork(System.Threading.CancellationToken cancellationToken)
        {
            try
            {
                Logger.Log(LogLevel.Debug, $"Running operation WiperCalibration with parameters: stage = {_stage}; value = {_value}");
                await Task.Run(() =>
                {
                    // Null when no parameter is returned or it is not an IIntegerParameter. Then
                    // Init, Decrease, Increase and Restore do nothing, not even report to the
                    // printer, while Validate still runs because it does not use the limits.
                    var parameter = _parameterManager.GetParameter(ParameterIDs.ParameterWiperContactAngleValue, false) as IIntegerParameter;
                    // Read once so the log and the arithmetic use the same old angle.
                    var wiperContactAngle = _parameterManager.GetIntegerValue(ParameterIDs.ParameterWiperContactAngleValue, false);
                    switch (_stage)
                    {
                        case WiperCalibrationStage.Init:
                            if (parameter != null)
                            {
                                var newValue = _value;
                                var isValid = newValue.InRange(parameter.MinValue, parameter.MaxValue);
                                // Saved before the range check, so even a rejected Init records
                                // the old angle for a later Restore.
                                _printManager.WiperContactAngleValue = wiperContactAngle;
                                // An out-of-range value leaves the stored angle as it was and only
                                // marks calibration invalid on the printer.
                                if (isValid)
                                {
                                    Logger.Log(LogLevel.Debug, $"Init operation WiperContactAngle complete; oldValue = {wiperContactAngle}; newValue = {newValue}");
                                    _parameterManager.SetValue(ParameterIDs.ParameterWiperContactAngleValue, newValue, false);
                                    _printer.SetWiperCalibrationIsValid(true);
                                }
                                else
                                {
                                    Logger.Log(LogLevel.Debug, $"Init operation WiperContactAngle failed; newValue = {newValue} is out of range");
                                    _printer.SetWiperCalibrationIsValid(false);
                                }
                            }
                            break;
                        case WiperCalibrationStage.Decrease:
                            if (parameter != null)
                            {
                                // Example: a stored 40 and a step of 5 give 35. If 35 is outside
                                // the limits, nothing is written and the printer is told the
                                // calibration is invalid.
                                var newValue = wiperContactAngle - _value;
                                var isValid = newValue.InRange(parameter.MinValue, parameter.MaxValue);
                                if (isValid)
                                {
                                    Logger.Log(LogLevel.Debug, $"Decrease operation WiperContactAngle complete; oldValue = {wiperContactAngle}; newValue = {newValue}");
                                    _parameterManager.SetValue(ParameterIDs.ParameterWiperContactAngleValue, newValue, false);
                                    _printer.SetWiperCalibrationIsValid(true);
                                }
                                else
                                {
                                    Logger.Log(LogLevel.Debug, $"Decrease operation WiperContactAngle failed; newValue = {newValue} is out of range");
                                    _printer.SetWiperCalibrationIsValid(false);
                                }
                            }
                            break;
                        case WiperCalibrationStage.Increase:
                            if (parameter != null)
                            {
                                // Example: a stored 40 and a step of 5 give 45, which is accepted
                                // only if it is within the parameter's limits.
                                var newValue = wiperContactAngle + _value;
                                var isValid = newValue.InRange(parameter.MinValue, parameter.MaxValue);
                                if (isValid)
                                {
                                    Logger.Log(LogLevel.Debug, $"Increase operation WiperContactAngle complete; oldValue = {wiperContactAngle}; newValue = {newValue}");
                                    _parameterManager.SetValue(ParameterIDs.ParameterWiperContactAngleValue, newValue, false);
                                    _printer.SetWiperCalibrationIsValid(true);
                                }
                                else
                                {
                                    Logger.Log(LogLevel.Debug, $"Increase operation WiperContactAngle failed; newValue = {newValue} is out of range");
                                    _printer.SetWiperCalibrationIsValid(false);
                                }
                            }
                            break;
                        case WiperCalibrationStage.Validate:
                            // Only strictly below the threshold passes: an angle of 30 against a
                            // threshold of 30 fails.
                            if (wiperContactAngle < _value)
                            {
                                Logger.Log(LogLevel.Debug, $"Finalize operation - Calibration success");
                                _printer.SetWiperCalibrationIsValid(true);
                                // Success is also persisted as a parameter, whereas the step
                                // stages only tell the printer.
                                _parameterManager.SetValue(ParameterIDs.ParameterWiperCalibrationIsValid, true, false);
                                // The calibration-needed warning is cleared only on success; a
                                // failure leaves it in place.
                                _printManager.ErrorManagerReference.ClearWarningAlert(CycloneErrorsAlerts.WiperCalibrationIsNeeded.Code);
                            }
                            else
                            {
                                Logger.Log(LogLevel.Debug, $"Finalize operation - Calibration failed");
                                _printer.SetWiperCalibrationIsValid(false);
                                _parameterManager.SetValue(ParameterIDs.ParameterWiperCalibrationIsValid, false, false);
                            }
                            break;
                        case WiperCalibrationStage.Restore:
                            if (parameter != null)
                            {
                                // The angle saved by the last Init, written back without a range
                                // check.
                                var restoredValue = _printManager.WiperContactAngleValue;
                                Logger.Log(LogLevel.Debug, $"Restore operation WiperContactAngle complete; oldValue = {wiperContactAngle}; restoredValue = {restoredValue}");
                                _parameterManager.SetValue(ParameterIDs.ParameterWiperContactAngleValue, restoredValue, false);
                            }
                            break;
                        default:
                            // An unknown stage throws inside the task and ends as a false result.
                            throw new InvalidOperationException();
                    }
                }, cancellationToken);
            }
            catch (Exception ex)
            {
                Logger.Log(LogLevel.Error, "Exception thrown starting WiperCalibration primitive");
                Logger.Log(ex);
                return false;
            }
            return true;
        }
        #endregion
    }
}
