namespace Common.Services
{
    /// <summary>
    /// Defines the possible monitor types that can be sent over escp protocol
    /// </summary>
    public enum MonitorType
    {
        /// <summary>
        /// No monitor
        /// </summary>
        MonitorTypeNone = -1,
        /// <summary>
        /// Axis type
        /// </summary>
        AxisMonitor,
        /// <summary>
        /// Int parameter type
        /// </summary>
        IntParameterMonitor,
        /// <summary>
        /// Float parameter type
        /// </summary>
        FloatParameterMonitor,
        /// <summary>
        /// Led strip
        /// </summary>
        LedStripActuator,
        /// <summary>
        /// Thermistor monitor
        /// </summary>
        ThermistorMonitor,
        /// <summary>
        /// Thermistor extended monitor
        /// </summary>
        ThermistorExtendedMonitor,
        /// <summary>
        /// Monitor group
        /// </summary>
        MonitorGroup,
        /// <summary>
        /// Error on monitor
        /// </summary>
        Error,
        Axis,
        Float,
        Group,
        Int,
        State,
        Thermistors
    }
}
