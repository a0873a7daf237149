/*
 * Request body of ReadLicenseInfo, whose one body member is the macAddress string.
 */
using System.ServiceModel;

namespace Common.Data.Messages
{
    /// <summary>
    /// Request of ReadLicenseInfo.
    /// </summary>
    [MessageContract]
    public class ReadLicenseInfoParameters
    {
        [MessageBodyMember(Name = "macAddress")]
        public string MacAddress { get; set; }
    }
}
