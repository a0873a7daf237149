/*
 * Describes the printer's hardware setup: its hardware type, main and head board settings, lists
 * of door, RGB LED strip and fan settings, and two polling intervals.
 */
using Common.Hardware;
using System;
using System.Collections.Generic;
using Common.Hardware.Configuration;
using Common.Hardware.Interfaces.Configuration;

namespace Common.Business.Interfaces.Configuration
{
    public interface IHardwareConfiguration
    {
        /// <summary>
        /// Read-only, unlike the board settings and device lists, which callers may replace.
        /// </summary>
        HardwareType PrinterHardwareType { get; }   
        IMainBoardConfiguration MainBoardConfiguration { get; set; }
        IHeadBoardConfiguration HeadBoardConfiguration { get; set; }
        IList<DoorConfiguration> DoorConfigurations { get; set; }
        IList<RgbLedStripConfiguration> RgbLedStripConfigurations { get; set; }
        IList<FanConfiguration> FanConfigurations { get; set; }
        TimeSpan PrinterStatusPollingInterval { get; set; }
        /// <summary>
        /// Read-only, while the status polling interval can be set.
        /// </summary>
        TimeSpan MaterialsPollInterval { get; }
    }
}
