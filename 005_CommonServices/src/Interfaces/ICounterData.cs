using System;

namespace Common.Services.Interfaces
{
    /// <summary>
    /// Holds a settable Int32 threshold for a counter.
    /// </summary>
    public interface ICounterData
    {
        Int32 Threshold { get; set; }
    }
}
