/*
 * Stores a hash and context text. CreateDate defaults to local time at construction, and the class
 * does not derive from Entity.
 */
namespace Common.DataAccess.Entities;

/// <summary>
/// Represents a CustomHistory value
/// </summary>
public class CustomHistory
{
    public int Id { get; set; }

    public string Hash { get; set; }

    public string Context { get; set; }

    public DateTime CreateDate { get; set; }

    public CustomHistory()
    {
        CreateDate = DateTime.Now;
    }
}
