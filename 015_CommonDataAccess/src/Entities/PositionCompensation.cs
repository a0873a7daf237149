using Common.DataAccess.Entities;

namespace Common.DataAccess.Entities;

/// <summary>
/// Represents a PositionCompensation 
/// </summary>
public class PositionCompensation : Entity
{
    /// <summary>
    /// Both axes are held as strings, so parsing is left to whoever reads them.
    /// </summary>
    public string RAxis { get; set; }
    public string ZAxis { get; set; }
}
