namespace Common.Business.Interfaces.Models
{
    /// <summary>
    /// Result of a head replacement: the index to replace, the head index and the serial of the
    /// last replaced head.
    /// </summary>
    public interface IHRWMainResult
    {
        /// <summary>
        /// Gets or sets the index of the head to replace.
        /// </summary>
        /// <value>
        /// The index of the head to replace.
        /// </value>
        int IndexToReplace { get; set; }

        /// <summary>
        /// Gets or sets the index of the head.
        /// </summary>
        /// <value>
        /// The index of the head.
        /// </value>
        int HeadIndex { get; set; }

        /// <summary>
        /// Gets or sets the last replaced head.
        /// </summary>
        /// <value>
        /// The serial number of the last replaced head.
        /// </value>
        string LastReplacedHead { get; set; }
    }
}
