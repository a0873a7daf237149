/*
 * Extends the shared monitor/actuator definition with settings for one axis: which LED and motion
 * buttons are enabled, whether it rotates, units and display name, integer ranges for value, step
 * and alarm limits, a decimal count and a float default.
 */
using Common.Services.Interfaces;

namespace Common.Services.Models
{
    public class AxisMonitorActuatorDefinition : MonitorActuatorDefinition, IAxisMonitorActuatorDefinition
    {
 
        public Axis AxisId { get; set; }
 
        public bool IsLed1Enabled { get; set; }
 
        public bool IsLed2Enabled { get; set; }
 
        public bool IsGoFrontEnabled { get; set; }
 
        public bool IsGoHomeEnabled { get; set; }
 
        public bool IsInitEnabled { get; set; }
 
        public bool IsRotating { get; set; }
 
        public string Units { get; set; }
 
        public string DisplayName { get; set; }
 
        /// <summary>
        /// Nothing here checks that a minimum stays at or below its maximum.
        /// </summary>
        public int MinRange { get; set; }
 
        public int MaxRange { get; set; }
 
        public int MinStepRange { get; set; }
 
        public int MaxStepRange { get; set; }

        public int MinAlarmRange { get; set; }
 
        public int MaxAlarmRange { get; set; }
 
        public int MinStepAlarmRange { get; set; }
 
        public int MaxStepAlarmRange { get; set; }

        public int Decimals { get; set; }
 
        /// <summary>
        /// This is a float while every range is an int, so a default can fall between integer
        /// bounds.
        /// </summary>
        public float DefaultValue { get; set; }
    }
}
