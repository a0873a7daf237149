/*
 * Carries one settable flag, IsBofaEnable, for primitives that toggle it.
 */
namespace Common.Business.Interfaces.Operations;

public interface IBofaEnable
{
    #region //PropertyReferences

    bool IsBofaEnable { get; set; }

    #endregion //PropertyReferences
}
