/*
 * Extends the asynchronous primitive settings with what the wet waste pump primitive needs: which
 * pump, its state and speed, duty cycling, and a timeout.
 */
using System;

namespace Common.Business.Interfaces.Configuration.Primitives
{
    /// <summary>
    /// Settings of the wet waste pump primitive.
    /// </summary>
    public interface IWetWastePumpConfiguration : IAsyncPrimitiveConfiguration
    {
        WetWastePumpState WetWastePumpState { get; set; }
        WetWastePumpSpeed WetWasteSpeed { get; set; }
        bool EnableDutyCycle { get; set; }
        WetWastePumpId WetWastePumpId { get; set; }
        TimeSpan PumpTimeout { get; set; }
    }
}
