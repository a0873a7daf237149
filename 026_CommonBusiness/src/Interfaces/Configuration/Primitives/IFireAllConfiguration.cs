/*
 * Async IFireAll primitive with a read-only UseErrorModuleId flag.
 */
using Common.Business.Interfaces.Operations;

namespace Common.Business.Interfaces.Configuration.Primitives
{
    public interface IFireAllConfiguration : IAsyncPrimitiveConfiguration, IFireAll
    {
        bool UseErrorModuleId { get; }
    }
}
