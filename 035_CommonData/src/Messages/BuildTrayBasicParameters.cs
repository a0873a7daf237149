/*
 * A message contract for a BuildTrayFromFile request. Each property becomes a body member whose
 * wire name and position come from its attribute. Renaming a property leaves the wire format
 * unchanged, but changing a Name or Order changes it for every client.
 */
using System.ServiceModel;

namespace Common.Data.Messages
{
    /// <summary>
    /// Request of BuildTrayFromFile: the uploaded file's token and the tray to build from it.
    /// </summary>
    [MessageContract]
    public class BuildTrayBasicParameters
    {
        [MessageBodyMember(Name = "macAddress", Order = 0)]
        public string MacAddress { get; set; }

        [MessageBodyMember(Name = "trayToken", Order = 1)]
        public string TrayToken { get; set; }

        [MessageBodyMember(Name = "printingMode", Order = 2)]
        public int PrintingMode { get; set; }

        [MessageBodyMember(Name = "hostName", Order = 3)]
        public string HostName { get; set; }

        [MessageBodyMember(Name = "trayName", Order = 4)]
        public string TrayName { get; set; }

        [MessageBodyMember(Name = "trayFlags", Order = 5)]
        public int TrayFlags { get; set; }

        [MessageBodyMember(Name = "printStartDelaySeconds", Order = 6)]
        public int PrintStartDelaySeconds { get; set; }

        /// <summary>
        /// Unlike the other members, this wire name starts with an uppercase letter, and clients
        /// must send it exactly as written.
        /// </summary>
        [MessageBodyMember(Name = "WasteEstimationInGrams", Order = 7)]
        public float WasteEstimationInGrams { get; set; }

        [MessageBodyMember(Name = "numberOfCopies", Order = 8)]
        public int NumberOfCopies { get; set; }
    }
}
