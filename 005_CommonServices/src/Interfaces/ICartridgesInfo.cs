/*
 * Waste tank level together with the array of per-cartridge info objects.
 */
using System;

namespace Common.Services.Interfaces
{
    public interface ICartridgesInfo
    {
        Int32 WasteTankLevel { get; }
        ICartridgeInfo[] Cartridges { get; }
    }
}
