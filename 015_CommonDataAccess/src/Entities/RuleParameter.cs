using Common.DataAccess.Entities;

namespace Common.DataAccess.Entities;

/// <summary>
/// Represents a RuleParameter 
/// </summary>
public class RuleParameter : Entity
{
    /// <summary>
    /// Refers to the parameter by name, not by Id, so renaming a parameter breaks the link.
    /// </summary>
    public string ParameterName { get; set; }
    public int RuleId { get; set; }
}
