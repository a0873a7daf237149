/*
 * Holds the largest number of theta stalls allowed before the operation cancels.
 */
namespace Common.Business.Interfaces.Operations;

public interface ICancelOnThetaStall
{
    #region //PropertyReferences

    int MaxThetaStalls { get; set; }

    #endregion
}
