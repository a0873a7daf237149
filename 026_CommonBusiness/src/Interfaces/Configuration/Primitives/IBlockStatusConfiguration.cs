/*
 * Async primitive combining IBlockStatus with a settable block-status mode.
 */
using Common.Business.Interfaces.Operations;

namespace Common.Business.Interfaces.Configuration.Primitives
{
    public interface IBlockStatusConfiguration : IBlockStatus, IAsyncPrimitiveConfiguration
    {
        BlockStatusMode BlockStatusMode { get; set; }
    }
}
