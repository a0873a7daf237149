using System.ComponentModel;
using SecurityApi;

namespace Common.Business.Interfaces.Models
{
    /// <summary>
    /// Implementation of a common Hasp system status.
    /// </summary>
    public interface IHaspStatus : INotifyPropertyChanged
    {
        /// <summary>
        /// Gets or sets a value indicating dongle easee connection status.
        /// </summary>
        /// <value>
        /// The haspy status.
        /// </value>
        TDongleConnectionStatus Status { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether driver version is valid.
        /// </summary>
        /// <value>
        /// <c>true</c> if haspyVersion is valid; otherwise, <c>false</c>.
        /// </value>
        bool HaspCycloneVersionIsValid { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether all driver information is valid.
        /// </summary>
        /// <value>
        /// <c>true</c> if haspy all data is valid; otherwise, <c>false</c>.
        /// </value>
        bool HaspAllDataIsValid { get; set; }

        /// <summary>
        /// Gets or sets a value indicating driver version validation error.
        /// </summary>
        /// <value>
        /// <c>true</c> if haspy version error; otherwise, <c>false</c>.
        /// </value>
        bool HaspVersionError { get; set; }

        /// <summary>
        /// Gets or sets a value indicating file validation error.
        /// </summary>
        /// <value>
        /// <c>true</c> if haspyg file error; otherwise, <c>false</c>.
        /// </value>
        bool HaspFileError { get; set; }

        /// <summary>
        /// Gets or sets a value indicating driver serial not found error.
        /// </summary>
        /// <value>
        /// <c>true</c> error serial number not found; otherwise, <c>false</c>.
        /// </value>
        bool HaspSerialNotFoundError { get; set; }

        /// <summary>
        /// Gets or sets a value indicating if driver serial does not match printer serial.
        /// </summary>
        /// <value>
        /// <c>true</c> if haspy serial mismatch error; otherwise, <c>false</c>.
        /// </value>
        bool HaspSerialMismatchError { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [is hasp v2c flashed and loaded].
        /// </summary>
        bool HaspLoadV2CSuccessful { get; set; }

        /// <summary>
        /// Gets or sets a value indicating if restart is needed.
        /// </summary>
        /// <value>
        ///   <c>true</c> if restart needed; otherwise, <c>false</c>.
        /// </value>
        bool RestartNeeded { get; set; }

        /// <summary>
        /// Gets or sets a value indicating if the machine working as a Production Line
        /// </summary>
        /// <value>
        ///   <c>true</c> if working as a Production Line, <c>false</c> if working as a Service Provider.
        /// </value>
        bool IsProductionLine { get; set; }

        /// <summary>
        /// Gets or sets a value indicating if bypass wizards.
        /// </summary>
        bool BypassWizards { get; set; }
    }
}
