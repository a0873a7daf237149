/*
 * Gives a primitive a settable Restrictions value to check the machine against.
 */
using Common.Services;

namespace Common.Business.Interfaces.Operations;

public interface ICheckMachineRestrictions
{
    #region //PropertyReferences

    Restrictions Restrictions { get; set; }

    #endregion //PropertyReferences
}
