/*
 * A message contract answering GetPrinterUniqueId with the unique id as one string body member
 * named uniqueId.
 */
using System.ServiceModel;

namespace Common.Data.Messages
{
    /// <summary>
    /// Answer of GetPrinterUniqueId.
    /// </summary>
    [MessageContract]
    public class GetPrinterUniqueIdResult
    {
        [MessageBodyMember(Name = "uniqueId")]
        public string UniqueId { get; set; }
    }
}
