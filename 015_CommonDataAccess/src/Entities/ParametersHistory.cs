namespace Common.DataAccess.Entities;

/// <summary>
/// Represents a history record of a parameter value
/// </summary>
public class ParametersHistory : Entity
{
    /// <summary>
    /// Refers to the parameter's Id; each row keeps one earlier value and when it was set.
    /// </summary>
    public long ParameterId { get; set; }

    public DateTime DateTime { get; set; }

    public string Value { get; set; }
}
