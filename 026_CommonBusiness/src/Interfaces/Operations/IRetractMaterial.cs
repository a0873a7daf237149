/*
 * The channel to retract material on and the number of steps to retract.
 */
namespace Common.Business.Interfaces.Operations;

public interface IRetractMaterial
{
    #region //PropertyReferences
    int Channel { get; }
    int NumSteps { get; }
    #endregion //PropertyReferences
}
