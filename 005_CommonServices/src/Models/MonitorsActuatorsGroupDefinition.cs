/*
 * Definition that is itself a monitor/actuator entry and also holds a list of child definitions,
 * which may include further groups.
 */
using Common.Services.Interfaces;
using System.Collections.Generic;


namespace Common.Services.Models
{
    /// <summary>
    /// Group of actuators and monitors
    /// </summary>
    public class MonitorsActuatorsGroupDefinition : MonitorActuatorDefinition,  IMonitorsActuatorsGroupDefinition
    {
        /// <summary>
        /// Null until assigned, because no list is created here.
        /// </summary>
        public List<IMonitorActuatorDefinition> MonitorsActuators { get; set; }

    }
}
