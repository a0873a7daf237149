/*
 * A message contract answering GetJobList; the Result property is sent under the body member name
 * jobs.
 */
using System.Collections.Generic;
using System.ServiceModel;

namespace Common.Data.Messages
{
    /// <summary>
    /// Answer of GetJobList.
    /// </summary>
    [MessageContract]
    public class GetJobsListResult
    {
        [MessageBodyMember(Name = "jobs")]
        public List<JobDescriptorExtern> Result { get; set; }
    }
}
