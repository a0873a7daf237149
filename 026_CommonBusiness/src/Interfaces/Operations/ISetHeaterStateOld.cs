/*
 * The heater state as a raw integer rather than as a HeaterState value.
 */
namespace Common.Business.Interfaces.Operations;

public interface ISetHeaterStateOld
{
    #region //PropertyReferences

    int State { get; set; }
    #endregion //PropertyReferences
}
