namespace Common.DataAccess.Entities;

/// <summary>
/// Represents a user's authentication data
/// </summary>
public class UserAuthentication : Entity
{
    /// <summary>
    /// Only a hash of the password is stored, never the password itself.
    /// </summary>
    public string Username { get; set; }
    public string PasswordHash { get; set; }
}
