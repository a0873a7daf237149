/*
 * Tests RegistryService, which finds the embedded root folder through an IRegistryProvider and
 * reports the outcome through ICommonLoggerWrapper. Constructor tests check that each missing
 * dependency is named in its ArgumentNullException. Lookup tests fix the exact registry key the
 * service enumerates. They cover two paths: a fixed default path with an error log when no child
 * key is returned, and a folder built from the child key name with an info log when one is.
 */
using System;
using System.Linq.Expressions;
using FluentAssertions;
using JobManager.SlicerWrapper.Utils.Registry;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Moq;
using Common.LoggerWrapper;
using Common.Shared.Registry;

namespace JobManager.SlicerWrapper.Tests.Registry
{
    [TestClass]
    public class RegistryServiceTest
    {
        [TestClass]
        public class WhenCreatingInstance
        {
            [TestClass]
            public class AndLoggerIsNotProvided
            {
                [TestMethod]
                public void ShouldThrow()
                {
                    // Arrange
                    // Act & Assert
                    Func<IRegistryService> act = () => new RegistryService(null, new Mock<IRegistryProvider>().Object);
                    // ParamName must equal the constructor's parameter name exactly, so renaming
                    // that parameter makes this test fail.
                    act.Should().Throw<ArgumentNullException>().Where(x => x.ParamName == "logger");
                }
            }

            [TestClass]
            public class AndRegistryProviderIsNotProvided
            {
                [TestMethod]
                public void ShouldThrow()
                {
                    // Arrange
                    // Act & Assert
                    Func<IRegistryService> act = () => new RegistryService(new Mock<ICommonLoggerWrapper>().Object, null);
                    act.Should().Throw<ArgumentNullException>().Where(x => x.ParamName == "registryProvider");
                }
            }

            [TestClass]
            public class AndAllArgumentsAreProvided
            {
                [TestMethod]
                public void ShouldThrow()
                {
                    // Arrange
                    // Act & Assert
                    Func<IRegistryService> act = () =>
                        new RegistryService(new Mock<ICommonLoggerWrapper>().Object,
                            new Mock<IRegistryProvider>().Object);
                    // Both mocks are passed without setup, and the assertion requires construction
                    // to complete without an exception.
                    act.Should().NotThrow();
                }
            }
        }

        [TestClass]
        public class WhenGettingEmbeddedRootDirectory
        {
            [TestMethod]
            public void ShouldCheckCorrectRegistryKey()
            {
                // Arrange
                var registryProviderMock = new Mock<IRegistryProvider>();
                // The provider mock has no setup, so the lookup runs against Moq's default return
                // value. Verify without a Times argument passes if GetChildKeyNames was called at
                // least once with this exact key string.
                var service = new RegistryService(new Mock<ICommonLoggerWrapper>().Object,
                    registryProviderMock.Object);

                // Act
                service.GetEmbeddedRootDirectoryPath();

                // Assert
                registryProviderMock.Verify(x =>
                    x.GetChildKeyNames("HKEY_LOCAL_MACHINE\\SOFTWARE\\WOW6432Node\\Brisavia Ltd."));
            }

            [TestClass]
            public class AndRegistryKeyIsMissing
            {
                /// <summary>
                /// This must equal the default the service falls back to, and the same text is
                /// embedded in the expected error message.
                /// </summary>
                private const string DEFAULT_EMBEDDED_ROOT_PATH = "C:\\BRISAVIA_J750";

                private Mock<ICommonLoggerWrapper> _loggerMock;
                private Mock<IRegistryProvider> _registryProviderMock;
                private string _result;
                private IRegistryService _service;

                [TestInitialize]
                public void BeforeEachTest()
                {
                    // GetChildKeyNames is left unset, so the provider returns Moq's default
                    // instead of any key names, which drives the service onto its fallback path.
                    _registryProviderMock = new Mock<IRegistryProvider>();
                    _loggerMock = new Mock<ICommonLoggerWrapper>();
                    _service = new RegistryService(_loggerMock.Object, _registryProviderMock.Object);

                    // The lookup runs once per test in setup, and both tests assert on that one
                    // call's result and log output.
                    _result = _service.GetEmbeddedRootDirectoryPath();
                }

                [TestMethod]
                public void ShouldReturnDefaultPath()
                {
                    // Arrange
                    // Act
                    // Assert
                    _result.Should().Be(DEFAULT_EMBEDDED_ROOT_PATH);
                }

                /// <summary>
                /// The error message is matched verbatim, including the quoted default path.
                /// </summary>
                [TestMethod]
                public void ShouldLogError()
                {
                    // Arrange
                    // Act
                    // Assert
                    _loggerMock.Verify(x => x.Error(
                        $"Failed to read EM folder from registry, falling back to default '{DEFAULT_EMBEDDED_ROOT_PATH}'"));
                }
            }

            /// <summary>
            /// This class has the TestClass attribute, so MSTest discovers and runs its tests.
            /// </summary>
            [TestClass]
            public class AndRegistryKeyIsPresent
            {
                private Mock<ICommonLoggerWrapper> _loggerMock;
                private string _expectedResult;
                private string _result;

                [TestInitialize]
                public void BeforeEachTest()
                {
                    // A GUID child key name keeps the expected path unique to this run, and
                    // Path.Combine places it directly under the C: drive root.
                    var embeddedRootDirectory = Guid.NewGuid().ToString();
                    // The expected path is built from a fresh GUID that the mock also returns.
                    _expectedResult = System.IO.Path.Combine("C:\\", embeddedRootDirectory);
                    _loggerMock = new Mock<ICommonLoggerWrapper>();
                    var registryProviderMock = new Mock<IRegistryProvider>();
                    // Only this exact key is set up, and the one-element array is the child key
                    // list the service builds the folder from.
                    registryProviderMock.Setup(x =>
                            x.GetChildKeyNames("HKEY_LOCAL_MACHINE\\SOFTWARE\\WOW6432Node\\Brisavia Ltd."))
                        .Returns(new[] {embeddedRootDirectory});

                    var service = new RegistryService(_loggerMock.Object,
                        registryProviderMock.Object);

                    _result = service.GetEmbeddedRootDirectoryPath();
                }

                [TestMethod]
                public void ShouldReturnCorrectPath()
                {
                    // Arrange
                    // Act
                    // Assert
                    _result.Should().Be(_expectedResult);
                }

                /// <summary>
                /// The info message embeds the returned path, so this also checks that the logged
                /// path and the returned path agree.
                /// </summary>
                [TestMethod]
                public void ShouldLogThePath()
                {
                    // Arrange
                    // Act
                    // Assert
                    _loggerMock.Verify(x => x.Info(
                        $"Embedded root folder has been read from Windows Registry: '{_result}'"));
                }
            }
        }
    }
}
