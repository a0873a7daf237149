namespace Common.Services
{
    /// <summary>
    /// Defines network settings errors
    /// </summary>
    public enum NetworkSettingsErrors
    {
        /// <summary>
        /// Only the two success values are numbered implicitly, as 0 and 1. The failure codes carry
        /// explicit, non-contiguous numbers that must stay fixed, so a new entry needs its own
        /// explicit value.
        /// </summary>
        None = -1,
        /// <summary>
        /// Succeeded no reboot required
        /// </summary>
        SucceededNoRebootRequired,
        /// <summary>
        /// Succeeded reboot required
        /// </summary>
        SucceededRebootRequired,
        /// <summary>
        /// Unknow failure
        /// </summary>
        UnknownFailure = 65,
        /// <summary>
        /// Invalid subnet mask
        /// </summary>
        InvalidSubnetMask = 66,
        /// <summary>
        /// Invalid input parameters
        /// </summary>
        InvalidInputParameter = 68,
        /// <summary>
        /// Invalid IP address
        /// </summary>
        InvalidIPAddress = 70,
        /// <summary>
        /// Invalid gateway
        /// </summary>
        InvalidGatewayIPAddress = 71,
        /// <summary>
        /// Unable to configure dhcp 
        /// </summary>
        UnableToConfigureDhcpService = 81,
        /// <summary>
        /// Ip not enabled on adaptor
        /// </summary>
        IpNotEnabledOnAdapter = 84,
        /// <summary>
        /// Access denied
        /// </summary>
        AccessDenied = 91,
        /// <summary>
        /// DHCP Not enabled on adaptor
        /// </summary>
        DHCPNotEnabledOnAdapter = 100,
        /// <summary>
        /// Other cases
        /// </summary>
        OtherErrors = 9999,
        /// <summary>
        /// Wrong password
        /// </summary>
        WrongPassword= 1000,
        NetworkNoError = 10000
    }
}
