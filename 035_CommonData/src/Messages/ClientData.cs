/*
 * A message contract for a ClearQueue request that carries only the MAC address, as macAddress.
 */
using System.ServiceModel;

namespace Common.Data.Messages
{
    /// <summary>
    /// Request of ClearQueue.
    /// </summary>
    [MessageContract]
    public class ClientData
    {
        [MessageBodyMember(Name = "macAddress")]
        public string MacAddress { get; set; }
    }
}
