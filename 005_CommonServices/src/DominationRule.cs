namespace Common.Services
{
    /// <summary>
    /// Represents actions to perform when merging models from different cartridges
    /// </summary>
    public enum DominationRule
    {
        /// <summary>
        /// Don't merge, keep differnet models in each channel
        /// </summary>
        None = 0,

        /// <summary>
        /// Perform min to all regions
        /// </summary>
        Min,

        /// <summary>
        /// Perform max to all regions
        /// </summary>
        Max,
        Error,
        NotSet
    }
}
