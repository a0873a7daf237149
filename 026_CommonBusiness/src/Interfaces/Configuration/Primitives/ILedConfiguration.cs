using System;

namespace Common.Business.Interfaces.Configuration.Primitives
{
    /// <summary>
    /// Settings of an LED primitive: duty cycle and duration.
    /// </summary>
    public interface ILedConfiguration : IPrimitiveConfiguration
    {
        int DutyCycle { get; set; }
        TimeSpan Duration { get; set; }
    }
}
