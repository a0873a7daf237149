/*
 * The read-only mode and action used when setting the active cartridge.
 */
using System;

namespace Common.Business.Interfaces.Operations;

public interface ISetActiveCartridge
{
    #region //PropertyReferences

    SetActiveCartridgeMode Mode { get; }
    SetActiveCartridgeAction Action { get; }

    #endregion //PropertyReferences
}
