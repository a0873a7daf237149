/*
 * Tests the alert manager alone and together with the error manager, over a mocked printer whose
 * error table holds the six codes declared below. The initializer builds a fresh AlertManager for
 * each test. Error-manager tests build an ErrorManager over that same instance, so any alert the
 * error manager raises shows up in Codes. The tests treat error handling as asynchronous: they
 * poll with WaitFor before asserting, and they count the director's resume triggers in _resumes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using Common.Business.Interfaces.Factories;
using Common.Business.Interfaces.Managers;
using Common.Business.Interfaces.Operations;
using Common.Business.Interfaces.StateMachines;
using Common.Business.Interfaces.Sync;
using Common.Business.Managers;
using Common.DataAccess.Interfaces;
using Common.Hardware.Interfaces.Printer;
using Common.Services;
using Common.Services.Errors;
using Common.Services.Interfaces;
using Common.Services.Interfaces.Errors;
using Common.Business.Interfaces.Configuration.Operation;
using FluentAssertions;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Moq;
using ErrorEventArgs = Common.Services.ErrorEventArgs;

namespace Common.Business.Tests
{
    [TestClass]
    public class ErrorAndAlertTests
    {
        /// <summary>
        /// All six codes are placed in the mocked ErrorTable, so a code outside this list, such as
        /// 0x80000099 below, has no table entry.
        /// </summary>
        private const uint FwWarning = 0x80000002, Note = 0x90000003, FwError = 0x40000004, Filtered = 0x40000005;
        private const uint CycloneError = 0x48000006, MaskedError = 0x48000007;

        /// <summary>
        /// MSTest creates a new class instance for each test method, so these mocks and _resumes
        /// start fresh every time.
        /// </summary>
        private readonly Mock<IPrinter> _printer = new Mock<IPrinter>();
        private readonly Mock<IAlertSubscriber> _subscriber = new Mock<IAlertSubscriber>();
        private readonly Mock<IAlertIndicationManager> _indicator = new Mock<IAlertIndicationManager>();
        /// <summary>
        /// The director mock increments this counter with Interlocked because its callback can run
        /// on a thread other than the one the test reads it from.
        /// </summary>
        private int _resumes;
        private AlertManager _alerts;

        [TestInitialize]
        public void CreateAlertManager()
        {
            // Each entry maps a code to an Error with that same code and the text "e" followed by
            // the code in decimal.
            _printer.Setup(p => p.ErrorTable).Returns(new[] { FwWarning, Note, FwError, Filtered, CycloneError, MaskedError }
                .ToDictionary(code => code, code => new Error(code, "e" + code)));
            _printer.Setup(p => p.IsFwImageMatch).Returns(true);
            // The one subscriber and the indicator are kept as mocks so tests can verify their
            // UpdateAlerts and Clear calls.
            _alerts = new AlertManager(_printer.Object, new List<IAlertSubscriber> { _subscriber.Object }, Mock.Of<IParameterManager>(),
                Mock.Of<IErrorHandler>(), _indicator.Object);
        }

        /// <summary>
        /// Takes a new snapshot on every read, in the manager's list order; Equal checks that
        /// order, while BeEquivalentTo ignores it.
        /// </summary>
        private uint[] Codes => _alerts.CurrentAlerts.Select(a => a.Code).ToArray();

        /// <summary>
        /// The recovery list is empty, so no recovery sequence matches any code. The maintenance
        /// mock reports only Filtered as filtered and returns false for every other code.
        /// </summary>
        private ErrorManager CreateErrorManager(bool handleErrors)
        {
            var operationFactory = new Mock<IOperationFactory>();
            var director = new Mock<ITelnedexSolvatoFsm>();
            director.Setup(d => d.EnqueueTrigger(TelnedexSolvatoTriggerId.ErrorManagerResumeIdle)).Callback(() => Interlocked.Increment(ref _resumes));
            operationFactory.Setup(f => f.ErrorRecoveryList).Returns(new List<Tuple<IErrorRecoverySequenceConfiguration, IErrorRecoverySequence>>());
            return new ErrorManager(Mock.Of<IErrorHandler>(), operationFactory.Object, Mock.Of<IStateMachine>(),
                Mock.Of<IPrintManager>(p => p.Printer == _printer.Object), Mock.Of<IMaintenanceManager>(m => m.IsErrorFiltered(Filtered)),
                Mock.Of<IInJobMaintenanceManager>(), Mock.Of<IShutdownStateRepository>(), _alerts, Mock.Of<IMaintenanceOperationDataManager>(),
                handleErrors, false, Mock.Of<ICentralStateChanger>(), director.Object,
                Mock.Of<IParameterManager>(p => p.MachineConfiguration == Mock.Of<IMachineConfiguration>()), Mock.Of<IMaterialManager>());
        }

        /// <summary>
        /// Polls up to 1500 times at 20 ms, about 30 s in total. It returns silently on timeout, so
        /// the assertions that follow report the failure.
        /// </summary>
        private static void WaitFor(Func<bool> condition)
        {
            for (var i = 0; i < 1500 && !condition(); i++)
                Thread.Sleep(20);
        }

        [TestMethod]
        public void ErrorManager_AlertsWarningsAndErrors_ResetsFirmwareWarnings_AndSkipsNotesAndFilteredErrors()
        {
            var manager = CreateErrorManager(handleErrors: false);

            manager.OnError(this, new ErrorEventArgs(new ErrorData(FwWarning), new ErrorData(Note)));
            manager.OnError(this, new ErrorEventArgs(CycloneError));
            manager.OnError(this, new ErrorEventArgs(Filtered));
            WaitFor(() => Codes.Contains(CycloneError));

            Codes.Should().BeEquivalentTo(new[] { FwWarning, CycloneError });
            _printer.Verify(p => p.ResetError(FwWarning));
            _printer.Verify(p => p.ResetError(Filtered));
            // At least one update listed exactly two alerts, which is the final warning-plus-error
            // set.
            _subscriber.Verify(s => s.UpdateAlerts(It.Is<IEnumerable<IAlert>>(a => a.Count() == 2)));

            // A warning clear reaches warnings and errors alike.
            manager.ClearWarningAlert(FwWarning);
            manager.ClearWarningAlert(CycloneError);
            Codes.Should().BeEmpty();
        }

        /// <summary>
        /// A filtered code at the head of a batch must not stop the rest of the batch; Equal also
        /// shows that Filtered raised no alert of its own.
        /// </summary>
        [TestMethod]
        public void ErrorManager_FilteredCodeInABatch_StillHandlesTheCodesAfterIt()
        {
            var manager = CreateErrorManager(handleErrors: false);

            manager.OnError(this, new ErrorEventArgs(new ErrorData(Filtered), new ErrorData(CycloneError)));
            WaitFor(() => Codes.Contains(CycloneError));

            Codes.Should().Equal(CycloneError);
        }

        [TestMethod]
        public void Alerts_AreClearedOnlyBySourcesTheyAllow_AndMaskingTakesASourceAway()
        {
            // The second publish of the same code and the publish of a code missing from the table
            // add nothing, leaving FwWarning then FwError.
            _alerts.PublishAlert(FwWarning);
            _alerts.PublishAlert(FwWarning);
            _alerts.PublishAlert(0x80000099);
            _alerts.PublishAlert(FwError);
            Codes.Should().Equal(FwWarning, FwError);

            // An error alert is cleared by recovery only, unless forced.
            _alerts.ClearAlert(FwError, src: Alert.ClearSource.User);
            // Clear-all removes the warning, but the error survives both this call and the user
            // clear before it.
            _alerts.ClearAllAlerts(Alert.ClearSource.AllAlertsClear);
            Codes.Should().Equal(FwError);
            _alerts.ClearAlert(FwError, src: Alert.ClearSource.Recovery);
            Codes.Should().BeEmpty();
            // Two publishes and a clear still reset the warning only once, and the error is never
            // reset, not even when recovery clears it.
            _printer.Verify(p => p.ResetError(FwWarning), Times.Once);
            _printer.Verify(p => p.ResetError(FwError), Times.Never);

            _alerts.PublishAlert(FwError);
            // Masking from the Recovery source returns true; after that, a Recovery clear leaves
            // the alert in place and only forceClear removes it.
            _alerts.MaskAlert(FwError, true, Alert.ClearSource.Recovery).Should().BeTrue();
            _alerts.ClearAlert(FwError, src: Alert.ClearSource.Recovery);
            Codes.Should().Equal(FwError);
            _alerts.ClearAlert(FwError, forceClear: true, src: Alert.ClearSource.Recovery);
            Codes.Should().BeEmpty();
        }

        [TestMethod]
        public void Indicator_IsClearedForTheAlertsRemoved_AndKeptForAnAlertLeftInTheList()
        {
            _alerts.PublishAlert(FwWarning);
            _alerts.PublishAlert(FwError);

            _alerts.ClearAlert(FwError, src: Alert.ClearSource.User);
            _alerts.ClearAllAlerts(Alert.ClearSource.AllAlertsClear);

            Codes.Should().Equal(FwError);
            _indicator.Verify(i => i.Clear(FwError), Times.Never);
            // The clear-all call hands the indicator the removed codes as a single list holding
            // only FwWarning.
            _indicator.Verify(i => i.Clear(It.Is<IEnumerable<uint>>(codes => codes.SequenceEqual(new[] { FwWarning }))), Times.Once);
        }

        /// <summary>
        /// With handling on and no recovery sequence, the error passes through the list (the
        /// subscriber saw it) and is gone once recovery resumes.
        /// </summary>
        [TestMethod]
        public void RestartableErrorWithoutRecoverySequence_EndsRecoveryWithItsAlertCleared_UnlessMaskedFromRecovery()
        {
            var manager = CreateErrorManager(handleErrors: true);

            manager.OnError(this, new ErrorEventArgs(CycloneError));
            WaitFor(() => _resumes == 1);
            _resumes.Should().Be(1);
            Codes.Should().BeEmpty();
            _subscriber.Verify(s => s.UpdateAlerts(It.Is<IEnumerable<IAlert>>(a => a.Any(x => x.Code == CycloneError))));

            // MaskedError is published and masked from RecoverySequenceError before it arrives as
            // an error, so the end of its recovery does not remove it.
            _alerts.PublishAlert(MaskedError);
            _alerts.MaskAlert(MaskedError, true, Alert.ClearSource.RecoverySequenceError);
            // The resume is raised inside EndErrorRecovery's lock, which drops the errors queued till its end; the free lock is the end.
            lock (typeof(ErrorManager).GetField("_errorTransitionLock", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(manager)) { }
            manager.OnError(this, new ErrorEventArgs(MaskedError));
            WaitFor(() => _resumes == 2);
            _resumes.Should().Be(2);
            // A second resume happens, yet the masked alert stays listed.
            Codes.Should().Equal(MaskedError);
        }

        /// <summary>
        /// The fatal error, raised with null args, is reset before the next error arrives; that
        /// next error must still reach a resume.
        /// </summary>
        [TestMethod]
        public void ErrorRecovery_WhenAFatalErrorWasResetOnEnteringService_ResumesAgain()
        {
            var manager = CreateErrorManager(handleErrors: true);
            manager.OnFatalError(this, null);
            manager.ResetClientPreemptFatal();

            manager.OnError(this, new ErrorEventArgs(CycloneError));
            WaitFor(() => _resumes == 1);
            _resumes.Should().Be(1);
        }
    }
}
