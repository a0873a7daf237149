/*
 * Builds or reads a JSON request. The public constructor wraps its arguments in a request object,
 * turns it into bytes and parses those bytes back, so both directions read Resource, Action,
 * Method and Async from the same JObject.
 */
using System.Collections.Generic;
using Common.Hardware.Interfaces.Messages;
using Newtonsoft.Json.Linq;

namespace Common.Hardware.Messages
{
    /// <summary>
    /// A JSON request: resource, action, method, async flag and the request body.
    /// </summary>
    public class JsonRequestMessage : JsonMessage, IJsonRequestMessage
    {
        /// <summary>
        /// Going through the bytes means the properties show exactly what will be transmitted.
        /// </summary>
        public JsonRequestMessage(string resource, string action, JsonMethod method, bool async, JObject request)
            : this(MessageDirection.Transmit, JsonUtilities.CreateJsonResquestObject(resource, action, method, async, request).ToBytes())
        {
        }

        /// <summary>
        /// Reads a request back from its bytes, as the board receives it.
        /// </summary>
        public JsonRequestMessage(IList<byte> data) : this(MessageDirection.Received, data)
        {
        }

        private JsonRequestMessage(MessageDirection direction, IList<byte> data) : base(direction, data)
        {
            Resource = (string)JObject[Json.Resource];
            Action = (string)JObject[Json.Action];
            Method = JsonResponseMessage.ParseMethod((string)JObject[Json.Method]);
            // An absent async flag counts as false.
            Async = (bool?)JObject[Json.Async] ?? false;
        }

        public string Resource { get; private set; }

        public string Action { get; private set; }

        public JsonMethod Method { get; private set; }

        public bool Async { get; private set; }

        public JObject Request
        {
            get { return JObject[Json.Request] as JObject; }
            set
            {
                // Rebuilding Data from the JObject keeps the bytes to be sent in step with the
                // edited body; Resource and the other fields are not read again.
                JObject[Json.Request] = value;
                Data = JObject.ToBytes();
            }
        }
    }
}
