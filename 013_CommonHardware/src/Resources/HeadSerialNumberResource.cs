/*
 * Reads a head's serial number and head index from a JSON reply and compares resources by serial
 * number.
 */
using Newtonsoft.Json.Linq;
using Common.Hardware.Interfaces.Resources;

namespace Common.Hardware.Resources
{
  public class HeadSerialNumberResource : Resource, IHeadSerialNumberResource
  {
    public HeadSerialNumberResource()
    {
    }    

    public string SerialNumbers { get; set; }

    public int HeadIndex { get; set; }

    public HeadSerialNumberResource(JObject jObject)
    {
      var headSnToken = (JObject)jObject["serial_number"];
      // Without a "serial_number" object, both properties keep their defaults: a null serial
      // number and index 0.
      if (headSnToken == null)
        return;

      var snToken = (string)headSnToken["number"];
      var headIndexToken = (string)headSnToken["head"];

      SerialNumbers = snToken;
      // The head index arrives as a string, and int.Parse throws if it is missing or not numeric.
      HeadIndex = int.Parse(headIndexToken);

    }

    public bool IsEqual(IHeadSerialNumberResource serialNumberResource)
    {
      // Only SerialNumbers is compared, and HeadIndex is ignored. A null argument counts as equal
      // when this instance's serial number is also null.
      if (SerialNumbers != serialNumberResource?.SerialNumbers
         )
        return false;
      return true;
    }
  }
}
