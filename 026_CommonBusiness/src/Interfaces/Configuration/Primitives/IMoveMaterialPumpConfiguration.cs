/*
 * Settings for the synchronous material pump primitive: a pump state, a mode and an action.
 */
using Common.Business.Interfaces.Configuration.Operation;
using Common.Hardware.Interfaces.Configuration;

namespace Common.Business.Interfaces.Configuration.Primitives
{
    /// <summary>
    /// No rule here limits which state, mode and action may be combined.
    /// </summary>
    public interface IMoveMaterialPumpConfiguration : IPrimitiveConfiguration
    {
        public MaterialPumpState PumpState { get; set; }

        public MoveMaterialPumpMode Mode { get; set; }

        public MoveMaterialPumpAction Action { get; set; }
    }
}
