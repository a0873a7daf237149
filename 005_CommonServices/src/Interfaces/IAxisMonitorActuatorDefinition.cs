/*
 * Extends the monitor/actuator definition with an axis id, LED and motion button flags, units and
 * display name, and integer range and alarm settings.
 */
using System;

namespace Common.Services.Interfaces
{
    public interface IAxisMonitorActuatorDefinition : IMonitorActuatorDefinition
    {
        Axis AxisId { get; set; }
        Boolean IsLed1Enabled { get; set; }
        Boolean IsLed2Enabled { get; set; }
        Boolean IsGoFrontEnabled { get; set; }
        Boolean IsGoHomeEnabled { get; set; }
        Boolean IsInitEnabled { get; set; }
        Boolean IsRotating { get; set; }
        String Units { get; set; }
        String DisplayName { get; set; }
        /// <summary>
        /// Ranges come in Min and Max pairs for value, step and alarm; nothing in this contract
        /// keeps Min from exceeding Max.
        /// </summary>
        Int32 MinRange { get; set; }
        Int32 MaxRange { get; set; }
        Int32 MinStepRange { get; set; }
        Int32 MaxStepRange { get; set; }
        Int32 MinAlarmRange { get; set; }
        Int32 MaxAlarmRange { get; set; }
        Int32 MinStepAlarmRange { get; set; }
        Int32 MaxStepAlarmRange { get; set; }
        Int32 Decimals { get; set; }
        Single DefaultValue { get; set; }
    }
}
