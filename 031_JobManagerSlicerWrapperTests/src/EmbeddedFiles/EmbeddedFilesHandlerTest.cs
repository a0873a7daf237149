/*
 * Checks EmbeddedFilesHandler using Moq mocks for its two dependencies. The registry service
 * supplies a root folder, and the handler's folder properties are expected to be built from that
 * root. The gathering strategy provider supplies the file list that GatherPrinterFiles turns into
 * entries in a dictionary the caller owns. Construction tests read every property once in a shared
 * setup and assert one value per test. The gathering tests cover rejection of a negative count and
 * the mapping of each gathered path to a zip-relative entry.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using FluentAssertions;
using JobManager.SlicerWrapper.Utils;
using JobManager.SlicerWrapper.Utils.EmbeddedFiles;
using JobManager.SlicerWrapper.Utils.EmbeddedFiles.GatheringStrategies;
using JobManager.SlicerWrapper.Utils.Registry;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Moq;

namespace JobManager.SlicerWrapper.Tests.EmbeddedFiles
{
    [TestClass]
    public class EmbeddedFilesHandlerTest
    {
        [TestClass]
        public class WhenInitializingInstance
        {
            /// <summary>
            /// These fields hold what the handler under test reports, while the matching _expected
            /// fields hold values the test computes on its own from the same root.
            /// </summary>
            private string _embeddedConfigFolder;
            private string _embeddedJobsConfigBackupToCopy;
            private string _embeddedLogsFolder;
            private string _embeddedRootFolder;
            private string _expectedEmbeddedConfigFolder;
            private string _expectedEmbeddedJobsConfigBackupToCopy;
            private string _expectedEmbeddedLogsFolder;
            private string _expectedEmbeddedRootFolder;
            private string _expectedTempSupportFileFolder;
            private string _tempSupportFileFolder;

            /// <summary>
            /// MSTest runs this before every test method, so each test gets a fresh GUID root and a
            /// fresh handler.
            /// </summary>
            [TestInitialize]
            public void Setup()
            {
                // A random root means the expected paths can only match if the handler takes its
                // root from the registry service's return value.
                _expectedEmbeddedRootFolder = Guid.NewGuid().ToString();

                // Config and log folders sit directly under the root, and the backup path sits
                // under the config folder, e.g. root R gives Path.Combine(R, "Configs",
                // "JobsConfigParametersBackup").
                _expectedEmbeddedConfigFolder = Path.Combine(_expectedEmbeddedRootFolder, "Configs");
                _expectedEmbeddedLogsFolder = Path.Combine(_expectedEmbeddedRootFolder, "Log");
                _expectedEmbeddedJobsConfigBackupToCopy =
                    Path.Combine(_expectedEmbeddedConfigFolder, "JobsConfigParametersBackup");
                // Unlike the other folders, this one is expected under the system temp path and
                // does not depend on the registry root at all.
                _expectedTempSupportFileFolder = Path.Combine(Path.GetTempPath(), "JM_SUPPORT_FILES");

                // The provider mock needs no setup here; construction only needs a non-null
                // instance.
                var gatheringStrategyProviderMock = new Mock<IGatheringStrategyProvider>();
                var registryServiceMock = new Mock<IRegistryService>();
                registryServiceMock.Setup(x => x.GetEmbeddedRootDirectoryPath()).Returns(_expectedEmbeddedRootFolder);
                var sut = new EmbeddedFilesHandler(gatheringStrategyProviderMock.Object, registryServiceMock.Object);

                // Every property is captured from this single construction, so each test method
                // asserts on the same handler's values.
                _embeddedRootFolder = sut.EmbeddedRootFolder;
                _embeddedConfigFolder = sut.EmbeddedConfigFolder;
                _embeddedLogsFolder = sut.EmbeddedLogsFolder;
                _embeddedJobsConfigBackupToCopy = sut.EmbeddedJobsConfigBackupToCopy;
                _tempSupportFileFolder = sut.TempSupportFileFolder;
            }

            [TestMethod]
            public void ShouldSetEmbeddedRootFolder()
            {
                // Arrange
                // Act
                // Assert
                _embeddedRootFolder.Should().Be(_expectedEmbeddedRootFolder);
            }

            [TestMethod]
            public void ShouldSetEmbeddedConfigFolder()
            {
                // Arrange
                // Act
                // Assert
                _embeddedConfigFolder.Should().Be(_expectedEmbeddedConfigFolder);
            }

            [TestMethod]
            public void ShouldSetEmbeddedLogsFolder()
            {
                // Arrange
                // Act
                // Assert
                _embeddedLogsFolder.Should().Be(_expectedEmbeddedLogsFolder);
            }

            [TestMethod]
            public void ShouldSetEmbeddedJobsConfigBackupToCopy()
            {
                // Arrange
                // Act
                // Assert
                _embeddedJobsConfigBackupToCopy.Should().Be(_expectedEmbeddedJobsConfigBackupToCopy);
            }

            [TestMethod]
            public void ShouldSetTempSupportFileFolder()
            {
                // Arrange
                // Act
                // Assert
                _tempSupportFileFolder.Should().Be(_expectedTempSupportFileFolder);
            }

            /// <summary>
            /// Each null dependency is expected to make the constructor itself throw.
            /// </summary>
            [TestClass]
            public class AndGatheringStrategyProviderIsNull
            {
                [TestMethod]
                public void ShouldThrowArgumentNullException()
                {
                    // Arrange
                    // Act & Assert
                    Func<EmbeddedFilesHandler> act = () =>
                        new EmbeddedFilesHandler(null, new Mock<IRegistryService>().Object);
                    act.Should().Throw<ArgumentNullException>();
                }
            }

            [TestClass]
            public class AndRegistryServiceIsNull
            {
                [TestMethod]
                public void ShouldThrowArgumentNullException()
                {
                    // Arrange
                    // Act & Assert
                    Func<EmbeddedFilesHandler> act = () =>
                        new EmbeddedFilesHandler(new Mock<IGatheringStrategyProvider>().Object, null);
                    act.Should().Throw<ArgumentNullException>();
                }
            }
        }

        [TestClass]
        public class WhenGatheringPrinterFiles
        {
            /// <summary>
            /// This is public static so the nested test classes can call it unqualified, and its
            /// fixed root lets a handler be built for tests that do not care about folder paths.
            /// </summary>
            public static Mock<IRegistryService> CreateRegistryServiceMock()
            {
                var mock = new Mock<IRegistryService>();
                mock.Setup(x => x.GetEmbeddedRootDirectoryPath()).Returns(@"C:\BRISAVIA_J750");
                return mock;
            }

            [TestClass]
            public class AndMaxFileCountIsLessThanZero
            {
                [TestMethod]
                public void ShouldThrowArgumentOutOfRangeException()
                {
                    // Arrange
                    var handler = new EmbeddedFilesHandler(new Mock<IGatheringStrategyProvider>().Object,
                        CreateRegistryServiceMock().Object);

                    // Act & Assert
                    Action act = () => handler.GatherPrinterFiles(null, null, "other_embedded_files", -1, 0);
                    // Both the path and the dictionary are null here, so the test passes only if
                    // the negative count is rejected before those arguments are used.
                    act.Should().Throw<ArgumentOutOfRangeException>();
                }
            }

            [TestMethod]
            public void ShouldAddFilesToDictionary()
            {
                // Arrange
                var rnd = new Random();
                // This unique folder name serves only as an argument the mock setup matches on;
                // the test creates nothing on disk.
                var fsPath = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
                var zipPath = Guid.NewGuid().ToString();
                // Random.Next excludes its upper bound, so the count is 1 to 99, and the same
                // value is also the number of gathered files.
                var maxFileCount = rnd.Next(1, 100);
                var pathsToFiles = Enumerable.Range(1, maxFileCount).Select(x => Path.Combine(fsPath, $"file{x}.dat"))
                    .ToArray();
                // The raw value is 0 to 1599999999 seconds, and its DateTime form is what the
                // provider setup below expects to receive.
                var rawTimestamp = (ulong) rnd.Next(0, 1600000000);
                var timestamp = rawTimestamp.FromUnixTimestamp();

                var fileGathererMock = new Mock<IGatheringStrategy>();
                fileGathererMock.Setup(x => x.GetFiles()).Returns(pathsToFiles);

                var strategyProvider = new Mock<IGatheringStrategyProvider>();
                // Moq matches these arguments by equality, including the converted timestamp. On
                // any mismatch the loose mock returns null instead of the configured strategy.
                strategyProvider.Setup(x => x.GetGatheringStrategy(fsPath, maxFileCount, timestamp))
                    .Returns(fileGathererMock.Object);
                var handler = new EmbeddedFilesHandler(strategyProvider.Object, CreateRegistryServiceMock().Object);

                // The handler fills this dictionary in place; only its values are checked, never
                // its keys.
                var outputDict = new Dictionary<string, string>();

                // Act
                handler.GatherPrinterFiles(fsPath, outputDict, zipPath, maxFileCount, rawTimestamp);

                // Assert
                var expectedValues = pathsToFiles.Select(x => Path.Combine(zipPath, Path.GetFileName(x) ?? ""))
                    .ToArray();
                // Each value must be the bare file name under zipPath, e.g. fsPath/file3.dat
                // becomes Path.Combine(zipPath, "file3.dat"). BeEquivalentTo ignores order.
                outputDict.Values.Should().BeEquivalentTo(expectedValues);
            }
        }
    }
}
