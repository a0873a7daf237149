/*
 * Runs one configured built-in check against the live printer and its managers and records a pass
 * or fail, with failure text, on the diagnostic report. Initialize must run first: it fixes the
 * list of objects whose properties can be read and resolves the expression and extended-expression
 * aliases. DoWork then rebuilds the rule map for the current step id, and PerformBitLogic picks
 * either the rule evaluator or one of the parameter, level-sensor and fan checks. The rule
 * evaluator reads each value through reflection, turns placeholder setpoints into numbers,
 * compares each value by the rule's type and folds the results left to right.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using Common.Business.Helpers;
using Common.Business.Interfaces;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Interfaces.Managers;
using Common.Business.Interfaces.Operations;
using Common.Business.Interfaces.StateMachines;
using Common.Hardware;
using Common.Hardware.Interfaces.Printer;
using Common.Services;
using Common.Services.Interfaces.Errors;
using Jaldetia.Common.Utilities.Logging;
using Jaldetia.Common.Utilities.Logging.Categories;

namespace Common.Business.Operations.Primitives
{
    /// <summary>
    /// A primitive of kind OperationPrimitive.Bit. What it checks comes from the IBitConfiguration
    /// given to the constructor, and it reports through the diagnostic report rather than through
    /// the value DoWork returns.
    /// </summary>
    public class Bit : Primitive, IBit
    {
        #region Data Members

        /// <summary>
        /// Turns an alias rule path into a per-channel path. GetDotNotationForBit puts the step id
        /// in place of the asterisk, so "AllChannelsUsable" with step id 1 becomes
        /// "Channels.ChannelInfo[1].IsChannelUsable". The Any and All aliases for the reservoir map
        /// to the same path, so each step reads one channel only.
        /// </summary>
        private static readonly Dictionary<string, string> _bitDotNotationMap = new()
        {
            { "AnyChannelMaterialReservoirIsFull", "Printheads.Channel[*].MaterialReservoirStatus.IsFull" },
            { "AllChannelsMaterialReservoirIsFull", "Printheads.Channel[*].MaterialReservoirStatus.IsFull" },
            { "AllChannelsHeaterAtTemperature", "Printheads.Channel[*].Heater.AtTemperature" },
            { "AnyChannelIsOverHeated", "Printheads.Channel[*].Heater.OverHeated" },
            { "AllChannelsUsable", "Channels.ChannelInfo[*].IsChannelUsable" },
            { "AllPrinterBaysEnabled", "Channels.ChannelInfo[*].AllChannelCartridgesEnabled" },
        };

        /// <summary>
        /// A rule whose configured type is in this array is compared by EvaluateEnum. Any type that
        /// is not here and is not bool, int, long, float or string makes IsStatusRuleTrue throw
        /// ArgumentOutOfRangeException.
        /// </summary>
        public static readonly Type[] StatusEnumTypes =
        {
            typeof(PrintheadStatus),
            typeof(PrinterStatus),
            typeof(ErrorSeverity),
            typeof(HRWStep),
            typeof(HOWChannelStatus),
            typeof(LoadCellCalibStatus),
            typeof(ChannelType),
            typeof(MachineType),
            typeof(UserResponse),
            typeof(ScaleErrors),
            typeof(CollectServiceDataStatus)
        };

        /// <summary>
        /// _rulesMap is rebuilt on every DoWork because paths depend on the running step id. The
        /// two expression maps are built in Initialize and stay null when their configuration lists
        /// are null or empty.
        /// </summary>
        private IList<RuleMap> _rulesMap;
        private IList<ExpressionMap> _expressionsMap;
        private IList<ExtendedExpressionMap> _extendedExpressionsMap;

        /// <summary>
        /// Each rule tuple holds, in order: path or alias, comparison action, setpoint, value type,
        /// units and the logic item that joins it to the next rule.
        /// </summary>
        private readonly IList<Tuple<string, ActionItem, object, Type, Units, LogicItem>> _rules;
        /// <summary>
        /// Each expression tuple holds: alias, path to read, math operation, numeric term, value
        /// type and units. A rule refers to an expression by putting its alias in the setpoint.
        /// </summary>
        private readonly IList<Tuple<string, string, MathOperation, object, Type, Units>> _expressions;
        /// <summary>
        /// Each extended expression tuple holds: alias, left-hand path, operation, right-hand path,
        /// value type and units. A rule refers to one when its path text equals the alias.
        /// </summary>
        private readonly IList<Tuple<string, string, ExtendedOperation, string, Type, Units>> _extendedExpressions;

        private readonly IPrinterStatusMonitor _printerStatusMonitor;
        private readonly IMaterialManager _materialManager;
        private readonly IMaterialPumpManager _materialPumpManager;
        private readonly IPrintManager _printManager;
        private readonly IJobQueueManager _jobQueueManager;
        /// <summary>
        /// When true, and the running step id is not -1, rule paths go through
        /// GetDotNotationForBit. This lets a single configuration apply to the channel chosen by
        /// the step.
        /// </summary>
        private readonly bool _useStepIdIndex;
        private readonly BitLogicTypes _bitLogic;
        private readonly string _failureReason;
        /// <summary>
        /// A failed check only sets AbortBitNeeded on the diagnostic report when this is true.
        /// DoWork never clears that flag.
        /// </summary>
        private readonly bool _abortBitIfFail;
        private readonly IMachineConfiguration _machineConfiguration;
        private readonly IMaintenanceManager _maintenanceManager;
        private readonly IDiagnosticReport _diagnosticReportManager;

        #region Thermistors Open & Short data

        /// <summary>
        /// These two counts are passed, short count first, as the bounds to
        /// GetOutOfRangeLevelSensors and into each out-of-range message.
        /// </summary>
        private const int LevelSenseThermistorOpenCounts = 1700;
        private const int LevelSenseThermistorShortCounts = 10;

        #endregion

        #endregion

        /// <summary>
        /// Objects searched, in this order, for the first segment of a path. The first object that
        /// has a property whose name starts the path is used. The printer status monitor is left
        /// out of this list because it is the fallback when nothing matches.
        /// </summary>
        private object[] _nonDefaultObservableObjects;

        #region Constructor

        /// <summary>
        /// Bit Action Constructor;
        /// </summary>
        /// <param name="printer">Printer to observe</param>
        /// <param name="printManager">Printmanager with StateMachine</param>
        /// <param name="materialManager">MaterialManager</param>
        /// <param name="jobQueueManager">jobQueueManager</param>
        /// <param name="maintenanceManager">maintenanceManager for checking ongoing primes and cleans</param>
        /// <param name="configuration">bit configuration</param>
        /// <param name="parameterManager">ParameterManager Singleton</param>
        /// <param name="diagnosticReportManager">DiagnosticReport Singleton</param>
        public Bit(IBitConfiguration configuration,
                   IPrinter printer,
                   IErrorHandler errorHandler,
                   IParameterManager parameterManager,
                   IPrintManager printManager,
                   IMaterialManager materialManager,
                   IMaterialPumpManager materialPumpManager,
                   IJobQueueManager jobQueueManager,
                   IMachineConfiguration machineConfiguration,
                   IMaintenanceManager maintenanceManager,
                   IDiagnosticReport diagnosticReportManager)
            : base(OperationPrimitive.Bit, configuration, printer, errorHandler, parameterManager)
        {
            // The printer is stored as the status monitor. Path resolution falls back to it
            // whenever no object in _nonDefaultObservableObjects has a matching property.
            _printerStatusMonitor = printer ?? throw new ArgumentNullException(nameof(printer));
            _printManager = printManager ?? throw new ArgumentNullException(nameof(printManager));
            _materialManager = materialManager ?? throw new ArgumentNullException(nameof(materialManager));
            _materialPumpManager = materialPumpManager ?? throw new ArgumentNullException(nameof(materialPumpManager));
            _jobQueueManager = jobQueueManager ?? throw new ArgumentNullException(nameof(jobQueueManager));
            _machineConfiguration = machineConfiguration ?? throw new ArgumentNullException(nameof(machineConfiguration));
            _maintenanceManager = maintenanceManager ?? throw new ArgumentNullException(nameof(maintenanceManager));
            _diagnosticReportManager = diagnosticReportManager ?? throw new ArgumentNullException(nameof(diagnosticReportManager));

            // The configuration is read once here. Later changes to the configuration object's
            // scalar settings are not seen by this instance.
            _rules = configuration.Rule;
            _expressions = configuration.Expressions;
            _extendedExpressions = configuration.ExtendedExpressions;
            _useStepIdIndex = configuration.UseStepIdIndex;
            _bitLogic = configuration.BitLogic;
            _failureReason = configuration.FailureReason;
            _abortBitIfFail = configuration.AbortBitIfFail;
        }

        #endregion

        #region Interface Methods

        /// <summary>
        /// Always returns true once the token is not cancelled, even when the check fails. Pass or
        /// fail reaches callers only through SetBitResult and AbortBitNeeded on the diagnostic
        /// report.
        /// </summary>
        protected override async Task<bool> DoWork(CancellationToken cancellationToken)
        {
            Logger.Log(LogLevel.Sys, $"Running {DisplayName} {_diagnosticReportManager.CurrentBitIdRunning}");
            // With a token that is already cancelled, this await throws before any check runs.
            // Otherwise it completes at once.
            await Task.Delay(0, cancellationToken);

            // All three ids at -1 means no check is running. The method then returns without
            // calling SetBitResult, so nothing is recorded for this run.
            if (_diagnosticReportManager.CurrentBitIdRunning.GroupId == -1 &&
                _diagnosticReportManager.CurrentBitIdRunning.TestId == -1 &&
                _diagnosticReportManager.CurrentBitIdRunning.StepId == -1)
            {
                Logger.Log(LogLevel.Err, $"{DisplayName} - Current BIT id {_diagnosticReportManager.CurrentBitIdRunning} is unknown. Cannot perform BIT primitive. Ignore.");
                return true;
            }
            
            // Built here rather than in Initialize because GetDotNotationForBit uses the step id
            // that is running now.
            InitializeRulesMap();
            var result = PerformBitLogic();
            // The abort flag is only ever set here. A passing result leaves a flag set by an
            // earlier failure unchanged.
            if (!result && _abortBitIfFail)
            {
                _diagnosticReportManager.AbortBitNeeded = true;
            }

            Logger.Log(LogLevel.Sys, $"{DisplayName} {_diagnosticReportManager.CurrentBitIdRunning} isPassed = {result}, AbortBitNeeded = {_diagnosticReportManager.AbortBitNeeded}");
            return true;
        }

        /// <summary>
        /// The observable list is built only on the first call, so the state machine reference
        /// taken then is kept. Both expression maps are rebuilt on every call, and rules can only
        /// use expressions that resolved at that time.
        /// </summary>
        public override void Initialize(string sequenceName, Guid guid, CancellationToken cancellationToken, IMaintenanceOperationData maintenanceOperationData, IErrorStatus errorStatus = null)
        {           
            if (_nonDefaultObservableObjects == null)
            {
                _nonDefaultObservableObjects = new object[]
                {
                _printManager.StateMachine,
                _machineConfiguration,
                _materialManager,
                _printManager, 
                _jobQueueManager,
                _maintenanceManager,
                _materialPumpManager,
                _diagnosticReportManager
                };
            }
            // Must come before DoWork, because IsStatusRuleTrue looks up aliases in these maps.
            InitializeExpressionsMap();
            InitializeExtendedExpressionsMap();
        }

        #endregion
        
        # region BIT logic
        
        /// <summary>
        /// Returns false when the logic type is not TestStatusElements or there are no rules. It
        /// works in two passes: first one bool per rule, in rule order, then a fold of those bools
        /// using each rule's LogicItem.
        /// </summary>
        private bool IsStatusRuleTrue()
        {
            var result = false;
            // An empty _rulesMap, for example when GetDotNotationForBit returned null for every
            // rule, yields false. That is recorded as a failed check.
            if (_bitLogic == BitLogicTypes.TestStatusElements && _rulesMap.Count != 0)
            {
                var evaluateBoolVars = new bool[_rulesMap.Count];
                var rulesMapIdx = 0;

                object value = false;
                foreach (var rulePart in _rulesMap)
                {
                    object termOfExpression = null;

                    if (rulePart.UsesExpression)
                    {
                        // The rule's setpoint text is the alias, so a rule with setpoint "X" uses
                        // the expression whose alias is "X".
                        var expression = _expressionsMap.FirstOrDefault(i =>
                            i.Alias == rulePart.Setpoint.ToString());
                        if (expression != null)
                        {
                            // The expression's own path supplies the comparison value, and the
                            // rule's path supplies the actual value (read below). For example,
                            // with an int expression set to Add and term 5, and a live value of
                            // 20, the setpoint becomes 25. The rule's type is replaced by the
                            // expression's type before comparison.
                            termOfExpression = GetStatus(expression.Property, expression.ObjectToObserve);
                            if (expression.Type == typeof(int))
                            {
                                if (int.TryParse(expression.Term.ToString(), out var term))
                                {
                                    // The unboxing cast requires the value read to be a boxed int,
                                    // and the float branch below likewise requires a boxed float.
                                    // Otherwise the cast throws InvalidCastException.
                                    termOfExpression = DoMath(expression.MathOperation, (int)termOfExpression, term);
                                    rulePart.Type = typeof(int);
                                }
                            }
                            // value is 'float'
                            else if (expression.Type == typeof(float))
                            {
                                if (float.TryParse(expression.Term.ToString(), out var term))
                                {
                                    termOfExpression = DoMath(expression.MathOperation, (float)termOfExpression, term);
                                    rulePart.Type = typeof(float);
                                }
                            }
                            // value is 'bool'
                            else if (expression.Type == typeof(bool))
                            {
                                // For a bool expression the term is only parsed, never applied.
                                // The setpoint stays the live value read from the expression's
                                // path.
                                if (bool.TryParse(expression.Term.ToString(), out var term))
                                {
                                    rulePart.Type = typeof(bool);
                                }
                            }
                            // value is 'string'
                            else
                            {
                                rulePart.Type = typeof(string);
                            }
                        }
                        // Read after the expression branch, so the actual value always comes from
                        // the rule's own path, whether or not an expression was found.
                        value = GetStatus(rulePart.Property, rulePart.ObjectToObserve);
                    }
                    else if (rulePart.UsesExtendedExpression)
                    {
                        // The lookup uses the rule's resolved Path. This is the step-rewritten
                        // path when _useStepIdIndex applied.
                        var expression = _extendedExpressionsMap.FirstOrDefault(i =>
                            i.Alias == rulePart.Path);
                        if (expression != null)
                        {
                            var leftHandValue = GetStatus(expression.LeftHandProperty, expression.LeftHandObjectToObserve);
                            var rightHandValue = GetStatus(expression.RightHandProperty, expression.RightHandObjectToObserve);

                            // AND, OR and NOT cast both operands to bool, so a non-bool property
                            // here throws InvalidCastException.
                            switch (expression.ExtendedOperation)
                            {
                                case ExtendedOperation.AND:
                                    value = (bool)leftHandValue && (bool)rightHandValue;
                                    Logger.Log(LogLevel.Trace, $"ExtendedExpression {expression.Alias}: " +
                                        $"{(bool)leftHandValue} AND {(bool)rightHandValue} = {(bool)value}");
                                    break;
                                case ExtendedOperation.OR:
                                    value = (bool)leftHandValue || (bool)rightHandValue;
                                    Logger.Log(LogLevel.Trace, $"ExtendedExpression {expression.Alias}: " +
                                        $"{(bool)leftHandValue} OR {(bool)rightHandValue} = {(bool)value}");
                                    break;
                                case ExtendedOperation.NOT:
                                    // NOT uses only the left operand. The right-hand value is
                                    // still read above.
                                    value = !(bool)leftHandValue;
                                    Logger.Log(LogLevel.Trace, $"ExtendedExpression {expression.Alias}: " +
                                        $"NOT {(bool)leftHandValue} = {(bool)value}");
                                    break;
                                case ExtendedOperation.ADD:
                                case ExtendedOperation.SUB:
                                case ExtendedOperation.MPY:
                                case ExtendedOperation.DIV:
                                    // The arithmetic operations share this block: the first switch
                                    // maps the operation to a MathOperation and a log symbol, and
                                    // the second choice picks float or int arithmetic.
                                    var leftHandType = leftHandValue.GetType();
                                    var rightHandType = rightHandValue.GetType();

                                    MathOperation operation = MathOperation.None;
                                    string symbol = "";
                                    switch (expression.ExtendedOperation)
                                    {
                                        case ExtendedOperation.ADD:
                                            operation = MathOperation.Add;
                                            symbol = "+";
                                            break;
                                        case ExtendedOperation.SUB:
                                            operation = MathOperation.Subtract;
                                            symbol = "-";
                                            break;
                                        case ExtendedOperation.MPY:
                                            operation = MathOperation.Multiply;
                                            symbol = "*";
                                            break;
                                        case ExtendedOperation.DIV:
                                            operation = MathOperation.Divide;
                                            symbol = "/";
                                            break;
                                    }

                                    // Float arithmetic is used when either side is a float. For
                                    // example, an int 7 plus a float 2.5 gives 9.5. Otherwise both
                                    // sides are parsed as ints, and a side that does not parse
                                    // skips the calculation.
                                    if (leftHandType == typeof(float) || rightHandType == typeof(float))
                                    {
                                        if (float.TryParse(leftHandValue.ToString(), out var left) && float.TryParse(rightHandValue.ToString(), out var right))
                                        {
                                            value = DoMath(operation, left, right);
                                            Logger.Log(LogLevel.Trace, $"ExtendedExpression {expression.Alias}: " +
                                                $"{left} {symbol} {right} = {(float)value}");
                                        }
                                    }
                                    else
                                    {
                                        if (int.TryParse(leftHandValue.ToString(), out var left) && int.TryParse(rightHandValue.ToString(), out var right))
                                        {
                                            value = DoMath(operation, left, right);
                                            Logger.Log(LogLevel.Trace, $"ExtendedExpression {expression.Alias}: " +
                                                $"{left} {symbol} {right} = {(int)value}");
                                        }
                                    }
                                    break;
                            }
                        }
                    }
                    else
                    {
                        value = GetStatus(rulePart.Property, rulePart.ObjectToObserve);
                    }

                    Logger.Log(LogLevel.Sys, $"{rulePart.Path} {rulePart.ActionItem} (Expected:{rulePart.Setpoint} Actual:{value}) {rulePart.LogicItem}");
                    // An expression rule compares against the computed term, and any other rule
                    // compares against its configured or snapshotted setpoint.
                    var setPoint = rulePart.UsesExpression ? termOfExpression : rulePart.Setpoint;
                    // A "${name}" setpoint is resolved first and then an "@[index]" setpoint. A
                    // value already resolved from the database is left alone by ParseBitSample
                    // because its text does not start with "@[".
                    ParseDbParameter(ref setPoint);
                    ParseBitSample(ref setPoint);
                    // The dispatch uses the rule type as set by the expression branch above, when
                    // one applied. The bool comparison ignores the setpoint.
                    if (rulePart.Type == typeof(bool))
                    {
                        evaluateBoolVars[rulesMapIdx] = EvaluateBool(rulePart.ActionItem, value);
                    }
                    else if (rulePart.Type == typeof(int))
                    {
                        evaluateBoolVars[rulesMapIdx] = EvaluateInt(rulePart.ActionItem, value, setPoint);
                    }
                    else if (rulePart.Type == typeof(long))
                    {
                        evaluateBoolVars[rulesMapIdx] = EvaluateLong(rulePart.ActionItem, value, setPoint);
                    }
                    else if (rulePart.Type == typeof(float))
                    {
                        evaluateBoolVars[rulesMapIdx] = EvaluateFloat(rulePart.ActionItem, value, setPoint);
                    }
                    else if (rulePart.Type == typeof(string))
                    {
                        evaluateBoolVars[rulesMapIdx] = EvaluateString(rulePart.ActionItem, value, setPoint);
                    }
                    else if (StatusEnumTypes.Contains(rulePart.Type))
                    {
                        evaluateBoolVars[rulesMapIdx] = EvaluateEnum(rulePart.ActionItem, value, setPoint);
                    }
                    else
                    {
                        // An unsupported type ends the whole evaluation with an exception, not
                        // just this rule.
                        throw new ArgumentOutOfRangeException(paramName: nameof(rulePart.Setpoint));
                    }

                    rulesMapIdx++;
                }

                // The fold has no precedence and runs strictly left to right. Each rule's
                // LogicItem joins the running result to the next rule's result. For example,
                // results true, false, true with logic items OR then AND give (true || false) &&
                // true = true.
                result = evaluateBoolVars[0];
                for (int i = 0; i < _rulesMap.Count; ++i)
                {
                    RuleMap rule = _rulesMap[i];
                    switch (rule.LogicItem)
                    {
                        // If logicItem is AND... this rule && next rule
                        case LogicItem.AND:
                            result = result && evaluateBoolVars[i + 1];
                            break;

                        // If logicItem is OR... this rule || next rule
                        case LogicItem.OR:
                            result = result || evaluateBoolVars[i + 1];
                            break;

                        // If logicItem is SelectTrueBranch... this rule result is returned
                        case LogicItem.SelectTrueBranch:
                            // A SelectTrueBranch item stops the fold and returns the result so
                            // far. Any rules after it are never combined.
                            return result;

                        // If logicItem is SelectFalseBranch... this rule result is reverse & returned
                        case LogicItem.SelectFalseBranch:
                            // SelectFalseBranch also stops the fold, returning the inverse of the
                            // result so far.
                            return !result;

                        // Any other logicItem leaves the result unchanged
                        default:
                            break;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// The TestStatusElements, SetPassStatus and SetFailStatus branches record the result here.
        /// The Check methods record their own result with a detailed message.
        /// </summary>
        private bool PerformBitLogic()
        {
            var result = false;
            switch (_bitLogic)
            {
                case BitLogicTypes.TestStatusElements:
                    result = IsStatusRuleTrue();
                    // The failure reason is attached only on failure, and a pass stores null.
                    _diagnosticReportManager.SetBitResult(result, result ? null : _failureReason);
                    break;
                case BitLogicTypes.SetPassStatus:
                    result = true;
                    _diagnosticReportManager.SetBitResult(result, null);
                    break;
                case BitLogicTypes.SetFailStatus:
                    result = false;
                    _diagnosticReportManager.SetBitResult(result, _failureReason);
                    break;
                case BitLogicTypes.CheckFwParameters:
                    result = CheckFwParameters();
                        break;
                case BitLogicTypes.CheckDbParametersValidity:
                    result = CheckDbParametersValidity();
                        break;
                case BitLogicTypes.CheckCalibrationParametersValues:
                    result = CheckCalibrationParametersValues();
                    break;
                case BitLogicTypes.CheckLevelSensorsInRange:
                    result = CheckLevelSensorsInRange();
                    break;
                case BitLogicTypes.CheckFansParameters:
                    result = CheckFansParameters();
                    break;
                // An unknown logic type returns false without calling SetBitResult, so only the
                // error log shows the problem.
                default:
                    result = false;
                    Logger.Log(LogLevel.Err, $"Running {DisplayName}: BitLogic = {_bitLogic} is unknown");
                    break;
            }
            return result;
        }

        /// <summary>
        /// Check that working (FW) parameters have the same values as the values stored in restore (DB).
        /// If there’s at least one parameter that has a different value - return False. Otherwise - return True.
        /// </summary>
        private bool CheckFwParameters()
        {
            // bypassCache false lets the parameter manager use cached values. On a mismatch, the
            // out dictionary maps each differing parameter to its working and stored values.
            var result = ParameterManager.AreAllFwParametersEqualToDbValues(out var parametersOnHasp, bypassCache: false);
            if (!result)
            {
                var sb = new StringBuilder();
                
                // Each mismatch adds a line break before its message, so the stored text starts
                // with a newline and has one line per parameter.
                foreach (var parameterOnHasp in parametersOnHasp)
                {
                    sb.AppendLine();
                    sb.Append(BitMessages.DifferentFwAndDbValues(parameterOnHasp.Key, parameterOnHasp.Value.fwValue, parameterOnHasp.Value.dbValue));
                }

                _diagnosticReportManager.SetBitResult(false, sb.ToString());
            }
            else
            {
                _diagnosticReportManager.SetBitResult(true, null);
            }
            return result;
        }

        /// <summary>
        /// Check if level sensors are in range
        /// </summary>
        /// <returns> True in case result is normal </returns>
        private bool CheckLevelSensorsInRange()
        {
            // Each returned tuple holds the sensor identity and its reading, both passed into the
            // message. An empty sequence is a pass.
            var levelSensorsValues = Printer.GetOutOfRangeLevelSensors(LevelSenseThermistorShortCounts, LevelSenseThermistorOpenCounts);
            var result = levelSensorsValues.Any() == false;
            if (!result)
            {

                var sb = new StringBuilder();
                foreach (var levelSensorsValue in levelSensorsValues)
                {
                    sb.AppendLine();
                    sb.Append(BitMessages.LiquidLevelSensorReadingIsOutOfRange(levelSensorsValue.Item1, 
                                                                               levelSensorsValue.Item2,
                                                                               LevelSenseThermistorShortCounts,
                                                                               LevelSenseThermistorOpenCounts));
                }

                _diagnosticReportManager.SetBitResult(false, sb.ToString());
            }
            else
            {
                _diagnosticReportManager.SetBitResult(true, null);
            }
            return result;
        }

        /// <summary>
        /// Check if all DB (restore) parameters are within the value range.
        /// If there’s at least one parameter that has a value not in range - return False. Otherwise - return True.
        /// </summary>
        private bool CheckDbParametersValidity()
        {
            // On failure the out dictionary carries each parameter's stored value together with
            // its allowed min and max, and each entry is written on its own line.
            var result = ParameterManager.AreAllDbParametersValid(out var parametersOnHasp, bypassCache: false);
            if (!result)
            {
                var sb = new StringBuilder();

                foreach (var parameterOnHasp in parametersOnHasp)
                {
                    sb.AppendLine();
                    sb.Append(BitMessages.DbValueIsNotInRange(parameterOnHasp.Key, parameterOnHasp.Value.value, parameterOnHasp.Value.min, parameterOnHasp.Value.max));
                }

                _diagnosticReportManager.SetBitResult(false, sb.ToString());
            }
            else
            {
                _diagnosticReportManager.SetBitResult(true, null);
            }
            return result;
        }

        /// <summary>
        /// This method checks parameter values in restore (DB) before and via HASP.
        /// If it founds different values - return True, else return False.
        /// </summary>
        private bool CheckCalibrationParametersValues()
        {
            // The result is reversed here: true, meaning every listed parameter still equals its
            // default, is recorded as a failure, and the method returns its negation.
            var result = ParameterManager.AreAllParametersWithBackupToHaspEqualToDefault();
            if (result)
            {
                _diagnosticReportManager.SetBitResult(false, "All calibration parameters are equal to default values.");
            }
            else
            {
                _diagnosticReportManager.SetBitResult(true, null);
            }

            return !result;
        }

        /// <summary>
        /// This method checks fan parameters:
        /// - 341812 (Channel 1 Fan Enabled Setting)
        /// - 341813 (Channel 2 Fan Enabled Setting)
        /// - 993430 (Fan 0 On Duty Cycle Percent (Channels 1,2))
        /// - 993431 (Fan 0 Off Duty Cycle Percent (Channels 1,2))
        /// - 993432 (Fan 0 Use PID Control (Channels 1,2))
        /// - 993433 (Fan 1 On Duty Cycle Percent (Service bay))
        /// - 993434 (Fan 1 Off Duty Cycle Percent (Service bay))
        /// - 993435 (Fan 1 Use PID Control (Service bay))
        /// Values of the parameters are compared to the default values.
        /// If all parameters are equal to their default values - return True. Otherwise - return False.
        /// </summary>
        private bool CheckFansParameters()
        {
            // The parameter manager compares these eight ids with their defaults. Any entry left
            // in the out dictionary is one whose current value differs.
            var parametersList = new ParameterIDs[]
            {
                ParameterIDs.Channel1FanEnabledSetting,
                ParameterIDs.Channel2FanEnabledSetting,
                ParameterIDs.Fan0OnDutyCyclePercentChannels1and2,
                ParameterIDs.Fan0OffDutyCyclePercentChannels1and2,
                ParameterIDs.Fan0UsePidControlChannels1and2,
                ParameterIDs.Fan1OnDutyCyclePercentServiceBay,
                ParameterIDs.Fan1OffDutyCyclePercentServiceBay,
                ParameterIDs.Fan1UsePidControlServiceBay
            };

            var result = ParameterManager.CheckIfAllParametersEqualToDefaultValues(parametersList, out var parametersOnHasp, bypassCache: false);
            if (!result)
            {
                var sb = new StringBuilder();
                // The message is a fixed header followed by one line per differing parameter, each
                // giving its current and default value.
                sb.Append("Fans parameters values are incorrect.");

                foreach (var parameterOnHasp in parametersOnHasp)
                {
                    sb.AppendLine();
                    sb.Append(BitMessages.ParameterValueAndExpectedValue(parameterOnHasp.Key, parameterOnHasp.Value.currentValue, parameterOnHasp.Value.defaultValue));
                }

                _diagnosticReportManager.SetBitResult(false, sb.ToString());
            }
            else
            {
                _diagnosticReportManager.SetBitResult(true, null);
            }

            return result;
        }

        /// <summary>
        /// Reads a live value using one of the three handle shapes produced by
        /// GetPropertyFromDotNotation. It returns null when the handle matches none of them, or
        /// when a named property does not exist.
        /// </summary>
        private object GetStatus(object property, object objectToObserve)
        {
            object status = null;

            // If property is a string
            if (property is string stringProperty && ( // and the objectToObserve type is...
                // a type of a Printer or Manager or Config
                objectToObserve is IPrinterStatusMonitor ||
                objectToObserve is IPrintManager ||
                objectToObserve is IMaterialManager ||
                objectToObserve is IMaterialPumpManager ||
                objectToObserve is IStateMachine ||
                objectToObserve is IMachineConfiguration ||
                objectToObserve is IJobQueueManager ||
                objectToObserve is IMaintenanceManager ||
                objectToObserve is IDiagnosticReport
                ))
            {
                var type = objectToObserve.GetType();
                // This is the single-segment case: the property is looked up by name on the
                // runtime type of the observed object, which must implement one of the interfaces
                // listed above.
                var propertyInfo = type.GetProperty(stringProperty);
                status = propertyInfo?.GetValue(objectToObserve);
            }

            // ...the property is type PropertyInfo
            else if (property is PropertyInfo)
            {
                // The PropertyInfo case reads the property from its owning object, which
                // GetPropertyFromDotNotation returned alongside it.
                status = ((PropertyInfo)property).GetValue(objectToObserve);
            }

            // ...the property is a list and objectToObserve is the index into it
            else if (property is IList)
            {
                // The list case: the observed object is a boxed int index into the list. For
                // example, a path ending "Values[2]" over a list of ints reads element 2.
                status = ((IList)property)[(int)objectToObserve];
            }
            return status;
        }

        /// <summary>
        /// Replaces a setpoint written as "${name}" with the typed value of that database
        /// parameter. Text shorter than four characters, text not of that form, or a name with no
        /// matching parameter leaves the setpoint unchanged.
        /// </summary>
        private void ParseDbParameter(ref object setPoint)
        {
            // setPoint must not be null, since ToString is called on it directly.
            string setPointString = setPoint.ToString().Trim();

            if (setPointString.Length <= 3 ||
                setPointString[0] != '$' ||
                setPointString[1] != '{' ||
                setPointString.Last() != '}')
            {
                return;
            }

            // The two leading characters and the closing brace are cut away, and then spaces are
            // trimmed. For example, "${ Gain }" gives "Gain". The name match that follows is exact
            // and case-sensitive.
            string dbParamName = setPointString.Substring(2, setPointString.Length - 3).Trim();

            var parameter = ParameterManager
                .GetParameters(bypassCache: false)
                .FirstOrDefault(param => param.Name.Equals(dbParamName));

            if (parameter is null)
            {
                return;
            }

            // A ValueType not listed here leaves the setpoint as the original placeholder text.
            switch (parameter.ValueType)
            {
                case Services.ValueType.BOOLEAN:
                    setPoint = ParameterManager.GetBooleanValue(parameter.ParameterIDs);
                    break;
                case Services.ValueType.FLOAT:
                    setPoint = ParameterManager.GetFloatValue(parameter.ParameterIDs);
                    break;
                case Services.ValueType.INTEGER:
                    setPoint = ParameterManager.GetIntegerValue(parameter.ParameterIDs);
                    break;
                case Services.ValueType.STRING:
                    setPoint = ParameterManager.GetStringValue(parameter.ParameterIDs);
                    break;
            }
        }

        // bitSample calculations method
        private void ParseBitSample(ref object setPoint)
        {
            // Evaluates a setpoint such as "@[2] * 1.5": spaces are removed, sample 2 is read as a
            // float and multiplied by 1.5. "@[2]" alone gives the raw sample. An index that is not
            // a number or is out of range, an operand that does not parse, or an unknown operator
            // leaves the setpoint text unchanged.
            string notationCalc = Regex.Replace(setPoint.ToString(), @"\s+", ""); // Remove spaces
            if (!notationCalc.StartsWith("@[") || !notationCalc.Contains("]"))
            {           
                return;
            }
            int closingBracketIndex = notationCalc.IndexOf(']');
            string indexString = notationCalc.Substring(2, closingBracketIndex - 2);
            // The bound check against BitSampleList.Length keeps the index read below inside the
            // array.
            if (int.TryParse(indexString, out int bitSampleIndex) && bitSampleIndex >= 0 && bitSampleIndex < _diagnosticReportManager.BitSampleList.Length)
            {
                float value = Convert.ToSingle(_diagnosticReportManager.BitSampleList[bitSampleIndex]);
                if (closingBracketIndex + 1 < notationCalc.Length)
                {
                    // Only one character is taken as the operator, and the rest of the text is the
                    // operand. So "@[0]-2" subtracts 2, and "@[0]--2" subtracts -2.
                    char operation = notationCalc[closingBracketIndex + 1];
                    string operand = notationCalc.Substring(closingBracketIndex + 2);
                    if (float.TryParse(operand, out float operandValue))
                    {
                        switch (operation)
                        {
                            case '+':
                                setPoint = value + operandValue;
                                break;
                            case '-':
                                setPoint = value - operandValue;
                                break;
                            case '*':
                                setPoint = value * operandValue;
                                break;
                            case '/':
                                // Dividing by zero gives the raw sample value instead of infinity.
                                setPoint = operandValue != 0 ? value / operandValue : value;
                                break;
                        }
                    }
                }
                else
                {
                    setPoint = value;
                }
            }
        }
        

        private bool EvaluateInt(ActionItem action, object status, object setpoint)
        {
            // A value that fails to parse becomes 0. Non-numeric text is therefore compared as 0,
            // and so is a null setpoint, which would throw earlier in ParseDbParameter. An action
            // not listed here gives false.
            int.TryParse(status.ToString(), out var statusInt);
            int.TryParse(setpoint.ToString(), out var setpointInt);
            var result = false;

            switch (action)
            {
                case ActionItem.IsEqualTo:
                    if (statusInt == setpointInt)
                        result = true;
                    break;

                case ActionItem.IsNotEqualTo:
                    if (statusInt != setpointInt)
                        result = true;
                    break;

                case ActionItem.IsGreaterThan:
                    if (statusInt > setpointInt)
                        result = true;
                    break;

                case ActionItem.IsLessThan:
                    if (statusInt < setpointInt)
                        result = true;
                    break;

                // For ValueChanged the setpoint is the snapshot taken in InitializeRulesMap. Any
                // difference from it, in either direction, counts as a change.
                case ActionItem.ValueChanged:
                    if (statusInt != setpointInt)
                        result = true;
                    break;
            }

            return result;
        }

        private bool EvaluateLong(ActionItem action, object status, object setpoint)
        {
            long.TryParse(status.ToString(), out var statusInt);
            long.TryParse(setpoint.ToString(), out var setpointInt);
            var result = false;

            switch (action)
            {
                case ActionItem.IsEqualTo:
                    if (statusInt == setpointInt)
                        result = true;
                    break;

                case ActionItem.IsNotEqualTo:
                    if (statusInt != setpointInt)
                        result = true;
                    break;

                case ActionItem.IsGreaterThan:
                    if (statusInt > setpointInt)
                        result = true;
                    break;

                case ActionItem.IsLessThan:
                    if (statusInt < setpointInt)
                        result = true;
                    break;

                case ActionItem.ValueChanged:
                    if (statusInt != setpointInt)
                        result = true;
                    break;
            }

            return result;
        }

        /// <summary>
        /// Equality uses a tolerance of 0.00001. For example, 1.000001 and 1.0 are equal, while
        /// 1.0001 and 1.0 are not. Values that fail to parse become 0.
        /// </summary>
        private bool EvaluateFloat(ActionItem action, object status, object setpoint)
        {
            float.TryParse(status.ToString(), out var statusFloat);
            float.TryParse(setpoint.ToString(), out var setpointFloat);
            var result = false;
            switch (action)
            {
                case ActionItem.IsEqualTo:
                    // For IsNotEqualTo, a difference of exactly the tolerance counts as neither
                    // equal nor different.
                    if (Math.Abs(statusFloat - setpointFloat) < 0.00001) result = true;
                    break;
                case ActionItem.IsNotEqualTo:
                    if (Math.Abs(statusFloat - setpointFloat) > 0.00001) result = true;
                    break;
                case ActionItem.IsGreaterThan:
                    if (statusFloat > setpointFloat) result = true;
                    break;
                case ActionItem.IsLessThan:
                    if (statusFloat < setpointFloat) result = true;
                    break;
                case ActionItem.ValueChanged:
                    // Unlike IsNotEqualTo, ValueChanged uses float.Epsilon. Any nonzero
                    // difference, however small, counts as a change.
                    if (Math.Abs(statusFloat - setpointFloat) > float.Epsilon) result = true;
                    break;
            }

            return result;
        }

        /// <summary>
        /// When the status is not an enum, or the setpoint names no member, the two values are
        /// compared as lowercased ToString text. A null status throws in that fallback.
        /// </summary>
        private bool EvaluateEnum(ActionItem action, object status, object setpoint)
        {
            // The setpoint names a member, ignoring case, and is compared by value, as an aliased
            // member may print under another name. IsTrue means equal, and IsFalse or
            // ValueChanged means different.
            bool result = status is Enum && Enum.GetNames(status.GetType()).Contains(setpoint.ToString(), StringComparer.OrdinalIgnoreCase)
                ? status.Equals(Enum.Parse(status.GetType(), setpoint.ToString(), true))
                : status.ToString().ToLower() == setpoint.ToString().ToLower();

            // Actions other than the ones listed give false, whatever the comparison result.
            switch (action)
            {
                case ActionItem.IsEqualTo:
                case ActionItem.IsTrue:
                    return result;

                case ActionItem.IsNotEqualTo:
                case ActionItem.IsFalse:
                case ActionItem.ValueChanged:
                    return !result;

                default:
                    return false;
            }
        }

        /// <summary>
        /// Only the status is used, so a bool rule's setpoint has no effect. Text that does not
        /// parse as a bool counts as false, and actions other than IsTrue and IsFalse return the
        /// parsed value itself.
        /// </summary>
        private bool EvaluateBool(ActionItem action, object status)
        {
            bool.TryParse(status.ToString(), out var statusBool);
            switch (action)
            {
                case ActionItem.IsTrue:
                    return statusBool;
                case ActionItem.IsFalse:
                    return !statusBool;
            }
            return statusBool;
        }

        /// <summary>
        /// Both sides are lowercased, so the comparison ignores case. A null status never equals
        /// the setpoint. Actions other than the three listed give false.
        /// </summary>
        private bool EvaluateString(ActionItem action, object status, object setpoint)
        {
            var s = status?.ToString().ToLower();
            var set = setpoint.ToString().ToLower();
            switch (action)
            {
                case ActionItem.IsEqualTo:
                    return string.Equals(s, set);
                case  ActionItem.IsNotEqualTo:
                case  ActionItem.ValueChanged:
                    return !string.Equals(s, set);
            }
            return false;
        }

        #endregion

        #region Map BIT String to Objects

        /// <summary>
        /// One resolved rule. Property and ObjectToObserve hold one of the three handle shapes that
        /// GetStatus reads.
        /// </summary>
        private class RuleMap
        {
            public string Path { get; set; }
            public object Property { get; set; }
            public object ObjectToObserve { get; set; }
            public ActionItem ActionItem { get; set; }
            public object Setpoint { get; set; }
            /// <summary>
            /// This can be replaced during evaluation by the type of a referenced expression, so it
            /// may differ from the configured type after a run.
            /// </summary>
            public Type Type { get; set; }
            public Units Unit { get; set; }
            public LogicItem LogicItem { get; set; }
            public bool UsesExpression { get; set; }
            public bool UsesExtendedExpression { get; set; }
        };

        /// <summary>
        /// Holds one expression with its path already resolved to a handle. IsStatusRuleTrue finds
        /// it by Alias and uses the computed value as a rule's setpoint.
        /// </summary>
        private class ExpressionMap
        {
            public string Alias { get; set; }

            public string Path { get; set; }
            public object Property { get; set; }
            public object ObjectToObserve { get; set; }
            public MathOperation MathOperation { get; set; }
            public object Term { get; set; }
            public Type Type { get; set; }
            public Units Unit { get; set; }
        };

        /// <summary>
        /// Holds one extended expression. Its two operands are resolved separately, each by the
        /// same object search and fallback.
        /// </summary>
        private class ExtendedExpressionMap
        {
            public string Alias { get; set; }

            public string LeftHandItem { get; set; }
            public object LeftHandProperty { get; set; }
            public object LeftHandObjectToObserve { get; set; }

            public ExtendedOperation ExtendedOperation { get; set; }

            public string RightHandItem { get; set; }
            public object RightHandProperty { get; set; }
            public object RightHandObjectToObserve { get; set; }

            public Type Type { get; set; }
            public Units Unit { get; set; }
        };

        /// <summary>
        /// Rebuilds the map from the configured rules. A rule whose step-rewritten path is null is
        /// left out silently. A rule whose path does not resolve throws ArgumentException.
        /// </summary>
        private void InitializeRulesMap()
        {
            _rulesMap = new List<RuleMap>();
            foreach (var rulePart in _rules)
            {
                object propertyInfoObj = default;
                object objectToObserve = default;

                var part = rulePart.Item1;

                string dotNotation = part;
                // A step id of -1 keeps the configured path as is, even when _useStepIdIndex is
                // set.
                if (_useStepIdIndex && _diagnosticReportManager.CurrentBitIdRunning.StepId != -1)
                {
                    dotNotation = GetDotNotationForBit(part, _diagnosticReportManager.CurrentBitIdRunning.StepId);
                }

                // A null notation means the rule does not apply to this step. It skips resolution
                // and also escapes the exception below.
                if (dotNotation != null)
                {
                    foreach (object nextObservableObject in _nonDefaultObservableObjects)
                    {
                        // The match is a prefix test on the whole path string. A property named
                        // "Print" would match a path starting "Printheads", so the order of the
                        // observable objects and their property names decides which object wins.
                        if (null != nextObservableObject.GetType().GetProperties().FirstOrDefault((i) => dotNotation.StartsWith(i.Name)))
                        {
                            objectToObserve = GetPropertyFromDotNotation(nextObservableObject, dotNotation, out propertyInfoObj);
                            break;
                        }
                    }

                    // default checking test condition parameters
                    if (objectToObserve == null)
                    {
                        // The fallback is used only when no listed object produced a target.
                        objectToObserve = GetPropertyFromDotNotation(_printerStatusMonitor, dotNotation, out propertyInfoObj);
                    }
                }

                bool hasExpression = false;
                bool hasExtendedExpression = false;

                // A rule is kept only when both the target object and the property handle were
                // found. This holds even for rules that use expressions, because their actual
                // value still comes from their own path.
                if (objectToObserve != null && propertyInfoObj != null)
                {
                    object finalValue = rulePart.Item3;

                    // The configured type's full name must contain "Logical.Expression", and an
                    // expression alias must equal the setpoint text. Otherwise the rule is
                    // compared directly.
                    if (rulePart.Item4.ToString().Contains("Logical.Expression") &&
                        _expressions?.Any() == true)
                    {
                        var expression = _expressions.FirstOrDefault(i => i.Item1 == rulePart.Item3.ToString());
                        if (expression != null)
                        {
                            hasExpression = true;
                        }
                    }

                    if (_extendedExpressions?.Any() == true)
                    {
                        // Here the match is on the rule's configured path text (Item1) against the
                        // extended expression alias.
                        var extendedExpression = _extendedExpressions.FirstOrDefault(i => i.Item1 == rulePart.Item1);
                        if (extendedExpression != null)
                        {
                            hasExtendedExpression = true;
                        }
                    }

                    // ValueChanged rules take their setpoint from the live value at map-building
                    // time, that is at the start of DoWork. The handle must be a PropertyInfo,
                    // because the cast throws for the name or list shapes.
                    if(rulePart.Item2 == ActionItem.ValueChanged)
                    {
                        finalValue = ((PropertyInfo)propertyInfoObj).GetValue(objectToObserve);
                    }

                    _rulesMap.Add(new RuleMap()
                    {
                        Path = dotNotation,
                        Property = propertyInfoObj,
                        ObjectToObserve = objectToObserve,
                        ActionItem = rulePart.Item2,
                        Setpoint = finalValue,
                        Type = rulePart.Item4,
                        Unit = rulePart.Item5,
                        LogicItem = rulePart.Item6,
                        UsesExpression = hasExpression,
                        UsesExtendedExpression = hasExtendedExpression,
                    });
                }
                else
                {
                    if (dotNotation != null) 
                    { 
                        // A non-null path that did not resolve stops DoWork with this exception,
                        // so no result is recorded for the check.
                        throw new ArgumentException("objectToObserve not found");
                    }
                }
            }
            // The last kept rule takes the logic item of the last configured rule, even if that
            // rule was skipped. For example, with three rules where only the first two apply to
            // the step, the second rule gets the third rule's SelectTrueBranch.
            if (_rulesMap.Any()) _rulesMap.Last().LogicItem = _rules.Last().Item6;
        }

        /// <summary>
        /// Expressions that do not resolve are dropped without an error. A rule that refers to one
        /// then finds no entry and compares against a null setpoint.
        /// </summary>
        private void InitializeExpressionsMap()
        {
            if (_expressions == null || !_expressions.Any()) return;

            
            _expressionsMap = new List<ExpressionMap>();
            foreach (var expression in _expressions)
            {
                object propertyInfoObj = default;
                object objectToObserve = default;

                foreach (object nextObservableObject in _nonDefaultObservableObjects)
                {
                    if (null != nextObservableObject.GetType().GetProperties().FirstOrDefault((i) => expression.Item2.StartsWith(i.Name)))
                    {
                        objectToObserve = GetPropertyFromDotNotation(nextObservableObject, expression.Item2, out propertyInfoObj);
                        break;
                    }
                }

                // default checking test condition parameters
                if (objectToObserve == null)
                {
                    objectToObserve = GetPropertyFromDotNotation(_printerStatusMonitor, expression.Item2, out propertyInfoObj);
                }

                // Only the target object is checked here, so an entry can be kept with a null
                // Property. GetStatus then returns null for it.
                if (objectToObserve != null)
                {
                    _expressionsMap.Add(new ExpressionMap()
                    {
                        Alias = expression.Item1,
                        Path = expression.Item2,
                        Property = propertyInfoObj,
                        ObjectToObserve = objectToObserve,
                        MathOperation = expression.Item3,
                        Term = expression.Item4,
                        Type = expression.Item5,
                        Unit = expression.Item6
                    });
                }
            }
        }

        /// <summary>
        /// Each side is resolved independently. Both must produce a target object, or the alias is
        /// dropped and matching rules fall through with no computed value.
        /// </summary>
        private void InitializeExtendedExpressionsMap()
        {
            if (_extendedExpressions == null || !_extendedExpressions.Any()) return;

            _extendedExpressionsMap = new List<ExtendedExpressionMap>();

            foreach (var extendedExpression in _extendedExpressions)
            {
                object leftHandPropertyInfoObj = default;
                object leftHandObjectToObserve = default;
                
                object rightHandPropertyInfoObj = default;
                object rightHandObjectToObserve = default;

                // Get left-hand match
                foreach (object nextObservableObject in _nonDefaultObservableObjects)
                {
                    if (null != nextObservableObject.GetType().GetProperties().FirstOrDefault((i) => extendedExpression.Item2.StartsWith(i.Name)))
                    {
                        leftHandObjectToObserve = GetPropertyFromDotNotation(nextObservableObject, extendedExpression.Item2, out leftHandPropertyInfoObj);
                        break;
                    }
                }

                // default checking test condition parameters
                if (leftHandObjectToObserve == null)
                {
                    leftHandObjectToObserve = GetPropertyFromDotNotation(_printerStatusMonitor, extendedExpression.Item2, out leftHandPropertyInfoObj);
                }

                // Get right-hand match
                foreach (object nextObservableObject in _nonDefaultObservableObjects)
                {
                    if (null != nextObservableObject.GetType().GetProperties().FirstOrDefault((i) => extendedExpression.Item4.StartsWith(i.Name)))
                    {
                        rightHandObjectToObserve = GetPropertyFromDotNotation(nextObservableObject, extendedExpression.Item4, out rightHandPropertyInfoObj);
                        break;
                    }
                }

                // default checking test condition parameters
                if (rightHandObjectToObserve == null)
                {
                    rightHandObjectToObserve = GetPropertyFromDotNotation(_printerStatusMonitor, extendedExpression.Item4, out rightHandPropertyInfoObj);
                }

                // A missing side drops the whole extended expression, not just that side.
                if (leftHandObjectToObserve != null && rightHandObjectToObserve != null)
                {
                    _extendedExpressionsMap.Add(new ExtendedExpressionMap()
                    {
                        Alias = extendedExpression.Item1,

                        LeftHandItem = extendedExpression.Item2,
                        LeftHandProperty = leftHandPropertyInfoObj,
                        LeftHandObjectToObserve = leftHandObjectToObserve,

                        ExtendedOperation = extendedExpression.Item3,

                        RightHandItem = extendedExpression.Item4,
                        RightHandProperty = rightHandPropertyInfoObj,
                        RightHandObjectToObserve = rightHandObjectToObserve,

                        Type = extendedExpression.Item5,
                        Unit = extendedExpression.Item6
                    });
                }
            }
        }
        
        #endregion

        #region Helper Methods

        /// <summary>
        /// Walks a dot-separated path from source and returns the object that owns the final value.
        /// The handle returned through propertyInfoObj is the path string itself for a one-segment
        /// path, a PropertyInfo for a property, or the list itself when an index selects a bool,
        /// int, float or string. In that last case the method returns the int index instead of an
        /// owner. No match gives null for both.
        /// </summary>
        private object GetPropertyFromDotNotation(object source, string dotNotation, out object propertyInfoObj)
        {
            object objectFoundSoFar = source;
            string[] parts = dotNotation.Split('.');
            // A one-segment path is not looked up here. GetStatus later reads it by name from the
            // source.
            if (parts.Length == 1)
            {
                propertyInfoObj = dotNotation;
                return source;
            }

            foreach (var part in parts)
            {
                //if part of dotNotation has Indexer [First,Second,Third...Last]
                //ex Printheads.Channel[0].MaterialReservoirStatus.Pressure
                if (part.Contains("[") && objectFoundSoFar is IList && (objectFoundSoFar as IList).Count > 0)
                {
                    // The index in a segment is applied to the list reached by the previous
                    // segment, and the text before the bracket is not looked up. An index that
                    // does not parse, such as "*", falls through to a name lookup that finds
                    // nothing.
                    int indexOfOpenBracket = part.IndexOf("[", StringComparison.Ordinal);
                    int indexOfCloseBracket = part.IndexOf("]", StringComparison.Ordinal);

                    if (indexOfOpenBracket != -1 && indexOfCloseBracket != -1)
                    {
                        int index;
                        string indexString = part.Substring(indexOfOpenBracket + 1, indexOfCloseBracket - indexOfOpenBracket - 1);
                        
                        if (int.TryParse(indexString, out index))
                        {
                            // A primitive element ends the walk here, so any segments after it are
                            // ignored.
                            if ((objectFoundSoFar as IList)[index] is bool || (objectFoundSoFar as IList)[index] is int || (objectFoundSoFar as IList)[index] is float || (objectFoundSoFar as IList)[index] is string)
                            {
                                propertyInfoObj = objectFoundSoFar as IList;
                                return index;
                            }
                            // A non-primitive element becomes the object for the next segment.
                            objectFoundSoFar = (objectFoundSoFar as IList)[index];
                            continue;
                        }
                    }
                }

                var found = objectFoundSoFar?.GetType().GetProperties().FirstOrDefault((i) => i.Name == part);

                //properties are null (this maybe intended due to params). if this is last part of dotNotation..failed.
                if (found == null)
                {
                    // A segment that matches no property is skipped, and the walk carries on from
                    // the same object. A null object at this point makes every later segment skip,
                    // so the result is null.
                    continue;
                }

                // A List`1 or IList`1 property is followed into its value so that the next
                // segment's index can select an element. If such a property is the last segment,
                // the loop ends and the walk returns null.
                if (found.PropertyType.Name == "List`1" || found.PropertyType.Name == "IList`1")
                {
                    objectFoundSoFar = found.GetValue(objectFoundSoFar) as IList;
                }
                else
                {
                    //If this is last part of dotNotation, this was what we were looking for
                    if (part == parts.Last())
                    {
                        // The owner is returned, not the value, so that GetStatus can read the
                        // current value each time the rule is evaluated.
                        propertyInfoObj = found;
                        return objectFoundSoFar;
                    }

                    objectFoundSoFar = found.GetValue(objectFoundSoFar);
                }
            }

            //not found or pass
            propertyInfoObj = null;
            return null;
        }

        /// <summary>
        /// Turns a rule path into the path for one step. A mapped alias is given the step id as its
        /// index, while a path with an explicit index is kept only when it contains "[stepId]" and
        /// becomes null otherwise. Any other path passes through unchanged.
        /// </summary>
        private string GetDotNotationForBit(string notation, int stepId)
        {
            if (stepId < 0) return notation;

            // The alias map is used only when the step id is below the channel count. With 2
            // channels and step id 3, the alias itself is returned, and it then fails to resolve
            // in InitializeRulesMap.
            if (stepId < _machineConfiguration.NumberOfChannels && _bitDotNotationMap.TryGetValue(notation, out var dotNotation))
            {
                return dotNotation.Replace("*", stepId.ToString());
            }

            // This is a plain substring test. For step id 1, a path with "[1]" anywhere is kept,
            // while "Printheads.Channel[0].Heater.AtTemperature" gives null, so that rule is
            // skipped for this step.
            if (notation.Contains("["))
            {
                if (notation.Contains($"[{stepId}]"))
                    return notation;
                else
                    return null;
            }

            return notation;
        }

        /// <summary>
        /// Applies an expression's math operation to a value read from the printer, returning the
        /// value unchanged for None and for any operation not listed.
        /// </summary>
        private float DoMath(MathOperation operation, float value, float term)
        {
            switch (operation)
            {   
                case MathOperation.None:
                    return value;
                case MathOperation.Add:
                    return value + term;
                case MathOperation.Subtract:
                    return value - term;
                case MathOperation.Multiply:
                    return value * term;
                case MathOperation.Divide:
                    // Division happens only for a positive term. A term of zero or below returns
                    // the value unchanged, so 10 / 4 gives 2.5, while 10 / 0 gives 10.
                    return term > 0 ? (value / term) : value;
                default:
                    return value;
            }
        }

        /// <summary>
        /// This is the int form of the same operations, used when both operands are ints.
        /// </summary>
        private int DoMath(MathOperation operation, int value, int term)
        {
            switch (operation)
            {
                case MathOperation.None:
                    return value;
                case MathOperation.Add:
                    return value + term;
                case MathOperation.Subtract:
                    return value - term;
                case MathOperation.Multiply:
                    return value * term;
                case MathOperation.Divide:
                    // Integer division truncates toward zero, so 7 / 2 gives 3. A term of zero or
                    // below again returns the value unchanged.
                    return term > 0 ? (value / term) : value;
                default:
                    return value;
            }
        }

        #endregion
    }
}
