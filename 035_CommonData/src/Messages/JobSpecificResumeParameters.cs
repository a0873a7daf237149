using System.ServiceModel;

namespace Common.Data.Messages
{
    /// <summary>
    /// Request of JobResume: the slice to resume from.
    /// </summary>
    [MessageContract]
    public class JobSpecificResumeParameters
    {
        [MessageBodyMember(Name = "jobToken", Order = 0)]
        public string JobToken { get; set; }

        [MessageBodyMember(Name = "sliceNo", Order = 1)]
        public uint SliceNo { get; set; }

        [MessageBodyMember(Name = "macAddress", Order = 2)]
        public string MacAddress { get; set; }
    }
}
