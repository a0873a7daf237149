/*
 * Answer of GetPrinterStatus, carrying one ePrinterStatus value as the body member named
 * "printerStatus".
 */
using System.ServiceModel;
using Common.Data.Enums;

namespace Common.Data.Messages
{
    /// <summary>
    /// Answer of GetPrinterStatus.
    /// </summary>
    [MessageContract]
    public class PrinterStatusResult
    {
        [MessageBodyMember(Name = "printerStatus")]
        public ePrinterStatus PrinterStatus { get; set; }
    }
}
