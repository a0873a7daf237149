/*
 * Primitive disabling the active bay; read-only UseErrorModuleId is its only setting.
 */
using Common.Services;

namespace Common.Business.Interfaces.Configuration.Primitives
{
    public interface IDisableActiveBayConfiguration : IPrimitiveConfiguration
    {
        bool UseErrorModuleId { get; }
    }
}
