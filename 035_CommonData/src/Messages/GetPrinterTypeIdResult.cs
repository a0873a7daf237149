/*
 * A message contract answering GetPrinterTypeId with one integer body member named typeId.
 */
using System.ServiceModel;

namespace Common.Data.Messages
{
    /// <summary>
    /// Answer of GetPrinterTypeId.
    /// </summary>
    [MessageContract]
    public class GetPrinterTypeIdResult
    {
        [MessageBodyMember(Name = "typeId")]
        public int TypeId { get; set; }
    }
}
