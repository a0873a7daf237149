using System;
using System.Linq;
using FluentAssertions;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Moq;
using System.IO;
using Common.LoggerWrapper;
using Common.Shared;
using JobManager.SlicerWrapper.Utils.EmbeddedFiles.GatheringStrategies;

namespace JobManager.SlicerWrapper.Tests.EmbeddedFiles.GatheringStrategies
{
    [TestClass]
    public class SingleFileGatheringStrategyTest
    {
        [TestClass]
        public class WhenInitializingInstance
        {
            [TestClass]
            public class AndBasePathIsNull
            {
                [TestMethod]
                public void ShouldThrowArgumentException()
                {
                    // Act
                    Action act = () => new SingleFileGatheringStrategy(null, new Mock<ICommonLoggerWrapper>().Object, new Mock<IFileSystem>().Object);

                    // Assert
                    act.Should().Throw<ArgumentException>();
                }
            }

            [TestClass]
            public class AndBasePathIsEmpty
            {
                [TestMethod]
                public void ShouldThrowArgumentException()
                {
                    // Act
                    Action act = () => new SingleFileGatheringStrategy("", new Mock<ICommonLoggerWrapper>().Object, new Mock<IFileSystem>().Object);

                    // Assert
                    act.Should().Throw<ArgumentException>();
                }
            }

            [TestClass]
            public class AndFileDoesNotExist
            {
                [TestMethod]
                public void ShouldThrowFileNotFoundException()
                {
                    // Arrange
                    var fsMock = new Mock<IFileSystem>();
                    fsMock.Setup(x => x.FileExists(It.IsAny<string>()))
                         .Returns(false);

                    // Act
                    Action act = () => new SingleFileGatheringStrategy("million-dollars-in-my.pocket",
                        new Mock<ICommonLoggerWrapper>().Object, fsMock.Object);

                    // Assert
                    act.Should().Throw<FileNotFoundException>();
                }
            }

            [TestClass]
            public class AndLoggerIsNull
            {
                [TestMethod]
                public void ShouldThrowArgumentNullException()
                {
                    // Act
                    Action act = () => new SingleFileGatheringStrategy(@"C:\PASSWORDS", null, new Mock<IFileSystem>().Object);

                    // Assert
                    act.Should().Throw<ArgumentNullException>();
                }
            }

            [TestClass]
            public class AndFileSystemProviderIsNull
            {
                [TestMethod]
                public void ShouldThrowArgumentNullException()
                {
                    // Act
                    Action act = () => new SingleFileGatheringStrategy(@"C:\PASSWORDS", new Mock<ICommonLoggerWrapper>().Object, null);
                    
                    // Assert
                    act.Should().Throw<ArgumentNullException>();
                }
            }
        }

        [TestClass]
        public class WhenGettingFiles
        {
            [TestClass]
            public class AndExtensionIsExe
            {
                private const string FILE_NAME = "WhAtEvEr.ExE";

                private Mock<ICommonLoggerWrapper> _loggerMock;
                private string[] _result;
                [TestInitialize]
                public void Setup()
                {
                    // Arrange
                    var fm = new Mock<IFileSystem>();
                    fm.Setup(x => x.FileExists(It.IsAny<string>()))
                      .Returns(true);

                    _loggerMock = new Mock<ICommonLoggerWrapper>();
                    var target = new SingleFileGatheringStrategy(FILE_NAME, _loggerMock.Object, fm.Object);

                    // Act
                    _result = target.GetFiles().ToArray();
                }

                [TestMethod]
                public void ShouldReturnEmptyCollection()
                {
                    // Assert
                    _result.Should().BeEmpty();
                }

                [TestMethod]
                public void ShouldLogMessage()
                {
                    // Assert
                    _loggerMock.Verify(x => x.Info(string.Format("Skipped gathering file '{0}' because it has '.exe' extension.", FILE_NAME)));
                }
            }

            [TestClass]
            public class AndExtensionIsNotExe
            {
                private string _fileName;
                private Mock<ICommonLoggerWrapper> _loggerMock;
                private string[] _result;
                [TestInitialize]
                public void Setup()
                {
                    // Arrange
                    _loggerMock = new Mock<ICommonLoggerWrapper>();

                    var fo = new Mock<IFileSystem>();
                    fo.Setup(x => x.FileExists(It.IsAny<string>()))
                        .Returns(true);

                    _fileName = Guid.NewGuid().ToString();
                    var target = new SingleFileGatheringStrategy(_fileName, _loggerMock.Object, fo.Object);

                    // Act
                    _result = target.GetFiles().ToArray();
                }

                [TestMethod]
                public void ShouldReturnOneElement()
                {
                    // Assert
                    _result.Should().BeEquivalentTo(_fileName);
                }

                [TestMethod]
                public void ShouldLogMessage()
                {
                    // Assert
                    _loggerMock.Verify(x => x.Info(string.Format("Gathering file '{0}'.", _fileName)));
                }

            }
        }

    }
}
