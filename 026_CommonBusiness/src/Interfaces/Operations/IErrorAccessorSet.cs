/*
 * Receives an IErrorAccessor so the implementer can use the errors it stores.
 */
namespace Common.Business.Interfaces.Operations;

public interface IErrorAccessorSet
{
    void Set(IErrorAccessor errorAccess);
}
