/*
 * JSON message describing a request by resource, action, method and async flag; only its request
 * body is settable.
 */
using Newtonsoft.Json.Linq;

namespace Common.Hardware.Interfaces.Messages
{
    public interface IJsonRequestMessage : IJsonMessage
    {
        string Resource { get; }
        string Action { get; }
        JsonMethod Method { get; }
        bool Async { get; }
        JObject Request { get; set; }
    }
}
