/*
 * Turns the JSON reply to a batch request into one response message per entry.
 */
using Common.Hardware.Messages;
using Common.Hardware.Interfaces.Messages;
using Newtonsoft.Json.Linq;
using System.Linq;

namespace Common.Hardware.Resources
{
  internal class BatchResultResource : Resource, Common.Hardware.Interfaces.Resources.IBatchResultResource
  {
    public IJsonResponseMessage[] Result { get; }

    public BatchResultResource(JToken resource)
    {
      // A missing token gives an empty Result rather than null, so callers can always enumerate
      // it.
      if (resource == null)
      {
        Result = new IJsonResponseMessage[0];
      }
      else
      {
        // Each child token must be a JSON object. It is serialised to bytes and re-wrapped, so
        // every entry looks like a separately received JSON response.
        var resultTokens = resource.ToArray();
        Result = new IJsonResponseMessage[resultTokens.Length];
        for (var i = 0; i < resultTokens.Length; ++i)
          Result[i] = new JsonResponseMessage(resultTokens[i].Value<JObject>().ToBytes());
      }
    }
  }
}
