/*
 * Drives the print state machine's states one at a time against a mocked state machine, print
 * manager and maintenance manager. Each test checks the transitions and maintenance calls a state
 * makes on Enter or when a property changes. The initializer puts both the print manager and its
 * printer in in-job maintenance, and tests override these setups where they need another state.
 * States react to PropertyChanged events raised on the mocks, so each test changes a setup before
 * raising the event that reports it.
 */
using System;
using System.ComponentModel;
using System.Threading;
using System.Threading.Tasks;
using Common.Business.Interfaces.Factories;
using Common.Business.Interfaces.Managers;
using Common.Business.Interfaces.Operations;
using Common.Business.Interfaces.StateMachines;
using Common.Business.Interfaces.Sync;
using Common.Business.StateMachines.States;
using Common.Hardware;
using Common.Hardware.Interfaces.Printer;
using Common.Services;
using Common.Services.Interfaces.Errors;
using FluentAssertions;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Moq;

namespace Common.Business.Tests
{
    /// <summary>
    /// A paused job and the end of a job: the print manager reports InJobMaintenance and the
    /// printer is in in-job maintenance (what the print manager sets when the printer stops for a
    /// pause or for the post-print sequence); a cancelled job.
    /// </summary>
    [TestClass]
    public class PrintStateTests
    {
        /// <summary>
        /// MSTest creates a new class instance for each test, so each test gets fresh mocks.
        /// </summary>
        private readonly Mock<IStateMachine> _stateMachine = new Mock<IStateMachine>();
        private readonly Mock<IPrintManager> _printManager = new Mock<IPrintManager>();

        [TestInitialize]
        public void InInJobMaintenance()
        {
            _printManager.Setup(p => p.Status).Returns(PrintManagerStatus.InJobMaintenance);
            _printManager.Setup(p => p.Printer).Returns(Mock.Of<IPrinter>(p => p.Status == PrinterStatus.InJobMaintenance));
        }

        [TestMethod]
        public void Resuming_APausedJob_GoesBackThroughPrePrint()
        {
            _printManager.Setup(p => p.JobInProgress).Returns(true);

            // With a job in progress, entering Resuming moves straight to PrePrint.
            new ResumingState(_stateMachine.Object, Mock.Of<IOperationFactory>(), _printManager.Object, Mock.Of<IErrorHandler>()).Enter();

            _stateMachine.Verify(s => s.ChangeState(ApplicationState.PrePrint, null, false));
        }

        [TestMethod]
        public void Printing_ACancelWhilePrinting_GoesToPostPrint()
        {
            // The change to PostPrint may arrive on another thread, so the test waits on an event
            // instead of verifying at once.
            var postPrint = new ManualResetEventSlim();
            // The callback fires only for this exact call, with the last argument true.
            _stateMachine.Setup(s => s.ChangeState(ApplicationState.PostPrint, null, true)).Callback(postPrint.Set);
            new PrintingState(_stateMachine.Object, Mock.Of<IOperationFactory>(), _printManager.Object, Mock.Of<IErrorHandler>()).Enter();

            // What the print manager sets when a job is cancelled.
            _printManager.Setup(p => p.Status).Returns(PrintManagerStatus.Cancelling);
            // The state reads the new Status when it is notified, so the setup must change before
            // the event is raised.
            _printManager.Raise(p => p.PropertyChanged += null, new PropertyChangedEventArgs("Status"));

            // Wait returns false after 30 seconds if the transition never came.
            postPrint.Wait(30000).Should().BeTrue();
        }

        [TestMethod]
        public void PostPrint_RunsThePostPrintSequence_OnceThePrinterIsInInJobMaintenance()
        {
            var maintenance = new Mock<IMaintenanceManager>();
            maintenance.Setup(m => m.PostPrintSequence).Returns(Mock.Of<IOperationSequence>(s => s.UniqueName == "Post Print"));
            // A real object, because a plain mock returns null for an object-typed member.
            maintenance.Setup(m => m.SequenceCreationLock).Returns(new object());
            // A completed task, so the state can carry on as if the printer had entered in-job
            // maintenance.
            _printManager.Setup(p => p.EnterInJobMaintenance(false)).Returns(Task.FromResult(true));

            new PostPrintState(_stateMachine.Object, Mock.Of<IOperationFactory>(), _printManager.Object, maintenance.Object, Mock.Of<IErrorHandler>()).Enter();

            maintenance.Verify(m => m.PrepareForMaintenance("Post Print", false, -99, true));
        }

        [TestMethod]
        public void PrePrint_WhenThePrePrintSequenceIsCancelledByAnError_RunsItAgainOnTheNextReadyToPrint()
        {
            var maintenance = new Mock<IMaintenanceManager>();
            maintenance.Setup(m => m.PrePrintSequence).Returns(Mock.Of<IOperationSequence>(s => s.UniqueName == "Pre Print"));
            maintenance.Setup(m => m.SequenceCreationLock).Returns(new object());
            var stateChanger = new Mock<ICentralStateChanger>();
            // Runs dispatched work inline on the test thread, so every handler has finished by the
            // time Raise returns.
            stateChanger.Setup(c => c.Dispatch(It.IsAny<EventHandler>(), It.IsAny<object>(), It.IsAny<EventArgs>()))
                .Callback<EventHandler, object, EventArgs>((work, sender, args) => work(sender, args)).Returns(true);
            _printManager.Setup(p => p.Status).Returns(PrintManagerStatus.ReadyToPrint);
            // With the printer idle and the print manager ready, the first Status notification
            // starts the pre-print sequence.
            _printManager.Setup(p => p.Printer).Returns(Mock.Of<IPrinter>(p => p.Status == PrinterStatus.Idle));
            _printManager.Setup(p => p.EnterInJobMaintenance(false)).Returns(Task.FromResult(true));
            new PrePrintState(_stateMachine.Object, Mock.Of<IOperationFactory>(), _printManager.Object, maintenance.Object, Mock.Of<IErrorHandler>(), stateChanger.Object).Enter();

            _printManager.Raise(p => p.PropertyChanged += null, new PropertyChangedEventArgs("Status"));
            // The sequence ends, cancelled by an error that has since been handled.
            maintenance.Setup(m => m.CancelledByError).Returns(true);
            // The end of the sequence is signalled through InMaintenance while CancelledByError
            // reads true.
            maintenance.Raise(m => m.PropertyChanged += null, new PropertyChangedEventArgs("InMaintenance"));
            maintenance.Setup(m => m.CancelledByError).Returns(false);
            // With the error cleared, the next ready notification must start the sequence again.
            _printManager.Raise(p => p.PropertyChanged += null, new PropertyChangedEventArgs("Status"));

            // Exactly two starts: the first run and the rerun after the cancellation.
            maintenance.Verify(m => m.PrepareForMaintenance("Pre Print", false, -99, true), Times.Exactly(2));
        }
    }
}
