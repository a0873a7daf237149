/*
 * The heater state to apply, as a settable HeaterState value.
 */
using Common.Hardware;

namespace Common.Business.Interfaces.Operations;

public interface ISetHeaterState
{
    #region //PropertyReferences

    HeaterState State { get; set; }

    #endregion //PropertyReferences
}
