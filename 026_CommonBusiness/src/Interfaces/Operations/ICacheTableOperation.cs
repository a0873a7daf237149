namespace Common.Business.Interfaces.Operations;

/// <summary>
/// Identifies the CacheTableOperation step.
/// </summary>
public interface ICacheTableOperation
{
}
