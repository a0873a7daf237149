/*
 * Updates parameters by arithmetic on their current values, following a configured list of
 * entries. For each entry, Run reads the destination parameter and obtains a term, either as a
 * literal or from another parameter. It combines the two with DoMath, using integer or float
 * arithmetic according to the destination's value type, and writes the result back through the
 * parameter manager. A destination of any other type stops Run with a failed result.
 * GetPropertyFromDotNotation is a separate static helper that walks an object graph by reflection
 * along a dotted path.
 */
using Common.Business.Interfaces.Configuration.Logical;
using Common.Business.Interfaces.Managers;
using Common.Business.Interfaces.Operations;
using Common.Hardware.Interfaces.FaultManager;
using Common.Hardware.Interfaces.Printer;
using Common.Services;
using Common.Services.Interfaces.Errors;

using Jaldetia.Common.Utilities.Logging;

using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;

using ValueType = Common.Services.ValueType;

namespace Common.Business.Operations.Logical
{
    public class SaveStatusToParameter : Operation, ISaveStatusToParameter
    {
        #region FIELDS

        /// <summary>
        /// Item1 is the destination id, Item2 the operation and Item3 the term; Item4 selects
        /// whether Item3 is read as a parameter id. The field is assigned only when the configured
        /// list has entries.
        /// </summary>
        private readonly IList<Tuple<ParameterIDs, MathOperation, object, bool, bool>> _parameterList;

        private readonly IPrinterStatusMonitor _printerStatusMonitor;
        #endregion

        #region CONSTRUCTOR
        public SaveStatusToParameter(ISaveStatusToParameterConfiguration configuration, IErrorHandler errorHandler, IParameterManager parameterManager, IPrinterStatusMonitor printerStatusMonitor)
            : base(OperationPrimitive.SaveStatusToParameter, configuration, errorHandler, parameterManager)
        {
            if (configuration == null)
                throw new ArgumentNullException("configuration");
            if (!configuration.IsValid)
                throw new ArgumentOutOfRangeException("configuration");

            if (printerStatusMonitor == null)
                throw new ArgumentNullException("printerStatusMonitor");
            _printerStatusMonitor = printerStatusMonitor;

            if (configuration.ParameterList.Any())
            {
                _parameterList = configuration.ParameterList;
            }
        }
        #endregion

        #region METHODS

        public override async Task<OperationResult> Run(CancellationToken cancellationToken)
        {
            // Entries are applied in order, so a later entry sees values written by earlier ones.
            foreach (var item in _parameterList)
            {
                float value = 0;
                var destinationParamID = item.Item1;
                var operation = item.Item2;
                var term = item.Item3;
                var valueIsParam = item.Item4;
                var termIsParam = item.Item5;

                var destinationParam = ParameterManager.GetParameter(destinationParamID, false);

                switch (destinationParam.ValueType)
                {
                    case ValueType.Integer:
                        Logger.Log(LogLevel.Verbose, $"Processing int param, value {destinationParamID} {destinationParam.Name} : {destinationParam.GetValue(true)}");

                        // Stays 0 unless the term comes from a parameter; it is used only for
                        // RepeatCount destinations.
                        var firstTerm = 0;

                        if (valueIsParam)
                        {

                            var param = ParameterManager.GetParameter((ParameterIDs)term, false);
                            Logger.Log(LogLevel.Verbose, $"status -> param, value {param.GetValue(true)}");
                            // The term is taken as a parameter id and that parameter's value is
                            // used. Casting to int truncates, so 2.7 becomes 2.
                            value = Convert.ToSingle(param.GetValue(false));
                            firstTerm = (int)value;
                        }
                        else
                        {
                            value = Convert.ToSingle(term);
                        }
                        
                        var destinationParamIDstring = Convert.ToString(destinationParamID);
                        // Destinations whose enum name contains RepeatCount use firstTerm. With a
                        // literal term they are therefore combined with 0: Add leaves the value
                        // unchanged and Multiply sets it to 0.
                        if(destinationParamIDstring.Contains("RepeatCount"))
                        {
                            ParameterManager.SetValue(destinationParamID, DoMath(operation, (int)destinationParam.GetValue(false), firstTerm), true);
                        }
                        else
                        {
                            // (int)value truncates the float term. The destination's value is
                            // unboxed by the cast, so it must be stored as an int.
                            ParameterManager.SetValue(destinationParamID, DoMath(operation, (int)destinationParam.GetValue(false), (int)value), true);
                        }       
                        
                        break;

                    case ValueType.Decimal:
                        Logger.Log(LogLevel.Verbose, $"Processing decimal param, value {destinationParamID} {destinationParam.Name} : {destinationParam.GetValue(true)}");

                        if (valueIsParam)
                        {
                            var param = ParameterManager.GetParameter((ParameterIDs)term, false);
                            Logger.Log(LogLevel.Verbose, $"status -> param, value {param.GetValue(true)}");
                            // Both paths go through decimal before becoming float, so a term read
                            // from a parameter or a literal can be any type Convert.ToDecimal
                            // accepts.
                            value = (float)Convert.ToDecimal(param.GetValue(false));
                        }
                        else
                        {
                            value = (float)Convert.ToDecimal(term);
                        }

                        // The destination's value is unboxed as float, so it must be stored as a
                        // float.
                        ParameterManager.SetValue(destinationParamID, DoMath(operation, (float)destinationParam.GetValue(false), value), true);
                        break;
                    default:
                        // Stops at the first destination of another value type; values already
                        // written for earlier entries are kept.
                        return new OperationResult(false, NextOperationIndex);
                }

                var savedParam = ParameterManager.GetParameter(destinationParamID, false);
                Logger.Log(LogLevel.Verbose, $"Set value to {savedParam.GetValue(true)} {savedParam.Name}");
            }
            // Throws if cancellation was requested, after all entries have been written.
            await Task.Delay(0, cancellationToken);

            return new OperationResult(true, NextOperationIndex);
        }

        /// <summary>
        /// With a single name, returns a Tuple of the property's value and the source's type.
        /// Otherwise each segment is a property name or, when the current object is a non-empty
        /// IList, a segment containing [n] that selects element n, as in Heads.[1].Temp. The value
        /// of the final segment is returned.
        /// </summary>
        public static object GetPropertyFromDotNotation(object source, string dotNotation)
        {
            var obj = source;
            var property_list = dotNotation.Split('.');
            if (property_list.Length == 1)
            {
                var type = obj.GetType();
                return new Tuple<object, Type>(type.GetProperty(dotNotation).GetValue(obj, null), type);
            }
            foreach (var part in property_list)
            {
                // An index applies only when the current object is already a list, so the list
                // property and its index are separate segments.
                if (part.Contains("[") && (obj is IList list) && (list.Count > 0))
                {
                    var openIndex = part.IndexOf("[", StringComparison.Ordinal);
                    var closeIndex = part.IndexOf("]", StringComparison.Ordinal);
                    
                    if (openIndex != -1 && closeIndex != -1)
                    {
                        //text within []
                        var number = part.Substring(openIndex + 1, closeIndex - openIndex - 1);
                        var IsNumeric = int.TryParse(number, out var n);
                        if (IsNumeric)
                        {
                            // An index past the end returns null. A segment whose bracket text is
                            // not a number falls through to the property lookup.
                            if (n > (obj as IList).Count - 1)
                                return null;
                            obj = (obj as IList)[n];
                            continue;
                        }
                    }
                }

                // A segment that matches no property, including any segment reached while obj is
                // null, is skipped and obj stays as it was.
                var p = obj?.GetType().GetProperties().FirstOrDefault(i => i.Name == part);
                if (p == null)
                {
                    continue;
                }

                // Only properties whose declared type is List<T> or IList<T> (type names List`1
                // and IList`1) are kept as lists for a following index segment.
                if (p.PropertyType.Name == "List`1" || p.PropertyType.Name == "IList`1")
                {
                    obj = p.GetValue(obj, null) as IList;
                }
                else
                {
                    // Returns as soon as the segment text equals the final segment. A path ending
                    // on a list property or on a skipped segment returns null.
                    if (part == property_list.Last())
                    {
                        return p.GetValue(obj, null);
                    }
                    obj = p.GetValue(obj, null);
                }

            }
            return null;
        }

        /// <summary>
        /// None and unrecognised operations return value unchanged, and so does Divide when the
        /// term is 0 or negative.
        /// </summary>
        public static float DoMath(MathOperation operation, float value, float term)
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
        /// Integer version: Divide truncates, so 7 / 2 gives 3, and a term of 0 or less leaves
        /// value unchanged.
        /// </summary>
        public static int DoMath(MathOperation operation, int value, int term)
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
        #endregion
    }
}
