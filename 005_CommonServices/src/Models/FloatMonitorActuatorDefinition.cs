using Common.Services.Interfaces;

namespace Common.Services.Models
{
    /// <summary>
    /// Float monitor definition describing which UI controls to show and their ranges.
    /// </summary>
    public class FloatMonitorActuatorDefinition : MonitorActuatorDefinition, IFloatMonitorActuatorDefinition
    {
        /// <summary>
        /// Descriptive text
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Whether to include potential Led1Flag
        /// </summary>
        public bool IsLed1Enabled { get; set; }

        /// <summary>
        /// Whether to include Enable Checkbox
        /// </summary>
        public bool IsEnableEnabled { get; set; }

        /// <summary>
        /// Whether to include Go button
        /// </summary>
        public bool IsGoEnabled { get; set; }

        /// <summary>
        /// Whether to include SpinBox
        /// </summary>
        public bool IsSpinBoxEnabled { get; set; }

        /// <summary>
        /// Whether to include ReadOnly field
        /// </summary>
        public bool IsReadOnly { get; set; }

        /// <summary>
        /// Units string if we include SpinBox
        /// </summary>
        public string Units { get; set; }

        /// <summary>
        /// Min range if we include SpinBox
        /// </summary>
        public float MinRange { get; set; }

        /// <summary>
        /// Max range if we include SpinBox
        /// </summary>
        public float MaxRange { get; set; }

        /// <summary>
        /// Min step range if we include a step SpinBox (dual)
        /// </summary>
        public float MinStepRange { get; set; }

        /// <summary>
        /// Max step range if we include a step SpinBox (dual)
        /// </summary>
        public float MaxStepRange { get; set; }

        /// <summary>
        /// Display name if we display a name with SpinBox
        /// </summary>
        public string DisplayName { get; set; }

        /// <summary>
        /// Min alarm range if we include a alarm SpinBox
        /// </summary>
        public float MinAlarmRange { get; set; }

        /// <summary>
        /// Max alarm range if we include a alarm SpinBox
        /// </summary>
        public float MaxAlarmRange { get; set; }

        /// <summary>
        /// Display name for step if we display a name for step with SpinBox
        /// </summary>
        public string StepDisplayName { get; set; }

        /// <summary>
        /// Min alarm step range if we include a step SpinBox (dual)
        /// </summary>
        public float MinStepAlarmRange { get; set; }

        /// <summary>
        /// Max alarm  step range if we include a step SpinBox (dual)
        /// </summary>
        public float MaxStepAlarmRange { get; set; }

        /// <summary>
        /// Number of decimals to display if we include SpinBox
        /// </summary>
        public int Decimals { get; set; }
    }
}
