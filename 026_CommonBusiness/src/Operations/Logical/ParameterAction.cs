/*
 * Evaluates a chain of parameter rules and branches on the combined result. Initialize copies the
 * configured rule tuples into a list of RuleMap entries, and Run must come after it because
 * evaluation reads that list. Each rule reads the current parameter value through the parameter
 * manager and compares it with a comparison value, using a helper chosen by the parameter's value
 * type. The per-rule results are then folded left to right using each rule's logic item, without
 * operator precedence. An empty rule list evaluates to false.
 */
using Common.Business.Interfaces;
using Common.Business.Interfaces.Configuration.Logical;
using Common.Business.Interfaces.Managers;
using Common.Business.Interfaces.Operations;
using Common.Hardware.Interfaces.Printer;
using Common.Services;
using Common.Services.Interfaces;
using Common.Services.Interfaces.Errors;
using Jaldetia.Common.Utilities.Logging;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Common.DataAccess.Interfaces;

namespace Common.Business.Operations.Logical
{
    public class ParameterAction : ConditionalOperation, IParameterAction
    {
        /// <summary>
        /// This stays null until Initialize builds it from _rules.
        /// </summary>
        private IList<RuleMap> _rulesMap;

        /// <summary>
        /// Each tuple holds the parameter id, the comparison action, the comparison value, and the
        /// logic item that joins this rule's result with the next rule's result.
        /// </summary>
        private readonly IList<Tuple<ParameterIDs, ActionItem, object, LogicItem>> _rules;
        private readonly IPrinterStatusMonitor _printerStatusMonitor;
        /// <summary>
        /// This flag is passed to GetValue for every rule except ValueChanged rules.
        /// </summary>
        private readonly bool _bypassCache;

        public ParameterAction(IParameterActionConfiguration configuration, IPrinterStatusMonitor printerStatusMonitor, IErrorHandler errorHandler, IParameterManager parameterManager)
            : base(OperationPrimitive.ParameterAction, configuration, errorHandler, parameterManager)
        {
            //do not catch exceptions, let them propagate back to caller for now
            if (printerStatusMonitor == null) throw new ArgumentNullException(nameof(printerStatusMonitor));

            _printerStatusMonitor = printerStatusMonitor;
            _rules = configuration.Rule;
            _bypassCache = configuration.BypassCache;
        }

        public override async Task<OperationResult> Run(CancellationToken cancellationToken)
        {
            Logger.Log(LogLevel.Debug, "Running operation " + DisplayName);

            // this is necessary to keep the method from blocking
            // without this operation completes before timeout
            await Task.Delay(0, cancellationToken);

            var ruleResult = IsStatusRuleTrue();

            Logger.Log(LogLevel.Debug, $"Rule evaluated to {ruleResult}");

            NextOperationIndex = ruleResult ? OkOperationIndex : NotOkOperationIndex;
            return new OperationResult(true, NextOperationIndex);
        }

        public override void Initialize(string sequenceName, Guid guid, CancellationToken cancellationToken, IMaintenanceOperationData maintenanceOperationData, IErrorStatus errorStatus = null)
        {
            // Each call replaces the map with a fresh copy of the configured rules.
            InitializeRulesMap();
        }

        private bool IsStatusRuleTrue()
        {
            if (_rulesMap.Count == 0)
            {
                return false;
            }

            // Entries default to false. That covers a missing parameter and any value type outside
            // the four handled below.
            var results = new bool[_rulesMap.Count];

            var index = 0;

            foreach (var rule in _rulesMap)
            {
                var parameter = ParameterManager.GetParameter(rule.ParameterId, false);

                if (parameter == null)
                {
                    results[index] = false;
                }
                else
                {
                    if (rule.ActionItem == ActionItem.ValueChanged)
                    {
                        Logger.Log(LogLevel.Debug, $"{rule.ParameterId} {parameter.Name} (Expected:{rule.ActionItem}) {rule.LogicItem}");
                        // A ValueChanged rule is true when the value read with the flag set
                        // differs from the value read without it. The flag is the same one passed
                        // as _bypassCache below.
                        results[index] = !object.Equals(ParameterManager.GetValue(rule.ParameterId, true), ParameterManager.GetValue(rule.ParameterId, false));
                    }
                    else
                    {
                        //get the latest value from the parameter
                        var status = ParameterManager.GetValue(rule.ParameterId, _bypassCache);

                        Logger.Log(LogLevel.Debug, $"{rule.ParameterId} {parameter.Name} (Expected:{rule.ComparisonValue} {rule.ActionItem} Actual:{status}) {rule.LogicItem}");

                        //compare the parameter value to the expected value
                        switch (parameter.ValueType)
                        {
                            case Services.ValueType.Bool:
                                results[index] = EvaluateBool(rule.ActionItem, status, rule.ComparisonValue);
                                break;

                            case Services.ValueType.Int:
                                results[index] = EvaluateInt(rule.ActionItem, status, rule.ComparisonValue);
                                break;

                            case Services.ValueType.Float:
                                results[index] = EvaluateFloat(rule.ActionItem, status, rule.ComparisonValue);
                                break;

                            case Services.ValueType.String:
                                results[index] = EvaluateString(rule.ActionItem, status, rule.ComparisonValue);
                                break;
                        }
                    }
                }

                index++;
            }

            // The logic item on rule i joins the running result with result i+1, and
            // SelectTrueBranch or SelectFalseBranch ends the chain. For example, with rules A(OR),
            // B(AND), C(SelectTrueBranch), the result is (A||B)&&C.
            var final = results[0];
            for (var i = 0; i < _rulesMap.Count; i++)
            {
                var l = _rulesMap[i];
                switch (l.LogicItem)
                {
                    case LogicItem.AND:
                        final = final && results[i + 1];
                        break;
                    case LogicItem.OR:
                        final = final || results[i + 1];
                        break;
                    case LogicItem.SelectTrueBranch:
                        return final;
                    case LogicItem.SelectFalseBranch:
                        return !final;
                }
            }

            return final;
        }

        /// <summary>
        /// A value that fails to parse becomes 0. For example, a status of "abc" compared with
        /// IsEqualTo "0" is true. ValueChanged here behaves like IsNotEqualTo, and any other action
        /// returns false.
        /// </summary>
        private bool EvaluateInt(ActionItem action, object status, object comparisonValue)
        {
            var result = false;

            int.TryParse(status.ToString(), out int statusInt);
            int.TryParse(comparisonValue.ToString(), out var comparisonInt);

            switch (action)
            {
                case ActionItem.IsEqualTo:
                    if (statusInt == comparisonInt)
                        result = true;
                    break;
                case ActionItem.IsNotEqualTo:
                    if (statusInt != comparisonInt)
                        result = true;
                    break;
                case ActionItem.IsGreaterThan:
                    if (statusInt > comparisonInt)
                        result = true;
                    break;
                case ActionItem.IsLessThan:
                    if (statusInt < comparisonInt)
                        result = true;
                    break;
                case ActionItem.ValueChanged:
                    if (statusInt != comparisonInt)
                        result = true;
                    break;
            }

            return result;
        }

        private bool EvaluateFloat(ActionItem action, object status, object comparisonValue)
        {
            var result = false;

            float.TryParse(status.ToString(), out var statusFloat);
            float.TryParse(comparisonValue.ToString(), out var comparisonFloat);
            // Equality uses an absolute tolerance of 1e-05. For example, 1.000001 IsEqualTo 1 is
            // true, because the difference is about 1e-06.
            var delta = Math.Abs(statusFloat - comparisonFloat);

            switch (action)
            {
                case ActionItem.IsEqualTo:
                    if (delta < 1e-05)
                        result = true;
                    break;
                case ActionItem.IsNotEqualTo:
                    if (delta > 1e-05)
                        result = true;
                    break;
                case ActionItem.IsGreaterThan:
                    if (statusFloat > comparisonFloat)
                        result = true;
                    break;
                case ActionItem.IsLessThan:
                    if (statusFloat < comparisonFloat)
                        result = true;
                    break;
                case ActionItem.ValueChanged:
                    // The float.Epsilon threshold means any nonzero difference counts as a change,
                    // unlike the 1e-05 tolerance used for the equality checks.
                    if (delta > float.Epsilon)
                        result = true;
                    break;
            }

            return result;
        }

        /// <summary>
        /// Null or empty input gives false. Otherwise the first letter is upper-cased and the rest
        /// lower-cased, then the text is tried as a bool and then as an int. For example, "TRUE"
        /// gives true, "5" gives true, "0" gives false and "yes" gives false.
        /// </summary>
        private static bool RelaxedBoolParse(string input)
        {
            if (input == null || input.Equals(string.Empty)) { return false; }

            var normalized = input[0].ToString().ToUpper() + input.Substring(1).ToLower();

            if( bool.TryParse(normalized, out var result)) {
                return result;
            } else if( int.TryParse(normalized, out var number)) {
                return number != 0;
            } else {
                return false;
            }
        }

        /// <summary>
        /// Compares the status and the comparison value after relaxed boolean parsing.
        /// </summary>
        /// <param name="action">The action, usually ActionItem.IsEqualTo/IsNotEqualTo/IsTrue</param>
        /// <param name="status">The actual status</param>
        /// <param name="comparisonValue">Found in Rule/Term of the value type</param>
        private bool EvaluateBool(ActionItem action, object status, object comparisonValue)
        {
            bool ASTrue = RelaxedBoolParse(status.ToString());
            bool CVTrue = RelaxedBoolParse(comparisonValue.ToString());
            switch (action) {
                case ActionItem.IsTrue:
                    return ASTrue;
                case ActionItem.IsFalse:
                    return ! ASTrue;
                case ActionItem.IsEqualTo:
                    return ASTrue == CVTrue;
                // This orders true above false, so the result is true only when the status is true
                // and the comparison value is false.
                case ActionItem.IsGreaterThan:
                    return ASTrue && !CVTrue;
                case ActionItem.IsLessThan:
                    return !ASTrue && CVTrue;
                case ActionItem.IsNotEqualTo:
                    return ! (ASTrue == CVTrue);
                // Any action not listed, including ValueChanged, just returns the parsed status.
                default:
                    return ASTrue;
            }
        }

        /// <summary>
        /// Both texts are lower-cased, so the comparison ignores case. For example, "OK" equals
        /// "ok". Ordering actions such as IsGreaterThan always return false.
        /// </summary>
        private bool EvaluateString(ActionItem action, object status, object setpoint)
        {
            var statusText = status.ToString().ToLower();
            var setpointText = setpoint.ToString().ToLower();

            switch (action)
            {
                case ActionItem.IsEqualTo:
                    return string.Equals(statusText, setpointText);
                case ActionItem.IsNotEqualTo:
                case ActionItem.ValueChanged:
                    return !string.Equals(statusText, setpointText);
            }

            return false;
        }

        private void InitializeRulesMap()
        {
            _rulesMap = new List<RuleMap>();

            foreach (var rule in _rules)
            {
                _rulesMap.Add(new RuleMap
                {
                    ParameterId = rule.Item1,
                    ActionItem = rule.Item2,
                    ComparisonValue = rule.Item3,
                    LogicItem = rule.Item4
                });
            }
        }

        /// <summary>
        /// This is a named copy of one configured rule tuple.
        /// </summary>
        private class RuleMap
        {
            public ParameterIDs ParameterId { get; set; }
            public ActionItem ActionItem { get; set; }
            public object ComparisonValue { get; set; }
            public LogicItem LogicItem { get; set; }
        }
    }
}
