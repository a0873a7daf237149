/*
 * Request body of JobRestart, sending hostName, jobToken and macAddress in that order, as fixed by
 * each member's Order value.
 */
using System.ServiceModel;

namespace Common.Data.Messages
{
    /// <summary>
    /// Request of JobRestart.
    /// </summary>
    [MessageContract]
    public class JobSpecificRestartParameters
    {
        [MessageBodyMember(Name = "hostName", Order = 0)]
        public string HostName { get; set; }

        [MessageBodyMember(Name = "jobToken", Order = 1)]
        public string JobToken { get; set; }

        [MessageBodyMember(Name = "macAddress", Order = 2)]
        public string MacAddress { get; set; }
    }
}
