using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using Jaldetia.Common.Utilities.Logging;


// ReSharper disable once CheckNamespace
namespace Common.DataAccess
{
    [ExcludeFromCodeCoverage]
    public static class DatabaseUtiilities
    {
        private const string CycloneDatabaseFileName = "cyclone.sqlite";
        public const string ParameterDatabaseFileName = "parameter.sqlite";
        private const string MigrationDatabaseFileName = "PrevParameter.sqlite";
        private const string BackupDatabaseFileName = "BackupParameter.sqlite";

        /// <summary>
        /// Copies a template from the Database folder under the application base directory,
        /// overwriting any file at targetPath; returns false instead of throwing when the copy
        /// fails.
        /// </summary>
        private static bool CopyDatabase(string targetPath, string databaseName)
        {
            string currentPath = AppDomain.CurrentDomain.BaseDirectory;
            string parametersSqliteFilePath = Path.Combine(currentPath, "Database", databaseName);

            Logger.Log(LogLevel.Info, "Copying empty database file from " + parametersSqliteFilePath + " to " + targetPath);

            try
            {
                File.Copy(parametersSqliteFilePath, targetPath, overwrite: true);
                return true;
            }
            catch (Exception ex)
            {
                Logger.Log(LogLevel.Error, "Exception copying database file from " + parametersSqliteFilePath + " to " + targetPath);
                Logger.Log(ex);
                return false;
            }
        }

        public static bool DeployCycloneDB()
        {
            string dataDirectory = Path.Combine(PlatformSettings.DataFolderPath, CycloneDatabaseFileName);
            return CopyDatabase(dataDirectory, CycloneDatabaseFileName);
        }

        /// <summary>
        /// Checks If Parameters DB Exists,
        /// If upgrade,
        /// Move DB to temp path,
        /// Copy new DB to actual path.
        /// </summary>
        /// <param name="cycloneUpgrade"></param>
        /// <param name="tempFileDirectory"></param>
        public static bool VerifyParameterDatabase(bool cycloneUpgrade, string dataDirectory, string tempFileDirectory, Common.Services.UpgradeStage versionUpgrade, Common.Services.MachineType machineTypeUpgrade, bool isScratchInstallation, bool isDifferentMachinesTypeUpgrade, Services.Interfaces.Errors.IErrorHandler errorHandler)
        {
            // Checked here because the handler is only used inside the StageTwo migration, which
            // might otherwise fail later with a less clear error.
            if (errorHandler == null) { throw new ArgumentNullException(nameof(errorHandler)); }
            string dbFilePath = Path.Combine(dataDirectory, ParameterDatabaseFileName);
            string prevDbFilePath = Path.Combine(tempFileDirectory, MigrationDatabaseFileName);
            Logger.Log(LogLevel.Info, $"VerifyParameterDatabase : isScratchInstallation {isScratchInstallation}, isDifferentMachinesTypeUpgrade {isDifferentMachinesTypeUpgrade}.");

            // Fresh install No DB file
            if (!File.Exists(dbFilePath))
            {
                // No parameter database yet, so the template is copied in and no migration runs
                // even when an upgrade flag is set.
                return (CopyDatabase(dbFilePath, ParameterDatabaseFileName));
            }

            // First time upgrade, move DB to tempFile
            if (cycloneUpgrade && versionUpgrade == Common.Services.UpgradeStage.StageOne)
            {
                // Scenario 1 ,previous version of Cyclone --> Do Nothing
                if (versionUpgrade == Common.Services.UpgradeStage.None)
                {
                    // Unreachable while the enclosing check requires StageOne; only the StageOne
                    // branch below can run.
                    Logger.Log(LogLevel.Error, $"Cyclone upgrade : true, upgrade stage {versionUpgrade} is not valid!");
                }
                // Scenario 2, DB file exists first time upgrade
                else if (versionUpgrade == Common.Services.UpgradeStage.StageOne) 
                {
                    Logger.Log(LogLevel.Info, $"Cyclone upgrade : true, upgrade stage {versionUpgrade}.");
                    // The old file must be set aside before the template overwrites this path,
                    // because CopyDatabase replaces the target without asking.
                    if (!MoveParameterDatabaseFile(dataDirectory, tempFileDirectory)) return false;
                    if (!CopyDatabase(dbFilePath, ParameterDatabaseFileName)) return false;
                }
            }

            // Performing Migration
            // Scenaro4, Same machine, different Cyclone versions, Copy Parameters from temp DB and replace the correct DB (now contains the parameters of the old Db)
            if (cycloneUpgrade && versionUpgrade == Common.Services.UpgradeStage.StageTwo)
            {
                Logger.Log(LogLevel.Info, "Performing DB Migration (Step 2)");
                Logger.Log(LogLevel.Info, $"Cyclone upgrade : true, upgrade stage {versionUpgrade}, Machine type upgrade {machineTypeUpgrade}, Scratch Installation {isScratchInstallation}, DB File Path {dbFilePath}, Migration File Path {prevDbFilePath}");

                // DB exists
                // Scenario 5, different machine upgrade
                // Or Replace the new DB file with the parameters, in the same machine no version upgrade.

                if (ParameterMigrationHelper.MigrateParameters(dbFilePath, prevDbFilePath, machineTypeUpgrade, errorHandler, isScratchInstallation, isDifferentMachinesTypeUpgrade))
                {
                    if (File.Exists(prevDbFilePath))
                    {
                        // Delete File
                        try
                        {
                            File.Delete(prevDbFilePath);
                            // Delete can succeed without throwing yet leave the file, so existence
                            // is checked again and false is returned if it is still there.
                            if (File.Exists(prevDbFilePath))
                            {
                                Logger.Log(LogLevel.Info, "Cannot delete previous parameter.sqlite from " + tempFileDirectory);
                                return false;
                            }
                        }
                        catch (Exception)
                        {
                            Logger.Log(LogLevel.Error, "Exception while trying to delete previous parameter.sqlite from " + tempFileDirectory);
                            return false;
                        }
                    }
                }
                else
                {
                    return false;
                }

            }
            // Reached for any stage other than StageOne or StageTwo, and when the database exists
            // without an upgrade; in those cases the file is left as it is.
            return true;
        }

        private static string GetParameterDbFilePath(string path)
        {
            // Throws for an empty string as well as for null, so the exception type does not mean
            // only null.
            if (string.IsNullOrEmpty(path)) throw new ArgumentNullException(nameof(path));

            return Path.Combine(path, ParameterDatabaseFileName);
        }

        /// <summary>
        /// Moves the existing Parameter.sqlite database to a temp file if necessary
        /// and keeps a backup copy of it.
        /// </summary>
        public static bool MoveParameterDatabaseFile(string dataDirectory, string tempFileDirectory)
        {
            Logger.Log(LogLevel.Info, "Copying previous DB to " + tempFileDirectory);

            // Release any file lock
            ReleaseDb();

            string prevDbFilePath = Path.Combine(tempFileDirectory, MigrationDatabaseFileName);
            string backupDbFilePath = Path.Combine(tempFileDirectory, BackupDatabaseFileName);
            string dbFilePath = GetParameterDbFilePath(dataDirectory);

            // If a migration is already in progress do not move the database again
            if (File.Exists(prevDbFilePath))
            {
                return true;
            }

            // Rename current DB file
            if (File.Exists(dbFilePath))
            {
                // The backup is taken before the move, so a copy stays even if migration later
                // deletes PrevParameter.sqlite.
                File.Copy(dbFilePath, backupDbFilePath, true);
                File.Move(dbFilePath, prevDbFilePath);
            }
            return true;
        }

        /// <summary>
        /// Force run the garbage collector to release database lock
        /// before moving Database file
        /// </summary>
        private static void ReleaseDb()
        {
            // Collect then wait: objects that were collected still hold file handles until their
            // finalizers have run.
            GC.Collect();
            GC.WaitForPendingFinalizers();
        }

    }
}
