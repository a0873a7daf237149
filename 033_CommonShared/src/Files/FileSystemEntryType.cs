namespace Common.Shared.Files
{
    /// <summary>
    /// What a path names on disk.
    /// </summary>
    public enum FileSystemEntryType
    {
        Undefined,
        NonExistent,
        File,
        Directory
    }
}
