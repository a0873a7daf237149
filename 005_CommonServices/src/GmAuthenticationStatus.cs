namespace Common.Services
{ 
    /// <summary>
    /// Represents the cartridge authentication status (cleared, pending, authenticated or not).
    /// </summary>
    public enum GmAuthenticationStatus
    {
        /// <summary>
        /// Cleared is zero, so a default status reads as cleared.
        /// </summary>
        Cleared,
        Unauthenticated,
        Authenticating,
        Authenticated,
        Approved,
        AuthenticationInProgress,
        Expired,
        IsNotSynced,
        None,
        NotApproved,
        NotAuthenticated,
        TagNotPresent,
        Unknown
    }
}
