/*
 * A message contract answering GetPrinterName with the display name and the machine name as two
 * ordered body members.
 */
using System.ServiceModel;

namespace Common.Data.Messages
{
    /// <summary>
    /// Answer of GetPrinterName.
    /// </summary>
    [MessageContract]
    public class GetPrinterNameResult
    {
        [MessageBodyMember(Name = "machineDisplayName", Order = 1)]
        public string MachineDisplayName { get; set; }

        [MessageBodyMember(Name = "machineName", Order = 2)]
        public string MachineName { get; set; }
    }
}
