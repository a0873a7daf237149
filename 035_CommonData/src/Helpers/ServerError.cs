using System.Runtime.Serialization;

namespace Common.Data.Helpers
{
    /// <summary>
    /// An error the job manager reports to its clients.
    /// </summary>
    [DataContract]
    [KnownType(typeof(RaygunError))]
    public class ServerError
    {
        [DataMember]
        public string ErrorId { get; set; }

        [DataMember]
        public string ErrorStr { get; set; }
    }
}
