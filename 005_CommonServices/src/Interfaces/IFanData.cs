/*
 * Read-only fan zone, duty cycle, speed, and the lower and upper RPM limits.
 */
using System;

namespace Common.Services.Interfaces
{
    public interface IFanData
    {
        Int32 Zone { get; }
        Int32 DutyCycle { get; }
        Int32 Rpm { get; }
        Int32 LowerRpmLimit { get; }
        Int32 UpperRpmLimit { get; }
    }
}
