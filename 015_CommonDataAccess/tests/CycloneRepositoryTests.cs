/*
 * Integration tests of CyloneRepository against a real SQLite file. Each test gets a fresh, empty
 * database in its own temporary folder, built through CycloneDbContext, and then drives the
 * repository through its public calls to check what it writes and reads back.
 */
using System.IO;
using System.Linq;
using Common.DataAccess.Entities;
using Common.DataAccess.Repositories;
using Common.Services.Interfaces.Errors;
using FluentAssertions;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Moq;

namespace Common.DataAccess.Tests
{
    [TestClass]
    public class CycloneRepositoryTests
    {
        private string _folder;
        private CyloneRepository _repository;

        [TestInitialize]
        public void CreateDatabase()
        {
            _folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(_folder);
            // Must come before the context is created, because CycloneDbContext builds its
            // connection string from DataFolderPath when it is constructed.
            PlatformSettings.DataFolderPath = _folder;
            // EnsureCreated builds the tables from the model so the repository starts on an empty
            // database; this context is disposed before the repository is made.
            using (var context = new CycloneDbContext())
                context.Database.EnsureCreated();
            _repository = new CyloneRepository(Mock.Of<IErrorHandler>());
        }

        [TestCleanup]
        public void DeleteDatabase()
        {
            // Recursive delete removes the database file together with its folder.
            Directory.Delete(_folder, true);
        }

        [TestMethod]
        public void PrintJobsAndWasteVolumes_AreWrittenAndReadBack()
        {
            // A fresh database must report no entries from Initialize.
            _repository.Initialize().Should().BeEmpty();

            var job = _repository.AddPrintJob(new PrintJob { FileName = "part.objzf", Status = "Printing" });
            job.Id.Should().BePositive();
            job.Status = "Done";
            _repository.UpdatePrintJob(job);
            _repository.GetPrintJobs().Should().ContainSingle(j => j.FileName == "part.objzf" && j.Status == "Done");

            _repository.GetWasteVolume().Should().Be(0);
            _repository.SaveWasteVolume(1.5);
            _repository.SaveWasteVolume(2.5);
            // The second save replaces the first instead of adding to it: 1.5 then 2.5 reads back
            // 2.5.
            _repository.GetWasteVolume().Should().Be(2.5);

            _repository.GetWasteChannelVolume().Should().BeEmpty();
            _repository.SaveWasteChannelVolume(new[] { 1.0, 2.0 });
            _repository.SaveWasteChannelVolume(new[] { 3.0 });
            // Six channel volumes are expected; saving a single value overwrites only the first
            // entry, so {1, 2} then {3} reads back 3, 2 and four zeros.
            _repository.GetWasteChannelVolume().Should().Equal(3.0, 2.0, 0, 0, 0, 0);
        }
    
        [TestMethod]
        public void ShutdownStates_StackNestedSequences_AndKeepTheError()
        {
            _repository.SaveShutdownState("outer", 2, 1, 0);
            _repository.SaveShutdownState("inner", 0, 0, 1);
            _repository.HasShutdownState().Should().BeTrue();
            _repository.GetStartupSequence().Should().Be("outer");
            // Nested sequences come back with the last saved first, inner before outer.
            _repository.FindNestedSequences().Select(state => state.Sequence).Should().Equal("inner", "outer");

            _repository.SetError(17);
            _repository.GetError().Should().Be(17);
            // With an error set, only the outer sequence is expected back.
            _repository.FindNestedSequences().Should().ContainSingle().Which.Sequence.Should().Be("outer");
            _repository.ClearError();
            _repository.GetError().Should().Be(0);
            _repository.ClearAllShutdownStates();
            _repository.HasShutdownState().Should().BeFalse();

            _repository.SaveMaintenanceOperationData("{}");
            _repository.GetMaintenanceOperationData().Should().Be("{}");
            _repository.ClearMaintenanceOperationData();
            _repository.GetMaintenanceOperationData().Should().BeNull();
        }

        [TestMethod]
        public void MaintenanceOperationData_RaisesItsUpdate_WhenAskedTo()
        {
            string raised = null;
            _repository.MaintenanceOperationDataUpdate += (sender, e) => raised = e.JsonData;

            // A save without the second argument must not raise MaintenanceOperationDataUpdate;
            // only the call with true does, and it carries the saved JSON.
            _repository.SaveMaintenanceOperationData("{\"step\":1}");
            raised.Should().BeNull();
            _repository.SaveMaintenanceOperationData("{\"step\":2}", true);
            raised.Should().Be("{\"step\":2}");
        }
    }
}
