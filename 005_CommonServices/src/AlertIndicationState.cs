namespace Common.Services
{
    /// <summary>
    /// Alert Indication State
    /// </summary>
    public enum AlertIndicationState
    {
        /// <summary>
        /// Acknowledged follows On, so an alert can be on but acknowledged without being cleared.
        /// </summary>
        Off,
        On,
        Acknowledged
    }
}
