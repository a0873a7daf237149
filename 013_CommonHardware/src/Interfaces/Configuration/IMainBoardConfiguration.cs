/*
 * Settings contract for the main board: payload length, travel buffer size and TimeSpan timeouts
 * for USB, firmware, printing and resource reads.
 */
namespace Common.Hardware.Interfaces.Configuration
{
    using System;

    public interface IMainBoardConfiguration
    {
        int DataPayloadLength { get; set; }
        TimeSpan UsbResponseTimeout { get; set; }
        int TravelBufferSize { get; set; }
        TimeSpan FirmwareUpdateTimeout { get; set; }
        TimeSpan PrintStartTimeout { get; set; }
        TimeSpan PauseCancelTimeout { get; set; }
        TimeSpan ResourceReadTimeout { get; set; }
    }
}
