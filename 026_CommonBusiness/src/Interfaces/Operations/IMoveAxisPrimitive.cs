/*
 * The target position and speed for an axis move, with a flag to take the position from a
 * parameter.
 */
namespace Common.Business.Interfaces.Operations;

public interface IMoveAxisPrimitive
{
    #region //PropertyReferences

    float Position { get; }
    int Speed { get; }
    bool PositionFromParameter { get; }

    #endregion //PropertyReferences
}
