using System.ServiceModel;

namespace Common.Data.Messages
{
    /// <summary>
    /// Request of ReadPrinterHistoryData: history after the watermark, at most limit sets.
    /// </summary>
    [MessageContract]
    public class ReadPrinterHistoryParameters
    {
        [MessageBodyMember(Name = "WaterMark", Order = 0)]
        public string WaterMark { get; set; }

        [MessageBodyMember(Name = "limit", Order = 1)]
        public int Limit { get; set; }

        [MessageBodyMember(Name = "macAddress", Order = 2)]
        public string MacAddress { get; set; }
    }
}
