namespace Common.Business.Interfaces.Models
{
    /// <summary>
    /// Status value of a single block.
    /// </summary>
    public interface IBlockStatusData
    {
        /// <summary>
        /// Gets or sets the status.
        /// </summary>
        /// <value>
        /// The status.
        /// </value>
        int Status { get; set; }
    }
}
