/*
 * A message contract answering JobDelete with a single eErrorCode body member named result.
 */
using System.ServiceModel;
using Common.Data.Enums;

namespace Common.Data.Messages
{
    /// <summary>
    /// Answer of JobDelete.
    /// </summary>
    [MessageContract]
    public class JobDeleteResult
    {
        [MessageBodyMember(Name = "result")]
        public eErrorCode Result { get; set; }
    }
}
