/*
 * Holds the main board's tunable settings and implements IMainBoardConfiguration. The constructor
 * copies each public Default constant into its settable property. It turns the USB response
 * timeout from milliseconds and the other timeouts from seconds into TimeSpan values, so a loader
 * can replace only the fields it knows. The travel buffer size here is separate from the head
 * board's, and the two defaults differ (32 against 3).
 */
using System;
using Common.Hardware.Interfaces.Configuration;

namespace Common.Hardware.Configuration
{
    public class MainBoardConfiguration : IMainBoardConfiguration
    {
        public const int DefaultDataPayloadLength = 54;
        /// <summary>
        /// This is the only default given in milliseconds: 5000 ms becomes a 5 second TimeSpan in
        /// the constructor, while the other timeouts are whole seconds.
        /// </summary>
        public const int DefaultUsbResponseTimeoutMs = 5000;
        public const int DefaultTravelBufferSize = 32;
        public const int DefaultFirmwareUpdateTimeoutSeconds = 60;
        public const int DefaultPrintStartTimeoutSeconds = 45;
        public const int DefaultPauseCancelTimeoutSeconds = 180;
        public const int DefaultResourceReadTimeoutSeconds = 5;
        /// <summary>
        /// Seconds become TimeSpans here. For example, the pause and cancel default of 180 gives
        /// 00:03:00.
        /// </summary>
        public MainBoardConfiguration()
        {
            DataPayloadLength       = DefaultDataPayloadLength;
            UsbResponseTimeout      = TimeSpan.FromMilliseconds(DefaultUsbResponseTimeoutMs);
            TravelBufferSize        = DefaultTravelBufferSize;
            FirmwareUpdateTimeout   = TimeSpan.FromSeconds(DefaultFirmwareUpdateTimeoutSeconds);
            PrintStartTimeout       = TimeSpan.FromSeconds(DefaultPrintStartTimeoutSeconds);
            PauseCancelTimeout      = TimeSpan.FromSeconds(DefaultPauseCancelTimeoutSeconds);
            ResourceReadTimeout     = TimeSpan.FromSeconds(DefaultResourceReadTimeoutSeconds);
        }

        public int                 DataPayloadLength { get; set; }
        public TimeSpan            UsbResponseTimeout { get; set; }
        public int                 TravelBufferSize { get; set; }
        public TimeSpan            FirmwareUpdateTimeout { get; set; }
        public TimeSpan            PrintStartTimeout { get; set; }
        public TimeSpan            PauseCancelTimeout { get; set; }
        public TimeSpan            ResourceReadTimeout { get; set; }
    }
}
