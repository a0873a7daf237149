namespace Common.Services
{
    /// <summary>
    /// Defines the type of provisioning
    /// </summary>
    public enum MtConnectAuthorizationType
    {
        /// <summary>
        /// Undefined type
        /// </summary>
        None,
        /// <summary>
        /// Provision against gateway
        /// </summary>
        GWAutorization,
        /// <summary>
        /// Provision with activaiton code
        /// </summary>
        ActivationCode,
        /// <summary>
        /// Disable provisioning with gateway
        /// </summary>
        DisableGWAutorization,
        /// <summary>
        /// Decommission against gateway
        /// </summary>
        DecommissionFromGW,
        Commissioned,
        Decommissioned,
        Delegated,
        Disabled,
        MtConnectNotAuth,
        not_defined
    }
}
