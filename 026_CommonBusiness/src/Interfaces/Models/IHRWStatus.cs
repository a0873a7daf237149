using System.ComponentModel;

namespace Common.Business.Interfaces.Models
{
    /// <summary>
    /// Implementation of a common resource class for the available printer hardware hold an hrw status.
    /// </summary>
    public interface IHRWStatus : INotifyPropertyChanged
    {
        /// <summary>
        /// Gets or sets the type of the status.
        /// </summary>
        /// <value>
        /// The step.
        /// </value>
        HRWStep HrwStep { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [heads replaced according to the selected].
        /// </summary>
        /// <value>
        /// <c>true</c> if [heads replaced according to the selected]; otherwise, <c>false</c>.
        /// </value>
        bool HeadsReplacedAccordingToSelection { get; set; }
    }
}
