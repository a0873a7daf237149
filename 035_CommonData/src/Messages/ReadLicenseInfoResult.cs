/*
 * Returns one LicenseInfoClass as the body member "LicenseInfoClass"; the property itself is
 * spelled licenseInfoClass.
 */
using System.ServiceModel;
using Common.Data.Helpers.General;

namespace Common.Data.Messages
{
    /// <summary>
    /// Answer of ReadLicenseInfo.
    /// </summary>
    [MessageContract]
    public class ReadLicenseInfoResult
    {
        [MessageBodyMember(Name = "LicenseInfoClass")]
        public LicenseInfoClass licenseInfoClass { get; set; }
    }
}
