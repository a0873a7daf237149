namespace Common.Business.Interfaces.Models
{
    /// <summary>
    /// Base for maintenance data that can be shown as text.
    /// </summary>
    public interface IMaintenanceDataBase
    {
        /// <summary>
        /// The string to display
        /// </summary>
        string DisplayData { get; }
    }
}
