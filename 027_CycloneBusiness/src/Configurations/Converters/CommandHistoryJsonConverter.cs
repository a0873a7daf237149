/*
 * Converts a command history to and from JSON as an object with a sortType enum name and an items
 * array. Writing hands each item to the caller's serializer; reading loads a JObject, sets the
 * sort type first, then rebuilds the list through Add so it stays sorted as it grows.
 */
using Cyclone.Business.Interfaces.Models;
using Cyclone.Business.Models;
using Newtonsoft.Json;
using System.Runtime;
using System;
using Newtonsoft.Json.Linq;

namespace Cyclone.Business.Configurations.Converters
{
    public class CommandHistoryJsonConverter : JsonConverter
    {
        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            var readValue = value as ICommandHistory;

            if (readValue == null) return;

            writer.WriteStartObject();

            writer.WritePropertyName("sortType");
            writer.WriteValue(readValue.SortType.ToString());

            writer.WritePropertyName("items");
            writer.WriteStartArray();
            if ((readValue.Items) != null)
            {
                foreach (var item in readValue.Items)
                {
                    serializer.Serialize(writer, item);
                }
            }
            writer.WriteEndArray();

            writer.WriteEndObject();
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            if (reader.TokenType == JsonToken.Null) return null;
            var result = new CommandHistory();
            var jResult = JObject.Load(reader);

            CommandHistorySortType sortType;
            // If the stored name does not parse, TryParse leaves sortType at the enum's zero
            // value.
            Enum.TryParse(jResult["sortType"].Value<string>(), out sortType);
            result.SortType = sortType;

            var items = (JArray)jResult["items"];

            foreach (var token in items.Children())
            {
                // Add drops any earlier item with the same format and command, so duplicates in
                // the JSON collapse to the last one read.
                result.Add(token.ToObject<CommandHistoryItem>());
            }
            return result;
        }

        public override bool CanConvert(Type objectType)
        {
            return typeof(ICommandHistory).IsAssignableFrom(objectType);
        }
    }
}
