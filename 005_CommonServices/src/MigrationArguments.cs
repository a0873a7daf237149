/*
 * Immutable struct that pairs an old name with a new name, both set only by the constructor.
 */
namespace Common.Services
{
    /// <summary>
    /// Migration Arguments structure
    /// </summary>
    public struct MigrationArguments
    {
        /// <summary>
        /// Both names are get-only, so a default instance leaves them null.
        /// </summary>
        public string oldName { get; }
        public string newName { get; }

        public MigrationArguments(string oldName, string newName)
        {
            this.oldName = oldName;
            this.newName = newName;
        }
    }
}
