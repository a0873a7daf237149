using System;
using System.Diagnostics;
using System.IO;
using FluentAssertions;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace MigrationTools.Tests
{
    [TestClass]
    public class MigrationToolsTest
    {
        [TestMethod]
        public void MigratesACopy_AndReplacesTheOriginalOnlyWhenTheToolSucceeds()
        {
            var dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            var scripts = Path.Combine(dir, "scripts");
            var db = Path.Combine(dir, "demo.sqlite");
            Directory.CreateDirectory(scripts);
            Run("sqlite3", $"{db} \"create table printer(name text)\"").Should().Be(0);
            var original = File.ReadAllBytes(db);

            File.WriteAllText(Path.Combine(scripts, "001.sql"), "create table job(id integer); alter table nosuch add column x;");
            Migrate(db, scripts).Should().NotBe(0);
            File.ReadAllBytes(db).Should().Equal(original);

            File.WriteAllText(Path.Combine(scripts, "001.sql"), "alter table printer add column serial text;");
            Migrate(db, scripts).Should().Be(0);
            Run("sqlite3", $"{db} \"select serial from printer\"").Should().Be(0);
            Directory.GetFiles(dir).Should().Equal(db);
        }

        [TestMethod]
        public void MigratesADatabaseWhosePathHasNoSqlite_WithoutDeletingIt()
        {
            var dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            var scripts = Path.Combine(dir, "scripts");
            var db = Path.Combine(dir, "demo.db");
            Directory.CreateDirectory(scripts);
            Run("sqlite3", $"{db} \"create table printer(name text)\"").Should().Be(0);
            File.WriteAllText(Path.Combine(scripts, "001.sql"), "alter table printer add column serial text;");

            Migrate(db, scripts).Should().Be(0);
            Run("sqlite3", $"{db} \"select serial from printer\"").Should().Be(0);
            Directory.GetFiles(dir).Should().Equal(db);
        }

        [TestMethod]
        public void KeepsTheCaseOfPaths_AndTakesSwitchesInAnyCase()
        {
            var dir = Path.Combine(Path.GetTempPath(), "Migration" + Guid.NewGuid().ToString("N"));
            var scripts = Path.Combine(dir, "Scripts");
            var db = Path.Combine(dir, "Demo.sqlite");
            Directory.CreateDirectory(scripts);
            Run("sqlite3", $"{db} \"create table printer(name text)\"").Should().Be(0);
            File.WriteAllText(Path.Combine(scripts, "001.sql"), "alter table printer add column serial text;");

            Migrate(db, scripts, "/DB").Should().Be(0);
            Run("sqlite3", $"{db} \"select serial from printer\"").Should().Be(0);
        }

        private static int Migrate(string db, string scripts, string dbSwitch = "/db")
        {
            var exe = typeof(DbMigrationTool).Assembly.Location;
            return Run("mono", $"{exe} {dbSwitch}={db} /migrations={scripts} /tool=/bin/sh \"/toolargs=-c 'cat {{1}}/*.sql | sqlite3 -bail {{0}}'\"");
        }

        private static int Run(string file, string arguments)
        {
            using (var process = Process.Start(new ProcessStartInfo(file, arguments) { UseShellExecute = false }))
            {
                process.WaitForExit();
                return process.ExitCode;
            }
        }
    }
}
