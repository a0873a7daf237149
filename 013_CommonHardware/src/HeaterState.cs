namespace Common.Hardware
{
    /// <summary>
    /// Heater states
    /// </summary>
    public enum HeaterState
    {
        /// <summary>
        /// The heater is turned off
        /// </summary>
        Off,

        /// <summary>
        /// The printer is getting ready to print
        /// </summary>
        PrePrint,

        /// <summary>
        /// The printer is in the process of building the expectation
        /// </summary>
        Printing,

        /// <summary>
        /// The job was completed and the printer is cleaning up the heaters
        /// </summary>
        PostPrint,

        /// <summary>
        /// The printer is idle
        /// </summary>
        Standby,

        /// <summary>
        /// The heater is idle. It heats up and cools down to keep internal components from freezing
        /// </summary>
        Maintenance,

        /// <summary>
        /// The heaters are being used for some type of test
        /// </summary>
        Test,

        /// <summary>
        /// Something unexpected happened
        /// </summary>
        Error,

        /// <summary>
        /// The heaters hold the set points taken from the hottest heater
        /// </summary>
        OnMaxTemp,
        On
    }
}
