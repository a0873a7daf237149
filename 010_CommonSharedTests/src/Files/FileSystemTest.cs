/*
 * Checks the FileSystem wrapper against the real disk: entry-type detection, file enumeration,
 * directory and file existence, file length, last write time, checksum-verified saving and temp
 * path generation. Tests sit in nested test classes named by action (When…) and condition (And…),
 * covering null, empty, missing and existing input. Fixtures create GUID-named files or
 * directories under the system temp path in TestInitialize and delete them in TestCleanup, so
 * every test works on fresh entries that no other run shares. Every test builds its own
 * FileSystem, so no state carries over from one test to the next.
 */
using System;
using System.IO;
using Common.Shared.Exceptions;
using Common.Shared.Files;
using FluentAssertions;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace Common.Shared.Tests.Files
{
    /// <summary>
    /// The outer and intermediate classes hold no test methods of their own. They only group the
    /// nested condition classes, whose full names combine the action and the condition.
    /// </summary>
    [TestClass]
    public class FileSystemTest
    {
        [TestClass]
        public class WhenGettingFileSystemEntryType
        {
            /// <summary>
            /// Null and empty paths are expected to map to Undefined rather than throw.
            /// EnumerateFiles, GetFileLength and GetFileLastWriteTime below instead throw
            /// ArgumentNullException for null.
            /// </summary>
            [TestClass]
            public class AndEntryPathIsNull
            {
                [TestMethod]
                public void ShouldReturnUndefined()
                {
                    // Given
                    var fileSystem = new FileSystem();

                    // When
                    var type = fileSystem.GetFileSystemEntryType(null);

                    // Then
                    type.Should().Be(FileSystemEntryType.Undefined);
                }
            }

            [TestClass]
            public class AndEntryPathIsEmpty
            {
                [TestMethod]
                public void ShouldReturnUndefined()
                {
                    // Given
                    var fileSystem = new FileSystem();

                    // When
                    var type = fileSystem.GetFileSystemEntryType("");

                    // Then
                    type.Should().Be(FileSystemEntryType.Undefined);
                }
            }

            [TestClass]
            public class AndEntryPathDoesNotExist
            {
                [TestMethod]
                public void ShouldReturnUndefined()
                {
                    // Given
                    var entryPath = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());

                    var fileSystem = new FileSystem();

                    // When
                    var type = fileSystem.GetFileSystemEntryType(entryPath);

                    // Then
                    type.Should().Be(FileSystemEntryType.Undefined);
                }
            }

            [TestClass]
            public class AndEntryPathIsDirectory
            {
                [TestMethod]
                public void ShouldReturnDirectory()
                {
                    // Given
                    var fileSystem = new FileSystem();
                    // The temp directory exists without any setup, and Path.GetTempPath returns it
                    // with a trailing separator.
                    var directoryPath = Path.GetTempPath();

                    // When
                    fileSystem.GetFileSystemEntryType(directoryPath).Should().Be(FileSystemEntryType.Directory);
                    // Trimming the trailing backslash checks that the path is still recognised as
                    // a directory without its separator. Where the separator is '/', TrimEnd('\\')
                    // leaves the path unchanged, and the two checks are the same.
                    fileSystem.GetFileSystemEntryType(directoryPath.TrimEnd('\\')).Should().Be(
                        FileSystemEntryType.Directory);
                }
            }

            [TestClass]
            public class AndEntryPathIsFile
            {
                private string _filePath;

                [TestInitialize]
                public void SetUp()
                {
                    _filePath = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());

                    // File.Create returns an open FileStream. It is closed at once so the handle
                    // does not hold the file open during the call under test or during File.Delete
                    // in cleanup.
                    File.Create(_filePath).Close();
                }

                [TestMethod]
                public void ShouldReturnFile()
                {
                    // Given
                    var fileSystem = new FileSystem();

                    // When
                    var type = fileSystem.GetFileSystemEntryType(_filePath);

                    // Then
                    type.Should().Be(FileSystemEntryType.File);
                }

                [TestCleanup]
                public void CleanUp()
                {
                    // Removes the file created in SetUp. MSTest runs this after the test method
                    // whether the test passed or failed.
                    File.Delete(_filePath);
                }
            }
        }

        [TestClass]
        public class WhenEnumeratingFiles
        {
            [TestClass]
            public class AndDirectoryPathIsNull
            {
                [TestMethod]
                public void ShouldThrowArgumentNullException()
                {
                    // Given
                    Func<System.Collections.Generic.IEnumerable<string>> topLevelEnumerateFiles = () =>
                        new FileSystem().EnumerateFiles(null, SearchOption.TopDirectoryOnly);
                    Func<System.Collections.Generic.IEnumerable<string>> allLevelEnumerateFiles = () =>
                        new FileSystem().EnumerateFiles(null, SearchOption.AllDirectories);

                    // When + Then
                    topLevelEnumerateFiles.Should().Throw<ArgumentNullException>();
                    allLevelEnumerateFiles.Should().Throw<ArgumentNullException>();
                }
            }

            [TestClass]
            public class AndDirectoryDoesNotExist
            {
                [TestMethod]
                public void ShouldThrowDirectoryNotFoundException()
                {
                    // Given
                    var dir = Path.Combine(Guid.NewGuid().ToString());
                    Func<System.Collections.Generic.IEnumerable<string>> topLevelEnumerateFiles = () =>
                        new FileSystem().EnumerateFiles(dir, SearchOption.TopDirectoryOnly);
                    Func<System.Collections.Generic.IEnumerable<string>> allLevelEnumerateFiles = () =>
                        new FileSystem().EnumerateFiles(dir, SearchOption.AllDirectories);

                    // When + Then
                    topLevelEnumerateFiles.Should().Throw<DirectoryNotFoundException>();
                    allLevelEnumerateFiles.Should().Throw<DirectoryNotFoundException>();
                }
            }

            [TestClass]
            public class AndDirectoryExists
            {
                [TestClass]
                public class AndSearchingOnlyTopLevel
                {
                    private string _dir;
                    /// <summary>
                    /// Holds the expected result: only the files directly under _dir.
                    /// </summary>
                    private string[] _topLevelFiles;

                    [TestInitialize]
                    public void Setup()
                    {
                        // Given
                        _dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());

                        // Layout: _dir holds two files plus one subdirectory with two more files.
                        // The nested files are created but left out of _topLevelFiles, so a result
                        // that includes them fails the assertion.
                        var topLevelFile1 = Path.Combine(_dir, Guid.NewGuid().ToString());
                        var topLevelFile2 = Path.Combine(_dir, Guid.NewGuid().ToString());
                        _topLevelFiles = new[] { topLevelFile1, topLevelFile2 };

                        var nestedDir = Path.Combine(_dir, Guid.NewGuid().ToString());
                        var nestedFile1 = Path.Combine(nestedDir, Guid.NewGuid().ToString());
                        var nestedFile2 = Path.Combine(nestedDir, Guid.NewGuid().ToString());

                        // Directories are created before any File.Create call, because File.Create
                        // does not create missing parent directories.
                        Directory.CreateDirectory(_dir);
                        Directory.CreateDirectory(nestedDir);
                        File.Create(topLevelFile1).Close();
                        File.Create(topLevelFile2).Close();
                        File.Create(nestedFile1).Close();
                        File.Create(nestedFile2).Close();
                    }

                    [TestMethod]
                    public void ShouldReturnOnlyTopLevelFiles()
                    {
                        // Given
                        var fileSystem = new FileSystem();

                        // When
                        var files = fileSystem.EnumerateFiles(_dir, SearchOption.TopDirectoryOnly);

                        //Then
                        files.Should().BeEquivalentTo(_topLevelFiles);
                    }

                    [TestCleanup]
                    public void Cleanup()
                    {
                        // The delete is recursive because _dir contains files and a non-empty
                        // subdirectory. A non-recursive delete would throw an IOException here.
                        Directory.Delete(_dir, true);
                    }
                }

                [TestClass]
                public class AndSearchingAllSubdirectories
                {
                    private string[] _allFiles;
                    private string _dir;

                    [TestInitialize]
                    public void Setup()
                    {
                        // Given
                        _dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());

                        var topLevelFile1 = Path.Combine(_dir, Guid.NewGuid().ToString());
                        var topLevelFile2 = Path.Combine(_dir, Guid.NewGuid().ToString());

                        var nestedDir = Path.Combine(_dir, Guid.NewGuid().ToString());
                        var nestedFile1 = Path.Combine(nestedDir, Guid.NewGuid().ToString());
                        var nestedFile2 = Path.Combine(nestedDir, Guid.NewGuid().ToString());

                        // With AllDirectories, all four files from both levels are expected, so
                        // the result should hold exactly four paths.
                        _allFiles = new[] { topLevelFile1, topLevelFile2, nestedFile1, nestedFile2 };

                        Directory.CreateDirectory(_dir);
                        Directory.CreateDirectory(nestedDir);
                        File.Create(topLevelFile1).Close();
                        File.Create(topLevelFile2).Close();
                        File.Create(nestedFile1).Close();
                        File.Create(nestedFile2).Close();
                    }

                    /// <summary>
                    /// Asserts that the files from both the top level and the nested directory come
                    /// back, in any order.
                    /// </summary>
                    [TestMethod]
                    public void ShouldReturnOnlyTopLevelFiles()
                    {
                        // Given
                        var fileSystem = new FileSystem();

                        // When
                        var files = fileSystem.EnumerateFiles(_dir, SearchOption.AllDirectories);

                        //Then
                        files.Should().BeEquivalentTo(_allFiles);
                    }

                    [TestCleanup]
                    public void Cleanup()
                    {
                        // Removes the whole tree built in Setup, including the nested directory.
                        Directory.Delete(_dir, true);
                    }
                }
            }
        }

        [TestClass]
        public class WhenCheckingIfDirectoryExists
        {
            [TestClass]
            public class AndDirectoryPathIsNull
            {
                [TestMethod]
                public void ShouldReturnFalse()
                {
                    // Given
                    var fileSystem = new FileSystem();

                    // When
                    var result = fileSystem.DirectoryExists(null);

                    // Then
                    result.Should().BeFalse();
                }
            }

            [TestClass]
            public class AndDirectoryPathIsEmpty
            {
                [TestMethod]
                public void ShouldReturnFalse()
                {
                    // Given
                    var fileSystem = new FileSystem();

                    // When
                    var result = fileSystem.DirectoryExists("");

                    // Then
                    result.Should().BeFalse();
                }
            }

            [TestClass]
            public class AndDirectoryDoesNotExist
            {
                [TestMethod]
                public void ShouldReturnFalse()
                {
                    // Given
                    var directoryPath = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
                    var fileSystem = new FileSystem();

                    // When
                    var result = fileSystem.DirectoryExists(directoryPath);

                    // Then
                    result.Should().BeFalse();
                }
            }

            [TestClass]
            public class AndDirectoryExists
            {
                private string _directoryPath;

                [TestInitialize]
                public void Setup()
                {
                    // Given
                    _directoryPath = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
                    // Creates a real, empty directory for the check. The later non-recursive
                    // delete relies on it staying empty.
                    Directory.CreateDirectory(_directoryPath);
                }

                [TestMethod]
                public void ShouldReturnTrue()
                {
                    // Given
                    var fileSystem = new FileSystem();

                    // When
                    var result = fileSystem.DirectoryExists(_directoryPath);

                    // Then
                    result.Should().BeTrue();
                }

                [TestCleanup]
                public void Cleanup()
                {
                    // A non-recursive delete is enough because nothing is written into the
                    // directory. It would throw if the directory held any entries.
                    Directory.Delete(_directoryPath);
                }
            }
        }

        [TestClass]
        public class WhenCheckingIfFileExists
        {
            [TestClass]
            public class AndFilePathIsNull
            {
                [TestMethod]
                public void ShouldReturnFalse()
                {
                    // Given
                    var fileSystem = new FileSystem();

                    // When
                    var result = fileSystem.FileExists(null);

                    // Then
                    result.Should().BeFalse();
                }
            }

            [TestClass]
            public class AndFilePathIsEmpty
            {
                [TestMethod]
                public void ShouldReturnFalse()
                {
                    // Given
                    var fileSystem = new FileSystem();

                    // When
                    var result = fileSystem.FileExists("");

                    // Then
                    result.Should().BeFalse();
                }
            }

            [TestClass]
            public class AndFileDoesNotExist
            {
                [TestMethod]
                public void ShouldReturnFalse()
                {
                    // Given
                    var filePath = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
                    var fileSystem = new FileSystem();

                    // When
                    var result = fileSystem.FileExists(filePath);

                    // Then
                    result.Should().BeFalse();
                }
            }

            [TestClass]
            public class AndFileExists
            {
                private string _filePath;

                [TestInitialize]
                public void Setup()
                {
                    // Given
                    _filePath = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
                    // The handle is closed immediately so the empty file is not left open during
                    // the existence check or the cleanup delete.
                    File.Create(_filePath).Close();
                }

                [TestMethod]
                public void ShouldReturnTrue()
                {
                    // Given
                    var fileSystem = new FileSystem();

                    // When
                    var result = fileSystem.FileExists(_filePath);

                    // Then
                    result.Should().BeTrue();
                }

                [TestCleanup]
                public void Cleanup()
                {
                    File.Delete(_filePath);
                }
            }
        }

        [TestClass]
        public class WhenGettingFileSize
        {
            [TestClass]
            public class AndFilePathIsNull
            {
                [TestMethod]
                public void ShouldThrowArgumentNullException()
                {
                    // Given
                    Func<long> getFileSize = () => new FileSystem().GetFileLength(null);

                    // Expect + When + Then
                    getFileSize.Should().Throw<ArgumentNullException>();
                }
            }

            [TestClass]
            public class AndFilePathIsNotNull
            {
                [TestClass]
                public class AndFileDoesNotExists
                {
                    [TestMethod]
                    public void ShouldThrowFileNotFoundException()
                    {
                        // Given
                        var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());

                        // A path that was never created must raise
                        // System.IO.FileNotFoundException, not return a length such as zero.
                        Func<long> getFileSize = () => new FileSystem().GetFileLength(path);

                        // Expect + When + Then
                        getFileSize.Should().Throw<FileNotFoundException>();
                    }
                }

                [TestClass]
                public class AndFileExists
                {
                    private long _expectedLength;
                    private string _filePath;

                    [TestInitialize]
                    public void Setup()
                    {
                        _filePath = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
                        // Random.Next(256) returns 0 to 255, so the length changes from run to run
                        // and can be zero. For example, 42 writes 42 bytes, and GetFileLength must
                        // return 42. The int result widens implicitly to long.
                        _expectedLength = new Random().Next(256);

                        // Creates or overwrites the file with a zero-filled array of the chosen
                        // length. Only the size matters, not the content.
                        File.WriteAllBytes(_filePath, new byte[_expectedLength]);
                    }

                    [TestMethod]
                    public void ShouldReturnFileLength()
                    {
                        // Given
                        var fileSystem = new FileSystem();

                        // When
                        var length = fileSystem.GetFileLength(_filePath);

                        // Then
                        length.Should().Be(_expectedLength);
                    }

                    [TestCleanup]
                    public void Cleanup()
                    {
                        File.Delete(_filePath);
                    }
                }
            }
        }

        [TestClass]
        public class WhenGettingLastWriteTime
        {
            [TestClass]
            public class AndFilePathIsNull
            {
                [TestMethod]
                public void ShouldThrowArgumentNullException()
                {
                    // Given
                    Func<DateTime> getLastWriteTime = () => new FileSystem().GetFileLastWriteTime(null);

                    // Expect + When + Then
                    getLastWriteTime.Should().Throw<ArgumentNullException>();
                }
            }

            [TestClass]
            public class AndFilePathIsNotNull
            {
                [TestClass]
                public class AndFileDoesNotExists
                {
                    [TestMethod]
                    public void ShouldThrowFileNotFoundException()
                    {
                        // Given
                        var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());

                        Func<DateTime> getLastWriteTime = () => new FileSystem().GetFileLastWriteTime(path);

                        // Expect + When + Then
                        getLastWriteTime.Should().Throw<FileNotFoundException>();
                    }
                }

                [TestClass]
                public class AndFileExists
                {
                    private DateTime _expectedLastWriteTime;
                    private string _filePath;

                    [TestInitialize]
                    public void Setup()
                    {
                        _filePath = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());

                        File.Create(_filePath).Close();
                        // The timestamp is fixed and far from the current time, so it cannot match
                        // the moment the file was just created by chance. A pass shows the
                        // returned value comes from the write time that was set.
                        _expectedLastWriteTime = new DateTime(2345, 6, 7, 8, 9, 10);
                        // Set after Create and Close, so no later write by the test changes the
                        // timestamp before it is read.
                        File.SetLastWriteTime(_filePath, _expectedLastWriteTime);
                    }

                    [TestMethod]
                    public void ShouldReturnFileLength()
                    {
                        // Given
                        var fileSystem = new FileSystem();

                        // When
                        var lastWriteTime = fileSystem.GetFileLastWriteTime(_filePath);

                        // Then
                        lastWriteTime.Should().Be(_expectedLastWriteTime);
                    }

                    [TestCleanup]
                    public void Cleanup()
                    {
                        File.Delete(_filePath);
                    }
                }
            }
        }

        [TestClass]
        public class WhenSavingFile
        {
            [TestClass]
            public class AndChecksumIsCorrect
            {
                [TestMethod]
                public void ShouldSucceed()
                {
                    // Given
                    var data = new byte[] { 0x00, 0x01, 0x02, 0x03, 0x04, 0x05 };

                    var fileSystem = new FileSystem();
                    // GetTempFileName creates an empty file and returns its unique path. Deleting
                    // it leaves a path with no file, so whatever is read back afterwards was
                    // written by SaveFile.
                    var tempFilePath = Path.GetTempFileName();
                    File.Delete(tempFilePath);

                    // SaveFile reads the data from this stream, which starts at position zero.
                    using (var dataStream = new MemoryStream(data))
                    {
                        try
                        {
                            // When
                            fileSystem.SaveFile(tempFilePath, dataStream, "D15AE53931880FD7B724DD7888B4B4ED");

                            // Then
                            File.ReadAllBytes(tempFilePath).Should().Equal(data);
                        }
                        finally
                        {
                            // The finally block removes the saved file even when SaveFile throws
                            // or the assertion fails.
                            File.Delete(tempFilePath);
                        }
                    }
                }
            }

            [TestClass]
            public class AndChecksumIsIncorrect
            {
                /// <summary>
                /// Setup runs before each of the two test methods, so SaveFile is called once per
                /// test. The captured exception and the target path are kept in fields for the
                /// assertions.
                /// </summary>
                private Exception _thrownException;
                private string _tempFilePath;

                [TestInitialize]
                public void Setup()
                {
                    var data = new byte[] { 0x00, 0x01, 0x02, 0x03, 0x04, 0x05 };

                    var fileSystem = new FileSystem();
                    _tempFilePath = Path.GetTempFileName();

                    // GetTempFileName has already created an empty file at this path. Deleting it
                    // keeps ShouldNotSaveFile from seeing that pre-made file, which would fail the
                    // test no matter what SaveFile did.
                    if (File.Exists(_tempFilePath))
                    {
                        File.Delete(_tempFilePath);
                    }

                    using (var dataStream = new MemoryStream(data))
                    {
                        try
                        {
                            // When
                            fileSystem.SaveFile(_tempFilePath, dataStream, "THIS-IS-WRONG-CHECKSUM");
                        }
                        catch (Exception e)
                        {
                            // Any exception is captured rather than rethrown, so the test method
                            // asserts its type. If nothing is thrown, _thrownException stays null
                            // and the NotBeNull check fails.
                            _thrownException = e;
                        }
                    }
                }

                [TestMethod]
                public void ShouldThrowChecksumMismatchException()
                {
                    _thrownException.Should().NotBeNull();
                    // BeOfType requires the exact type, so an exception derived from
                    // ChecksumMismatchException would not pass.
                    _thrownException.Should().BeOfType<ChecksumMismatchException>();
                }

                [TestMethod]
                public void ShouldNotSaveFile()
                {
                    // A checksum mismatch must leave no file at the target path. Since Setup
                    // removed the pre-created temp file, any file found here came from SaveFile.
                    File.Exists(_tempFilePath).Should().BeFalse();
                }

                [TestCleanup]
                public void Cleanup()
                {
                    // On the expected outcome there is no file, so the delete only runs if
                    // SaveFile left one behind.
                    if (File.Exists(_tempFilePath))
                    {
                        File.Delete(_tempFilePath);
                    }
                }
            }
        }

        [TestClass]
        public class WhenGettingJobManagerTempFilePath
        {
            [TestMethod]
            public void ShouldNotReturnPathToExistingFile()
            {
                // Given
                var fileSystem = new FileSystem();

                // When
                var result = fileSystem.GetJobManagerTempFilePath(true);

                // Then
                File.Exists(result).Should().BeFalse();
            }
        }
    }
}
