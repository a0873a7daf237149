/*
 * Holds one LED strip's colour as a single unsigned integer value.
 */
using Common.Services.Interfaces;

namespace Common.Services
{
    public class RgbLedStripData : IRgbLedStripData
    {
        public uint RgbValue { get; set; }
    }
}
