namespace Common.Business.Interfaces.Operations;

/// <summary>
/// A single-step operation built from a primitive configuration.
/// </summary>
public interface IPrimitive : IOperation
{
}
