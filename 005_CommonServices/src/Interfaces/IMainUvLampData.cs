/*
 * Read-only readiness flag and intensity percentage for the main UV lamp.
 */
using System;

namespace Common.Services.Interfaces
{
    public interface IMainUvLampData
    {
        Boolean Ready { get; }
        Int32 IntensityPercent { get; }
    }
}
