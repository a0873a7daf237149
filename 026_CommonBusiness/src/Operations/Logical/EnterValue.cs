/*
 * Shows chosen properties of other operations to the user and writes the user's edits back into
 * those operations. Run resolves each configured alias to an operation through the accessor set by
 * OperationsAccessor, reads each mapped property by reflection into _propertyDictionary, and turns
 * scalars, TimeSpans and list elements into core values. It then raises the prompt event and
 * either awaits DoWork or blocks until DoWork or TimeoutTask ends. HandleUserResponse matches each
 * returned value by its Description against the dictionary keys and assigns it back, converting
 * TimeSpans by unit and filling lists by position. OperationsAccessor must be called before Run,
 * or every map entry is skipped.
 */
using Common.Business.Interfaces.Configuration.Logical;
using Common.Business.Interfaces.Errors;
using Common.Business.Interfaces.Managers;
using Common.Business.Interfaces.Operations;
using Common.DataAccess.Interfaces;
using Common.DataAccess.Values;
using Common.Services;
using Common.Services.Interfaces;
using Common.Services.Interfaces.Errors;
using Common.Services.Models;
using Jaldetia.Common.Utilities.Logging;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using ValueType = Common.Services.ValueType;

namespace Common.Business.Operations.Logical;

/// <summary>
/// Represents a logical EnterValue operation in the business logic namespace.
/// Inherits from <see cref="PromptUser"/>.
/// </summary>
/// <remarks>
/// <para>
/// The EnterValue operation is a logical component that associates properties of other primitives with a prompt for the user interface.
/// It serves as a bridge between the core business logic and the user interface, ensuring that the two remain decoupled.
/// The interaction model follows these steps:
/// - Read the current values of the mapped properties from the primitives
/// - Send the values to the UI along with the prompt
/// - Write the values returned by the UI back to the mapped properties of the primitives
/// </para>
/// </remarks>
public class EnterValue : PromptUser
{
    /// <summary>
    /// Map entries as used below: Item1 is the alias of the target operation, Item2 the property
    /// name looked up on it, and Item3 the display name shown in the prompt.
    /// </summary>
    private readonly IList<Tuple<string, string, string>> _propertyMap;
    /// <summary>
    /// Stays null until OperationsAccessor is called; while it is null, GetPrimitivesForUpdate
    /// finds no operations and skips every map entry with a warning.
    /// </summary>
    private IOperationsAccessor? _operationsAccessor;
    /// <summary>
    /// Operations returned for the mapped aliases on the latest Run; each map entry uses the first
    /// one whose Alias matches.
    /// </summary>
    private IList<IOperation>? _operationsToUpdate;
    /// <summary>
    /// Keyed by primitive alias and property name, so two map entries naming the same property on
    /// different primitives stay apart. The tuple holds the owning primitive, display name,
    /// descriptor, list element count (0 for a scalar), list type, units and the value read when
    /// the prompt was built.
    /// </summary>
    private readonly Dictionary<string, Tuple<IOperation, string, PropertyDescriptor, int, Type, Units, object>?>
        _propertyDictionary;

    /// <summary>
    /// Represents an operation that enters a value.
    /// </summary>
    /// <param name="configuration">The configuration for the Enter Value operation.</param>
    /// <param name="errorHandler">The error handler for the operation.</param>
    /// <param name="parameterManager">The parameter manager for the operation.</param>
    /// <exception cref="ArgumentNullException">Thrown when <paramref name="configuration"/> is null.</exception>
    /// <exception cref="ArgumentOutOfRangeException">Thrown when <paramref name="configuration"/> is not valid.</exception>
    public EnterValue(IEnterValueConfiguration configuration, IErrorHandler errorHandler,
        IParameterManager parameterManager) :
        base(OperationPrimitive.EnterValue, configuration, errorHandler, parameterManager)
    {
        if (configuration == null) throw new ArgumentNullException(nameof(configuration));
        if (!configuration.IsValid) throw new ArgumentOutOfRangeException(nameof(configuration));

        // The configuration's list is kept as the same reference and is read again on each Run, so
        // each Run uses the map as it stands at that moment.
        _propertyMap = configuration.PropertyMap;
        _propertyDictionary =
            new Dictionary<string, Tuple<IOperation, string, PropertyDescriptor, int, Type, Units, object>?>();
        // The prompt is raised with UserAction.Update, and HandleUserResponse accepts only
        // UserResponse.UpdateProperties in reply.
        RequiredAction = UserAction.Update;
        Prompt = string.Empty;
    }

    /// <summary>
    /// Runs the EnterValue operation asynchronously and returns the result.
    /// This operation sends the current values of the configured properties to the user and waits for the user's response.
    /// </summary>
    /// <param name="cancellationToken">The cancellation token for the operation.</param>
    /// <returns>The result of the EnterValue operation.</returns>
    public override async Task<OperationResult> Run(CancellationToken cancellationToken)
    {
        Logger.Log(LogLevel.Info, "Running operation Enter Value");

        // Rebuilds _propertyDictionary from current values, so each prompt shows what the target
        // operations hold now rather than what an earlier Run read.
        GetPrimitivesForUpdate();

        // An empty dictionary is only logged; the prompt is still raised, with no values.
        if (_propertyDictionary.Count == 0)
        {
            Logger.Log(LogLevel.Warn, "EnterValue property dictionary is empty. No property data to display.");
        }

        // Holds one core value per scalar property and one per list element. Each value carries
        // its dictionary key so HandleUserResponse can route it back. The elements of one list are
        // added one after another in list order, which HandleUserResponse relies on when it writes
        // them back by position.
        var data = new List<ICoreValue>();

        foreach (var item in _propertyDictionary)
        {
            // The descriptor's PropertyType picks the core value class, and Item7, the value read
            // in GetProperty, is cast to that class. Item2 supplies the label and Item6 the units.
            if (item.Value?.Item3.PropertyType == typeof(bool))
            {
                var val = new BooleanCoreValue(item.Value.Item2, item.Key, item.Value.Item6, (bool)item.Value.Item7);
                data.Add(val);
            }
            else if (item.Value?.Item3.PropertyType == typeof(float))
            {
                var val = new FloatCoreValue(item.Value.Item2, item.Key, item.Value.Item6, (float)item.Value.Item7);
                data.Add(val);
            }
            else if (item.Value?.Item3.PropertyType == typeof(int))
            {
                var val = new IntegerCoreValue(item.Value.Item2, item.Key, item.Value.Item6, (int)item.Value.Item7);
                data.Add(val);
            }
            else if (item.Value?.Item3.PropertyType == typeof(string))
            {
                var val = new StringCoreValue(item.Value.Item2, item.Key, item.Value.Item6, (string)item.Value.Item7);
                data.Add(val);
            }
            else if (item.Value?.Item3.PropertyType == typeof(TimeSpan))
            {
                // A TimeSpan goes to the UI as a whole integer in the property's units, truncated
                // by the int cast. For example, 1.5 ms with Microseconds gives 1.5 * 1000 = 1500,
                // and 90.7 s with Seconds gives 90. Any other unit leaves the value at 0.
                var tsValue = 0;
                switch (item.Value.Item6)
                {
                    case Units.Microseconds:
                        tsValue = (int)(((TimeSpan)item.Value.Item7).TotalMilliseconds * 1000);
                        break;
                    case Units.Milliseconds:
                        tsValue = (int)((TimeSpan)item.Value.Item7).TotalMilliseconds;
                        break;
                    case Units.Seconds:
                        tsValue = (int)((TimeSpan)item.Value.Item7).TotalSeconds;
                        break;
                }

                var val = new IntegerCoreValue(item.Value.Item2, item.Key, item.Value.Item6, tsValue);
                data.Add(val);
            }
            else if (typeof(IList).IsAssignableFrom(item.Value?.Item3.PropertyType))
            {
                if (item.Value?.Item3.PropertyType.FullName?.ToLower().Contains("single") == true)
                {
                    var propList = item.Value.Item7 as IList<float>;
                    if (propList != null)
                    {
                        for (var i = 0; i < propList.Count; i++)
                        {
                            // Each element becomes its own entry, labelled with the display name
                            // plus a 1-based index. A two-element list named Gain gives "Gain [1]"
                            // and "Gain [2]", and both share the same key.
                            data.Add(new FloatCoreValue($"{item.Value.Item2} [{i + 1}]", item.Key, item.Value.Item6,
                                propList[i]));
                        }
                    }
                }
                else if (item.Value?.Item3.PropertyType.FullName?.ToLower().Contains("int") == true)
                {
                    var propList = item.Value.Item7 as IList<int>;
                    if (propList != null)
                    {
                        for (var i = 0; i < propList.Count; i++)
                        {
                            data.Add(new IntegerCoreValue($"{item.Value.Item2} [{i + 1}]", item.Key,
                                item.Value.Item6, propList[i]));
                        }
                    }
                }
                else if (item.Value?.Item3.PropertyType.FullName?.ToLower().Contains("bool") == true)
                {
                    var propList = item.Value.Item7 as IList<bool>;
                    if (propList != null)
                    {
                        for (var i = 0; i < propList.Count; i++)
                        {
                            data.Add(new BooleanCoreValue($"{item.Value.Item2} [{i + 1}]", item.Key, item.Value.Item6,
                                propList[i]));
                        }
                    }
                }
                else if (item.Value?.Item3.PropertyType.FullName?.ToLower().Contains("string") == true)
                {
                    var propList = item.Value.Item7 as IList<string>;
                    if (propList != null)
                    {
                        for (var i = 0; i < propList.Count; i++)
                        {
                            data.Add(new StringCoreValue($"{item.Value.Item2} [{i + 1}]", item.Key, item.Value.Item6,
                                propList[i]));
                        }
                    }
                }
            }
            else if (item.Value?.Item3.PropertyType.Name.Contains("IList") == true)
            {
                if (item.Value.Item3.PropertyType.FullName?.Contains("IFloatCoreValue") == true)
                {
                    var propList = item.Value.Item7 as IList<IFloatCoreValue>;
                    if (propList != null)
                    {
                        foreach (var fVal in propList)
                        {
                            // These elements keep their own names and units rather than those of
                            // the mapped property.
                            data.Add(new FloatCoreValue(fVal.Name, item.Key, fVal.Units, fVal.Value));
                        }
                    }
                }
                else if (item.Value.Item3.PropertyType.FullName?.Contains("IIntegerCoreValue") == true)
                {
                    var propList = item.Value.Item7 as IList<IIntegerCoreValue>;
                    if (propList != null)
                    {
                        foreach (var iVal in propList)
                        {
                            data.Add(new IntegerCoreValue(iVal.Name, item.Key, iVal.Units, iVal.Value));
                        }
                    }
                }
                else if (item.Value.Item3.PropertyType.FullName?.Contains("IBooleanCoreValue") == true)
                {
                    var propList = item.Value.Item7 as IList<IBooleanCoreValue>;
                    if (propList != null)
                    {
                        foreach (var bVal in propList)
                        {
                            data.Add(new BooleanCoreValue(bVal.Name, item.Key, bVal.Units, bVal.Value));
                        }
                    }
                }
                else if (item.Value.Item3.PropertyType.FullName?.Contains("IStringCoreValue") == true)
                {
                    var propList = item.Value.Item7 as IList<IStringCoreValue>;
                    if (propList != null)
                    {
                        foreach (var sVal in propList)
                        {
                            data.Add(new StringCoreValue(sVal.Name, item.Key, sVal.Units, sVal.Value));
                        }
                    }
                }
            }
        }

        // The array hands the values to the UI; HandleUserResponse is the counterpart that
        // receives the edited values back.
        RaiseRequestPromptEvent(this, Prompt, RequiredAction, data.ToArray());

        // Check for a timeout so we know which logic to run
        if (Timeout > TimeSpan.Zero)
        {
            Logger.Log(LogLevel.Warn, $"Timeout of operation {DisplayName} is set to {Timeout} sec");
            // With a positive Timeout the calling thread blocks until DoWork or TimeoutTask ends,
            // and both get the same token. Without a timeout the method awaits DoWork alone.
            Task.WaitAny(DoWork(cancellationToken), TimeoutTask(cancellationToken));
        }
        else
        {
            await DoWork(cancellationToken);
        }

        // The result reports success and NextOperationIndex whether DoWork finished or the timeout
        // ended first.
        return new OperationResult(true, NextOperationIndex);
    }

    /// <summary>
    /// Handles the user response for the Enter Value operation.
    /// </summary>
    /// <param name="response">The user response.</param>
    /// <param name="parameter">The parameter associated with the user response. Default is null.</param>
    /// <exception cref="InvalidOperationException">
    /// Thrown when the response is not supported by the Enter Value operation.
    /// </exception>
    public override void HandleUserResponse(UserResponse response, object? parameter = null)
    {
        // Any other response throws before either signal is set.
        if (response != UserResponse.UpdateProperties)
            throw new InvalidOperationException("EnterValue only supports UpdateProperties");

        // A missing or wrongly typed parameter changes no property but still sets both signals, as
        // the normal path does at the end.
        if (parameter is not IPropertyValue[] data)
        {
            Logger.Log(LogLevel.Warn, $"No data received from client in operation {DisplayName}. Skipping this update.");
            OperationCompleteEvent.Set();
            ContinueSignal.Set();
            return;
        }

        // i advances in step with the foreach, so data[i] is always the current item. j is the
        // position within the list being filled and carries over from one item to the next. A
        // list's elements must therefore arrive one after another and in the order Run sent them.
        var i = 0;
        var j = 0;
        foreach (var item in data)
        {
            // Items whose Description is not a dictionary key are ignored, but i still advances
            // below.
            if (_propertyDictionary.ContainsKey(item.Description))
            {
                object? outputValue = null;

                // The value is taken according to the item's declared ValueType. If the item's
                // class does not match, or ValueType is none of these four, outputValue stays
                // null.
                switch (item.ValueType)
                {
                    case ValueType.Boolean:
                        outputValue = (item as BooleanPropertyValue)?.Value;
                        break;
                    case ValueType.Float:
                        outputValue = (item as FloatPropertyValue)?.Value;
                        break;
                    case ValueType.Integer:
                        outputValue = (item as IntegerPropertyValue)?.Value;
                        break;
                    case ValueType.String:
                        outputValue = (item as StringPropertyValue)?.Value;
                        break;
                }

                // listCount is the element count read when the prompt was built; zero marks a
                // scalar property.
                var val = _propertyDictionary[item.Description];
                var listCount = val!.Item4;

                if (listCount == 0)
                {
                    // Integers from the UI are turned back into TimeSpans by unit, reversing Run.
                    // For example, 1500 with Microseconds becomes 1500 / 1000 = 1.5 ms. For any
                    // other unit the property is left unchanged.
                    if (val.Item3.PropertyType == typeof(TimeSpan))
                    {
                        // Convert.ChangeType turns whatever numeric value the UI sent into a
                        // double for the unit arithmetic below.
                        var itemVal = (double)Convert.ChangeType(outputValue!, typeof(double));
                        switch (val.Item6)
                        {
                            case Units.Microseconds:
                                val.Item3.SetValue(val.Item1, TimeSpan.FromMilliseconds(itemVal / 1000));
                                break;
                            case Units.Milliseconds:
                                val.Item3.SetValue(val.Item1, TimeSpan.FromMilliseconds(itemVal));
                                break;
                            case Units.Seconds:
                                val.Item3.SetValue(val.Item1, TimeSpan.FromSeconds(itemVal));
                                break;
                        }
                    }
                    else
                    {
                        // Other scalars are assigned through the property descriptor as received,
                        // so the boxed value must suit the property's type.
                        val.Item3.SetValue(val.Item1, outputValue);
                    }

                    Logger.Log(LogLevel.Warn, $"Setting property [{val.Item2}] to {outputValue}, Units: {val.Item6}");
                }
                else
                {
                    // The list is read again from the owning operation and changed in place, one
                    // element per matching item.
                    var type = val.Item1.GetType().GetProperty(val.Item3.Name);
                    var list = type?.GetValue(val.Item1) as IList;
                    if (list != null)
                    {
                        // For plain value lists, j advances only when both the incoming item and
                        // the current element have the expected type, so a mismatched item leaves
                        // the position where it was.
                        if (list is IList<float>)
                        {
                            if (data[i] is FloatPropertyValue && list[j] is float)
                            {
                                list[j] = ((FloatPropertyValue)data[i]).Value;
                                j++;
                            }
                        }
                        else if (list is IList<int>)
                        {
                            if (data[i] is IntegerPropertyValue && list[j] is int)
                            {
                                list[j] = ((IntegerPropertyValue)data[i]).Value;
                                j++;
                            }
                        }
                        else if (list is IList<bool>)
                        {
                            if (data[i] is BooleanPropertyValue && list[j] is bool)
                            {
                                list[j] = ((BooleanPropertyValue)data[i]).Value;
                                j++;
                            }
                        }
                        else if (list is IList<string>)
                        {
                            if (data[i] is StringPropertyValue && list[j] is string)
                            {
                                list[j] = ((StringPropertyValue)data[i]).Value;
                                j++;
                            }
                        }
                        else if (list is IList<IFloatCoreValue>)
                        {
                            if (data[i] is FloatPropertyValue && list[j] is IFloatCoreValue)
                            {
                                ((IFloatCoreValue)list[j]).Value = ((FloatPropertyValue)data[i]).Value;
                                j++;
                            }
                        }
                        else if (list is IList<IIntegerCoreValue>)
                        {
                            // For core-value lists, j advances even when the types do not match,
                            // so a mismatched item skips that element and leaves its value as it
                            // was.
                            if (data[i] is IntegerPropertyValue && list[j] is IIntegerCoreValue)
                                ((IIntegerCoreValue)list[j]).Value = ((IntegerPropertyValue)data[i]).Value;
                            j++;
                        }
                        else if (list is IList<IBooleanCoreValue>)
                        {
                            if (data[i] is BooleanPropertyValue && list[j] is IBooleanCoreValue)
                                ((IBooleanCoreValue)list[j]).Value = ((BooleanPropertyValue)data[i]).Value;
                            j++;
                        }
                        else if (list is IList<IStringCoreValue>)
                        {
                            if (data[i] is StringPropertyValue && list[j] is IStringCoreValue)
                                ((IStringCoreValue)list[j]).Value = ((StringPropertyValue)data[i]).Value;
                            j++;
                        }

                        // Once listCount positions have been passed, the list is assigned back
                        // through the descriptor, its contents are logged, and j resets for the
                        // next list. For a three-element float list, the third matching item makes
                        // j 3, which triggers the write.
                        if (j >= listCount)
                        {
                            val.Item3.SetValue(val.Item1, list);
                            j = 0;

                            if (list is IList<float> propList1)
                            {
                                Logger.Log(LogLevel.Warn,
                                    $"Setting Array property [{val.Item2}] to [{string.Join(", ", propList1)}], Units: {val.Item6}");
                            }
                            else if (list is IList<int> propList2)
                            {
                                Logger.Log(LogLevel.Warn,
                                    $"Setting Array property [{val.Item2}] to [{string.Join(", ", propList2)}], Units: {val.Item6}");
                            }
                            else if (list is IList<bool> propList3)
                            {
                                Logger.Log(LogLevel.Warn,
                                    $"Setting Array property [{val.Item2}] to [{string.Join(", ", propList3)}], Units: {val.Item6}");
                            }
                            else if (list is IList<string> propList4)
                            {
                                Logger.Log(LogLevel.Warn,
                                    $"Setting Array property [{val.Item2}] to [{string.Join(", ", propList4)}], Units: {val.Item6}");
                            }
                            else if (list is IList<IFloatCoreValue> propList5)
                            {
                                Logger.Log(LogLevel.Warn,
                                    $"Setting IList<IFloatCoreValue> property [{val.Item2}] to [{string.Join(", ", propList5.Select(val => val.Value))}], Units: {val.Item6}");
                            }
                            else if (list is IList<IIntegerCoreValue> propList6)
                            {
                                Logger.Log(LogLevel.Warn,
                                    $"Setting IList<IIntegerCoreValue> property [{val.Item2}] to [{string.Join(", ", propList6.Select(val => val.Value))}], Units: {val.Item6}");
                            }
                            else if (list is IList<IBooleanCoreValue> propList7)
                            {
                                Logger.Log(LogLevel.Warn,
                                    $"Setting IList<IBooleanCoreValue> property [{val.Item2}] to [{string.Join(", ", propList7.Select(val => val.Value))}], Units: {val.Item6}");
                            }
                            else if (list is IList<IStringCoreValue> propList8)
                            {
                                Logger.Log(LogLevel.Warn,
                                    $"Setting IList<IStringCoreValue> property [{val.Item2}] to [{string.Join(", ", propList8.Select(val => val.Value))}], Units: {val.Item6}");
                            }
                            else
                            {
                                Logger.Log(LogLevel.Warn, $"Setting Array property [{val.Item2}] to [{list}] Units: {val.Item6}");
                            }
                        }
                    }
                }
            }

            i++;
        }

        // Reached after every item has been processed; these are the same two signals set on the
        // early return above.
        OperationCompleteEvent.Set();
        ContinueSignal.Set();
    }

    /// <summary>
    /// Sets the operations accessor for the EnterValue operation.
    /// </summary>
    /// <param name="operationsAccessor">The operations accessor to set.</param>
    /// <exception cref="ArgumentNullException">Thrown when the operationsAccessor is null.</exception>
    public override void OperationsAccessor(IOperationsAccessor? operationsAccessor = null)
    {
        if (operationsAccessor == null) throw new ArgumentNullException(nameof(operationsAccessor));
        _operationsAccessor = operationsAccessor;
    }

    /// <summary>
    /// Rebuilds _propertyDictionary from _propertyMap. It fetches the operations for all configured
    /// aliases in one call, then reads each mapped property, logging and skipping entries whose
    /// alias or property cannot be found.
    /// </summary>
    private void GetPrimitivesForUpdate()
    {
        if (_propertyMap.Count == 0)
        {
            Logger.Log(LogLevel.Warn, "EnterValue property map is empty. No properties can be displayed.");
        }

        // One alias is passed per map entry, so an alias that appears in several entries is passed
        // several times.
        var pList = _propertyMap.Select(i => i.Item1).ToList();
        _operationsToUpdate = _operationsAccessor?.GetOperations(pList);

        // Cleared first so that entries from an earlier Run, including properties that no longer
        // resolve, are not shown again.
        _propertyDictionary.Clear();

        foreach (var property in _propertyMap)
        {
            var o = _operationsToUpdate?.FirstOrDefault(i => i.Alias == property.Item1);
            if (o == null)
            {
                Logger.Log(LogLevel.Warn, $"Cannot find primitive associated with alias {property.Item1}. Skipping this update.");
                continue;
            }

            // GetProperty returns false only when the operation has no property of that name; a
            // found property whose value is null is still added.
            if (!GetProperty(o, property.Item2, property.Item3))
            {
                Logger.Log(LogLevel.Warn, $"Cannot find property {property.Item2} in primitive {property.Item1}. Skipping this update.");
            }
        }
    }

    /// <summary>
    /// Looks up propertyName among the operation's component-model properties. It records the
    /// owning operation, display name, descriptor, element count, list type, units and current
    /// value under the key "alias.propertyName". Returns true whenever the property exists, even if
    /// its value could not be read.
    /// </summary>
    private bool GetProperty(IOperation operation, string propertyName, string displayName)
    {
        // When no descriptor has that name, FirstOrDefault yields a default pair whose Key is
        // null, which the comparison below rejects.
        var val = TypeDescriptor.GetProperties(operation).Cast<PropertyDescriptor>()
            .ToDictionary(pr => pr.Name)
            .FirstOrDefault(i => i.Key == propertyName);

        Type? listType = null;

        if (val.Key == propertyName)
        {
            var units = UnitsHelper.GetUnits(operation, propertyName);
            object? itemVal = null;
            var count = 0;

            // For a list, the instance returned by the getter is stored, and its Count at this
            // moment becomes the number of positions HandleUserResponse fills before it writes the
            // list back.
            if (typeof(IList).IsAssignableFrom(val.Value.PropertyType))
            {
                var type = operation.GetType().GetProperty(propertyName);
                var list = type?.GetValue(operation) as IList;
                if (list != null)
                {
                    count = list.Count;
                    itemVal = list;
                    listType = val.Value.PropertyType;
                }
                else
                {
                    Logger.Log(LogLevel.Warn, $"Cannot find property {propertyName} in primitive {operation.DisplayName}. Skipping this update.");
                }
            }
            else if (val.Value.PropertyType.Name.Contains("IList"))
            {
                var type = operation.GetType().GetProperty(propertyName);
                var list = type?.GetValue(operation) as IList;

                if (list != null)
                {
                    count = list.Count;
                    itemVal = list;

                    // In this branch the recorded list type is the element interface, not the
                    // property type as in the branch above.
                    if (val.Value.PropertyType.FullName!.Contains("IFloatCoreValue"))
                    {
                        listType = typeof(IFloatCoreValue);
                    }
                    else if (val.Value.PropertyType.FullName!.Contains("IIntegerCoreValue"))
                    {
                        listType = typeof(IIntegerCoreValue);
                    }
                    else if (val.Value.PropertyType.FullName!.Contains("IBooleanCoreValue"))
                    {
                        listType = typeof(IBooleanCoreValue);
                    }
                    else if (val.Value.PropertyType.FullName!.Contains("IStringCoreValue"))
                    {
                        listType = typeof(IStringCoreValue);
                    }
                }
                else
                {
                    Logger.Log(LogLevel.Warn, $"Cannot find property {propertyName} in primitive {operation.DisplayName}. Skipping this update.");
                }
            }
            else
            {
                // A scalar stores its current value; Run later casts it to the type chosen from
                // the descriptor.
                itemVal = val.Value.GetValue(operation);
                if (itemVal == null)
                {
                    Logger.Log(LogLevel.Warn, $"Cannot find property {propertyName} in primitive {operation.DisplayName}. Skipping this update.");
                }
            }

            // Dictionary.Add throws if the same alias and property appear twice in the map. A list
            // that could not be read is still added, with count 0, no list type and no value.
            _propertyDictionary.Add($"{operation.Alias}.{val.Key}", new Tuple<IOperation, string, PropertyDescriptor, int, Type, Units, object>
            (operation, displayName, val.Value, count, listType!, units, itemVal!));

            return true;
        }

        return false;
    }
}
