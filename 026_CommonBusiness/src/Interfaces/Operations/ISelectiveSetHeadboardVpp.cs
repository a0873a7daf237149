/*
 * A read-only flag that chooses the selective form of setting headboard Vpp.
 */
namespace Common.Business.Interfaces.Operations;

public interface ISelectiveSetHeadboardVpp
{
    #region //PropertyReferences
    bool SelectiveSetVpp { get; }
    #endregion //PropertyReferences
}
