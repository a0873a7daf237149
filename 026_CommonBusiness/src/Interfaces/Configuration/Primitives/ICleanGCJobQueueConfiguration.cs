/*
 * Primitive that cleans the GC job queue, with a WithHistory flag.
 */
namespace Common.Business.Interfaces.Configuration.Primitives
{
    public interface ICleanGCJobQueueConfiguration : IPrimitiveConfiguration
    {
        bool WithHistory { get; set; }
    }
}
