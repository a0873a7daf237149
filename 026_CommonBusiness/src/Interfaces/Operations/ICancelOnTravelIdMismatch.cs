/*
 * Holds the largest number of travel id mismatches allowed before the operation cancels.
 */
namespace Common.Business.Interfaces.Operations;

public interface ICancelOnTravelIdMismatch
{
    #region //PropertyReferences

    int MaxTravelIdMismatches { get; set; }

    #endregion
}
