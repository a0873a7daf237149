/*
 * Wraps one shared data item and exposes it only as an untyped object.
 */
namespace Common.Business.Interfaces.Operations;

public interface ISharedData
{
    public object Data { get; }
}
