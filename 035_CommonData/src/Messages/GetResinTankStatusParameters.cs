/*
 * A message contract for a GetResinTanksStatus request that carries only the MAC address, as
 * macAddress.
 */
using System.ServiceModel;

namespace Common.Data.Messages
{
    /// <summary>
    /// Request of GetResinTanksStatus.
    /// </summary>
    [MessageContract]
    public class GetResinTankStatusParameters
    {
        [MessageBodyMember(Name = "macAddress")]
        public string MacAddress { get; set; }
    }
}
