using System.Runtime.Serialization;

namespace Common.Data.Messages
{
    /// <summary>
    /// Preview image of a job of the queue.
    /// </summary>
    [DataContract]
    public class JobSnapshotStream
    {
    }
}
