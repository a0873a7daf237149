/*
 * JSON response with the same resource, action, method and async fields as a request, plus an
 * async id, a uint error code and a response body.
 */
using Newtonsoft.Json.Linq;

namespace Common.Hardware.Interfaces.Messages
{
    public interface IJsonResponseMessage : IJsonMessage
    {
        string Resource { get; }
        string Action { get; }
        JsonMethod Method { get; }
        bool Async { get; }
        int AsyncId { get; }
        uint Error { get; }
        JObject Response { get; }
    }
}
