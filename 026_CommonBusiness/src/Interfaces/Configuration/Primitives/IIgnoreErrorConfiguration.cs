/*
 * Primitive combining IIgnoreError with an ignore type and the error code it concerns.
 */
using Common.Business.Interfaces.Operations;

namespace Common.Business.Interfaces.Configuration.Primitives
{
    public interface IIgnoreErrorConfiguration : IPrimitiveConfiguration, IIgnoreError
    {
        IgnoreErrorType IgnoreErrorType { get; }
        uint ErrorCode { get; }
    }
}
