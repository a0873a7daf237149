/*
 * Checks both branches of DatabasesPathHelper: a configured folder key with environment variables
 * expanded, and an unknown key falling back to the common application data folder. Both check that
 * the database and backup folders nest below the data folder.
 */
using System;
using System.IO;
using FluentAssertions;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace Common.Shared.Part.Tests
{
    [TestClass]
    public class DatabasesPathHelperTest
    {
        [TestMethod]
        public void DatabaseFoldersLieUnderTheConfiguredOrDefaultDataFolder()
        {
            var helper = new DatabasesPathHelper();
            // The expected /root42/data holds only if the test's appSettings give
            // DataFolderSetting a value that refers to TEMP_DATA_ROOT, which is set here before
            // the lookup.
            Environment.SetEnvironmentVariable("TEMP_DATA_ROOT", "/root42");

            helper.GetPolyJetServiceDataPath("DataFolderSetting").Should().Be("/root42/data");
            helper.GetPolyJetServerDatabaseBackupPath("DataFolderSetting").Should()
                .Be(Path.Combine("/root42/data", "Database", "Backup"));

            var defaultFolder = Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Brisavia", "NoSuchKey");
            // NoSuchKey has no appSettings entry, so the key name itself becomes the last folder
            // of the default path.
            helper.GetPolyJetServiceDataPath("NoSuchKey").Should().Be(defaultFolder);
            helper.GetPolyJetServerDatabasePath("NoSuchKey").Should().Be(Path.Combine(defaultFolder, "Database"));
        }
    }
}
