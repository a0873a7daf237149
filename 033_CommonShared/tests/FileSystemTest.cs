/*
 * Checks that GetJobManagerTempFilePath(true) returns a path whose folder exists and where no file
 * exists yet, because File.Copy without overwrite would throw otherwise; both files are deleted
 * afterwards.
 */
using System.IO;
using Common.Shared.Files;
using FluentAssertions;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace Common.Shared.Part.Tests
{
    [TestClass]
    public class FileSystemTest
    {
        [TestMethod]
        public void JobManagerTempFilePathCanBeCopiedToAtOnce()
        {
            var source = Path.GetTempFileName();
            var target = new FileSystem().GetJobManagerTempFilePath(true);

            File.Copy(source, target);

            File.Exists(target).Should().BeTrue();
            File.Delete(source);
            File.Delete(target);
        }
    }
}
