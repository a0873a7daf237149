/*
 * The speed used to move the platter axis during tray height adjustment.
 */
namespace Common.Business.Interfaces.Operations;

public interface IMovePlatterAxisInTrayHeightAdjustment
{
    #region //PropertyReferences

    int Speed { get; }

    #endregion //PropertyReferences
}
