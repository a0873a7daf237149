namespace Common.Business.Interfaces.Operations;

/// <summary>
/// Identifies the BlockStatus step.
/// </summary>
public interface IBlockStatus
{
}
