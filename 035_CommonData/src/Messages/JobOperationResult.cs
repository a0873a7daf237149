using System.ServiceModel;
using Common.Data.Enums;

namespace Common.Data.Messages
{
    /// <summary>
    /// Answer of the job commands.
    /// </summary>
    [MessageContract]
    public class JobOperationResult
    {
        [MessageBodyMember(Name = "result")]
        public eErrorCode Result { get; set; }
    }
}
