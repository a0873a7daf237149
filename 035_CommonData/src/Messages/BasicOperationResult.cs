/*
 * A message contract for the BuildTrayFromFile answer that sends the success flag, job id and
 * error message as body members in that order, under lowercase-initial names.
 */
using System.ServiceModel;

namespace Common.Data.Messages
{
    /// <summary>
    /// Answer of BuildTrayFromFile.
    /// </summary>
    [MessageContract]
    public class BasicOperationResult
    {
        [MessageBodyMember(Name = "isSuccess", Order = 0)]
        public bool IsSuccess { get; set; }

        [MessageBodyMember(Name = "jobId", Order = 1)]
        public string JobId { get; set; }

        [MessageBodyMember(Name = "errorMessage", Order = 2)]
        public string ErrorMessage { get; set; }
    }
}
