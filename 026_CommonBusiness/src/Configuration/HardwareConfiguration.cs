using System;
using System.Collections.Generic;
using Common.Business.Interfaces.Configuration;
using Common.Hardware;
using Common.Hardware.Configuration;
using Common.Hardware.Interfaces.Configuration;

namespace Common.Business.Configuration
{
    /// <summary>Container for hardware layer configuration</summary>
    public class HardwareConfiguration : IHardwareConfiguration
    {
        /// <summary>Constructor</summary>
        public HardwareConfiguration()
        {
            // Defaults give a stub hardware type, 500 ms status polling, 2000 ms material polling
            // and empty door, LED and fan lists, so these are never null on a new instance.
            PrinterHardwareType = HardwareType.Stub;
            PrinterStatusPollingInterval = TimeSpan.FromMilliseconds(500.0);
            MaterialsPollInterval = TimeSpan.FromMilliseconds(2000.0);
            DoorConfigurations = new List<DoorConfiguration> { };
            RgbLedStripConfigurations = new List<RgbLedStripConfiguration> { };
            FanConfigurations = new List<FanConfiguration> { };
        }

        /// <summary>Property
        /// Gets or sets the printer hardware type
        /// </summary>
        public HardwareType PrinterHardwareType { get; set; }

        #region Printer Resources

        /// <summary>Property
        /// Gets or sets the main board configuration
        /// </summary>
        public IMainBoardConfiguration MainBoardConfiguration { get; set; }

        /// <summary>Property
        /// Gets or sets the head board configuration
        /// </summary>
        public IHeadBoardConfiguration HeadBoardConfiguration { get; set; }

        /// <summary>Property
        /// Gets or sets the door configurations
        /// </summary>
        public IList<DoorConfiguration> DoorConfigurations { get; set; }

        /// <summary>Property
        /// Gets or sets the rgb led strip configurations
        /// </summary>
        public IList<RgbLedStripConfiguration> RgbLedStripConfigurations { get; set; }

        /// <summary>Property
        /// Gets or sets the fan configuration
        /// </summary>
        public IList<FanConfiguration> FanConfigurations { get; set; }

        /// <summary>Property
        /// Gets or sets the printer status polling interval
        /// </summary>
        public TimeSpan PrinterStatusPollingInterval { get; set; }

        /// <summary>Property
        /// Gets or sets the materials polling interval
        /// </summary>
        public TimeSpan MaterialsPollInterval { get; set; }

        #endregion Printer Resources

        #region Printer Dimmentions

        /// <summary>Property
        /// Gets or sets the number of bays in the printer
        /// </summary>
        public int NumberOfBays { get; set; }

        /// <summary>Property
        /// Gets or sets the number of channels in the printer
        /// </summary>
        public int NumberOfChannels { get; set; }
        #endregion Printer Dimmentions
    }
}
