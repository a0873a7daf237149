/*
 * Reads a board reply into its routing fields (resource, action, method, async flag and id), an
 * error code and the response body, all taken once from the JObject that the base class parsed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Hardware.Interfaces.Messages;
using Jaldetia.Common.Utilities.Helpers;
using Newtonsoft.Json.Linq;

namespace Common.Hardware.Messages
{
    /// <summary>
    /// A JSON reply of the board, read from its data.
    /// </summary>
    public class JsonResponseMessage : JsonMessage, IJsonResponseMessage
    {
        public JsonResponseMessage(IList<byte> data) : base(MessageDirection.Received, data)
        {
            Resource = (string)JObject[Json.Resource];
            Action = (string)JObject[Json.Action];
            Method = ParseMethod((string)JObject[Json.Method]);
            Async = (bool?)JObject[Json.Async] ?? false;
            // An absent async id is stored as 0.
            AsyncId = (int?)JObject[Json.AsyncId] ?? 0;
            // The error is read as text, so a missing or non-numeric value leaves Error at 0.
            uint.TryParse((string)JObject[Json.Error], out var error);
            Error = error;
            // Response is null when the member is absent or is not an object.
            Response = JObject[Json.Response] as JObject;
        }

        public string Resource { get; private set; }

        public string Action { get; private set; }

        public JsonMethod Method { get; private set; }

        public bool Async { get; private set; }

        public int AsyncId { get; private set; }

        public uint Error { get; private set; }

        public JObject Response { get; private set; }

        /// <summary>
        /// Matches the method's description ("GET", "POST", "ASYNC") in any case; anything else is Get.
        /// </summary>
        internal static JsonMethod ParseMethod(string method)
        {
            // Compares each member's ToDescription text; when nothing matches, including a null
            // method, FirstOrDefault yields the member whose value is 0.
            return Enum.GetValues(typeof(JsonMethod)).Cast<JsonMethod>()
                .FirstOrDefault(m => string.Equals(m.ToDescription(), method, StringComparison.OrdinalIgnoreCase));
        }
    }
}
