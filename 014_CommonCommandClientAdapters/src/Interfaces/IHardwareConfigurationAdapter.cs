/*
 * Read-only contract: callers get the printer hardware type and the door and fan configuration
 * lists, with no way to change them through it.
 */
using System.Collections.Generic;
using Common.Hardware;
using Common.Hardware.Configuration;

namespace Common.CommandClient.Interfaces
{
    /// <summary>
    /// The back end's hardware configuration.
    /// </summary>
    public interface IHardwareConfigurationAdapter
    {
        HardwareType PrinterHardwareType { get; }
        IList<DoorConfiguration> DoorConfigurations { get; }
        IList<FanConfiguration> FanConfigurations { get; }
    }
}
