using System;

namespace Common.Business.Interfaces.Configuration.Primitives
{
    /// <summary>
    /// Settings of a primitive that waits for the printer's completion reply.
    /// </summary>
    public interface IAsyncPrimitiveConfiguration : IPrimitiveConfiguration
    {
        TimeSpan Timeout { get; }
    }
}
