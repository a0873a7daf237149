using Common.Business.Interfaces.Configuration.Operation;
using Common.Hardware.Interfaces.Configuration;

namespace Common.Business.Interfaces.Configuration.Primitives
{
    /// <summary>
    /// Interface for IPreheaterFlushingOnOffConfiguration configuration.
    /// </summary>
    public interface IPreheaterFlushingOnOffConfiguration : IPrimitiveConfiguration
    {
        /// <summary>
        /// Property to determine whether it is turn on or off;
        /// </summary>
        public bool TurnOn { get; set; }
    }
}
