using Common.Business.Interfaces.Configuration.Operation;
using Common.Hardware.Interfaces.Configuration;

namespace Common.Business.Interfaces.Configuration.Primitives
{
    /// <summary>
    /// Defines the interface for SetActiveCartridgeConfiguration.
    /// </summary>
    public interface ISetActiveCartridgeConfiguration : IPrimitiveConfiguration
    {
        /// <summary>
        /// Gets a mode of SetActiveCartridge.
        /// </summary>
        public SetActiveCartridgeMode Mode { get; set; }

        /// <summary>
        /// Gets an action of SetActiveCartridge.
        /// </summary>
        public SetActiveCartridgeAction Action { get; set; }
    }
}
