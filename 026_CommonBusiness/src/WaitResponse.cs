namespace Common.Business
{
    /// <summary>
    /// Wait response enumeration
    /// </summary>
    public enum WaitResponse
    {
        /// <summary>
        /// No response
        /// </summary>
        None,
        /// <summary>
        /// All heat on
        /// </summary>
        HeadsTemperatureOk
    }
}
