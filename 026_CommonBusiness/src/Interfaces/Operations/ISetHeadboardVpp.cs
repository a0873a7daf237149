/*
 * The head number and the Vpp voltage, in volts, to apply to it.
 */
namespace Common.Business.Interfaces.Operations;

public interface ISetHeadboardVpp
{
    #region //PropertyReferences

    int Head { get; set; }
    float Volts { get; set; }
    #endregion //PropertyReferences
}
