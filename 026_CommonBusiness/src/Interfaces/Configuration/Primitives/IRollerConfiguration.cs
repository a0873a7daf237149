using System;

namespace Common.Business.Interfaces.Configuration.Primitives
{
    /// <summary>
    /// Settings of the roller primitive.
    /// </summary>
    public interface IRollerConfiguration : IAsyncPrimitiveConfiguration
    {
        float Rps { get; set; }
        TimeSpan RunTime { get; set; }
        bool On { get; set; }
        bool Variable { get; set; }
    }
}
