namespace Common.Services
{
    /// <summary>
    /// Defines the possbile state of provisioning 
    /// </summary>
    public enum MtConnectConfigurationErrors
    {
        /// <summary>
        /// Meaning no outcome. Because it is -1, the implicit numbering of the members below starts
        /// at 0 with SucceededGatewayAutorization. Adding a member anywhere but the end renumbers
        /// everything after it.
        /// </summary>
        None = -1,
        /// <summary>
        /// Succeeded gateway provisioning
        /// </summary>
        SucceededGatewayAutorization,
        /// <summary>
        /// Succeeded activation code provisioning 
        /// </summary>
        SucceededActivationCode,
        /// <summary>
        /// Gateway authorization failure
        /// </summary>
        GatewayAutorizationFailure,
        /// <summary>
        /// Gateway error
        /// </summary>
        GWError,
        /// <summary>
        /// Certificates already exists on gateway side
        /// </summary>
        CertificatesAlreadyExistsGWError,
        /// <summary>
        /// Gateway didn't find machine 
        /// </summary>
        MachineNotFoundGWError,
        /// <summary>
        /// Wrong password
        /// </summary>
        WrongPasswordActivationCode,
        /// <summary>
        /// Succeded disabling of gateway provisioning
        /// </summary>
        DisableGatewayAutorization,
        /// <summary>
        /// Succeded decommissioning
        /// </summary>
        DecommissionFromGW,
        MtConnectValidAddress
    }
}
