using Common.Services;

namespace Common.Business.Interfaces.Models
{
    /// <summary>
    /// Result of the environment settings wizard, covering languages, network, host name, date and
    /// MT Connect settings.
    /// </summary>
    interface IEnvironmentSettingsResult
    {
        /// <summary>
        /// Gets or sets the list of supported languages.
        /// </summary>
        /// <value>
        /// The supported languages.
        /// </value>
        string[] SupportedLanguages { get; set; }

        string PrinterModel { get; set; }

        NetworkStatus NetworkStatus { get; set; }
        NetworkSettingsErrors NetworkSettingsError { get; set; }
        bool IsDynamicNetwork { get; set; }
        /// <summary>
        /// Address held as an int array, one element per part of the address, in the same form as
        /// the subnet mask and gateway below.
        /// </summary>
        int[] CurrentIPAddress { get; set; }

        /// <summary>
        /// Gets or sets the current subnet mask.
        /// </summary>
        /// <value>
        /// The current subnet mask.
        /// </value>
        int[] CurrentSubnetMask { get; set; }

        /// <summary>
        /// this current gateway address.
        /// </summary>
        /// <value>
        /// The current gateway address.
        /// </value>
        int[] CurrentGatewayAddress { get; set; }

        /// <summary>
        /// Gets or sets the host name change error.
        /// </summary>
        /// <value>
        /// The host name change error.
        /// </value>
        HostNameChangeErrors HostNameChangeError { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is date time change ok.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is date time change ok; otherwise, <c>false</c>.
        /// </value>
        bool IsDateTimeChangeOK { get; set; }

        /// <summary>
        /// Gets or sets the current MT connect gateway address.
        /// </summary>
        /// <value>
        /// The current MT connect gateway address.
        /// </value>
        string CurrentMtConnectGatewayAddress { get; set; }

        /// <summary>
        /// Indicate if need to start bring up
        /// </summary>
        bool IsBringUp { get; set; }

        /// <summary>
        /// Determines if this machine is master or serial
        /// </summary>
        bool IsMasterSerial { get; set; }

        /// <summary>
        /// Mt-Connect pass code
        /// </summary>
        string CurrentPassCode { get; set; }

        /// <summary>
        /// Mt-connect type of autorization
        /// </summary>
        MtConnectAuthorizationType CurrentAuthorizationStatus { get; set; }

        /// <summary>
        /// Gets or sets the MT connect configuration error.
        /// </summary>
        /// <value>
        /// The MT connect configuration error.
        /// </value>
        MtConnectConfigurationErrors MtConnectConfigurationError { get; set; }
    }
}
