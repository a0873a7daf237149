/*
 * Declares two heater contracts. One holds a read-only pair of block and preheat setpoints in
 * millidegrees Celsius. The other is an on/off primitive with a heater state and settable
 * setpoints.
 */
using Common.Hardware;

namespace Common.Business.Interfaces.Operations;

public interface IHeaterSetpoints
{
    #region //PropertyReferences

    int BlockSetpointMillidegC { get; }
    int PreheatSetpointMillidegC { get; }

    #endregion //PropertyReferences
}

public interface IHeatersOnOff
{
    #region //PropertyReferences

    HeaterState State { get; }
    int BlockSetpointMillidegC { get; set; }
    int PreheatSetpointMillidegC { get; set; }

    #endregion //PropertyReferences
}
