/*
 * Integer monitor/actuator definition with UI enable flags, units, display names, Int32 ranges and
 * default, and a secondary name and units.
 */
using System;

namespace Common.Services.Interfaces
{
    public interface IIntMonitorActuatorDefinition : IMonitorActuatorDefinition
    {
        new String Description { get; set; }

        Boolean IsLed1Enabled { get; set; }
        Boolean IsGoEnabled { get; set; }
        Boolean IsSpinBoxEnabled { get; set; }
        Boolean IsEnableEnabled { get; set; }
        Boolean IsDualEnabled { get; set; }
        Boolean IsReadOnly { get; set; }
        String Units { get; set; }

        /// <summary>
        /// Only MinRange and MaxRange are marked new here, hiding same-named base members, so code
        /// typed as the base interface reaches the base pair, not these.
        /// </summary>
        new Int32 MinRange { get; set; }
        new Int32 MaxRange { get; set; }
        Int32 MinStepRange { get; set; }
        Int32 MaxStepRange { get; set; }
        String DisplayName { get; set; }
        Int32 MinAlarmRange { get; set; }
        Int32 MaxAlarmRange { get; set; }
        String StepDisplayName { get; set; }
        Int32 MinStepAlarmRange { get; set; }
        Int32 MaxStepAlarmRange { get; set; }
        Int32 DefaultValue { get; set; }
        /// <summary>
        /// SecondaryName and SecondaryUnits appear only in this integer variant, alongside
        /// IsDualEnabled.
        /// </summary>
        String SecondaryName { get; set; }
        String SecondaryUnits { get; set; }

    }
}
