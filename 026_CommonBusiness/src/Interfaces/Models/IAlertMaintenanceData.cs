namespace Common.Business.Interfaces.Models
{
    /// <summary>
    /// If one of the maintenance data classes contains data that is significant enough to generate
    /// an alert by some subscriber, then that maintenance data class should implement this interface.
    /// </summary>
    public interface IAlertMaintenanceData
    {
        /// <summary>
        /// Name that alert subscribers use to identify which maintenance data raised the alert.
        /// </summary>
        string Name { get; }
    }
}
