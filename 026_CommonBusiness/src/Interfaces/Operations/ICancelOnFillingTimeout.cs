/*
 * Holds the largest number of filling timeouts allowed before the operation cancels.
 */
namespace Common.Business.Interfaces.Operations;

public interface ICancelOnFillingTimeout
{
    #region //PropertyReferences

    int MaxFillingTimeouts { get; set; }

    #endregion
}
