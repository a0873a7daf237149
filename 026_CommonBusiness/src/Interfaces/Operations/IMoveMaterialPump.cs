/*
 * Read-only settings for a material pump move: the pump state to apply, the mode and the action.
 */
using Common.Business.Operations;
using Common.Hardware;

namespace Common.Business.Interfaces.Operations;

public interface IMoveMaterialPump
{
    #region //PropertyReferences

    MaterialPumpState PumpState { get; }
    MoveMaterialPumpMode Mode { get; }
    MoveMaterialPumpAction Action { get; }
    #endregion //PropertyReferences
}
