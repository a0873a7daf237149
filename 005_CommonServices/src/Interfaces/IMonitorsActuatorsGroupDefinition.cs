using System;

namespace Common.Services.Interfaces
{
    /// <summary>Group of monitor and actuator definitions.</summary>
    public interface IMonitorsActuatorsGroupDefinition : IMonitorActuatorDefinition
    {
        List<IMonitorActuatorDefinition> MonitorsActuators { get; set; }
    }
}
