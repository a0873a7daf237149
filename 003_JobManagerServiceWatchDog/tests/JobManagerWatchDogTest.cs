using System;
using System.Collections.Specialized;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using Common.LoggerWrapper;
using FluentAssertions;
using JobManager.Logic.Interfaces;
using JobManager.Logic.Utils.Mutexes;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Moq;

namespace JobManager.Service.WatchDog.Tests
{
    [TestClass]
    public class JobManagerWatchDogTest
    {
        private readonly Mock<IJobManagerWatchDogUtils> _utils = new Mock<IJobManagerWatchDogUtils>();
        private readonly Mock<IMutexManagementService> _mutexes = new Mock<IMutexManagementService>();
        private readonly Mock<IJobManagerExecutableInfoProvider> _executable = new Mock<IJobManagerExecutableInfoProvider>();

        [TestInitialize]
        public void Setup()
        {
            _executable.Setup(x => x.GetAssemblyPath()).Returns("/bin/sleep");
            _utils.Setup(x => x.FileExist("/bin/sleep")).Returns(true);
        }

        private JobManagerWatchDog CreateWatchDog(IJobManagerLauncher launcher)
        {
            var settings = new NameValueCollection
            {
                { ConfigurationConstants.CheckJobManagerCommunicationIntervalInMiliseconds, "50" },
                { ConfigurationConstants.CheckJobManagerMemoryIntervalInMiliseconds, "50" },
                { ConfigurationConstants.JobManageIPToCheckCommunicationWith, "127.0.0.1" },
                { ConfigurationConstants.LoggerFolder, Path.GetTempPath() },
                { ConfigurationConstants.LoggerFileName, "JobManager.WatchDog.Tests.txt" }
            };
            return new JobManagerWatchDog(new Mock<ICommonLoggerWrapper>().Object, new ConfigurationWrapper(settings), _executable.Object, launcher,
                _utils.Object, new ProcessInvoker(), _mutexes.Object, new ThreadInvoker());
        }

        [TestMethod]
        public void MissingJobManager_IsLaunched_AndRelaunchedWithRestartArgumentAfterItExits()
        {
            var launcher = new JobManagerLauncher(_executable.Object, new ProcessInvoker(), new Mock<ICommonLoggerWrapper>().Object);
            var watchDog = CreateWatchDog(launcher);

            watchDog.StartService().Should().BeTrue();
            // sleep without an operand exits at once, so the watch dog has to start it again.
            var relaunched = SpinWait.SpinUntil(() => launcher.GetLastLaunchedProcess()?.StartInfo.Arguments.StartsWith("/JM_restart_") == true, 30000);
            watchDog.StopService();

            relaunched.Should().BeTrue();
            launcher.GetLastLaunchedProcess().StartInfo.FileName.Should().Be("/bin/sleep");
        }

        [TestMethod]
        public void JobManagerThatDoesNotAnswer_IsKilledAndRelaunched()
        {
            var process = Process.Start(new ProcessStartInfo("/bin/sleep", "30") { UseShellExecute = false });
            var launcher = new Mock<IJobManagerLauncher>();
            launcher.Setup(x => x.GetLastLaunchedProcess()).Returns(process);
            _utils.Setup(x => x.CreatePrinterService("127.0.0.1")).Returns(new Mock<IPrinterService>().Object);
            var watchDog = CreateWatchDog(launcher.Object);

            watchDog.StartService();
            var relaunched = SpinWait.SpinUntil(() => launcher.Invocations.Any(x => x.Method.Name == nameof(IJobManagerLauncher.LaunchJobManager)), 30000);
            watchDog.StopService();

            relaunched.Should().BeTrue();
            process.HasExited.Should().BeTrue();
            launcher.Verify(x => x.LaunchJobManager(It.Is<string>(a => a.StartsWith("/JM_restart_"))), Times.AtLeastOnce());
        }

        [TestMethod]
        public void NothingIsLaunched_WhenTheExecutableIsMissingOrAnotherProcessHoldsTheJobManagerMutex()
        {
            var launcher = new Mock<IJobManagerLauncher>();
            _utils.Setup(x => x.FileExist("/bin/sleep")).Returns(false);
            CreateWatchDog(launcher.Object).StartService().Should().BeFalse();

            _utils.Setup(x => x.FileExist("/bin/sleep")).Returns(true);
            _mutexes.Setup(x => x.GetMutexOwner(Common.Shared.Constants.JobManagerMutexName)).Returns(MutexOwnership.NotOur);
            var watchDog = CreateWatchDog(launcher.Object);
            watchDog.StartService().Should().BeTrue();
            Thread.Sleep(300);
            watchDog.StopService();

            launcher.Verify(x => x.LaunchJobManager(It.IsAny<string>()), Times.Never());
        }
    }
}
