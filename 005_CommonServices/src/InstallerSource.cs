namespace Common.Services
{
    /// <summary>
    /// This enum is used to distinguish the version install source    
    /// </summary>
    public enum InstallerSource
    {
        /// <summary>
        /// Both values are explicit.
        /// </summary>
        Cyclone = 0, //cyclone collects information about self update
        USB = 1,//cyclone collects information about update via USB
    }
}
