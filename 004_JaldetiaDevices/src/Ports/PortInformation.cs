using System;
using System.Collections.Generic;

namespace Jaldetia.Devices.Ports
{
    /// <summary>
    /// A plain data holder with no validation. Port classes require a PortName that is not empty.
    /// </summary>
    public class PortInformation
    {
        /// <summary>
        /// The class id of the device.  Each type of device has a unique class id that is used
        /// to identify the device when it is connected to the system.
        /// </summary>
        public Guid ClassId { get; set; }

        /// <summary>
        /// The path of the device.  For COM ports this is the name of the COM port (i.e. COM1, COM10, etc)
        /// </summary>
        public string PortName { get; set; }

        /// <summary>
        /// The friendly name of the device.  The friendly name is sometimes made up of the class id of the device + port name.  In other
        /// cases it contains a string that specifically defines the device.  For example Jaldetia Can boards friendly names contain version info
        /// about firmware and software.
        /// </summary>
        public string FriendlyName { get; set; }

        /// <summary>
        /// The hardware ids of the device.
        /// Use the <see cref="FriendlyName"/> property to get a string that represents the hardware id's for the device.
        /// </summary>
        public IList<string> HardwareIds { get; set; }

        public override string ToString()
        {
            return PortName;
        }
    }
}
