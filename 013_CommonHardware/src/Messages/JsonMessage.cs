using System.Collections.Generic;
using System.Linq;
using System.Text;
using Common.Hardware.Interfaces.Messages;
using Newtonsoft.Json.Linq;

namespace Common.Hardware.Messages
{
    /// <summary>
    /// A message whose data is one JSON object in ASCII.
    /// </summary>
    public class JsonMessage : Message, IJsonMessage
    {
        public JsonMessage(MessageDirection direction, IList<byte> data)
            : base(MessageFormat.Json, direction, data)
        {
            JObject = JObject.Parse(Encoding.ASCII.GetString(data.ToArray()));
        }

        public JObject JObject { get; protected set; }
    }
}
