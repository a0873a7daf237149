/*
 * Base definition shared by the typed monitor/actuator classes and the group definition: name,
 * group, type, ID, separate flags for acting and monitoring (both may be true), element names,
 * array sizing, and the machine types it applies to.
 */
using Common.Services.Interfaces;

namespace Common.Services.Models
{
    public class MonitorActuatorDefinition : IMonitorActuatorDefinition
    {

        public string Name { get; set; }

        public string GroupName { get; set; }

        public MonitorType Type { get; set; }

        public MonitorID Id { get; set; }

        public bool IsActuator { get; set; }

        public bool isMonitor { get; set; }
        public string[] ElementsNames { get; set; }
        public MonitorActuatorArraySizeType ArraySizeType { get; set; }

        public MachineType[] MachineTypes { get; set; }

        public int ArraySize { get; set; }

    }
}
