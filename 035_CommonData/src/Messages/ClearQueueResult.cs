/*
 * A message contract answering ClearQueue with a single eErrorCode body member named result.
 */
using System.ServiceModel;
using Common.Data.Enums;

namespace Common.Data.Messages
{
    /// <summary>
    /// Answer of ClearQueue.
    /// </summary>
    [MessageContract]
    public class ClearQueueResult
    {
        [MessageBodyMember(Name = "result")]
        public eErrorCode Result { get; set; }
    }
}
