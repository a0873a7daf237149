/*
 * Adds a thermistor count and a display name to MonitorActuatorDefinition, both as plain settable
 * properties.
 */
using Common.Services.Interfaces;

namespace Common.Services.Models
{
    public class ThermistorsMonitorActuatorDefinition : MonitorActuatorDefinition, IThermistorsMonitorActuatorDefinition
    {
        #region IThermistorsMonitorActuatorDefinition Interface

        public int NumOfThermistors { get; set; }
        public string DisplayName { get; set; }

        #endregion
    }
}
