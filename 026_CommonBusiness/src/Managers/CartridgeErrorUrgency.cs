namespace Common.Business.Managers
{
    /// <summary>
    /// Cartridge error urgency
    /// </summary>
    public enum CartridgeErrorUrgency
    {
        /// <summary>
        /// No Error
        /// </summary>
        NoError,

        /// <summary>
        /// LowUrgency
        /// </summary>
        LowUrgency,

        /// <summary>
        /// High Error Level
        /// </summary>
        HighUrgency
    }
}
