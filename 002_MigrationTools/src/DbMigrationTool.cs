/*
 * Migrates a SQLite database by working on a copy: the external tool runs against the copy with
 * its output streamed to the logger, and only an exit code of 0 lets the copy replace the
 * original. On any failure the original stays untouched and the copy is deleted.
 */
using Common.LoggerWrapper;
using System;
using System.Diagnostics;
using System.IO;
using System.Threading.Tasks;

namespace MigrationTools
{
    public static class DbMigrationTool
    {
        public static async Task<bool> RunSQLiteMigration(string toolPath, string arguments, string dbFilePath, string migrationsScriptsFolder, ICommonLoggerWrapper logger = default)
        {
            // A null or omitted logger falls back to the shared Logger.Instance.
            logger = logger ?? Logger.Instance;

            logger.StampStart();
            string dbForRoundHouse = default;
            bool migrationResult;
            try
            {
                // Every "sqlite" in the path becomes "db3"; a path without it gets ".db3" appended
                // so the copy never shares the original's path.
                dbForRoundHouse = dbFilePath.Replace("sqlite", "db3");
                // For example, app.sqlite becomes app.db3, while app.db becomes app.db.db3.
                if (dbForRoundHouse == dbFilePath)
                    dbForRoundHouse = dbFilePath + ".db3";
                if (File.Exists(dbForRoundHouse))
                    File.Delete(dbForRoundHouse);

                File.Copy(dbFilePath, dbForRoundHouse);

                var startInfo = new ProcessStartInfo
                {
                    FileName = toolPath,
                    Arguments = string.Format(arguments, dbForRoundHouse, migrationsScriptsFolder),
                    UseShellExecute = false,
                    RedirectStandardOutput = true,
                    RedirectStandardError = true,
                };

                Process proc = Process.Start(startInfo);
                if (proc == null)
                {
                    throw new InvalidOperationException("Failed to start process '" + toolPath + "'");
                }

                await ProcessOutputLogger.LogAllOutput(proc, logger);
                proc.WaitForExit();

                migrationResult = proc.ExitCode == 0;
                if (migrationResult)
                {
                    // The original is deleted first because File.Move fails when the target
                    // already exists.
                    if (File.Exists(dbFilePath))
                        File.Delete(dbFilePath);

                    File.Move(dbForRoundHouse, dbFilePath);
                }
            }
            catch (Exception ex)
            {
                logger.Error($"Failed to migrate db: {ex}");
                migrationResult = false;
            }
            finally
            {
                // On success the copy was already moved away, so this only removes it after a
                // failure.
                if (dbForRoundHouse != null && File.Exists(dbForRoundHouse))
                    File.Delete(dbForRoundHouse);
            }

            logger.StampEnd();
            return migrationResult;
        }
    }
}
