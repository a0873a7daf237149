// Stands in for CDbClr (CDbClr.dll, the native parameters-database library): no database behind it.

/// <summary>
/// Parameters database of the job manager.
/// </summary>
public static class CDbClr
{
    /// <summary>
    /// Sets the folders of the database files; always succeeds here.
    /// </summary>
    public static bool SetDefaultDatabaseFilesPath(string studioDataFolder, string databaseFolder, string backupFolder)
    {
        return true;
    }
}
