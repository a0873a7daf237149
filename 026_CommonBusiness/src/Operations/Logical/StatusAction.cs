/*
 * Evaluates a configured chain of status rules against live properties of printer-side managers
 * and the printer status monitor, and picks the OK or not-OK next operation from the result.
 * Initialize must run before Run: it resolves every rule, expression and extended-expression path
 * by reflection into an owner object and a property handle, and can narrow rule paths to the
 * channel named by an error. Run then reads each current value through GetStatus and may derive a
 * comparison value from an expression or combine two values through an extended expression. It
 * substitutes ${name} parameter setpoints, compares by the rule's type, and folds the per-rule
 * results left to right using each rule's logic item. The resolved maps live in fields and are
 * reused by every Run until the next Initialize rebuilds them.
 */
using Common.Business.Interfaces;
using Common.Business.Interfaces.Configuration.Logical;
using Common.Business.Interfaces.Helpers;
using Common.Business.Interfaces.Managers;
using Common.Business.Interfaces.Operations;
using Common.Business.Interfaces.StateMachines;
using Common.Hardware;
using Common.Hardware.Interfaces.Printer;
using Common.Services;
using Common.Services.Errors;
using Common.Services.Interfaces.Errors;
using Jaldetia.Common.Utilities.Logging;
using SecurityApi;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;

namespace Common.Business.Operations.Logical
{
    /// <summary>
    /// Run always reports success, so only NextOperationIndex carries the outcome of the rule
    /// chain.
    /// </summary>
    public class StatusAction : ConditionalOperation, IStatusAction
    {
        /// <summary>
        /// Fallback root for path resolution when no object in the observable list has a property
        /// whose name is a prefix of the path.
        /// </summary>
        private readonly IPrinterStatusMonitor _printerStatusMonitor;
        /// <summary>
        /// One resolved rule. Property holds a property name string, a PropertyInfo or an IList,
        /// and ObjectToObserve holds the matching owner object or list index; these are the three
        /// shapes GetStatus reads. Setpoint holds the configured value, an expression alias, or the
        /// value captured at Initialize for ValueChanged.
        /// </summary>
        private class RuleMap
        {
            public string Path { get; set; }
            public object Property { get; set; }
            public object ObjectToObserve { get; set; }
            public ActionItem ActionItem { get; set; }
            public object Setpoint { get; set; }
            /// <summary>
            /// Chooses the Evaluate method; evaluating an expression rule overwrites it with int,
            /// float, bool or string.
            /// </summary>
            public Type Type { get; set; }
            public LogicItem LogicItem { get; set; }
            public bool UsesExpression { get; set; }
            public bool UsesExtendedExpression { get; set; }
        }
        /// <summary>
        /// Null until the first Initialize, so Run depends on Initialize having been called.
        /// </summary>
        private IList<RuleMap> _rulesMap;

        /// <summary>
        /// Named computed value: the current value at Path combined with Term by MathOperation; a
        /// rule refers to it by putting Alias in its setpoint.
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
        }
        /// <summary>
        /// Stays null when no expressions were ever configured; only expression rules read it.
        /// </summary>
        private IList<ExpressionMap> _expressionsMap;

        /// <summary>
        /// Named combination of two observed values, either logical (AND, OR, or NOT on the left
        /// side only) or arithmetic; a rule refers to it by using Alias as its path.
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
        }
        private IList<ExtendedExpressionMap> _extendedExpressionsMap;

        /// <summary>
        /// Configured rules in order: path, comparison, setpoint, value type, and the logic item
        /// linking each rule to the next one.
        /// </summary>
        private readonly IList<Tuple<string, ActionItem, object, Type, LogicItem>> _rules;
        /// <summary>
        /// Configured expressions: alias, path, math operation, term and value type.
        /// </summary>
        private readonly IList<Tuple<string, string, MathOperation, object, Type>> _expressions;
        /// <summary>
        /// Configured extended expressions: alias, left path, operation, right path and value type.
        /// </summary>
        private readonly IList<Tuple<string, string, ExtendedOperation, string, Type>> _extendedExpressions;

        private readonly IWasteCuringManager _wasteCuringManager;
        private readonly IMaterialManager _materialManager;
        private readonly IMaterialPumpManager _materialPumpManager;
        private readonly IDiagnosticReport _diagnosticReportManager;
        private readonly IPrintManager _printManager;
        private readonly IJobQueueManager _jobQueueManager;
        /// <summary>
        /// Error id derived from the current error code, or -1 when Initialize got no error status;
        /// rule paths are narrowed with it as a channel index.
        /// </summary>
        private int _errorId;
        /// <summary>
        /// Only logged here.
        /// </summary>
        private uint _errorCode;
        /// <summary>
        /// When true and an error id is set, rule paths are rewritten by
        /// GetDotNotationForErrorHandling.
        /// </summary>
        private readonly bool _useErrorModuleId;

        private readonly IHaspDataStorageHelper _haspDataStorageApi;
        private readonly IMachineConfiguration _machineConfiguration;
        private readonly IMaintenanceManager _maintenanceManager;
        /// <summary>
        /// Roots tried in order when resolving a path. The array is built once on the first
        /// Initialize, so the references it captures, such as the print manager's state machine at
        /// that moment, stay fixed afterwards.
        /// </summary>
        private object[] _nonDefaultObservableObjects;
        /// <summary>
        /// Maps aggregate rule names to a per-channel path. The asterisk is replaced with the error
        /// id, so the Any and All variants of a name both narrow to the same single-channel path.
        /// </summary>
        private static readonly Dictionary<string, string> _errorHandlingDotNotationMap = new Dictionary<string, string>
        {
            {"AnyChannelMaterialReservoirIsFull", "Printheads.Channel[*].MaterialReservoirStatus.IsFull"},
            {"AllChannelsMaterialReservoirIsFull", "Printheads.Channel[*].MaterialReservoirStatus.IsFull"},
            {"AllChannelsHeaterAtTemperature", "Printheads.Channel[*].Heater.AtTemperature"},
            {"AnyChannelIsOverHeated", "Printheads.Channel[*].Heater.OverHeated"},
            {"AllChannelsUsable", "Channels.ChannelInfo[*].IsChannelUsable"},
            {"AllPrinterBaysEnabled", "Channels.ChannelInfo[*].AllChannelCartridgesEnabled"},
        };

        /// <summary>
        /// Rule types listed here are compared as enums by EvaluateEnum.
        /// </summary>
        public static readonly Type[] StatusEnumTypes = new[]
        {
            typeof(PrintheadStatus),
            typeof(PrinterStatus),
            typeof(ErrorSeverity),
            typeof(TDongleConnectionStatus),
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
        /// The ten service references are null-checked here; configuration, error handler and
        /// parameter manager are not checked in this constructor. The rule and expression lists are
        /// taken from configuration as they are and are resolved only in Initialize.
        /// </summary>
        public StatusAction(IStatusActionConfiguration configuration,
            IPrinterStatusMonitor printerStatusMonitor,
            IErrorHandler errorHandler,
            IParameterManager parameterManager,
            IWasteCuringManager wasteCuringManager,
            IMaterialManager materialManager,
            IPrintManager printManager,
            IHaspDataStorageHelper haspDataStorageApi,
            IJobQueueManager jobQueueManager,
            IMachineConfiguration machineConfiguration
            , IMaintenanceManager maintenanceManager
            , IMaterialPumpManager materialPumpManager
            , IDiagnosticReport diagnosticReportManager
            ) : base(OperationPrimitive.StatusAction, configuration, errorHandler, parameterManager)
        {
            _printerStatusMonitor = printerStatusMonitor ?? throw new ArgumentNullException(nameof(printerStatusMonitor));
            _wasteCuringManager = wasteCuringManager ?? throw new ArgumentNullException(nameof(wasteCuringManager));
            _materialManager = materialManager ?? throw new ArgumentNullException(nameof(materialManager));
            _printManager = printManager ?? throw new ArgumentNullException(nameof(printManager));
            _haspDataStorageApi = haspDataStorageApi ?? throw new ArgumentNullException(nameof(haspDataStorageApi));
            _jobQueueManager = jobQueueManager ?? throw new ArgumentNullException(nameof(jobQueueManager));
            _machineConfiguration = machineConfiguration ?? throw new ArgumentNullException(nameof(machineConfiguration));
            _maintenanceManager = maintenanceManager ?? throw new ArgumentNullException(nameof(maintenanceManager));
            _materialPumpManager = materialPumpManager ?? throw new ArgumentNullException(nameof(materialPumpManager));
            _diagnosticReportManager = diagnosticReportManager ?? throw new ArgumentNullException(nameof(diagnosticReportManager));

            _rules = configuration.Rule;
            _expressions = configuration.Expressions;
            _extendedExpressions = configuration.ExtendedExpressions;
            _useErrorModuleId = configuration.UseErrorModuleId;

            // -1 marks that there is no error context until Initialize sets one.
            _errorId = -1;
        }

        public override async Task<OperationResult> Run(CancellationToken cancellationToken)
        {
            Logger.Log(LogLevel.Info, $"Running operation {DisplayName}");

            // A zero delay completes at once unless the token is already cancelled, in which case
            // awaiting it throws; it acts as a cancellation check before evaluation.
            await Task.Delay(0, cancellationToken);

            var ruleResult = IsStatusRuleTrue();
            Logger.Log(LogLevel.Info, $"Rule evaluated to {ruleResult}");

            // A true rule chain goes to the OK index, and a false or empty one goes to the not-OK
            // index.
            NextOperationIndex = ruleResult ? OkOperationIndex : NotOkOperationIndex;

            return new OperationResult(true, NextOperationIndex);
        }

        /// <summary>
        /// Must run before Run: it records the error context and rebuilds the rule and expression
        /// maps, resolving every path against the current objects.
        /// </summary>
        public override void Initialize(
            string sequenceName,
            Guid guid,
            CancellationToken cancellationToken,
            IMaintenanceOperationData maintenanceOperationData,
            IErrorStatus errorStatus = null)
        {

            // Built only on the first call; later calls reuse the same array.
            if (_nonDefaultObservableObjects == null)
            {
                _nonDefaultObservableObjects = new object[]
                {
                    _printManager.StateMachine,
                    _machineConfiguration,
                    _wasteCuringManager,
                    _materialManager,
                    _printManager,
                    _jobQueueManager,
                    _maintenanceManager,
                    _materialManager.ErrorManagerReference,
                    _materialPumpManager,
                    _diagnosticReportManager
                };
            }

            // The error id drives path narrowing in InitializeRulesMap, so it is set before the
            // maps are built; without an error status it is reset, so an earlier error does not
            // carry over.
            if (errorStatus != null)
            {
                _errorCode = errorStatus.ErrorCode;
                _errorId = ErrorEvaluator.ErrorId(_errorCode);

                Logger.Log(LogLevel.Info, $"_errorCode = {_errorCode}, _errorId = {_errorId}");
            }
            else
                _errorId = -1;

            // The three maps are built from the configured lists and not from each other, so their
            // order does not matter here; IsStatusRuleTrue is where they are joined.
            InitializeRulesMap();
            InitializeExpressionsMap();
            InitializeExtendedExpressionsMap();
        }

        /// <summary>
        /// Evaluates every rule, then folds the results. Example with rules A (AND), B (OR) and C
        /// (SelectTrueBranch) giving true, false and true: start with true, AND false gives false,
        /// OR true gives true, and C returns true.
        /// </summary>
        private bool IsStatusRuleTrue()
        {
            // Iterate through rules and evaluate each rule
            var ruleResults = new bool[_rulesMap.Count];
            var ruleIndex = 0;
            object status = false;

            // No resolved rules, whether none were configured or all were skipped by error
            // narrowing, yields false and so the not-OK branch.
            if (_rulesMap.Count == 0)
                return false;

            foreach (var rulePart in _rulesMap)
            {
                // For an expression rule this becomes the expression's computed value and serves
                // as the setpoint.
                object status_old = null;

                // Expression rule: the expression named by the setpoint is read and adjusted by
                // its term, and the rule's own observed value is compared against that result.
                // Example: an Add expression with term 5 on a path reading 10 gives 15, so
                // IsGreaterThan holds when the rule's value exceeds 15.
                if (rulePart.UsesExpression)
                {
                    // The expression is found by matching its alias to the setpoint text.
                    var expression = _expressionsMap.FirstOrDefault(i => i.Alias == rulePart.Setpoint.ToString());

                    if (expression != null)
                    {
                        status_old = GetStatus(expression.Property, expression.ObjectToObserve);

                        // The expression type picks the arithmetic. The observed value is unboxed
                        // directly, so it has to be boxed as exactly that type. The rule's Type is
                        // switched to match and stays switched in the map for later runs until
                        // Initialize rebuilds it.
                        if (expression.Type == typeof(int))
                        {
                            int termValue;
                            var termIsInt = int.TryParse(expression.Term.ToString(), out termValue);
                            if (termIsInt)
                            {
                                status_old = DoMath(expression.MathOperation, (int)status_old, termValue);
                                rulePart.Type = typeof(int);
                            }
                        }
                        else if (expression.Type == typeof(float))
                        {
                            float termValue;
                            var termIsFloat = float.TryParse(expression.Term.ToString(), out termValue);
                            if (termIsFloat)
                            {
                                status_old = DoMath(expression.MathOperation, (float)status_old, termValue);
                                rulePart.Type = typeof(float);
                            }
                        }
                        else if (expression.Type == typeof(bool))
                        {
                            // A bool expression does no math: the raw observed value is kept, and
                            // EvaluateBool ignores setpoints anyway.
                            bool termValue;
                            var termIsBool = bool.TryParse(expression.Term.ToString(), out termValue);
                            if (termIsBool)
                            {
                                rulePart.Type = typeof(bool);
                            }
                        }
                        else
                        {
                            // Any other expression type compares as text.
                            rulePart.Type = typeof(string);
                        }
                    }

                    // The rule's own observed value, compared below against the expression result.
                    status = GetStatus(rulePart.Property, rulePart.ObjectToObserve);
                }
                else if (rulePart.UsesExtendedExpression)
                {
                    // The extended expression is found by matching its alias to the rule path.
                    var extendedExpression = _extendedExpressionsMap.FirstOrDefault(i => i.Alias == rulePart.Path.ToString());

                    if (extendedExpression != null)
                    {
                        var leftHandStatus = GetStatus(extendedExpression.LeftHandProperty, extendedExpression.LeftHandObjectToObserve);
                        var rightHandStatus = GetStatus(extendedExpression.RightHandProperty, extendedExpression.RightHandObjectToObserve);

                        // AND and OR unbox both sides as bool, and NOT uses only the left side;
                        // arithmetic operations are mapped onto MathOperation below.
                        switch (extendedExpression.ExtendedOperation)
                        {
                        case ExtendedOperation.AND:
                            status = ((bool)leftHandStatus && (bool)rightHandStatus);
                            Logger.Log(LogLevel.Debug, $"ExtendedExpression {extendedExpression.Alias}: {(bool)leftHandStatus} AND {(bool)rightHandStatus} = {(bool)status}");
                            break;
                        case ExtendedOperation.OR:
                            status = ((bool)leftHandStatus || (bool)rightHandStatus);
                            Logger.Log(LogLevel.Debug, $"ExtendedExpression {extendedExpression.Alias}: {(bool)leftHandStatus} OR {(bool)rightHandStatus} = {(bool)status}");
                            break;
                        case ExtendedOperation.NOT:
                            status = !(bool)leftHandStatus;
                            Logger.Log(LogLevel.Debug, $"ExtendedExpression {extendedExpression.Alias}: NOT {(bool)leftHandStatus} = {(bool)status}");
                            break;
                        case ExtendedOperation.ADD:
                        case ExtendedOperation.SUB:
                        case ExtendedOperation.MPY:
                        case ExtendedOperation.DIV:
                            var leftHandStatusType = leftHandStatus.GetType();
                            var rightHandStatusType = rightHandStatus.GetType();
                            var extendedMathOperation = MathOperation.None;
                            var extendedMathSymbol = "";

                            switch (extendedExpression.ExtendedOperation)
                            {
                            case ExtendedOperation.ADD:
                                extendedMathOperation = MathOperation.Add;
                                extendedMathSymbol = "+";
                                break;
                            case ExtendedOperation.SUB:
                                extendedMathOperation = MathOperation.Subtract;
                                extendedMathSymbol = "-";
                                break;
                            case ExtendedOperation.MPY:
                                extendedMathOperation = MathOperation.Multiply;
                                extendedMathSymbol = "*";
                                break;
                            case ExtendedOperation.DIV:
                                extendedMathOperation = MathOperation.Divide;
                                extendedMathSymbol = "/";
                                break;
                            }

                            // A float on either side makes both sides parse as float, and
                            // otherwise both parse as int; for example, 7 times 2.5 gives 17.5. If
                            // either side fails to parse, status is not assigned and keeps what it
                            // held before, starting from false.
                            if (leftHandStatusType == typeof(float) || rightHandStatusType == typeof(float))
                            {
                                float leftHandValue, rightHandValue;
                                var leftIsFloat = float.TryParse(leftHandStatus.ToString(), out leftHandValue);
                                var rightIsFloat = float.TryParse(rightHandStatus.ToString(), out rightHandValue);

                                if (leftIsFloat && rightIsFloat)
                                {
                                    status = DoMath(extendedMathOperation, leftHandValue, rightHandValue);
                                    Logger.Log(LogLevel.Debug, $"ExtendedExpression {extendedExpression.Alias}: {leftHandValue} {extendedMathSymbol} {rightHandValue} = {(float)status}");
                                }
                            }
                            else
                            {
                                int leftHandValue, rightHandValue;
                                var leftIsInt = int.TryParse(leftHandStatus.ToString(), out leftHandValue);
                                var rightIsInt = int.TryParse(rightHandStatus.ToString(), out rightHandValue);

                                if (leftIsInt && rightIsInt)
                                {
                                    status = DoMath(extendedMathOperation, leftHandValue, rightHandValue);
                                    Logger.Log(LogLevel.Debug, $"ExtendedExpression {extendedExpression.Alias}: {leftHandValue} {extendedMathSymbol} {rightHandValue} = {(int)status}");
                                }
                            }
                            break;
                        }
                    }
                }
                else
                {
                    // Plain rule: the observed value is compared against the configured or
                    // captured setpoint.
                    status = GetStatus(rulePart.Property, rulePart.ObjectToObserve);
                }

                Logger.Log(LogLevel.Info, $"{rulePart.Path} {rulePart.ActionItem} (Expected:{rulePart.Setpoint} Actual:{status}) {rulePart.LogicItem}");

                // Expression rules compare against the computed expression value, and other rules
                // against their setpoint, which may still be a ${name} parameter reference
                // resolved next.
                var setpoint = rulePart.UsesExpression ? status_old : rulePart.Setpoint;
                ParseDbParameter(ref setpoint);
                // The rule type selects the comparison; a type that is not listed here and not in
                // StatusEnumTypes throws.
                if (rulePart.Type == typeof(bool))
                {
                    ruleResults[ruleIndex] = EvaluateBool(rulePart.ActionItem, status);
                }
                else if (rulePart.Type == typeof(int))
                {
                    ruleResults[ruleIndex] = EvaluateInt(rulePart.ActionItem, status, setpoint);
                }
                else if (rulePart.Type == typeof(long))
                {
                    ruleResults[ruleIndex] = EvaluateLong(rulePart.ActionItem, status, setpoint);
                }
                else if (rulePart.Type == typeof(float))
                {
                    ruleResults[ruleIndex] = EvaluateFloat(rulePart.ActionItem, status, setpoint);
                }
                else if (rulePart.Type == typeof(string))
                {
                    ruleResults[ruleIndex] = EvaluateString(rulePart.ActionItem, status, setpoint);
                }
                else if (StatusEnumTypes.Contains(rulePart.Type))
                {
                    ruleResults[ruleIndex] = EvaluateEnum(rulePart.ActionItem, status, setpoint);
                }
                else
                {
                    throw new ArgumentOutOfRangeException("Setpoint");
                }

                ruleIndex++;
            }

            // Each rule's logic item says how the next rule's result joins the running value. A
            // branch selection ends the fold at once, so rules after it are evaluated but ignored.
            // An AND or OR on the last rule would read past the results array and throw, so the
            // last rule needs a logic item other than those two.
            var retVal = ruleResults[0];

            for (int i = 0; i < _rulesMap.Count; i++)
            {
                var logicItem = _rulesMap[i];

                switch (logicItem.LogicItem)
                {
                    case LogicItem.AND:
                        retVal = retVal && ruleResults[i + 1];
                        break;
                    case LogicItem.OR:
                        retVal = retVal || ruleResults[i + 1];
                        break;
                    case LogicItem.SelectTrueBranch:
                        return retVal;
                    case LogicItem.SelectFalseBranch:
                        return !retVal;
                }
            }

            return retVal;
        }

        /// <summary>
        /// Reads a current value from one of three handle shapes made by
        /// GetPropertyFromDotNotation: a property name looked up on the object's runtime type, a
        /// PropertyInfo read from its owner, or a list whose element at the index held in
        /// objectToObserve is returned. Any other combination gives null.
        /// </summary>
        private object GetStatus(object property, object objectToObserve)
        {
            object status = null;
            var stringTypeMonitoredProperty = property as string;

            // A bare name is only looked up on these manager, monitor and state-machine types.
            if (stringTypeMonitoredProperty != null && (objectToObserve is IPrinterStatusMonitor
                || objectToObserve is IPrintManager
                || objectToObserve is IWasteCuringManager
                || objectToObserve is IMaterialManager
                || objectToObserve is IMaterialPumpManager
                || objectToObserve is IStateMachine
                || objectToObserve is IMachineConfiguration
                || objectToObserve is IJobQueueManager
                || objectToObserve is IMaintenanceManager
                || objectToObserve is IErrorManager
                || objectToObserve is IDiagnosticReport
                ))
            {
                var type = objectToObserve.GetType();
                var info = type.GetProperty(stringTypeMonitoredProperty);
                // An unknown property name gives null rather than throwing, and a comparison
                // other than a string one then fails on ToString.
                status = @info?.GetValue(objectToObserve, null);
            }
            else if (property is PropertyInfo)
            {
                status = (property as PropertyInfo).GetValue(objectToObserve, null);
            }
            else if (property is IList)
            {
                status = (property as IList)[(int)objectToObserve];
            }

            return status;
        }

        /// <summary>
        /// Replaces a setpoint written as ${name} with the current value of the parameter of that
        /// name. Example: "${MaxTemp}" has length 10, so the name is Substring(2, 7), which is
        /// "MaxTemp". Other text, an unknown name or an unlisted value type leaves the setpoint
        /// unchanged.
        /// </summary>
        private void ParseDbParameter(ref object setPoint)
        {
            var textSp = setPoint.ToString().Trim();

            // Needs at least one character between "${" and "}", so "${}" is left as text.
            if (!(textSp.Length > 3 && textSp[0] == '$' && textSp[1] == '{' && textSp.Last() == '}'))
                return;

            var dbParamName = textSp.Substring(2, textSp.Length - 3).Trim();
            // The name match is exact and case-sensitive, and the first parameter with that name
            // wins.
            var p = ParameterManager.GetParameters(false).FirstOrDefault(param => param.Name.Equals(dbParamName));

            if (p == null)
                return;

            switch (p.ValueType)
            {
            case Common.Services.ValueType.Bool:
                setPoint = ParameterManager.GetBooleanValue(p.ParameterIDs, false);
                break;
            case Common.Services.ValueType.Double:
                setPoint = ParameterManager.GetFloatValue(p.ParameterIDs, false);
                break;
            case Common.Services.ValueType.Int:
                setPoint = ParameterManager.GetIntegerValue(p.ParameterIDs, false);
                break;
            case Common.Services.ValueType.String:
                setPoint = ParameterManager.GetStringValue(p.ParameterIDs, false);
                break;
            }
        }

        /// <summary>
        /// Both sides are compared through their text form, and a value that does not parse counts
        /// as 0. ValueChanged means the value differs from the setpoint, which for such rules was
        /// captured at Initialize; actions not listed give false.
        /// </summary>
        private bool EvaluateInt(ActionItem action, object status, object setpoint)
        {
            int statusVal, setpointVal;
            var retVal = false;
            int.TryParse(status.ToString(), out statusVal);
            int.TryParse(setpoint.ToString(), out setpointVal);

            switch (action)
            {
                case ActionItem.IsEqualTo:
                    if (statusVal == setpointVal)
                        retVal = true;
                    break;
                case ActionItem.IsNotEqualTo:
                    if (statusVal != setpointVal)
                        retVal = true;
                    break;
                case ActionItem.IsGreaterThan:
                    if (statusVal > setpointVal)
                        retVal = true;
                    break;
                case ActionItem.IsLessThan:
                    if (statusVal < setpointVal)
                        retVal = true;
                    break;
                case ActionItem.ValueChanged:
                    if (statusVal != setpointVal)
                        retVal = true;
                    break;
            }

            return retVal;
        }
        /// <summary>
        /// Same rules as EvaluateInt, over 64-bit values.
        /// </summary>
        private bool EvaluateLong(ActionItem action, object status, object setpoint)
        {
            long statusVal, setpointVal;
            var retVal = false;
            long.TryParse(status.ToString(), out statusVal);
            long.TryParse(setpoint.ToString(), out setpointVal);

            switch (action)
            {
                case ActionItem.IsEqualTo:
                    if (statusVal == setpointVal)
                        retVal = true;
                    break;
                case ActionItem.IsNotEqualTo:
                    if (statusVal != setpointVal)
                        retVal = true;
                    break;
                case ActionItem.IsGreaterThan:
                    if (statusVal > setpointVal)
                        retVal = true;
                    break;
                case ActionItem.IsLessThan:
                    if (statusVal < setpointVal)
                        retVal = true;
                    break;
                case ActionItem.ValueChanged:
                    if (statusVal != setpointVal)
                        retVal = true;
                    break;
            }

            return retVal;
        }

        /// <summary>
        /// Both text forms are parsed as float, and a value that does not parse counts as 0.
        /// </summary>
        private bool EvaluateFloat(ActionItem action, object status, object setpoint)
        {
            float statusVal, setpointVal;
            bool retVal = false;
            float.TryParse(status.ToString(), out statusVal);
            float.TryParse(setpoint.ToString(), out setpointVal);

            switch (action)
            {
                // Equality allows a difference below 0.00001, while ValueChanged counts any
                // difference above float.Epsilon. Example: 1.000001 against 1.0 is equal for
                // IsEqualTo, so IsNotEqualTo is false, yet ValueChanged is true.
                case ActionItem.IsEqualTo:
                    if (Math.Abs(statusVal - setpointVal) < .00001)
                        retVal = true;
                
                    break;
                case ActionItem.IsNotEqualTo:
                    if (Math.Abs(statusVal - setpointVal) > .00001)
                        retVal = true;
                    break;
                case ActionItem.IsGreaterThan:
                    if (statusVal > setpointVal)
                        retVal = true;
                    break;
                case ActionItem.IsLessThan:
                    if (statusVal < setpointVal)
                        retVal = true;
                    break;
                case ActionItem.ValueChanged:
                    if (Math.Abs(statusVal - setpointVal) > float.Epsilon)
                        retVal = true;
                    break;
            }

            return retVal;
        }

        /// <summary>
        /// IsTrue acts as equality, and IsFalse or ValueChanged as inequality; other actions give
        /// false. When status is not an enum or the setpoint names no member, the lower-cased text
        /// forms are compared.
        /// </summary>
        private bool EvaluateEnum(ActionItem action, object status, object setpoint)
        {
            // The setpoint names a member, ignoring case; it is compared by value, as an aliased
            // member may print under another name.
            bool isMatched = status is Enum && Enum.GetNames(status.GetType()).Contains(setpoint.ToString(), StringComparer.OrdinalIgnoreCase)
                ? status.Equals(Enum.Parse(status.GetType(), setpoint.ToString(), true))
                : (status.ToString().ToLower() == setpoint.ToString().ToLower());

            switch (action)
            {
                case ActionItem.IsEqualTo:
                case ActionItem.IsTrue:
                    return isMatched;
                case ActionItem.IsNotEqualTo:
                case ActionItem.IsFalse:
                case ActionItem.ValueChanged:
                    return !isMatched;
                default:
                    return false;
            }
        }

        /// <summary>
        /// The setpoint plays no part. The observed value's text is parsed as a bool, giving false
        /// when it does not parse, and is returned as is for IsTrue or any unlisted action and
        /// inverted only for IsFalse.
        /// </summary>
        private bool EvaluateBool(ActionItem action, object status)
        {
            bool retVal;
            bool.TryParse(status.ToString(), out retVal);
            switch (action)
            {
                case ActionItem.IsTrue:
                    return retVal;
                case ActionItem.IsFalse:
                    return !retVal;
            }

            return retVal;
        }

        /// <summary>
        /// The comparison ignores letter case. A null status matches no setpoint, and ordering
        /// actions give false.
        /// </summary>
        private bool EvaluateString(ActionItem action, object status, object setpoint)
        {
            var statusVal = status?.ToString().ToLower();
            var setpointVal = setpoint.ToString().ToLower();

            switch (action)
            {
                case ActionItem.IsEqualTo:
                    return string.Equals(statusVal, setpointVal);
                case ActionItem.IsNotEqualTo:
                case ActionItem.ValueChanged:
                    return !string.Equals(statusVal, setpointVal);
            }

            return false;
        }

        /// <summary>
        /// Resolves each configured rule into a RuleMap. A path narrowed to null by error handling
        /// skips the rule, while a path that cannot be resolved throws.
        /// </summary>
        private void InitializeRulesMap()
        {
            _rulesMap = new List<RuleMap>();

            // Iterate through rules and initialize them
            foreach (var rulePart in _rules)
            {
                object observableStatus = null;
                object observableObject = null;
                object setpointValue = null;

                var dotNotation = rulePart.Item1;

                // Narrowing applies only when the configuration asks for it and Initialize
                // received an error.
                if (_useErrorModuleId && _errorId != -1)
                {
                    dotNotation = GetDotNotationForErrorHandling(rulePart.Item1, _errorId);
                }

                if (dotNotation != null)
                {
                    // The first root whose type has a public property whose name is a string
                    // prefix of the path is used, so the array order decides between roots. When
                    // none match, or the match yields no object, the printer status monitor is
                    // tried.
                    foreach (var objInstance in _nonDefaultObservableObjects)
                    {
                        var type = objInstance.GetType();

                        if (null != type.GetProperties().FirstOrDefault(i => dotNotation.StartsWith(i.Name)))
                        {
                            observableObject = GetPropertyFromDotNotation(objInstance, dotNotation, out observableStatus);
                            break;
                        }
                    }

                    if (observableObject == null)
                        observableObject = GetPropertyFromDotNotation(_printerStatusMonitor, dotNotation, out observableStatus);
                }

                var usesExpression = false;
                var usesExtendedExpression = false;

                // A one-segment path always passes this check, because resolution then returns the
                // root itself with the name as its handle; so a rule whose path is a one-word
                // alias is kept even though no such property exists.
                if (observableStatus != null && observableObject != null)
                {
                    // An expression rule is marked by its declared type name containing
                    // "Logical.Expression" and by its setpoint naming a configured expression
                    // alias.
                    if (rulePart.Item4.ToString().Contains("Logical.Expression"))
                    {
                        if (_expressions?.Any() == true)
                        {
                            var expression = _expressions.FirstOrDefault(i => i.Item1 == rulePart.Item3.ToString());

                            if (expression != null)
                            {
                                usesExpression = true;
                            }
                        }
                    }

                    if (_extendedExpressions?.Any() == true)
                    {
                        // An extended-expression rule is marked by its path equalling an extended
                        // expression's alias.
                        var extendedExpression = _extendedExpressions.FirstOrDefault(i => i.Item1 == rulePart.Item1);

                        if (extendedExpression != null)
                        {
                            usesExtendedExpression = true;
                        }
                    }

                    setpointValue = rulePart.Item3;

                    // For ValueChanged the configured setpoint is replaced by the value read now,
                    // so later runs report whether the value moved since Initialize. The cast
                    // requires the path to have resolved to a PropertyInfo rather than to a bare
                    // name or a list element.
                    if (rulePart.Item2 == ActionItem.ValueChanged)
                    {
                        setpointValue = ((PropertyInfo)observableStatus).GetValue(observableObject, null);
                    }

                    _rulesMap.Add(new RuleMap
                    {
                        Path = dotNotation,
                        Property = observableStatus,
                        ObjectToObserve = observableObject,
                        ActionItem = rulePart.Item2,
                        Setpoint = setpointValue,
                        Type = rulePart.Item4,
                        LogicItem = rulePart.Item5,
                        UsesExpression = usesExpression,
                        UsesExtendedExpression = usesExtendedExpression
                    });
                }
                else if (dotNotation != null) // a notation was specified and it's invalid
                {
                    throw new ArgumentException("objectToObserve not found");
                }
            }

            // By definition, the logic item for the last rule is don't care based on 
            // Operation.xsd.  Set it to the logic item of the metric set for polling.            
            if (_rulesMap.Any())
                _rulesMap.Last().LogicItem = _rules.Last().Item5;

        }

        /// <summary>
        /// Resolves each expression path the same way as rule paths. An expression whose owner
        /// cannot be found is dropped without error, and when no expressions are configured the
        /// previous map is left as it was.
        /// </summary>
        private void InitializeExpressionsMap()
        {
            // Iterate through expressions and initialize them
            if (_expressions == null || !_expressions.Any())
                return;

            _expressionsMap = new List<ExpressionMap>();
            foreach (var expression in _expressions)
            {
                object observableStatus = null;
                object observableObject = null;

                foreach (var objInstance in _nonDefaultObservableObjects)
                {
                    var type = objInstance.GetType();

                    if (null != type.GetProperties().FirstOrDefault(i => expression.Item2.StartsWith(i.Name)))
                    {
                        observableObject = GetPropertyFromDotNotation(objInstance, expression.Item2, out observableStatus);
                        break;
                    }
                }

                if (observableObject == null)
                    observableObject = GetPropertyFromDotNotation(_printerStatusMonitor, expression.Item2, out observableStatus);

                if (observableObject != null)
                {
                    _expressionsMap.Add(new ExpressionMap
                    {
                        Alias = expression.Item1,
                        Path = expression.Item2,
                        Property = observableStatus,
                        ObjectToObserve = observableObject,
                        MathOperation = expression.Item3,
                        Term = expression.Item4,
                        Type = expression.Item5
                    });
                }
            }
        }

        /// <summary>
        /// Both sides are resolved separately with the same root search as rules. An entry is kept
        /// only when both sides resolve, even for NOT, which reads only the left side at run time.
        /// </summary>
        private void InitializeExtendedExpressionsMap()
        {
            // Iterate through expressions and initialize them
            if (_extendedExpressions == null || !_extendedExpressions.Any())
                return;

            _extendedExpressionsMap = new List<ExtendedExpressionMap>();
            foreach (var extendedExpression in _extendedExpressions)
            {
                object leftHandObservableStatus = null;
                object leftHandObservableObject = null;
                object rightHandObservableStatus = null;
                object rightHandObservableObject = null;

                foreach (var objInstance in _nonDefaultObservableObjects)
                {
                    var type = objInstance.GetType();

                    if (null != type.GetProperties().FirstOrDefault(i => extendedExpression.Item2.StartsWith(i.Name)))
                    {
                        leftHandObservableObject = GetPropertyFromDotNotation(objInstance, extendedExpression.Item2, out leftHandObservableStatus);
                        break;
                    }
                }

                if (leftHandObservableObject == null)
                    leftHandObservableObject = GetPropertyFromDotNotation(_printerStatusMonitor, extendedExpression.Item2, out leftHandObservableStatus);

                foreach (var objInstance in _nonDefaultObservableObjects)
                {
                    var type = objInstance.GetType();

                    if (null != type.GetProperties().FirstOrDefault(i => extendedExpression.Item4.StartsWith(i.Name)))
                    {
                        rightHandObservableObject = GetPropertyFromDotNotation(objInstance, extendedExpression.Item4, out rightHandObservableStatus);
                        break;
                    }
                }

                if (rightHandObservableObject == null)
                    rightHandObservableObject = GetPropertyFromDotNotation(_printerStatusMonitor, extendedExpression.Item4, out rightHandObservableStatus);

                if (leftHandObservableObject != null && rightHandObservableObject != null)
                {
                    _extendedExpressionsMap.Add(new ExtendedExpressionMap
                    {
                        Alias = extendedExpression.Item1,
                        LeftHandItem = extendedExpression.Item2,
                        LeftHandProperty = leftHandObservableStatus,
                        LeftHandObjectToObserve = leftHandObservableObject,
                        ExtendedOperation = extendedExpression.Item3,
                        RightHandItem = extendedExpression.Item4,
                        RightHandProperty = rightHandObservableStatus,
                        RightHandObjectToObserve = rightHandObservableObject,
                        Type = extendedExpression.Item5
                    });
                }
            }
        }

        /// <summary>
        /// Walks a dot path from source by reflection and returns the object that owns the last
        /// property, with the handle GetStatus needs in propertyInfoObj. Example: when Printheads
        /// is a list property, "Printheads.Channel[2].Heater.AtTemperature" takes element 2 of that
        /// list, reads Heater from it, and returns that heater with the AtTemperature PropertyInfo.
        /// If the walk finds nothing, both results are null.
        /// </summary>
        private object GetPropertyFromDotNotation(object source, string dotNotation, out object propertyInfoObj)
        {
            object answer = source;
            var headings = dotNotation.Split('.');

            // A one-segment path is not looked up here: the source is returned with the name
            // itself, and GetStatus resolves that name on each read.
            if (headings.Length == 1)
            {
                propertyInfoObj = dotNotation;
                return source;
            }

            foreach (var part in headings)
            {
                // A bracketed segment indexes the list reached by the segment before it, and the
                // text before the bracket is not matched against anything. An index outside the
                // list makes the indexer throw, and an index that does not parse falls through to
                // the property lookup.
                if (part.Contains("[")
                    && answer is IList list
                    && list.Count > 0)
                {
                    var leftIdx = part.IndexOf("[", StringComparison.Ordinal);
                    var rightIdx = part.IndexOf("]", StringComparison.Ordinal);

                    if (leftIdx != -1 && rightIdx != -1)
                    {
                        int idx;
                        var idxStr = part.Substring(leftIdx + 1, rightIdx - leftIdx - 1);
                        var idxIsInt = int.TryParse(idxStr, out idx);

                        if (idxIsInt)
                        {
                            // A primitive element cannot be walked into, so the list and the index
                            // are returned for GetStatus to read later; any other element becomes
                            // the next object in the walk.
                            if (list[idx] is bool ||
                                list[idx] is int ||
                                list[idx] is float ||
                                list[idx] is string)
                            {
                                propertyInfoObj = list;
                                return idx;
                            }

                            answer = list[idx];
                            continue;
                        }
                    }
                }

                var type = answer?.GetType();
                var properties = type?.GetProperties();
                var x = properties?.FirstOrDefault(i => i.Name == part);

                // A segment that names no property, or that is reached through a null value, is
                // skipped, and the walk continues from the same object.
                if (x == null)
                {
                    continue;
                }

                // A list-typed property is read at once so the next bracketed segment can index
                // it; as the last segment it leaves the walk without a result.
                if (x.PropertyType.Name == "List`1" || x.PropertyType.Name == "IList`1")
                {
                    answer = x.GetValue(answer, null) as IList;
                    continue;
                }

                // Segment text is what is compared, so an earlier segment spelled like the last
                // one also ends the walk there.
                if (part == headings.Last())
                {
                    propertyInfoObj = x;
                    return answer;
                }

                // Intermediate values are read once, here, so the returned owner is the object
                // current at Initialize; only the last property is read again on each run.
                answer = x.GetValue(answer, null);
            }

            propertyInfoObj = null;
            return null;
        }

        /// <summary>
        /// Narrows a rule path to the channel of the error. Example with errorId 2 and at least
        /// three channels: "AnyChannelIsOverHeated" becomes
        /// "Printheads.Channel[2].Heater.OverHeated". Other bracketed paths are kept only when they
        /// contain [2] and otherwise become null, which skips the rule. Paths without brackets,
        /// including map keys when the id is not below the channel count, are returned unchanged.
        /// </summary>
        private string GetDotNotationForErrorHandling(string notation, int errorId)
        {
            if (errorId < 0) return notation;
            if (errorId < _machineConfiguration.NumberOfChannels)
            {
                if (_errorHandlingDotNotationMap.TryGetValue(notation, out string updatedNotation))
                    return updatedNotation.Replace("*", errorId.ToString());
            }

            // Use ErrorId for doting statement containing array syntax
            if (notation.Contains("["))
            {
                return notation.Contains($"[{_errorId}]") ? notation : null;
            }
            return notation;
        }

        /// <summary>
        /// Divides only by a positive term; a zero or negative term returns the value unchanged, so
        /// 10 / 0 and 10 / -2 both give 10. None and unlisted operations also return the value.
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
                    return term > 0 ? value / term : value;
                default:
                    return value;
            }
        }

        /// <summary>
        /// Same rules with integer division, which truncates: 7 / 2 gives 3.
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
                    return term > 0 ? value / term : value;
                default:
                    return value;
            }
        }
    }
}
