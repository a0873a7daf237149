using System.ServiceModel;

namespace Common.Data.Messages
{
    /// <summary>
    /// Request of the job commands and queries that name one job (JobStop, JobMoveUp, JobMoveDown, GetJobStatus, GetJobSnapshot).
    /// </summary>
    [MessageContract]
    public class JobSpecificBaseParameters
    {
        [MessageBodyMember(Name = "jobToken", Order = 0)]
        public string JobToken { get; set; }

        [MessageBodyMember(Name = "macAddress", Order = 1)]
        public string MacAddress { get; set; }
    }
}
