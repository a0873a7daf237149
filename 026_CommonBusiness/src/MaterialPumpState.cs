namespace Common.Business
{
    /// <summary>
    /// Material pump states enumeration
    /// </summary>
    public enum MaterialPumpState
    {
        /// <summary>
        /// The material pump is off
        /// </summary>
        Off,
        /// <summary>
        /// The material pump is on
        /// </summary>
        On
    }
}
