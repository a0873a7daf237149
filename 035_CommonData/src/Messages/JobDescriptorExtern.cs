using System.Runtime.Serialization;

namespace Common.Data.Messages
{
    /// <summary>
    /// A job of the queue as the job manager describes it to its clients.
    /// </summary>
    [DataContract]
    public class JobDescriptorExtern
    {
    }
}
