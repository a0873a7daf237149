/*
 * A settable flag that chooses whether the door is locked or unlocked.
 */
namespace Common.Business.Interfaces.Operations;

public interface ILockUnlockDoor
{
    #region //PropertyReferences

    bool LockDoor { get; set; }

    #endregion //PropertyReferences
}
