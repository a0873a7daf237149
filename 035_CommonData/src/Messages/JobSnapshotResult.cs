/*
 * Wraps the JobStatusExtern-like snapshot object that GetJobSnapshot returns as one body member
 * named "snapshot".
 */
using System.ServiceModel;

namespace Common.Data.Messages
{
    /// <summary>
    /// Answer of GetJobSnapshot.
    /// </summary>
    [MessageContract]
    public class JobSnapshotResult
    {
        [MessageBodyMember(Name = "snapshot")]
        public JobSnapshotStream Snapshot { get; set; }
    }
}
