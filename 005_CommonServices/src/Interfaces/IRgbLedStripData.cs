using System;

namespace Common.Services.Interfaces
{
    /// <summary>Colour of an RGB LED strip.</summary>
    public interface IRgbLedStripData
    {
        UInt32 RgbValue { get; }
    }
}
