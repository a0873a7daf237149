/*
 * Request body of KeepAlive, whose only body member is the macAddress string.
 */
using System.ServiceModel;

namespace Common.Data.Messages
{
    /// <summary>
    /// Request of KeepAlive.
    /// </summary>
    [MessageContract]
    public class KeepAliveParameters
    {
        [MessageBodyMember(Name = "macAddress")]
        public string MacAddress { get; set; }
    }
}
