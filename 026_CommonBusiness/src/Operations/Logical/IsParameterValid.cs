/*
 * Checks configured parameters against their allowed ranges and branches on the result. Parameters
 * that have a status path are read from the printer status monitor and checked first. All other
 * parameters are collected and then read from firmware in a single batch request, but only if
 * every status-based check passed. A parameter can be changed by a configured math operation and
 * term before its range check. The rule is false if any checked value is out of range or cannot be
 * prepared. Parameters the manager does not know, and status values that resolve to null, are
 * skipped and do not affect the result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Common.Business.Interfaces.Configuration.Logical;
using Common.Business.Interfaces.Managers;
using Common.Business.Interfaces.Operations;
using Common.DataAccess.Interfaces;
using Common.Hardware.Interfaces.Printer;
using Common.Services;
using Common.Services.Interfaces;
using Common.Services.Interfaces.Errors;
using Jaldetia.Common.Utilities.Logging;
using Common.Hardware;

namespace Common.Business.Operations.Logical
{
    public class IsParameterValid : ConditionalOperation, IIsParameterValid
    {       
        /// <summary>
        /// Each tuple holds the parameter id, the math operation to apply before checking, and the
        /// term used as that operation's second operand.
        /// </summary>
        private readonly IList<Tuple<ParameterIDs, MathOperation, object>> _parameterList;
        private readonly IPrinterStatusMonitor _printerStatusMonitor;

        public IsParameterValid(IIsParameterValidConfiguration configuration, IErrorHandler errorHandler, IParameterManager parameterManager, IPrinterStatusMonitor printerStatusMonitor)
            : base(OperationPrimitive.IsParameterValid, configuration, errorHandler, parameterManager)
        {           
            //do not catch exceptions, let them propagate back to caller for now
            if (configuration == null) throw new ArgumentNullException(nameof(configuration));
            if (!configuration.IsValid) throw new ArgumentOutOfRangeException(nameof(configuration));
            if (parameterManager == null) throw new ArgumentNullException(nameof(parameterManager));
            if (printerStatusMonitor == null) throw new ArgumentNullException(nameof(printerStatusMonitor));

            _parameterList = configuration.ParameterList;
            _printerStatusMonitor = printerStatusMonitor;
        }

        /// <summary>
        /// Checks the value against the inclusive range of a float or int parameter and logs the
        /// outcome. A null parameter fails. A parameter whose value type is float or int but which
        /// does not implement the matching range interface also fails. Parameters of any other
        /// value type always pass.
        /// </summary>
        private bool CheckValidity(IParameter parameter, object value)
        {
            if (parameter == null) return false;
            
            var valueIsGood = true;
            var parameterType = parameter.ValueType;

            if (parameterType == Services.ValueType.Float) //float
            {
                var parameterFloat = parameter as IFloatParameter;

                if (parameterFloat != null)
                {
                    var valueToCompare = Convert.ToSingle(value);
                    // Rounding to 7 decimals removes the noise added when a float is widened to
                    // double. For example, 0.1f widens to about 0.1000000015, which rounds back to
                    // 0.1 before it is compared with the bounds.
                    var rounded = Math.Round((double)valueToCompare, 7);
            
                    // Both bounds are inclusive, so a value equal to MinValue or MaxValue is
                    // valid.
                    if (rounded > parameterFloat.MaxValue || rounded < parameterFloat.MinValue)
                    {
                        Logger.Log(LogLevel.Error, $"Parameter {parameter.ParameterIDs} (Value: {valueToCompare}, Range: [{parameterFloat.MinValue}, {parameterFloat.MaxValue}]) - NOT in range");
                        valueIsGood = false;
                    }
                    else
                    {
                        Logger.Log(LogLevel.Debug, $"Parameter {parameter.ParameterIDs} (Value: {valueToCompare}, Range: [{parameterFloat.MinValue}, {parameterFloat.MaxValue}]) - VALID");
                    }
                }
                else
                {
                    Logger.Log(LogLevel.Error, $"Parameter {parameter.ParameterIDs} is not a float");
                    valueIsGood = false;
                }               
            }

            else if (parameterType == Services.ValueType.Int) //int
            {
                var parameterInt = parameter as IIntegerParameter;

                if (parameterInt != null)
                {
                    var valueToCompare = Convert.ToInt32(value);

                    if (valueToCompare > parameterInt.MaxValue || valueToCompare < parameterInt.MinValue)
                    {
                        Logger.Log(LogLevel.Error, $"Parameter {parameter.ParameterIDs} (Value: {valueToCompare}, Range: [{parameterInt.MinValue}, {parameterInt.MaxValue}]) - NOT in range");
                        valueIsGood = false;
                    }
                    else
                    {
                        Logger.Log(LogLevel.Debug, $"Parameter {parameter.ParameterIDs} (Value: {valueToCompare}, Range: [{parameterInt.MinValue}, {parameterInt.MaxValue}]) - VALID");
                    }
                }
                else
                {
                    Logger.Log(LogLevel.Error, $"Parameter {parameter.ParameterIDs} is not an integer");
                    valueIsGood = false;
                }     
            }
            else
            {
                Logger.Log(LogLevel.Debug, $"Parameter {parameter.ParameterIDs} - VALID");
            }

            return valueIsGood;
        }

        public override async Task<OperationResult> Run(CancellationToken cancellationToken)
        {
            Logger.Log(LogLevel.Debug, "Running operation " + DisplayName);

            // this is necessary to keep the method from blocking
            // without this operation completes before timeout
            await Task.Delay(0, cancellationToken);
         
            // This starts true, and any failed check sets it to false without stopping the loop.
            // Every parameter is still evaluated and logged.
            var ruleResult = true;

            // Item4 carries the resolved IParameter, so the firmware pass can run its range check
            // without looking the parameter up again.
            var fwParametersList = new List<Tuple<ParameterIDs, MathOperation, object, IParameter>>();

            //process all non-firmware parameters first
            foreach (var item in _parameterList)
            {
                var parameter = ParameterManager.GetParameter(item.Item1, false);
                if (parameter == null)
                {
                    // An id the parameter manager does not resolve is ignored rather than counted
                    // as a failure.
                    continue;
                }

                //check that it's NOT an FW parameter
                var statusJson = parameter.StatusPath;
                if (!string.IsNullOrEmpty(statusJson) && !string.IsNullOrWhiteSpace(statusJson))
                {
                    object value = 0;

                    // The status path is a dot-separated property path, and it is resolved against
                    // the printer status monitor object graph.
                    var status = SaveStatusToParameter.GetPropertyFromDotNotation(_printerStatusMonitor, statusJson);
                    // A null status leaves this parameter unchecked and leaves ruleResult
                    // unchanged.
                    if (status != null)
                    {
                        var type = parameter.ValueType;
                        // The math operation is applied only to numeric parameters with an
                        // operation other than None. Any other case goes to the else branch and
                        // checks the raw status.
                        if (item.Item2 != MathOperation.None &&
                            (type == Services.ValueType.Float || type == Services.ValueType.Int))
                        {
                            if (type == Services.ValueType.Float) //float
                            {
                                // The term is converted to float, and the range check is applied
                                // to DoMath's result for the status and the term, not to the raw
                                // status.
                                var floatVal = (float)Convert.ChangeType(item.Item3, typeof(float));
                                var floatStatus = (float)status;
                                value = SaveStatusToParameter.DoMath(item.Item2, floatStatus, floatVal);
                                Logger.Log(LogLevel.Debug, $"IsParameterValid: Parameter (Status) {item.Item1} - changed from {floatStatus} to {value} (before validity check)");
                                if (!CheckValidity(parameter, value))
                                {
                                    ruleResult = false;
                                }
                            }                         
                            else if(type == Services.ValueType.Int) //int
                            {
                                // For int parameters the term is parsed as a float and then cast
                                // to int, which truncates toward zero. For example, "2.9" becomes
                                // 2 and "-1.5" becomes -1. A term that cannot be parsed fails the
                                // rule and skips this parameter.
                                var success = float.TryParse(item.Item3.ToString(), out var floatVal);

                                if (!success)
                                {
                                    Logger.Log(LogLevel.Error, $"IsParameterValid: Failed to parse 'term' parameter to 'float' for the FW Status parameter {item.Item1}");
                                    ruleResult = false;
                                    continue;
                                }
                                var intVal = (int)floatVal;
                                var intStatus = (int)status;
                                value = SaveStatusToParameter.DoMath(item.Item2, intStatus, intVal);
                                Logger.Log(LogLevel.Debug, $"IsParameterValid: Parameter (Status) {item.Item1} - changed from {intStatus} to {value} (before validity check)");
                                if (!CheckValidity(parameter, value))
                                {
                                    ruleResult = false;
                                }
                            }
                        }
                        else
                        {
                            value = status;
                            if (!CheckValidity(parameter, value))
                            {
                                ruleResult = false;
                            }
                        }
                    }
                }
                else
                {
                    // A parameter without a status path is deferred, so that all firmware values
                    // can be fetched in one call after the status checks.
                    fwParametersList.Add(new Tuple<ParameterIDs, MathOperation, object, IParameter>(item.Item1, item.Item2,
                        item.Item3, parameter));
                }
            }

            // Once a status check has failed the rule is already false, so the firmware read is
            // skipped entirely.
            if (ruleResult && fwParametersList.Any())
            {
                // Each returned element pairs a parameter id (Item1) with its current firmware
                // value (Item2).
                var currentFwParameters =
                    ParameterManager.GetFwParameters(fwParametersList.Select(fwParameter => fwParameter.Item1).ToList());
                if (fwParametersList.Count == 0)
                {
                    Logger.Log(LogLevel.Error, "IsParameterValid: Cannot get parameters from FW");
                    ruleResult = false;
                }
                else if (currentFwParameters.Length != fwParametersList.Count)
                {
                    Logger.Log(LogLevel.Error, "IsParameterValid: Some FW parameter was not got from FW");
                    ruleResult = false;
                }
                else
                {
                    foreach (var currentFwParameter in currentFwParameters)
                    {
                        // Returned values are matched to the deferred entries by id. A returned id
                        // that was not requested is ignored.
                        var item = fwParametersList.FirstOrDefault(i => i.Item1 == currentFwParameter.Item1);
                        if (item == null)
                        {
                            continue;
                        }

                        object value = 0;

                        var type = item.Item4.ValueType;
                        // These are the same math and range rules as for status parameters, except
                        // that the firmware value is the first operand.
                        if (item.Item2 != MathOperation.None && (type == Services.ValueType.Float || type == Services.ValueType.Int))
                        {
                            if (type == Services.ValueType.Float) //float
                            {
                                var floatVal = (float)Convert.ChangeType(item.Item3, typeof(float));
                                var floatCurFwValue = (float)currentFwParameter.Item2;
                                value = SaveStatusToParameter.DoMath(item.Item2, floatCurFwValue, floatVal);
                                Logger.Log(LogLevel.Debug, $"IsParameterValid: Parameter {item.Item1} - changed from {floatCurFwValue} to {value} (before validity check)");
                                if (!CheckValidity(item.Item4, value))
                                {
                                    ruleResult = false;
                                }                              
                            }
                            else if (type == Services.ValueType.Int) //int
                            {
                                var success = float.TryParse(item.Item3.ToString(), out var floatVal);
                                if (!success)
                                {
                                    Logger.Log(LogLevel.Error, $"IsParameterValid: Failed to parse 'term' parameter to 'float' for the FW parameter {item.Item1}");
                                    ruleResult = false;
                                    continue;
                                }

                                var intVal = (int)floatVal;
                                var intCurFwValue = (int)currentFwParameter.Item2;
                                value = SaveStatusToParameter.DoMath(item.Item2, intCurFwValue, intVal);
                                Logger.Log(LogLevel.Debug, $"IsParameterValid: Parameter {item.Item1} - changed from {intCurFwValue} to {value} (before validity check)");
                                if (!CheckValidity(item.Item4, value))
                                {
                                    ruleResult = false;
                                }
                            }
                        }
                        else
                        {
                            value = currentFwParameter.Item2;
                            if (!CheckValidity(item.Item4, value))
                            {
                                ruleResult = false;
                            }
                        }
                    }
                }
            }

            Logger.Log(LogLevel.Debug, $"IsParameterValid: Rule evaluated to {ruleResult}");
            // The rule outcome is expressed only through the branch index. The OperationResult
            // itself always reports success.
            NextOperationIndex = ruleResult ? OkOperationIndex : NotOkOperationIndex;
            return new OperationResult(true, NextOperationIndex);
        }
    }
}
