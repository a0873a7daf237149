/*
 * Identifies one RGB LED strip configuration by numeric index and name.
 */
using System;

namespace Common.Hardware.Interfaces.Configuration
{
    public interface IRgbLedStripConfiguration
    {
        int Index { get; set; }
        string Name { get; set; }
    }
}
