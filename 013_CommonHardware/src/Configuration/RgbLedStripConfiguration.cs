/*
 * Plain settings object for one RGB LED strip: its position and display name.
 */
using Common.Hardware.Interfaces.Configuration;

namespace Common.Hardware.Configuration
{
    public class RgbLedStripConfiguration : IRgbLedStripConfiguration
    {
        public int Index { get; set; }
        public string Name { get; set; }
    }
}
