namespace Cyclone.UserInterface;

/// <summary>
/// Position of a connection point on a drawing operator
/// </summary>
public enum ConnectionLocation
{
    /// <summary>
    /// The explicit values keep serialized layouts stable; reordering would change the meaning of
    /// saved data.
    /// </summary>
    Top = 0,
    Bottom = 1,
    Left = 2,
    Right = 3,
    BottomLeft = 4,
    BottomRight = 5
}
