/*
 * A message contract for a JobDelete request: the MAC address first, then the id of the job to
 * delete.
 */
using System.ServiceModel;

namespace Common.Data.Messages
{
    /// <summary>
    /// Request of JobDelete.
    /// </summary>
    [MessageContract]
    public class JobDeleteParameters
    {
        [MessageBodyMember(Name = "macAddress", Order = 0)]
        public string MacAddress { get; set; }

        [MessageBodyMember(Name = "jobId", Order = 1)]
        public string JobId { get; set; }
    }
}
