/*
 * A message contract for a GetJobList request: the MAC address, an optional count of archived jobs
 * and whether snapshots are fetched, in that body order.
 */
using System.ServiceModel;

namespace Common.Data.Messages
{
    /// <summary>
    /// Request of GetJobList.
    /// </summary>
    [MessageContract]
    public class GetJobsListParameters
    {
        [MessageBodyMember(Name = "macAddress", Order = 0)]
        public string MacAddress { get; set; }

        [MessageBodyMember(Name = "numberOfArchivedJobs", Order = 1)]
        public int? NumberOfArchivedJobs { get; set; }

        [MessageBodyMember(Name = "fetchSnapshots", Order = 2)]
        public bool FetchSnapshots { get; set; }
    }
}
