/*
 * A settable MdsLevelSenseState value to apply to level sensing.
 */
using Common.Hardware;

namespace Common.Business.Interfaces.Operations;

public interface ISetLevelSenseState
{
    #region //PropertyReferences

    MdsLevelSenseState State { get; set; }

    #endregion //PropertyReferences
}
