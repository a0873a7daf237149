/*
 * Wraps the JobStatusExtern that GetJobStatus returns as its one body member, named "status".
 */
using System.ServiceModel;

namespace Common.Data.Messages
{
    /// <summary>
    /// Answer of GetJobStatus.
    /// </summary>
    [MessageContract]
    public class JobSpoolerStatusResult
    {
        [MessageBodyMember(Name = "status")]
        public JobStatusExtern Status { get; set; }
    }
}
