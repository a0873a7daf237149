/*
 * Extends the shared monitor/actuator definition with settings for an integer control: a
 * description, flags for the LED, go, spin box, enable and dual widgets, read-only mode, units,
 * integer value, step and alarm ranges, display names, a default, and a secondary name and units.
 */
using Common.Services.Interfaces;

namespace Common.Services.Models
{
    public class IntMonitorActuatorDefinition : MonitorActuatorDefinition, IIntMonitorActuatorDefinition
    {
 

        public string Description { get; set; }

        public bool IsLed1Enabled { get; set; }


        public bool IsGoEnabled { get; set; }

        public bool IsSpinBoxEnabled { get; set; }

        public bool IsEnableEnabled { get; set; }

        public bool IsDualEnabled { get; set; }

        public bool IsReadOnly { get; set; }

        public string Units { get; set; }

        public int MinRange { get; set; }

        public int MaxRange { get; set; }

        public int MinStepRange { get; set; }

        public int MaxStepRange { get; set; }

        public string DisplayName { get; set; }

        public int MinAlarmRange { get; set; }

        public int MaxAlarmRange { get; set; }

        public string StepDisplayName { get; set; }

        public int MinStepAlarmRange { get; set; }

        public int MaxStepAlarmRange { get; set; }

        /// <summary>
        /// Like the ranges it is an int, and nothing checks that it lies between MinRange and
        /// MaxRange.
        /// </summary>
        public int DefaultValue { get; set; }

        public string  SecondaryName { get; set; }

        public string SecondaryUnits { get; set; }


    }
}
