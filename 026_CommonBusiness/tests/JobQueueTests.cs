using System;
using System.ComponentModel;
using System.Threading;
using Common.Business.Interfaces.Managers;
using Common.Business.Managers;
using Common.JobManagerClient;
using Common.JobManagerClient.Interfaces;
using Common.Services;
using Common.Services.Interfaces;
using Common.Services.Interfaces.Errors;
using FluentAssertions;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Moq;

namespace Common.Business.Tests
{
    [TestClass]
    public class JobQueueTests
    {
        /// <summary>
        /// The printer has homed (Ready) and the queue's current job is Ready: the queue plays it
        /// through the command manager's button event.
        /// </summary>
        [TestMethod]
        public void UpdateCurrentJob_InReadyWithAReadyJob_PlaysItThroughTheButtonEvent()
        {
            var application = new Mock<IApplicationManager>();
            application.Setup(a => a.State).Returns(ApplicationState.ReadyToPrint);
            application.Setup(a => a.CallPrinterStatePoll(It.IsAny<Func<IPrinterState>>())).Returns(new PrinterState { SystemState = "Ready" });
            var played = new ManualResetEventSlim();
            application.Setup(a => a.GlobalButtonEvent(ButtonAction.PlayPrinting, "")).Callback(() => played.Set());
            var commands = OperationTests.CreateCommandManager(application.Object);
            // The worker ends the Job Manager poll before its first round.
            var worker = new BackgroundWorker { WorkerSupportsCancellation = true };
            worker.DoWork += (s, e) => worker.CancelAsync();
            var queue = new JobQueueManager(commands, Mock.Of<IErrorHandler>(), null, null, null, worker,
                new JobQueueState { CurrentJob = Mock.Of<IJobData>(j => j.JobStatus == "Ready") });

            queue.UpdateCurrentJob(false);

            played.Wait(TimeSpan.FromSeconds(30)).Should().BeTrue();
        }
    }
}
