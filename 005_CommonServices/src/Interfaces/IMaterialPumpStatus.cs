/*
 * Read-only cartridge number paired with its pump speed.
 */
using System;

namespace Common.Services.Interfaces
{
    public interface IMaterialPumpStatus
    {
        Int32 Cartridge { get; }
        Int32 PumpSpeed { get; }
    }
}
