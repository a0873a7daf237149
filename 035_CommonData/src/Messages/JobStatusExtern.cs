using System.Runtime.Serialization;

namespace Common.Data.Messages
{
    /// <summary>
    /// Progress of a job of the queue as the job manager reports it to its clients.
    /// </summary>
    [DataContract]
    public class JobStatusExtern
    {
    }
}
