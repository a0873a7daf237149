/*
 * Axis data that adds homed and in-range flags, a Single position, and its min and max limits.
 */
using System;

namespace Common.Services.Interfaces
{
    public interface ILinearAxisData : IAxisData
    {
        Boolean Homed { get; }
        Single CurrentPosition { get; }
        Boolean InRange { get; }
        Single LimitMin { get; }
        Single LimitMax { get; }
    }

}
