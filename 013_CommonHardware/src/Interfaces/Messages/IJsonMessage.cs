/*
 * A message whose content is also available as a parsed JObject.
 */
using Newtonsoft.Json.Linq;

namespace Common.Hardware.Interfaces.Messages
{
    public interface IJsonMessage : IMessage
    {
        JObject JObject { get; }
    }
}
