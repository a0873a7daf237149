using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Operations;

namespace Common.Business.Configuration.Primitives;
/// <summary>
/// Represents configuration for move UV axis.
/// </summary>
public sealed class MoveUvAxisConfiguration : AxisMoveConfiguration, IMoveUvAxisConfiguration
{
    /// <summary>
    /// Passed as the schema version to the base class; every constructor below uses it, so changing
    /// it affects all instances of this configuration.
    /// </summary>
    private static readonly Version Version = new Version(1, 0);

    /// <summary>
    /// Creates a new instance of the class.
    /// </summary>
    public MoveUvAxisConfiguration() : base(Version, OperationPrimitive.MoveUvAxis, OperationPrimitive.MoveUvAxis.ToString(), 1, -1, TimeSpan.FromMilliseconds(10),
        0, 0, false)
    {
    }

    /// <summary>
    /// Represents a move UV axis configuration.
    /// </summary>
    /// <param name="alias">Alias for this operation.</param>
    /// <param name="index">Index of this operation.</param>
    /// <param name="nextOperationIndex">Index of the next operation. -1 indicates last operation.</param>
    /// <param name="timeout">Configured timeout for this operation.</param>
    /// <param name="position">Position of the UV Axis in millimeters. Unused if <paramref name="positionFromParameter"/> is true.</param>
    /// <param name="speed">Speed of the UV Axis. Unused if <paramref name="positionFromParameter"/> is true.</param>
    /// <param name="positionFromParameter">Instructs the operation to use position from parameter.</param>
    public MoveUvAxisConfiguration(string alias, int index, int nextOperationIndex, TimeSpan timeout, float position, int speed, bool positionFromParameter)
      : base(Version, OperationPrimitive.MoveUvAxis, alias, index, nextOperationIndex, timeout,
        position, speed, positionFromParameter)
    {
    }
}
