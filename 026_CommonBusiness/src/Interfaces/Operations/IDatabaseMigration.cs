namespace Common.Business.Interfaces.Operations;

/// <summary>
/// Identifies the DatabaseMigration step.
/// </summary>
public interface IDatabaseMigration
{
}
