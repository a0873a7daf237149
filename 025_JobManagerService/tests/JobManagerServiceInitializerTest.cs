/*
 * Checks that the service initializer turns its failures into fatal log entries instead of
 * exceptions. It does so against mocks of the configuration, the databases path helper and the
 * logger. The same initializer serves every step, so the throwing setup added midway affects only
 * the calls after it.
 */
using System;
using System.Collections.Specialized;
using Common.LoggerWrapper;
using Common.Shared;
using Common.Shared.Settings;
using FluentAssertions;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Moq;

namespace JobManager.Service.Tests
{
    [TestClass]
    public class JobManagerServiceInitializerTest
    {
        [TestMethod]
        public void Initializer_LogsItsFailures_InsteadOfThrowing()
        {
            var configuration = new Mock<IConfigurationWrapper>();
            configuration.Setup(x => x.AppSettings).Returns(new NameValueCollection { { "StudioDataFolder", "StudioData" } });
            var paths = new Mock<IDatabasesPathHelper>();
            var logger = new Mock<ICommonLoggerWrapper>();
            var initializer = new JobManagerServiceInitializer(configuration.Object, paths.Object, logger.Object);

            // The path helper mock still answers with its defaults here, and initialization
            // reports success.
            initializer.InitializeParametersDatabase().Should().BeTrue();

            // From here the path lookup throws, so the method must return false and pass that
            // exception to Fatal.
            paths.Setup(x => x.GetPolyJetServerDatabasePath("StudioDataFolder")).Throws(new UnauthorizedAccessException());
            initializer.InitializeParametersDatabase().Should().BeFalse();
            logger.Verify(x => x.Fatal("Failed to initialize parameters database:", It.IsAny<UnauthorizedAccessException>()));

            // No LoggerFolder setting: the log path cannot be built.
            initializer.Invoking(x => x.InitializeLoggerParameters()).Should().NotThrow();
            // The failure must be logged as an ArgumentNullException.
            logger.Verify(x => x.Fatal("Failed to initialize logger parameters:", It.IsAny<ArgumentNullException>()));
        }
    }
}
