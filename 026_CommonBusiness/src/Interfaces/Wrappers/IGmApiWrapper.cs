/*
 * An initializable, disposable wrapper around the GM API, indexed by cartridge. It authenticates
 * cartridges, records consumption in milligrams, clears them, marks them empty and reads their
 * level data.
 */
using System;
using Jaldetia.Common.Utilities.Interfaces;

namespace Common.Business.Interfaces.Wrappers;

public interface IGmApiWrapper : IInitializable, IDisposable
{
    bool UpdateMaterialConsumption(int cartridge, int milligramsConsumed);

    bool AuthenticateCartridge(int cartridge);

    void ClearCartridge(int cartridge);

    bool SetEmpty(int cartridge);

    ICartridgeGmInfo CartridgeLevelData(int cartridge);

    bool IsSimulated { get; }

    int ConsumptionUnitMg { get; }
}
