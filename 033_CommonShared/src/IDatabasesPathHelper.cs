namespace Common.Shared
{
    /// <summary>
    /// Folders of the service data and its databases; the argument is the appSettings key of the
    /// data folder.
    /// </summary>
    public interface IDatabasesPathHelper
    {
        string GetPolyJetServiceDataPath(string dataFolderKey);

        string GetPolyJetServerDatabasePath(string dataFolderKey);

        string GetPolyJetServerDatabaseBackupPath(string dataFolderKey);
    }
}
