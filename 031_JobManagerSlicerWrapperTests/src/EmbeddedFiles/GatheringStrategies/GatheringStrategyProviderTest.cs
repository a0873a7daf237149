/*
 * Tests how GatheringStrategyProvider picks a gathering strategy from a path, a maximum file count
 * and a time, using a logger and an IFileSystem abstraction. Each nested class covers one
 * scenario. First come construction with a null dependency, then strategy selection by the entry
 * type that the mocked IFileSystem reports for the path. For a directory the count decides the
 * result: negative throws ArgumentOutOfRangeException, zero gives FullDirectoryGatheringStrategy
 * and positive gives LatestChangesDirectoryGatheringStrategy. All mocks are loose Moq mocks, so
 * any call that is not set up returns its type's default.
 */
using System;
using Common.LoggerWrapper;
using Common.Shared;
using Common.Shared.Files;
using FluentAssertions;
using JobManager.SlicerWrapper.Utils.EmbeddedFiles.GatheringStrategies;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Moq;

namespace JobManager.SlicerWrapper.Tests.EmbeddedFiles.GatheringStrategies
{
  [TestClass]
  public class GatheringStrategyProviderTest
  {
    [TestClass]
    public class WhenInitializingInstance
    {
      [TestClass]
      public class AndLoggerIsNull
      {
        /// <summary>
        /// The constructor call is wrapped in a Func so FluentAssertions can invoke it and catch
        /// the exception, instead of the exception ending the test.
        /// </summary>
        [TestMethod]
        public void ShouldThrowArgumentNullException()
        {
          // Given
          // When
          Func<GatheringStrategyProvider> func =
            () => new GatheringStrategyProvider(null, new Mock<IFileSystem>().Object);

          // Then
          func.Should().Throw<ArgumentNullException>();
        }
      }

      [TestClass]
      public class AndFileSystemIsNull
      {
        /// <summary>
        /// Same pattern as the null-logger case, with the null moved to the second argument, so
        /// each dependency is checked on its own.
        /// </summary>
        [TestMethod]
        public void ShouldThrowArgumentNullException()
        {
          // Given
          // When
          Func<GatheringStrategyProvider> func =
            () => new GatheringStrategyProvider(new Mock<ICommonLoggerWrapper>().Object, null);

          // Then
          func.Should().Throw<ArgumentNullException>();
        }
      }
    }

    [TestClass]
    public class WhenGettingGatheringStrategy
    {
      [TestClass]
      public class AndPathDoesNotExist
      {
        [TestMethod]
        public void ShouldReturnUndefinedStrategy()
        {
          // Given
          var fileSystemMock = new Mock<IFileSystem>();
          // Only the entry type is stubbed, so the NonExistent answer alone has to lead to
          // UndefinedGatheringStrategy; the count 42 plays no part in this case.
          fileSystemMock.Setup(x => x.GetFileSystemEntryType(@"C:\NON-EXISTENT"))
            .Returns(FileSystemEntryType.NonExistent);

          // When
          var gatheringStrategyProvider = new GatheringStrategyProvider(new Mock<ICommonLoggerWrapper>().Object,
            fileSystemMock.Object);

          // Then
          gatheringStrategyProvider.GetGatheringStrategy(@"C:\NON-EXISTENT", 42, DateTime.Now).Should()
            .BeOfType<UndefinedGatheringStrategy>();
        }
      }

      [TestClass]
      public class AndPathIsFile
      {
        [TestMethod]
        public void ShouldReturnSingleFileStrategy()
        {
          // Given
          var fileSystemMock = new Mock<IFileSystem>();
          fileSystemMock.Setup(x => x.GetFileSystemEntryType(@"C:\file.txt"))
            .Returns(FileSystemEntryType.File);
          // FileExists is stubbed to true alongside the File entry type, so the mock consistently
          // describes a file that exists.
          fileSystemMock.Setup(x => x.FileExists(@"C:\file.txt")).Returns(true);

          // When
          var gatheringStrategyProvider = new GatheringStrategyProvider(new Mock<ICommonLoggerWrapper>().Object,
            fileSystemMock.Object);

          // Then
          gatheringStrategyProvider.GetGatheringStrategy(@"C:\file.txt", 42, DateTime.Now).Should()
            .BeOfType<SingleFileGatheringStrategy>();
        }
      }

      [TestClass]
      public class AndPathIsDirectory
      {
        [TestClass]
        public class AndMaxFileCountIsNegative
        {
          [TestMethod]
          public void ShouldThrowArgumentOutOfRangeException()
          {
            // Given
            const string path = @"C:\SWORDFISH";

            // DirectoryExists is not set up here, so the loose mock answers false; the test still
            // expects ArgumentOutOfRangeException for the count of -42.
            var fileSystemMock = new Mock<IFileSystem>();
            fileSystemMock.Setup(x => x.GetFileSystemEntryType(path))
              .Returns(FileSystemEntryType.Directory);

            var strategyProvider = new GatheringStrategyProvider(new Mock<ICommonLoggerWrapper>().Object, fileSystemMock.Object);

            // When
            Action action = () => strategyProvider.GetGatheringStrategy(path, -42, DateTime.Now);

            // Then
            action.Should().Throw<ArgumentOutOfRangeException>();
          }
        }

        [TestClass]
        public class AndMaxFileCountIsZero
        {
          [TestMethod]
          public void ShouldReturnFullDirectoryStrategy()
          {
            // Given
            const string path = @"C:\SWORDFISH";

            var fileSystemMock = new Mock<IFileSystem>();
            // DirectoryExists is stubbed to true as well as the entry type, so zero is tested
            // against a directory the mock reports as existing; zero is the boundary that selects
            // the full-directory strategy.
            fileSystemMock.Setup(x => x.DirectoryExists(path)).Returns(true);
            fileSystemMock.Setup(x => x.GetFileSystemEntryType(path))
              .Returns(FileSystemEntryType.Directory);

            // When
            var gatheringStrategyProvider = new GatheringStrategyProvider(new Mock<ICommonLoggerWrapper>().Object,
              fileSystemMock.Object);

            // Then
            gatheringStrategyProvider.GetGatheringStrategy(path, 0, DateTime.Now).Should()
              .BeOfType<FullDirectoryGatheringStrategy>();
          }
        }

        [TestClass]
        public class AndMaxFileCountIsGreaterThanZero
        {
          [TestMethod]
          public void ShouldReturnLatestChangesStrategy()
          {
            // Given
            const string path = @"C:\SWORDFISH";

            var fileSystemMock = new Mock<IFileSystem>();
            // Same setup as the zero case, with only the count changed to 1, the smallest value
            // that selects the latest-changes strategy instead.
            fileSystemMock.Setup(x => x.DirectoryExists(path)).Returns(true);
            fileSystemMock.Setup(x => x.GetFileSystemEntryType(path))
              .Returns(FileSystemEntryType.Directory);

            // When
            var gatheringStrategyProvider = new GatheringStrategyProvider(new Mock<ICommonLoggerWrapper>().Object,
              fileSystemMock.Object);

            // Then
            gatheringStrategyProvider.GetGatheringStrategy(path, 1, DateTime.Now).Should()
              .BeOfType<LatestChangesDirectoryGatheringStrategy>();
          }
        }
      }
    }
  }
}
