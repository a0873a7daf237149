/*
 * Single-precision monitor/actuator definition: UI enable flags, units and display names, Single
 * value, step and alarm ranges, and a decimals count.
 */
using System;
using ValueType = Common.Services.ValueType;

namespace Common.Services.Interfaces
{
    public interface IFloatMonitorActuatorDefinition : IMonitorActuatorDefinition
    {
        /// <summary>
        /// Description is redeclared with new, so code typed as IMonitorActuatorDefinition reaches
        /// the base member instead of this one.
        /// </summary>
        new String Description { get; set; }

        Boolean IsLed1Enabled { get; set; }
        Boolean IsEnableEnabled { get; set; }
        Boolean IsGoEnabled { get; set; }
        Boolean IsSpinBoxEnabled { get; set; }
        Boolean IsReadOnly { get; set; }
        String Units { get; set; }

        Single MinRange { get; set; }
        Single MaxRange { get; set; }
        Single MinStepRange { get; set; }
        Single MaxStepRange { get; set; }
        String DisplayName { get; set; }
        Single MinAlarmRange { get; set; }
        Single MaxAlarmRange { get; set; }
        String StepDisplayName { get; set; }
        Single MinStepAlarmRange { get; set; }
        Single MaxStepAlarmRange { get; set; }
        /// <summary>
        /// Decimals is an Int32 that sits alongside these Single ranges; unlike the integer and
        /// axis variants, this contract has no DefaultValue.
        /// </summary>
        Int32 Decimals { get; set; }
    }
}
