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
        AuthenticationInProgress,
        Expired,
        IsNotSynced,
        NotAuthenticated,
        TagNotPresent,
        Unknown,
        /// <summary>
        /// The simulated GM wrapper's names and the material manager's name for a cleared status:
        /// a cartridge the wrapper approves reads as authenticated, and one it has not yet
        /// authenticated or has cleared is authenticated again when it is in place.
        /// </summary>
        Approved = Authenticated,
        NotApproved = Cleared,
        None = Cleared
    }
}
