namespace Common.DataAccess.Entities;

/// <summary>
/// Represents a ParameterCache 
/// </summary>
public class ParameterCache : ParameterBase
{
    /// <summary>
    /// Shares every column of ParameterBase; it is a separate type so that it maps to its own
    /// table.
    /// </summary>
    public ParameterCache()
    {
    }
}
