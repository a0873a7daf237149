/*
 * Async purge-based primitive for emptying a head, with a purge cycle count and a delay.
 */
using System;
using Common.Business.Interfaces.Operations;
using Common.Services;

namespace Common.Business.Interfaces.Configuration.Primitives
{
    public interface IEmptyHeadConfiguration : IPurgeConfiguration, IAsyncPrimitiveConfiguration
    {
        int PurgeCycles { get; set; }
        TimeSpan Delay { get; set; }
    }
}
