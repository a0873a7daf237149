/*
 * Reads a configured set of status values from the printer and several manager objects by
 * reflection, and publishes them as one object array on the diagnostic report. Initialize fixes
 * the list of root objects to search and resolves the expression and extended expression paths.
 * Every DoWork then resolves the rule paths again and reads each rule in order, so Initialize must
 * run first. Each path is matched to the first root object that has a property whose name begins
 * the path, and falls back to the printer status monitor otherwise. A rule reads its value
 * directly, through an expression that applies arithmetic with a constant term, or through an
 * extended expression that combines two read values.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Common.Business.Constants;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Interfaces.Managers;
using Common.Business.Interfaces.Operations;
using Common.Business.Interfaces.StateMachines;
using Common.Business.Reports;
using Common.Hardware;
using Common.Hardware.Interfaces.Printer;
using Common.Services;
using Common.Services.Interfaces;
using Common.Services.Interfaces.Errors;
using Jaldetia.Common.Utilities.Logging;
using Common.Services.Interfaces.Devices;
using Common.Services.Interfaces.Devices.DataAccess;
using Common.Services.Interfaces.DataAccess;
using Jaldetia.Common.Utilities;
using Common.Hardware.Interfaces;

namespace Common.Business.Operations.Primitives
{
	/// <summary>
	///     A primitive to gather status flags from instruments in the system.
	/// </summary>
	/// <seealso cref="Common.Business.Operations.Primitive" />
	/// <seealso cref="Common.Business.Interfaces.Operations.IBitSample" />
	public class BitSample : Primitive, IBitSample
	{
        #region Fields
        /// <summary>
        /// A rule resolved against live objects. Property holds a PropertyInfo, a bare property
        /// name string or an IList, and ObjectToObserve holds the owning object or, in the IList
        /// case, the boxed element index; these are the three cases GetStatus knows how to read.
        /// </summary>
        private class RuleMap
        {
            public string Path { get; set; }
            public object Property { get; set; }
            public object ObjectToObserve { get; set; }
            public Type Type { get; set; }
            public Units Unit { get; set; }

            /// <summary>
            /// Set when an expression's alias equals this rule's path; sampling checks it before
            /// UsesExtendedExpression, so a rule matching both kinds uses only the expression.
            /// </summary>
            public bool UsesExpression { get; set; }

            public bool UsesExtendedExpression { get; set; }
        }

        /// <summary>
        /// An expression resolved from its configured path; Term stays the raw configured object
        /// and is parsed as int, float or bool only when a sample is taken.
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
        }

        /// <summary>
        /// An extended expression whose left and right operands are each resolved to a property and
        /// an owning object, the same way a rule's path is.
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
        }
        /// <summary>
        /// Rebuilt from _rules on every DoWork; the two expression maps are built on each
        /// Initialize and stay null when their configuration lists are null or empty.
        /// </summary>
        private IList<RuleMap> _rulesMap;
        private IList<ExpressionMap> _expressionsMap;
        private IList<ExtendedExpressionMap> _extendedExpressionsMap;

        /// <summary>
        /// Configured rules as (path or alias, type, unit); resolved rules keep this order in the
        /// sample array, and rules with a null path are left out of it.
        /// </summary>
        private readonly IList<Tuple<string, Type, Units>> _rules;
        /// <summary>
        /// Expressions as (alias, source path, operation, term, type, unit).
        /// </summary>
        private readonly IList<Tuple<string, string, MathOperation, object, Type, Units>> _expressions;
        /// <summary>
        /// Extended expressions as (alias, left path, operation, right path, type, unit).
        /// </summary>
        private readonly IList<Tuple<string, string, ExtendedOperation, string, Type, Units>> _extendedExpressions;

        /// <summary>
        /// The printer viewed as a status monitor; it is the fallback root for any path that no
        /// other observable object claims.
        /// </summary>
        private readonly IPrinterStatusMonitor _printerStatusMonitor;
    
        private readonly IMaterialManager _materialManager;
        private readonly IMaterialPumpManager _materialPumpManager;
        private readonly IPrintManager _printManager;
        private readonly IJobQueueManager _jobQueueManager;
        /// <summary>
        /// Maps aggregate status names to per-channel path templates; GetDotNotationForBitSample
        /// replaces "*" with a channel index, and two of the names share the same template.
        /// </summary>
        private static readonly Dictionary<string, string> _bitSampleDotNotationMap = new Dictionary<string, string>()
        {
            { "AnyChannelMaterialReservoirIsFull", "Printheads.Channel[*].MaterialReservoirStatus.IsFull"},
            { "AllChannelsMaterialReservoirIsFull", "Printheads.Channel[*].MaterialReservoirStatus.IsFull"},
            { "AllChannelsHeaterAtTemperature", "Printheads.Channel[*].Heater.AtTemperature"},
            { "AnyChannelIsOverHeated", "Printheads.Channel[*].Heater.OverHeated"},
            { "AllChannelsUsable", "Channels.ChannelInfo[*].IsChannelUsable"},
            { "AllPrinterBaysEnabled", "Channels.ChannelInfo[*].AllChannelCartridgesEnabled"}
        };
        private const bool _useStepIdIndex = false;
        private readonly IMachineConfiguration _machineConfiguration;
        private readonly IMaintenanceManager _maintenanceManager;
        private readonly IDiagnosticReport _diagnosticReportManager;
        /// <summary>
        /// Root objects searched in this order before falling back to the printer; the first one
        /// with a property whose name begins a path owns that path.
        /// </summary>
        private object[] _nonDefaultObservableObjects;
        #endregion Fields

        #region Constructors
        public BitSample(IBitSampleConfiguration configuration, IPrinter printer, IErrorHandler errorHandler,
            IParameterManager parameterManager, IPrintManager printManager, IMaterialManager materialManager,
            IMaterialPumpManager materialPumpManager, IJobQueueManager jobQueueManager,
            IMachineConfiguration machineConfiguration,
            IMaintenanceManager maintenanceManager,
            IDiagnosticReport diagnosticReportManager)
            : base(OperationPrimitive.BitSample, configuration, printer, errorHandler, parameterManager)
        {
            // The printer is kept only in its status monitor role; null arguments fail here at
            // construction instead of later during sampling.
            _printerStatusMonitor = printer ?? throw new ArgumentNullException(nameof(printer));
            _printManager = printManager ?? throw new ArgumentNullException(nameof(printManager));
            _materialManager = materialManager ?? throw new ArgumentNullException(nameof(materialManager));
            _materialPumpManager = materialPumpManager ?? throw new ArgumentNullException(nameof(materialPumpManager));
            _jobQueueManager = jobQueueManager ?? throw new ArgumentNullException(nameof(jobQueueManager));
            _machineConfiguration = machineConfiguration ?? throw new ArgumentNullException(nameof(machineConfiguration));
            _maintenanceManager = maintenanceManager ?? throw new ArgumentNullException(nameof(maintenanceManager));
            _diagnosticReportManager = diagnosticReportManager ?? throw new ArgumentNullException(nameof(diagnosticReportManager));

            // Only the configuration's three lists are kept: _rules is resolved on every run, and
            // the two expression lists on every Initialize.
            _rules = configuration.Rule;
            _expressions = configuration.Expressions;
            _extendedExpressions = configuration.ExtendedExpressions;
        }

        #endregion Constructors

        #region Methods

        protected override async Task<bool> DoWork(CancellationToken cancellationToken)
        {

            // A zero delay completes at once, but with an already cancelled token it yields a
            // cancelled task, so the await throws before any sampling happens.
            await Task.Delay(0, cancellationToken);
            // Paths are resolved again on every run, so objects reached through lists or nested
            // properties are looked up fresh each time.
            InitializeRulesMap();
            // Exceptions thrown while sampling are caught and logged inside PerformBitSample;
            // exceptions from resolving rule paths above are not caught there.
            var result = PerformBitSample();
            
            return true;
        }

        #endregion Methods

        #region Methods
        public override void Initialize(string sequenceName, Guid guid,
            CancellationToken cancellationToken,
            Business.Interfaces.IMaintenanceOperationData maintenanceOperationData, IErrorStatus errorStatus = null)
        {
            // The root array is built only on the first call, so the state machine instance the
            // print manager holds at that moment is the one observed afterwards.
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
                    _materialPumpManager
                };
            }

            // Both maps are replaced here; during sampling, a rule marked as using an expression
            // finds its map by alias.
            InitializeExpressionsMap();
            InitializeExtendedExpressionsMap();
        }

        /// <summary>
        /// Creates a bitset item out of bool properties of objects. 
        /// </summary>
        /// <returns>An array object containing the status of each item in the bit set.</returns>
        private object[] GetBitSample()
        {
            // With no resolved rules, the report's list is set to null rather than to an empty
            // array.
            return _rulesMap.Count == 0 ? null : GetBitSampleFromRuleMaps();
        }

        private object[] GetBitSampleFromRuleMaps()
        {
            // One slot per resolved rule, in rule order; a slot stays null when its extended
            // expression cannot be found or its operands cannot be parsed.
            var bitSample = new object[_rulesMap.Count];
            var index = 0;
            foreach (var rulePart in _rulesMap)
            {
                object value = null;
                // Get the expression value first if the rule uses expression
                if (rulePart.UsesExpression)
                {
                    // The rule's path doubles as the expression alias. A path without dots
                    // resolves to the root object itself and keeps the path string as a property
                    // name, so such an alias always yields a rule entry; GetStatus returns null
                    // for it when the root has no property of that name.
                    var expressionMap = _expressionsMap.FirstOrDefault(i => i.Alias == rulePart.Path);
                    if (expressionMap != null)
                    {
                        value = GetStatus(expressionMap.Property, expressionMap.ObjectToObserve);

                        // The value type is determined before DoMath
                        if (expressionMap.Type == typeof(int) )
                        {
                            int termInt;
                            // If the term does not parse, the value keeps the raw number read from
                            // the property.
                            if(int.TryParse(expressionMap.Term.ToString(), out termInt))
                            {
                                // Unboxing needs the read value to be exactly an int; for example,
                                // a read value of 10 with Divide and Term "4" gives 2. Any other
                                // boxed type throws InvalidCastException, which aborts the whole
                                // sample in PerformBitSample.
                                value = DoMath(expressionMap.MathOperation, (int)value, termInt);
                                rulePart.Type = typeof(int);
                            }
                        }
                        else if (expressionMap.Type == typeof(float))
                        {
                            float termFloat;
                            if(float.TryParse(expressionMap.Term.ToString(), out termFloat))
                            {
                                // Same rule for float: a read value of 10f with Divide and Term
                                // "4" gives 2.5, and a value that is not a boxed float throws.
                                value = DoMath(expressionMap.MathOperation, (float)value, termFloat);
                                rulePart.Type = typeof(float);
                            }
                        }
                        // Convert the result to proper data type
                        if (expressionMap.Type == typeof(bool))
                        {
                            // Because this check follows the math, an int or float expression ends
                            // with Type set to string. A bool expression sets bool only when its
                            // Term parses as bool; otherwise Type keeps its configured value. The
                            // change lasts until the next DoWork rebuilds the map.
                            bool termBool;
                            if(bool.TryParse(expressionMap.Term.ToString(), out termBool))
                            {
                                rulePart.Type = typeof(bool);
                            }
                        }
                        else
                        {
                            // Any type other than bool is handled as string
                            rulePart.Type = typeof(string);
                        }

                    }
                    // On the expression branch the slot receives the computed expression value; the
                    // raw property value is used only when no expression value was obtained.
                    bitSample[index] = value ?? GetStatus(rulePart.Property, rulePart.ObjectToObserve);
                }
                else if (rulePart.UsesExtendedExpression)
                {
                    // Extended expressions are found by alias the same way; when none matches, the
                    // slot stays null.
                    var extendedExpressionMap = _extendedExpressionsMap.FirstOrDefault(i => i.Alias == rulePart.Path);
                    if (extendedExpressionMap != null)
                    {
                        // Both sides are read even for NOT, which uses only the left value.
                        var valueLeft = GetStatus(extendedExpressionMap.LeftHandProperty, extendedExpressionMap.LeftHandObjectToObserve);
                        var valueRight = GetStatus(extendedExpressionMap.RightHandProperty, extendedExpressionMap.RightHandObjectToObserve);

                        // Operations with no case below leave the slot null.
                        switch (extendedExpressionMap.ExtendedOperation)
                        {
                            case ExtendedOperation.AND:
                                // The bool casts unbox, so both operands must be boxed bools for
                                // AND and OR, and the left one for NOT; any other type throws and
                                // aborts the sample.
                                bitSample[index] = ((bool)valueLeft) && ((bool)valueRight);
                                Logger.Log(LogLevel.Debug, $"ExtendedExpression {extendedExpressionMap.Alias}: {(bool)valueLeft} AND {(bool)valueRight} = {(bool)bitSample[index]}");
                                break;
                            case ExtendedOperation.OR:
                                bitSample[index] = ((bool)valueLeft) || ((bool)valueRight);
                                Logger.Log(LogLevel.Debug, $"ExtendedExpression {extendedExpressionMap.Alias}: {(bool)valueLeft} OR {(bool)valueRight} = {(bool)bitSample[index]}");
                                break;
                            case ExtendedOperation.NOT:
                                bitSample[index] = !((bool)valueLeft);
                                Logger.Log(LogLevel.Debug, $"ExtendedExpression {extendedExpressionMap.Alias}: NOT {(bool)valueLeft} = {(bool)bitSample[index]}");
                                break;
                            case ExtendedOperation.ADD:
                            case ExtendedOperation.SUB:
                            case ExtendedOperation.MPY:
                            case ExtendedOperation.DIV:
                                // Both operands must be non-null here, because GetType is called
                                // on each of them.
                                var leftValueType = valueLeft.GetType();
                                var rightValueType = valueRight.GetType();
                                MathOperation mathOperation = MathOperation.None;

                                string mathDisplayString = "";
                                switch (extendedExpressionMap.ExtendedOperation)
                                {
                                    case ExtendedOperation.ADD:
                                        mathOperation = MathOperation.Add;
                                        mathDisplayString = "+";
                                        break;
                                    case ExtendedOperation.SUB:
                                        mathOperation = MathOperation.Subtract;
                                        mathDisplayString = "-";
                                        break;
                                    case ExtendedOperation.MPY:
                                        mathOperation = MathOperation.Multiply;
                                        mathDisplayString = "*";
                                        break;
                                    case ExtendedOperation.DIV:
                                        mathOperation = MathOperation.Divide;
                                        mathDisplayString = "/";
                                        break;
                                }
                                // Float arithmetic is used when either side is a float: left int 7
                                // and right float 2 with DIV go through text to 7f and 2f and give
                                // 3.5. Otherwise both sides are parsed as int, so 7 DIV 2 gives 3,
                                // and a side whose text is not an integer, such as a bool, leaves
                                // the slot null.
                                if(leftValueType == typeof(float) || rightValueType == typeof(float))
                                {
                                    float valueLeftFloat;
                                    float valueRightFloat;
                                    if (float.TryParse(valueLeft.ToString(), out valueLeftFloat) && float.TryParse(valueRight.ToString(), out valueRightFloat))
                                    {
                                        bitSample[index] = DoMath(mathOperation, valueLeftFloat, (float)valueRightFloat);
                                        Logger.Log(LogLevel.Debug, $"ExtendedExpression {extendedExpressionMap.Alias}: {valueLeftFloat} {mathDisplayString} {valueRightFloat} = {(float)bitSample[index]}");
                                    }
                                }
                                else
                                {
                                    int valueLeftInt;
                                    int valueRightInt;
                                    if (int.TryParse(valueLeft.ToString(), out valueLeftInt) && int.TryParse(valueRight.ToString(), out valueRightInt))
                                    {
                                        bitSample[index] = DoMath(mathOperation, valueLeftInt, valueRightInt);
                                        Logger.Log(LogLevel.Debug, $"ExtendedExpression {extendedExpressionMap.Alias}: {valueLeftInt} {mathDisplayString} {valueRightInt} = {(int)bitSample[index]}");
                                    }
                                }
                                break;
                        }
                    }
                }
                else
                {
                    bitSample[index] = GetStatus(rulePart.Property, rulePart.ObjectToObserve);
                }

                // Every slot is logged at verbose level, whichever branch produced it.
                Logger.Log(LogLevel.Verbose, $"{rulePart.Path} Value:{bitSample[index]})");

                index++;
            }
            return bitSample;
        }

        private bool PerformBitSample()
        {
            try
            {
                // An exception leaves the previously published list unchanged, because the
                // assignment happens only after GetBitSample returns.
                _diagnosticReportManager.BitSampleList = GetBitSample();
            }
            catch (Exception exception)
            {
                Logger.Log(exception);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns the status of the monitored property
        /// </summary>
        /// <param name="property">the PropertyInfo or list index representation of the property being watched</param>
        /// <param name="objectToObserve">the object being watched/observed</param>
        /// <returns>the current value of the monitored property</returns>
        private object GetStatus(object property, object objectToObserve)
        {
            object status = null;
            var propertyString = property as string;

            // Only string properties on one of these root types are read by name. A string paired
            // with any other object falls through and yields null, since the later branches accept
            // only a PropertyInfo or an IList.
            bool isSingleProperty = (propertyString != null && (objectToObserve is IPrinterStatusMonitor
                                                                || objectToObserve is IPrintManager
                                                                || objectToObserve is IMaterialManager
                                                                || objectToObserve is IMaterialPumpManager
                                                                || objectToObserve is IStateMachine
                                                                || objectToObserve is IMachineConfiguration
                                                                || objectToObserve is IJobQueueManager
                                                                || objectToObserve is IMaintenanceManager));

            if (isSingleProperty)
            {
                var type = objectToObserve.GetType();
                var propInfo = type.GetProperty(propertyString);
                // A name that the object's runtime type does not expose as a property gives null.
                status = propInfo?.GetValue(objectToObserve, null);
            }
            else
            {
                if (property is PropertyInfo propInfo)
                {
                    status = propInfo.GetValue(objectToObserve, null);
                }
                else if (property is IList list)
                {
                    // For a list element, ObjectToObserve carries the boxed index that
                    // GetPropertyFromDotNotation returned.
                    status = list[(int)objectToObserve];
                }
            }

            return status;
        }

        private void InitializeRulesMap()
        {
            _rulesMap = new List<RuleMap>();
            // Each rule is matched to the first root with a property whose name is a prefix of the
            // path; for example, a root property named State would claim a path starting with
            // StateMachine. If that root fails to resolve the path, the printer status monitor is
            // tried.
            foreach (var rulePart in _rules)
            {
                object propertyInfoObj = null;
                object objectToObserve = null;
                var dotNotation = rulePart.Item1;

                // A null path is skipped and gets no entry. A non-null path that resolves to
                // nothing throws, and the exception leaves DoWork, since this method runs outside
                // PerformBitSample's try.
                if (dotNotation != null)
                {
                    foreach (var item in _nonDefaultObservableObjects)
                    {
                        if (null != item.GetType().GetProperties().FirstOrDefault(i => dotNotation.StartsWith(i.Name)))
                        {
                            objectToObserve = GetPropertyFromDotNotation(item, dotNotation, out propertyInfoObj);
                            break;
                        }
                    }

                    if (objectToObserve == null)
                    {
                        objectToObserve = GetPropertyFromDotNotation(_printerStatusMonitor, dotNotation, out propertyInfoObj);
                    }
                }

                var usesExpression = false;
                var usesExtendedExpression = false;

                if (objectToObserve != null && propertyInfoObj != null)
                {
                    // Determine if rule uses the expression
                    if (_expressions?.Any() ?? false)
                    {
                        var expression = _expressions.FirstOrDefault(i => i.Item1 == rulePart.Item1);
                        if (expression != null)
                            usesExpression = true;
                    }

                    if (_extendedExpressions?.Any() ?? false)
                    {
                        var extendedExpression = _extendedExpressions.FirstOrDefault(i => i.Item1 == rulePart.Item1);
                        if (extendedExpression != null)
                            usesExtendedExpression = true;
                    }

                    _rulesMap.Add(new RuleMap()
                    {
                        Path = dotNotation,
                        Property = propertyInfoObj,
                        ObjectToObserve = objectToObserve,
                        Type = rulePart.Item2,
                        Unit = rulePart.Item3,
                        UsesExpression = usesExpression,
                        UsesExtendedExpression = usesExtendedExpression
                    });
                }
                else
                {
                    if (dotNotation != null)
                        throw new ArgumentException("objectToObserve not found");
                }
            }
        }

        private void InitializeExpressionsMap()
        {
            // Initialize Expression if there is one available
            if (_expressions == null || !_expressions.Any())
                return;
            // An expression whose path resolves to nothing is dropped without an error, unlike an
            // unresolved rule.
            _expressionsMap = new List<ExpressionMap>();
            foreach (var expression in _expressions)
            {
                object propertyInfoObj = null;
                object objectToObserve = null;

                // Get the corresponding object first
                foreach (var item in _nonDefaultObservableObjects)
                {
                    // This is the same first-prefix search used for rules, so the order of
                    // _nonDefaultObservableObjects decides which root owns a path.
                    if (null != item.GetType().GetProperties().FirstOrDefault(i => expression.Item2.StartsWith(i.Name)))
                    {
                        objectToObserve = GetPropertyFromDotNotation(item, expression.Item2, out propertyInfoObj);
                        break;
                    }
                }

                if (objectToObserve == null)
                {
                    objectToObserve = GetPropertyFromDotNotation(_printerStatusMonitor, expression.Item2, out propertyInfoObj);
                }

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

        private void InitializeExtendedExpressionsMap()
        {
            // Initialize Extended Expressions if there are any available
            if (_extendedExpressions == null || !_extendedExpressions.Any())
                return;
            // An entry is added only when both sides resolve; otherwise the extended expression is
            // dropped, and any rule using its alias samples null.
            _extendedExpressionsMap = new List<ExtendedExpressionMap>();
            foreach (var extendedExpression in _extendedExpressions)
            {
                object propertyInfoObjLeft = null;
                object propertyInfoObjRight = null;
                object objectToObserveLeft = null;
                object objectToObserveRight = null;

                // Find the left hand object
                foreach (var item in _nonDefaultObservableObjects)
                {
                    if (null != item.GetType().GetProperties().FirstOrDefault(i => extendedExpression.Item2.StartsWith(i.Name)))
                    {
                        objectToObserveLeft = GetPropertyFromDotNotation(item, extendedExpression.Item2, out propertyInfoObjLeft);
                        break;
                    }
                }

                if (objectToObserveLeft == null)
                {
                    objectToObserveLeft = GetPropertyFromDotNotation(_printerStatusMonitor, extendedExpression.Item2, out propertyInfoObjLeft);
                }

                // Find the right hand object
                foreach (var item in _nonDefaultObservableObjects)
                {
                    if (null != item.GetType().GetProperties().FirstOrDefault(i => extendedExpression.Item4.StartsWith(i.Name)))
                    {
                        objectToObserveRight = GetPropertyFromDotNotation(item, extendedExpression.Item4, out propertyInfoObjRight);
                        break;
                    }
                }

                if (objectToObserveRight == null)
                {
                    objectToObserveRight = GetPropertyFromDotNotation(_printerStatusMonitor, extendedExpression.Item4, out propertyInfoObjRight);
                }

                if (objectToObserveLeft != null && objectToObserveRight !=null)
                {
                    _extendedExpressionsMap.Add(new ExtendedExpressionMap()
                    {
                        Alias = extendedExpression.Item1,
                        LeftHandItem = extendedExpression.Item2,
                        LeftHandProperty = propertyInfoObjLeft,
                        LeftHandObjectToObserve = objectToObserveLeft,
                        ExtendedOperation = extendedExpression.Item3,
                        RightHandItem = extendedExpression.Item4,
                        RightHandProperty = propertyInfoObjRight,
                        RightHandObjectToObserve = objectToObserveRight,
                        Type = extendedExpression.Item5,
                        Unit = extendedExpression.Item6
                    });
                }
            }
        }

        /// <summary>
        /// Walks dotNotation one segment at a time from source and returns the object that owns the
        /// final property, with propertyInfoObj set to that PropertyInfo. For
        /// "Items.Entry[2].Level", "Items" names a List&lt;T&gt; property, so that list becomes
        /// current; "Entry[2]" selects element 2; and "Level" returns element 2 with the
        /// PropertyInfo of Level.
        /// </summary>
        private object GetPropertyFromDotNotation(object source, string dotNotation, out object propertyInfoObj)
        {
            var lastObj = source;
            var parts = dotNotation.Split('.');

            // A path with no dot is not looked up at all: the root itself is returned, and the
            // whole string becomes the property name that GetStatus reads.
            if (parts.Length == 1)
            {
                propertyInfoObj = dotNotation;
                return source;
            }

            foreach (var part in parts)
            {
                // A bracketed segment indexes the current object only when that object is a
                // non-empty IList, and the text before the bracket is not compared with anything;
                // otherwise the segment is looked up as a plain property name.
                if (part.Contains("[") && lastObj is IList { Count: > 0 } list)
                {
                    var startIdx = part.IndexOf("[", StringComparison.Ordinal);
                    var endIdx = part.IndexOf("]", StringComparison.Ordinal);

                    if (startIdx != -1 && endIdx != -1)
                    {
                        var indexStr = part.Substring(startIdx + 1, endIdx - startIdx - 1);
                        var parsed = int.TryParse(indexStr, out var index);

                        if (parsed)
                        {
                            // When the element is a bool, int, float or string, no property is
                            // left to read, so the list is returned as the property and the boxed
                            // index as the owner. GetStatus reads list[index] again later, so it
                            // sees the element as it is at sampling time.
                            if (list[index] is bool || list[index] is int || list[index] is float || list[index] is string)
                            {
                                propertyInfoObj = list;
                                return index;
                            }

                            lastObj = list[index];
                            continue;
                        }
                    }
                }

                var propInfo = lastObj?.GetType().GetProperties().FirstOrDefault(i => i.Name == part);

                if (propInfo == null)
                {
                    // A segment that names no property of the current object is skipped, and the
                    // walk goes on from the same object; if the final property is never reached,
                    // both outputs are null.
                    continue;
                }

                // The type-name check matches only List<T> and IList<T> properties; their value
                // becomes current so that the next bracketed segment can index it.
                if (propInfo.PropertyType.Name == "List`1" || propInfo.PropertyType.Name == "IList`1")
                {
                    lastObj = propInfo.GetValue(lastObj, null) as IList;
                }
                else
                {
                    // Only a non-list property on the final segment ends the walk; a list-typed
                    // final property leaves the loop and gives null.
                    if (part == parts.Last())
                    {
                        propertyInfoObj = propInfo;
                        return lastObj;
                    }

                    lastObj = propInfo.GetValue(lastObj, null);
                }
            }

            propertyInfoObj = null;
            return null;
        }

        /// <summary>
        /// Maps a status name to a path for one channel. A negative stepId returns the name
        /// unchanged. A mapped name with stepId below NumberOfChannels becomes its template with
        /// that index, so AllChannelsHeaterAtTemperature with 1 gives
        /// Printheads.Channel[1].Heater.AtTemperature. Any other bracketed path is kept only if it
        /// already contains [stepId] and gives null otherwise, and plain paths pass through.
        /// </summary>
        private string GetDotNotationForBitSample(string notation, int stepId)
        {
            // If the index is negative, just return the notation
            if (stepId < 0)
                return notation;

            
            if (stepId < _machineConfiguration.NumberOfChannels 
                && _bitSampleDotNotationMap.TryGetValue(notation, out string mappedNotation))
                    return mappedNotation.Replace("*", stepId.ToString());

            if (notation.Contains("["))
            {
                if (notation.Contains($"[{stepId}]"))
                    return notation;

                return null;
            }
            
            return notation;
        }
        /// <summary>
        /// Divide returns the value unchanged when the term is zero or negative, so both 10 / 0 and
        /// 10 / -2 give 10; None and any unlisted operation also return the value.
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
                    return (term > 0) ? (value / term) : value;
                default:
                    return value;
            }
        }

        /// <summary>
        /// Integer counterpart with the same Divide rule; division truncates toward zero, so 7 / 2
        /// gives 3.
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
                    return (term > 0) ? (value / term) : value;
                default:
                    return value;
            }
        }
        #endregion Methods
    
        #region Static Serializable types
        /// <summary>
        /// Static array of eleven types, shared by all instances and exposed publicly.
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
        #endregion Serializable types
    }
}
