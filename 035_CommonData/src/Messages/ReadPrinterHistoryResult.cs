/*
 * Answer of ReadPrinterHistoryData, sending the history sets first and then a WaterMark string.
 */
using System.ServiceModel;
using Common.Data.Helpers.General;

namespace Common.Data.Messages
{
    /// <summary>
    /// Answer of ReadPrinterHistoryData.
    /// </summary>
    [MessageContract]
    public class ReadPrinterHistoryResult
    {
        [MessageBodyMember(Name = "PrinterHistoryParameters", Order = 0)]
        public PrinterHistoryParameters PrinterHistoryParameters { get; set; }

        /// <summary>
        /// Watermark sent back with the data; the request, ReadPrinterHistoryParameters, takes a
        /// WaterMark to ask for history after it.
        /// </summary>
        [MessageBodyMember(Name = "WaterMark", Order = 1)]
        public string WaterMark { get; set; }
    }
}
