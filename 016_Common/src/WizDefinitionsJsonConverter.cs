/*
 * Reads wizard-definition JSON into the configuration classes of this namespace and refuses to
 * write them. ReadJson picks a branch by the requested type, treating each concrete class and its
 * interface alike. It loads the token into a JObject, copies scalar keys and turns each array
 * element into a nested object through ToObject. The root yields wizards and generics, both of
 * which yield screens, and screens yield pane elements, so one JSON tree maps top-down onto the
 * model.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;

namespace Common;

public class WizDefinitionsJsonConverter : JsonConverter
{
    /// <summary>
    /// CanConvert answers from these keys alone; listing both each class and its interface lets
    /// requests for either type reach ReadJson.
    /// </summary>
    private static readonly Dictionary<Type, Type> ConvertibleTypes = new()
                                                                      {
                                                                          { typeof(WizDefinitionsConfiguration), null },
                                                                          { typeof(IWizDefinitionsConfiguration), null },
                                                                          { typeof(WizardConfiguration), null },
                                                                          { typeof(IWizardConfiguration), null },
                                                                          { typeof(GenericsConfigurations), null },
                                                                          { typeof(IGenericsConfigurations), null },
                                                                          { typeof(ScreenConfiguration), null },
                                                                          { typeof(IScreenConfiguration), null },
                                                                          { typeof(ScreenElementConfiguration), null },
                                                                          { typeof(IScreenElementConfiguration), null }
                                                                      };

    public override void WriteJson(JsonWriter writer, object? value, JsonSerializer serializer)
    {
        throw new NotSupportedException();
    }

    public override object? ReadJson(JsonReader reader, Type objectType, object? existingValue, JsonSerializer serializer)
    {
        // The root object uses the capitalized keys "Wizards" and "Generics", unlike the lowercase
        // keys of the nested objects.
        if(objectType == typeof(WizDefinitionsConfiguration) || objectType == typeof(IWizDefinitionsConfiguration))
        {
            var jObject = JObject.Load(reader);
            List<IWizardConfiguration> wizardConfigurationsList = new();
            // A missing "Wizards" key, or one holding something other than an array, leaves the
            // wizard list empty instead of failing.
            if(jObject["Wizards"] is JArray jArray)
            {
                foreach(var wizardJToken in jArray.Children())
                {
                    // ToObject builds its own default serializer rather than using the serializer
                    // argument, so the element reaches this converter only if the default settings
                    // include it.
                    wizardConfigurationsList.Add(wizardJToken.ToObject<WizardConfiguration>()!);
                }
            }
            // Unlike "Wizards", the "Generics" key is read without a presence check.
            var genericsConfigurations = jObject["Generics"]!.ToObject<GenericsConfigurations>();
            return new WizDefinitionsConfiguration(wizardConfigurationsList, genericsConfigurations!);
        }
        if(objectType == typeof(WizardConfiguration) || objectType == typeof(IWizardConfiguration))
        {
            var jObject = JObject.Load(reader);
            var name = jObject["name"]!.Value<string>();
            // The key contains a space, as do the screen keys below, and must match the JSON
            // exactly.
            var operationName = jObject["operation name"]!.Value<string>();
            List<IScreenConfiguration> screensList = new();
            // Screens keep their array order, so the first element becomes Screens[0]; a missing
            // array gives an empty list.
            if(jObject["screens"] is JArray jArray)
            {
                foreach(var screenJToken in jArray.Children())
                {
                    screensList.Add(screenJToken.ToObject<ScreenConfiguration>()!);
                }
            }
            return new WizardConfiguration(name!, operationName!, screensList);
        }
        // Same screen-array handling as a wizard, but with no name or operation name.
        if(objectType == typeof(GenericsConfigurations) || objectType == typeof(IGenericsConfigurations))
        {
            var jObject = JObject.Load(reader);
            List<IScreenConfiguration> screensList = new();
            if(jObject["screens"] is JArray jArray)
            {
                foreach(var screenJToken in jArray.Children())
                {
                    screensList.Add(screenJToken.ToObject<ScreenConfiguration>()!);
                }
            }
            return new GenericsConfigurations(screensList);
        }
        // Example: {"name":"A","left pane elements":[{...},{...}]} gives two left elements, with
        // empty alternative-name and right-pane lists rather than null ones.
        if(objectType == typeof(ScreenConfiguration) || objectType == typeof(IScreenConfiguration))
        {
            var jObject = JObject.Load(reader);
            var name = jObject["name"]!.Value<string>();
            List<string> alternativeNamesList = new();
            if(jObject["alternative names"] is JArray alternativeNamesJArray)
            {
                foreach(var alternativeNameJToken in alternativeNamesJArray.Children())
                {
                    // Each alternative name is converted with ToObject<string>, keeping array
                    // order.
                    alternativeNamesList.Add(alternativeNameJToken.ToObject<string>()!);
                }
            }
            List<IScreenElementConfiguration> leftPaneElementsList = new();
            if(jObject["left pane elements"] is JArray leftPaneElementsJArray)
            {
                foreach(var leftPaneElementJToken in leftPaneElementsJArray.Children())
                {
                    leftPaneElementsList.Add(leftPaneElementJToken.ToObject<ScreenElementConfiguration>()!);
                }
            }
            List<IScreenElementConfiguration> rightPaneElementsList = new();
            if(jObject["right pane elements"] is JArray rightPaneElementsJArray)
            {
                foreach(var rightPaneElementJToken in rightPaneElementsJArray.Children())
                {
                    rightPaneElementsList.Add(rightPaneElementJToken.ToObject<ScreenElementConfiguration>()!);
                }
            }
            return new ScreenConfiguration(name!, alternativeNamesList, leftPaneElementsList, rightPaneElementsList);
        }
        if(objectType == typeof(ScreenElementConfiguration) || objectType == typeof(IScreenElementConfiguration))
        {
            var jObject = JObject.Load(reader);
            var name = jObject["name"]!.Value<string>();
            // The text keys use ?., so a missing key leaves the value null; name and type are read
            // with ! and are expected to be present.
            var text = jObject["text"]?.Value<string>();
            var immediateOperationText = jObject["immediate operation text"]?.Value<string>();
            var type = jObject["type"]!.Value<string>();
            return new ScreenElementConfiguration(name!, text!, immediateOperationText!, type!);
        }
        if(ConvertibleTypes.ContainsKey(objectType))
        {
            return serializer.Deserialize(reader, ConvertibleTypes[objectType]);
        }
        throw new NotSupportedException();
    }

    public override bool CanConvert(Type objectType)
    {
        // True for exactly the ten listed types and false for any other.
        return ConvertibleTypes.ContainsKey(objectType);
    }

    /// <summary>
    /// False tells Newtonsoft.Json not to use this converter when serializing, so the serializer
    /// does not call WriteJson.
    /// </summary>
    public override bool CanWrite => false;
}
