/*
 * Each test gets a fresh, empty parameter database folder and a MaintenanceDataManager that writes
 * through a ParameterRepository; the folder is deleted afterwards. The tests add records, close
 * them with a status, and then either read them back through the same manager or check, through
 * mocks, what a PrinterMonitor attached to that manager did when a record closed.
 */
using System;
using System.IO;
using Common.Business.Factories;
using Common.Business.Interfaces.Factories;
using Common.Business.Interfaces.Helpers;
using Common.Business.Interfaces.Managers;
using Common.Business.Interfaces.Models;
using Common.Business.Interfaces.StateMachines;
using Common.Business.Managers;
using Common.Business.Models;
using Common.DataAccess;
using Common.DataAccess.Interfaces;
using Common.DataAccess.Repositories;
using Common.Hardware.Interfaces.Printer;
using Common.Services;
using Common.Services.Errors;
using Common.Services.Interfaces.Errors;
using FluentAssertions;
using Jaldetia.Common.Utilities.Helpers.Interfaces;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Moq;

namespace Common.Business.Tests
{
    /// <summary>
    /// Print-job and maintenance sequence records, written by the maintenance data manager into the
    /// parameter database and read back as the print manager and the printer monitor read them.
    /// </summary>
    [TestClass]
    public class MaintenanceRecordTests
    {
        private string _folder;
        private MaintenanceDataManager _records;

        [TestInitialize]
        public void CreateDatabase()
        {
            _folder = ParameterManagerTests.CreateParameterDatabase();
            // The operation repository is a bare mock here. The test that needs its events builds
            // a second manager on a mock it keeps.
            _records = new MaintenanceDataManager(new MaintenanceDataFactory(), Mock.Of<IMaintenanceOperationRepository>(), new ParameterRepository(Mock.Of<IErrorHandler>()));
        }

        [TestCleanup]
        public void DeleteDatabase() => Directory.Delete(_folder, true);

        [TestMethod]
        public void PrintJobRecord_IsFoundByTheFailedJobLookup()
        {
            // The second argument is null, and the record still gets an Id that the lookup must
            // match.
            var record = _records.AddPrintJobRecord("job", null);

            // The lookup of PrintManager.GetFailedPrintJob.
            (_records.GetLastRecord(MaintenanceDbAction.PrintJob)?.Id).Should().Be(record.Id);
        }

        [TestMethod]
        public void SequenceRecordClosed_AfterAnEarlierHowRun_KeepsTheChannelSelectedInThisRun()
        {
            // Kept as a Mock so the test can raise its MaintenanceOperationDataUpdate event.
            var operations = new Mock<IMaintenanceOperationRepository>();
            _records = new MaintenanceDataManager(new MaintenanceDataFactory(), operations.Object, new ParameterRepository(Mock.Of<IErrorHandler>()));
            // The HOW wizard's data, then the next wizard's channel selection, as the operation data is saved.
            operations.Raise(o => o.MaintenanceOperationDataUpdate += null, new MaintenanceOperationDataEventArgs("{\"HowMainMaintenanceData\":{\"Guid\":\"" + Guid.NewGuid() + "\"}}"));
            // Raised after the HOW data. The closed record is expected to carry channel 3 from
            // this later update.
            operations.Raise(o => o.MaintenanceOperationDataUpdate += null, new MaintenanceOperationDataEventArgs("{\"SelectedChannelIndex\":3}"));
            var record = _records.AddSequenceRecord("Purge", Guid.NewGuid(), CycloneErrorsAlerts.ScheduledReplaceWiper.Code, TimeSpan.Zero, TimeSpan.Zero);

            // Closed as Cancelled, and the selected channel must survive the close.
            _records.UpdateRecordState(record.Id, MaintenanceDbStatus.Cancelled);

            ((SequenceMaintenanceData)MaintenanceDataBase.FromJson(_records.GetSequenceRecord(record.Id))).SelectedChannel.Should().Be(3);
        }

        [TestMethod]
        public void SequenceRecordClosedAtItsEnd_ClearsItsAlert_AndResetsTheWipeCounter()
        {
            var errors = new Mock<IErrorManager>();
            var parameters = new Mock<IParameterManager> { DefaultValue = DefaultValue.Mock };
            parameters.Setup(p => p.GetStringValue(It.IsAny<ParameterIDs>(), It.IsAny<bool>())).Returns("");
            parameters.Setup(p => p.GetIntegerValue(It.IsAny<ParameterIDs>(), It.IsAny<bool>())).Returns(2);
            // The monitor is built on the same manager before the record exists, so it is already
            // attached when the record closes. The parameter mock returns empty strings and 2 for
            // integers.
            using (new PrinterMonitor(Mock.Of<IOperationFactory>(), new Mock<IPrinter> { DefaultValue = DefaultValue.Mock }.Object, parameters.Object, _records,
                Mock.Of<ITimer>(), Mock.Of<IErrorHandler>(), Mock.Of<IWasteChannelVolumeMonitor>(), Mock.Of<IMaterialManager>(), Mock.Of<IWetWasteManager>(),
                errors.Object, Mock.Of<IHaspDataStorageHelper>(), Mock.Of<IAlertManager>(), new Mock<IMachineConfiguration> { DefaultValue = DefaultValue.Mock }.Object,
                Mock.Of<IStateMachine>(), new object()))
            {
                // As the maintenance manager opens a sequence's record and closes it after its last step.
                var record = _records.AddSequenceRecord("Replace Wiper", Guid.NewGuid(), CycloneErrorsAlerts.ScheduledReplaceWiper.Code, TimeSpan.Zero, TimeSpan.Zero);
                // Stopped is the status written at the end of the sequence. The close happens
                // inside the using block, while the monitor is still alive.
                _records.UpdateRecordState(record.Id, MaintenanceDbStatus.Stopped);
            }

            // The alert cleared is the code the record was opened with, and the wipe counter is
            // written as 0 with false as the last argument.
            errors.Verify(e => e.ClearWarningAlert(CycloneErrorsAlerts.ScheduledReplaceWiper.Code));
            parameters.Verify(p => p.SetCountersValue(CounterIDs.WiperNumOfWipes, 0, false));
        }
    }
}
