/*
 * Holds the largest number of theta encoder errors allowed before the operation cancels.
 */
namespace Common.Business.Interfaces.Operations;

public interface ICancelOnThetaEncoderError
{
    #region //PropertyReferences

    int MaxThetaEncoderErrors { get; set; }

    #endregion

}
