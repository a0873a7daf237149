namespace Common.Services
{
    /// <summary>
    /// This enum is used by our database, it takes into account the privileges of each user.
    /// Represents user access rights level in hierarchical order (higher value means more user rights)
    /// </summary>
    public enum AccessRights
    {
        /// <summary>
        /// Values are compared by order, so inserting a member in the middle shifts every level
        /// above it.
        /// </summary>
        Hidden,
        SuReadonly,
        SuReadWrite,
        Readonly,
        SuWrite,
        Full
    }
}
