namespace Common.DataAccess.Entities;

/// <summary>
/// Represents the version of the local db file schema
/// </summary>
public class Version : Entity
{
    /// <summary>
    /// Stored as a string, so versions compare as text unless parsed.
    /// </summary>
    public string SchemaVersion { get; set; }
}
