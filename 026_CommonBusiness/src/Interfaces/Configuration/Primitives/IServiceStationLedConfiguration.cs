using Common.Business.Interfaces.Configuration.Operation;
using Common.Hardware.Interfaces.Configuration;

namespace Common.Business.Interfaces.Configuration.Primitives
{
    /// <summary>
    /// Defines the interface for ServiceStationLedConfiguration .
    /// </summary>
    public interface IServiceStationLedConfiguration : IPrimitiveConfiguration
    {
        /// <summary>
        /// Gets or sets a Mode of an Service Station LED.
        /// </summary>
        public ServiceStationLedMode ServiceStationLedMode { get; set; }
    }
}
