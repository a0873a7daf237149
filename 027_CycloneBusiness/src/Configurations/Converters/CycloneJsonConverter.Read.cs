/*
 * Reads Cyclone configuration JSON into concrete classes for interface and base types. ReadJson
 * first tries the fixed mapping in ConvertibleTypes. Failing that, it reads value arrays element
 * by element through ValueElementTypes, and sequence configurations by their SequenceType through
 * SequenceConfigurationTypes. Any other object is read as an operation primitive, looked up by its
 * lower-cased Primitive name. Writing is not supported.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Business;
using Common.Business.Configuration.Operation;
using Common.Business.Interfaces.Configuration.Operation;
using Common.DataAccess.Values;
using Common.Services.Interfaces;
using Common.Services.Models;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using ValueType = Common.Services.ValueType;

namespace Cyclone.Business.Configurations.Converters;

public partial class CycloneJsonConverter
{
    /// <summary>
    /// Settings class read for each stored sequence type.
    /// </summary>
    private static readonly Dictionary<OperationSequenceType, Type> SequenceConfigurationTypes = new()
    {
        {OperationSequenceType.Maintenance, typeof(OperationSequenceConfiguration)},
        {OperationSequenceType.InJobMaintenance, typeof(InJobMaintenanceSequenceConfiguration)},
        {OperationSequenceType.ErrorRecovery, typeof(ErrorRecoverySequenceConfiguration)},
        {OperationSequenceType.PrePrint, typeof(PrePrintSequenceConfiguration)},
        {OperationSequenceType.PostPrint, typeof(PostPrintSequenceConfiguration)},
        {OperationSequenceType.Shutdown, typeof(ShutdownSequenceConfiguration)},
        {OperationSequenceType.Startup, typeof(StartupSequenceConfiguration)},
        {OperationSequenceType.ReadyToPrint, typeof(ReadyToPrintSequenceConfiguration)},
        {OperationSequenceType.Wizard, typeof(WizardSequenceConfiguration)},
        {OperationSequenceType.Service, typeof(ServiceSequenceConfiguration)},
        {OperationSequenceType.Bit, typeof(BitSequenceConfiguration)},
    };

    /// <summary>
    /// Class read for each element of a value array, by the element's ValueType: Float, Integer,
    /// Boolean, String.
    /// </summary>
    private static readonly Dictionary<Type, Type[]> ValueElementTypes = new()
    {
        {typeof(IParameterValue), new[] {typeof(FloatParameterValue), typeof(IntegerParameterValue), typeof(BooleanParameterValue), typeof(StringParameterValue)}},
        {typeof(ICounterValue), new[] {typeof(FloatCounterValue), typeof(IntegerCounterValue), typeof(BooleanCounterValue), typeof(StringCounterValue)}},
        {typeof(IPropertyValue), new[] {typeof(FloatPropertyValue), typeof(IntegerPropertyValue), typeof(BooleanPropertyValue), typeof(StringPropertyValue)}},
        {typeof(ICoreValue), new[] {typeof(FloatCoreValue), typeof(IntegerCoreValue), typeof(BooleanCoreValue), typeof(StringCoreValue)}},
    };

    /// <summary>
    /// Reads a listed type into its mapped class; sequences are chosen by SequenceType, operations
    /// by Primitive and value array elements by ValueType.
    /// </summary>
    public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
    {
        // A JSON null gives null before any lookup, so no type map is consulted for it.
        if (reader.TokenType == JsonToken.Null)
            return null;

        // A null mapping means the class depends on the content and is chosen below.
        var concreteType = ConvertibleTypes[objectType];
        if (concreteType != null)
            return serializer.Deserialize(reader, concreteType);

        if (objectType.IsArray)
        {
            var elementType = objectType.GetElementType();
            // The first key the element type derives from picks the four classes; First throws
            // when the element type matches none of them.
            var classes = ValueElementTypes.First(v => v.Key.IsAssignableFrom(elementType)).Value;
            var items = JArray.Load(reader);
            // An array of the declared element type, so the result can be assigned to the array
            // property.
            var values = Array.CreateInstance(elementType, items.Count);
            for (int i = 0; i < items.Count; i++)
            {
                // Each element's ValueType number indexes the class list. An element whose
                // ValueType converts to 1 is read as the second class, which is
                // IntegerParameterValue in a parameter array.
                var valueType = items[i]["ValueType"].ToObject<ValueType>(serializer);
                values.SetValue(items[i].ToObject(classes[(int)valueType], serializer), i);
            }
            return values;
        }

        // Loaded as a whole object so that the field which picks the type can be read before the
        // object is converted.
        var jsonObject = JObject.Load(reader);
        if (objectType == typeof(IOperationSequenceConfiguration))
        {
            var sequenceType = GetSequenceType(jsonObject["SequenceType"].Value<string>());
            // A sequence type with no entry in the table throws KeyNotFoundException.
            return jsonObject.ToObject(SequenceConfigurationTypes[sequenceType], serializer);
        }

        // Checked before every primitive lookup.
        VerifyAllPrimitivesConfigured();
        // The lookup uses the lower-cased Primitive name.
        var primitiveType = ConvertiblePrimitiveTypes[jsonObject["Primitive"].Value<string>().ToLower()];
        return jsonObject.ToObject(primitiveType, serializer);
    }

    /// <summary>
    /// Never called: CanWrite is false.
    /// </summary>
    public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
    {
        throw new NotImplementedException("No writing is implemented for Cyclone configurations.");
    }
}
