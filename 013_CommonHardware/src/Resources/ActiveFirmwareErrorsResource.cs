/*
 * Holds the error table for currently active firmware errors; the parsing, duplicate handling and
 * lookup all come from the base firmware errors resource.
 */
using Common.Hardware.Interfaces.Resources;
using Newtonsoft.Json.Linq;

namespace Common.Hardware.Resources
{
  public class ActiveFirmwareErrorsResource : FirmwareErrorsResource, IActiveFirmwareErrorsResource
  {
    public ActiveFirmwareErrorsResource(JToken errorToken) : base(errorToken)
    {
    }
  }
}
