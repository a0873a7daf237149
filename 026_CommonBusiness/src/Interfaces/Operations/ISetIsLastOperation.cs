/*
 * A settable flag that marks an operation as the last one.
 */
namespace Common.Business.Interfaces.Operations;

public interface ISetIsLastOperation
{
    #region //PropertyReferences

    bool IsLastOperation { get; set; }

    #endregion
}
