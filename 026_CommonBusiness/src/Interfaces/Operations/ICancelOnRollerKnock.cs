/*
 * Holds the largest number of roller knocks allowed before the operation cancels.
 */
namespace Common.Business.Interfaces.Operations;

public interface ICancelOnRollerKnock
{
    #region //PropertyReferences

    int MaxRollerKnocks { get; set; }

    #endregion
}
