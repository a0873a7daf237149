/*
 * Wraps the cartridges status JSON object as received, leaving all interpretation to whoever reads
 * CartridgesStatus.
 */
using Newtonsoft.Json.Linq;

namespace Common.Hardware.Resources
{
  internal class CartridgesStatusResource : Resource, Common.Hardware.Interfaces.Resources.ICartridgesStatusResource
  {
    public CartridgesStatusResource(JObject cartridgesStatus)
    {
      CartridgesStatus = cartridgesStatus;
    }

    public JObject CartridgesStatus { get; private set; }
  }
}
