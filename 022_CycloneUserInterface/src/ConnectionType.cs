namespace Cyclone.UserInterface;

/// <summary>
/// Direction and kind of a connection point on a drawing operator
/// </summary>
public enum ConnectionType
{
    /// <summary>
    /// None marks a connector that is hidden and raises no Selected events.
    /// </summary>
    None = 0,
    In = 1,
    Out = 2,
    OutMany = 3,
    Yes = 4,
    No = 5
}
