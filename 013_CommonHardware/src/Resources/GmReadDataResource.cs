/*
 * Converts a JSON array of numbers read back from the device into a byte array.
 */
using Newtonsoft.Json.Linq;
using System.Linq;

namespace Common.Hardware.Resources
{
  internal class GmReadDataResource : Resource, Common.Hardware.Interfaces.Resources.IGmReadDataResource
  {
    public byte[] Data { get; }

    public GmReadDataResource(JToken resource)
    {
      // A null token gives an empty array, not null.
      if (resource == null)
      {
        Data = new byte[0];
      }
      else
      {
        var dataTokens = resource.ToArray();
        Data = new byte[dataTokens.Length];
        // Value<byte>() converts each element, so each element must be a number that fits in a
        // byte.
        for (var i = 0; i < dataTokens.Length; ++i)
          Data[i] = dataTokens[i].Value<byte>();
      }
    }
  }
}
