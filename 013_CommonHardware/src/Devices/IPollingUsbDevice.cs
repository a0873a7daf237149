using System;
using System.Collections.Generic;
using Jaldetia.Devices.Common;

namespace Common.Hardware.Devices
{
    /// <summary>
    /// A USB device whose incoming packets are read in the background and raised as DataAvailable.
    /// </summary>
    public interface IPollingUsbDevice
    {
        event EventHandler<DataEventArgs> DataAvailable;

        /// <summary>
        /// Raised when a read gets no data within the device's time limit.
        /// </summary>
        event EventHandler Timeout;

        string DevicePath { get; }

        bool IsConnected { get; }

        void Connect();

        void Disconnect();

        /// <summary>
        /// Writes one packet; false when the device refused it.
        /// </summary>
        bool Write(ICollection<byte> data);
    }
}
