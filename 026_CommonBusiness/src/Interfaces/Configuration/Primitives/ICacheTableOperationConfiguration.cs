/*
 * Primitive whose only setting is the cache-table operation mode.
 */
namespace Common.Business.Interfaces.Configuration.Primitives
{
    public interface ICacheTableOperationConfiguration : IPrimitiveConfiguration
    {
        CacheTableOperationMode CacheTableOperationMode { get; set; }
    }
}
