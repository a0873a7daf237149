/*
 * A mostly read-only contract for one monitor or actuator entry. Only ElementsNames and ArraySize
 * have setters, so those two can be changed after an implementation is built.
 */
using System;

namespace Common.Services.Interfaces
{
    /// <summary>Definition of one monitor or actuator shown to the user.</summary>
    public interface IMonitorActuatorDefinition
    {
        String Name { get; }
        String GroupName { get; }
        MonitorType Type { get; }
        MonitorID Id { get; }
        Boolean IsActuator { get; }
        Boolean isMonitor { get; }
        String[] ElementsNames { get; set; }
        MonitorActuatorArraySizeType ArraySizeType { get; }
        MachineType[] MachineTypes { get; }
        Int32 ArraySize { get; set; }
    }
}
