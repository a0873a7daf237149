/*
 * A read-only waste curing snapshot: a presence flag, a raw level reading with top and bottom
 * references, a level percent, and side and top duty values.
 */
using System;

namespace Common.Services.Interfaces
{
    /// <summary>Waste curing unit readings.</summary>
    public interface IWasteCuringData
    {
        Boolean Present { get; }
        Int32 LevelTopReferenceReading { get; }
        Int32 LevelBottomReferenceReading { get; }
        Int32 LevelReading { get; }
        Int32 LevelPercent { get; }
        Int32 SideDuty { get; }
        Int32 TopDuty { get; }
    }
}
