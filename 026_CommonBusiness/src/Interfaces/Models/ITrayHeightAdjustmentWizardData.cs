namespace Common.Business.Interfaces.Models
{
    /// <summary>
    /// Tray height adjustment wizard data. The original value is kept so that the platter position
    /// can be restored.
    /// </summary>
    public interface ITrayHeightAdjustmentWizardData
    {
        /// <summary>
        /// Saving the platter position value.
        /// </summary>
        /// <value>
        /// The platter position value.
        /// </value>
        int PlatterPositionValue { get; set; }

        /// <summary>
        /// Saving the max platter position value.
        /// </summary>
        /// <value>
        /// The platter position value.
        /// </value>
        int MaxPlatterPositionValue { get; set; }

        /// <summary>
        /// Saving the original platter position value.
        /// </summary>
        /// <value>
        /// The platter position value.
        /// </value>
        int OriginalPlatterPositionValue { get; set; }
    }
}
