/*
 * Exercises ParameterRepository against a real SQLite database built afresh for each test in its
 * own temporary data folder. Setup seeds parameters, the three machine-configuration tables and
 * two counters, then gives the repository a mocked machine configuration. Each test drives one
 * area (cache and commit, direct database writes, range and type checks, counters, maintenance
 * records, calibrations, virtual channels, mode materials) and checks what reads back. Some tests
 * change the mock's setups first, and one points PlatformSettings.DataFolderPath at an empty
 * folder to see database failures come back as response codes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Common.DataAccess.Counters;
using Common.DataAccess.Entities;
using Common.DataAccess.Interfaces;
using Common.DataAccess.Parameters;
using Common.DataAccess.Repositories;
using Common.DataAccess.Values;
using Common.Services;
using Common.Services.Interfaces;
using Common.Services.Models;
using Common.Services.Interfaces.Errors;
using FluentAssertions;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Moq;
using ValueType = Common.Services.ValueType;

namespace Common.DataAccess.Tests
{
    [TestClass]
    public class ParameterRepositoryTests
    {
        /// <summary>
        /// The same configuration id is seeded in all three machine tables with a different value
        /// (1, 2, 3), so a read shows which table it came from.
        /// </summary>
        private const MachineConfigurationIDs Bays = MachineConfigurationIDs.mcNumberOfBaysPerTray;
        private string _folder;
        private Mock<IMachineConfiguration> _machine;
        private ParameterRepository _repository;

        [TestInitialize]
        public void CreateDatabase()
        {
            // A random folder name keeps each test's database apart from the others and from
            // earlier runs.
            _folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(_folder);
            // Set before the context is created, because the context and the repository are
            // expected to find their database under this folder; the no-tables test relies on
            // changing it later.
            PlatformSettings.DataFolderPath = _folder;
            using (var db = new ParameterDbContext())
            {
                // Creates the tables from the context's model; the folder is new, so the inserts
                // below need this first.
                db.Database.EnsureCreated();
                // PlatterPosition starts at 5 with range 0 to 10; Row copies the value into the
                // default as well.
                db.Parameters.Add(Row<Parameter>((long)ParameterIDs.PlatterPosition, ValueType.Integer, "5", "0", "10"));
                db.Parameters.Add(Row<Parameter>((long)ParameterIDs.ShareFolderPath, ValueType.String, "share", null, null));
                db.ArbelConfigurations.Add(Row<ArbelConfigurations>((long)Bays, ValueType.Integer, "1", "0", "9"));
                db.SolvatoConfigurations.Add(Row<SolvatoConfigurations>((long)Bays, ValueType.Integer, "2", "0", "9"));
                db.Solvato4KGConfigurations.Add(Row<Solvato4KGConfigurations>((long)Bays, ValueType.Integer, "3", "0", "9"));
                // Downtime starts at 4 within 0 to 100; UvLampDose is listed by the mock below but
                // gets no row here, which the counter tests rely on.
                db.Counters.Add(new Counter { Id = (long)CounterIDs.Downtime, Name = nameof(CounterIDs.Downtime), Type = (int)ValueType.Integer,
                    Category = (int)CountersCategory.Cleaning, Value = "4", DefaultValue = "0", MinValue = "0", MaxValue = "100" });
                // Stored under the name parameter.sqlite gives it; Mono names the aliased value WiperNumOfWipes.
                db.Counters.Add(new Counter { Id = (long)CounterIDs.WiperWipes, Name = nameof(CounterIDs.WiperWipes), Type = (int)ValueType.Integer,
                    Value = "0", DefaultValue = "0", MinValue = "0", MaxValue = "100000" });
                db.SaveChanges();
            }

            // The mocked machine is an Arbel and lists Downtime and UvLampDose as its counters;
            // some tests replace these setups.
            _machine = new Mock<IMachineConfiguration>();
            _machine.Setup(m => m.MachineType).Returns(MachineType.Arbel);
            _machine.Setup(m => m.AllCountersList).Returns(new[] { CounterIDs.Downtime, CounterIDs.UvLampDose });
            _repository = new ParameterRepository(Mock.Of<IErrorHandler>()) { MachineConfiguration = _machine.Object };
        }

        [TestCleanup]
        public void DeleteDatabase() => Directory.Delete(_folder, true);

        /// <summary>
        /// Builds a seeded row whose default equals its value and whose name comes from casting the
        /// id to ParameterIDs.
        /// </summary>
        private static T Row<T>(long id, ValueType type, string value, string min, string max) where T : Entities.ParameterBase, new() =>
            new T { Id = id, Name = ((ParameterIDs)id).ToString(), Type = (int)type, Value = value, DefaultValue = value, MinValue = min, MaxValue = max };

        [TestMethod]
        public void Parameters_AreWrittenToTheCache_AndReachTheDatabaseOnCommit()
        {
            // Trace: the seeded 5 is read, then 7 goes to the cache only, so a cached read gives 7
            // while a bypassing read still gives 5; after CommitCache the database holds 7 too.
            _repository.GetValue<int>(ParameterIDs.PlatterPosition).Should().Be(5);
            _repository.SetIntegerValue(ParameterIDs.PlatterPosition, 7).Should().Be(ResponseCode.Success);
            _repository.GetValue<int>(ParameterIDs.PlatterPosition).Should().Be(7);
            _repository.GetValue<int>(ParameterIDs.PlatterPosition, bypassCache: true).Should().Be(5);
            _repository.CommitCache(CacheTable.Parameters).Should().Be(ResponseCode.Success);
            _repository.GetValue<int>(ParameterIDs.PlatterPosition, bypassCache: true).Should().Be(7);

            // A write to the database refreshes the cached copy.
            _repository.SetStringValue(ParameterIDs.ShareFolderPath, "other", bypassCache: true).Should().Be(ResponseCode.Success);
            ((IStringParameter)_repository.GetParameter(ParameterIDs.ShareFolderPath)).Value.Should().Be("other");

            // FirstLayerPlatterPosition has no seeded row, so this SetParameter adds one straight
            // to the database; the read-back checks value 1.5 and maximum 2, and its history is
            // expected to hold exactly one entry.
            var added = new FloatParameter(ParameterIDs.FirstLayerPlatterPosition, "first layer", Category.None, SubCategory.None, Units.None,
                "fw", "", AccessRights.Full, false, DateTime.Now, 0, 2, 1, 1.5f, true, false);
            _repository.SetParameter(added, bypassCache: true).Should().Be(ResponseCode.Success);
            var read = (IFloatParameter)_repository.GetParameter(ParameterIDs.FirstLayerPlatterPosition, bypassCache: true);
            read.Value.Should().Be(1.5f);
            read.MaxValue.Should().Be(2);
            _repository.GetHistory(ParameterIDs.FirstLayerPlatterPosition).Should().ContainSingle();
        }

        [TestMethod]
        public void SetParameter_WhenTheDatabaseHasNoTables_ReturnsDatabaseError()
        {
            // Redirects the data folder to an empty subfolder after setup, so the repository meets
            // a database without tables; the failure is expected as DatabaseError, not as an
            // exception.
            PlatformSettings.DataFolderPath = Directory.CreateDirectory(Path.Combine(_folder, "empty")).FullName;
            var parameter = new FloatParameter(ParameterIDs.FirstLayerPlatterPosition, "first layer", Category.None, SubCategory.None, Units.None,
                "fw", "", AccessRights.Full, false, DateTime.Now, 0, 2, 1, 1.5f, true, false);

            _repository.SetParameter(parameter).Should().Be(ResponseCode.DatabaseError);
        }

        [TestMethod]
        public void Setters_RejectValuesOutOfRange_AndValuesOfAnotherType()
        {
            // 11 is above PlatterPosition's seeded maximum of 10, so the write is refused.
            _repository.SetIntegerValue(ParameterIDs.PlatterPosition, 11).Should().Be(ResponseCode.GeneralFailure);
            // The tuple overload is expected to reject (8, 20, null, null) and accept (12, 12,
            // null, 20), after which the parameter reads 12.
            _repository.SetIntegerValue(ParameterIDs.PlatterPosition, (8, 20, null, null)).Should().Be(ResponseCode.GeneralFailure);
            _repository.SetIntegerValue(ParameterIDs.PlatterPosition, (12, 12, null, 20)).Should().Be(ResponseCode.Success);
            // Writes of another type are refused: a float to the integer PlatterPosition, a
            // boolean to the string ShareFolderPath.
            _repository.SetFloatValue(ParameterIDs.PlatterPosition, 1f).Should().Be(ResponseCode.GeneralFailure);
            _repository.SetBooleanValue(ParameterIDs.ShareFolderPath, true).Should().Be(ResponseCode.GeneralFailure);
            // SERIAL_NO_BASE has no seeded row, so this write fails as well.
            _repository.SetIntegerValue(ParameterIDs.SERIAL_NO_BASE, 1).Should().Be(ResponseCode.GeneralFailure);

            _repository.GetValue<int>(ParameterIDs.PlatterPosition).Should().Be(12);
            // Reading the integer parameter as float is expected to throw rather than convert.
            _repository.Invoking(r => r.GetValue<float>(ParameterIDs.PlatterPosition)).Should().Throw<ArgumentOutOfRangeException>();
        }

        [TestMethod]
        public void MachineConfiguration_IsReadFromTheTableOfTheMachineType()
        {
            // Each machine type reads its own table; Unrecognizable is expected to give 3, the
            // Solvato4KG value, and asking for bool throws.
            _repository.GetMachineConfigurationValue<int>(Bays, MachineType.Arbel).Should().Be(1);
            _repository.GetMachineConfigurationValue<int>(Bays, MachineType.Solvato).Should().Be(2);
            _repository.GetMachineConfigurationValue<int>(Bays, MachineType.Solvato4KG).Should().Be(3);
            _repository.GetMachineConfigurationValue<int>(Bays, MachineType.Unrecognizable).Should().Be(3);
            _repository.Invoking(r => r.GetMachineConfigurationValue<bool>(Bays, MachineType.Arbel)).Should().Throw<ArgumentOutOfRangeException>();

            // Outside a migration the configured machine type picks the table.
            ((IIntegerParameter)_repository.GetMachineConfigurationParameter(Bays, false, MachineType.Solvato)).Value.Should().Be(1);
            ((IIntegerParameter)_repository.GetMachineConfigurationParameter(Bays, true, MachineType.Solvato)).Value.Should().Be(2);
        }

        [TestMethod]
        public void ParametersAndCounters_GiveTheirValueThroughTheServiceInterfaces()
        {
            IParameter parameter = _repository.GetParameter(ParameterIDs.PlatterPosition);
            // GetValue(false) gives the bare value 5; GetValue(true) gives the value, a space and
            // the units.
            parameter.GetValue(false).Should().Be(5);
            parameter.GetValue(true).Should().Be($"5 {parameter.Units}");

            // Built with 3.7, the counter's ICounter Value is expected to be 3, so the fraction is
            // dropped rather than rounded up to 4.
            ICounter counter = new FloatCounter(CounterIDs.UvLampDose, "dose", CountersCategory.Cleaning, CountersSubCategory.None, Units.None,
                "", "", AccessRights.Full, false, 0, 50, 0, 3.7f, true, 10, 0, 0, null);
            counter.Value.Should().Be(3);
            _repository.SetIntegerCountersValue(CounterIDs.Downtime, 9);
            _repository.GetCounter(CounterIDs.Downtime).Value.Should().Be(9);
        }

        [TestMethod]
        public void Counters_AreSetAndReadBack()
        {
            _repository.SetIntegerCountersValue(CounterIDs.Downtime, 9).Should().Be(ResponseCode.Success);
            _repository.GetCountersValue<int>(CounterIDs.Downtime).Should().Be(9);
            // UvLampDose has no stored row yet, so setting its value reports Exception; SetCounter
            // then adds the whole counter and its value 3 reads back.
            _repository.SetIntegerCountersValue(CounterIDs.UvLampDose, 1).Should().Be(ResponseCode.Exception);

            var counter = new IntegerCounter(CounterIDs.UvLampDose, "dose", CountersCategory.Cleaning, CountersSubCategory.None, Units.None,
                "", "wizard", AccessRights.Full, false, 0, 50, 0, 3, true, 10, 0, 0, null);
            _repository.SetCounter(counter).Should().Be(ResponseCode.Success);
            ((IIntegerCounter)_repository.GetCounter(CounterIDs.UvLampDose)).Value.Should().Be(3);

            // With the mock listing only UvLampDose, GetCounters returns just that counter, and
            // filtering by PatternTest, not its Cleaning category, returns none.
            _machine.Setup(m => m.AllCountersList).Returns(new[] { CounterIDs.UvLampDose });
            _repository.GetCounters().Should().ContainSingle().Which.CounterIDs.Should().Be(CounterIDs.UvLampDose);
            _repository.GetCounters(CountersCategory.PatternTest).Should().BeEmpty();
        }
    
        [TestMethod]
        public void SetCounter_FindsTheStoredRowById_WhicheverAliasNamesTheCounter()
        {
            // WiperWipes already has a seeded row with this id; SetCounter must update it to 250
            // and leave one row with that id, not insert a second.
            var wipes = new IntegerCounter(CounterIDs.WiperWipes, "wipes", CountersCategory.None, CountersSubCategory.None, Units.None,
                "", "", AccessRights.Full, false, 0, 100000, 0, 250, true, 0, 0, 0, null);
            _repository.SetCounter(wipes).Should().Be(ResponseCode.Success);
            ((IIntegerCounter)_repository.GetCounter(CounterIDs.WiperWipes)).Value.Should().Be(250);
            using (var db = new ParameterDbContext())
                db.Counters.Should().ContainSingle(c => c.Id == (long)CounterIDs.WiperWipes);
        }

        [TestMethod]
        public void MaintenanceRecords_AreFoundByActionAndStatus()
        {
            // Counts MaintenanceDataUpdate events: two saves and one close are expected to raise
            // three.
            var updates = 0;
            _repository.MaintenanceDataUpdate += (sender, e) => updates++;
            // SaveMaintenanceData returns the new record's id, later compared with Id and passed
            // to CloseRecord.
            var first = _repository.SaveMaintenanceData(new MaintenanceData { Action = MaintenanceDbAction.Alert, Status = MaintenanceDbStatus.Active, Alert = 7 });
            var second = _repository.SaveMaintenanceData(new MaintenanceData { Action = MaintenanceDbAction.Alert, Status = MaintenanceDbStatus.Active, Alert = 8 });

            _repository.GetLastMaintenanceData(MaintenanceDbAction.Alert).Alert.Should().Be(8);
            // After the second record is closed as Cleared, only the first stays Active, and a
            // query with status NoAction and alert 8 is expected to return the Cleared record.
            _repository.CloseRecord(second, MaintenanceDbStatus.Cleared);
            _repository.GetMaintenanceData(MaintenanceDbAction.Alert, MaintenanceDbStatus.Active).Should().ContainSingle().Which.Id.Should().Be(first);
            _repository.GetMaintenanceData(MaintenanceDbAction.Alert, MaintenanceDbStatus.NoAction, 8).Should().ContainSingle().Which.Status.Should().Be(MaintenanceDbStatus.Cleared);
            updates.Should().Be(3);
        }
    
        [TestMethod]
        public void Calibrations_AreWrittenToTheCache_AndReachTheDatabaseOnCommit()
        {
            // Six channels in the mock match the six-element Vpp and drop-weight arrays.
            _machine.Setup(m => m.MaxChannelsNum).Returns(6);
            _machine.Setup(m => m.NumberOfChannels).Returns(6);
            var calibration = new CalibrationData(6) { Name = "head", PrintHeadVppArr = new[] { 1f, 2, 3, 4, 5, 6 }, PrintheadDropWeightArr = new float[6] };

            // Adding puts the calibration in the cache only: a cached read sees the Vpp values, a
            // bypassing read gets null until CommitCache. The later Vpp update bypasses the cache,
            // yet the cached read shows all 9s, so that write reaches the cache too.
            _repository.AddUpdateCalibration(new ICalibrationData[] { calibration }).Should().ContainSingle();
            _repository.GetCalibration("head").PrintHeadVppArr.Should().Equal(1f, 2, 3, 4, 5, 6);
            _repository.GetCalibration("head", bypassCache: true).Should().BeNull();
            _repository.CommitCache(CacheTable.Calibrations).Should().Be(ResponseCode.Success);
            _repository.UpdatePrintHeadVppValues("head", new[] { 9f, 9, 9, 9, 9, 9 }, bypassCache: true).Should().Be(ResponseCode.Success);
            _repository.GetCalibration("head").PrintHeadVppArr.Should().OnlyContain(vpp => vpp == 9f);
        }

        [TestMethod]
        public void VirtualChannels_AreKept_WhenTheirReplacementFails()
        {
            _repository.SetVirtualChannelsDefinitions(new IVirtualChannelData[] { new VirtualChannelData(0, new IPrintingTogetherGroup[] { new PrintingTogetherGroup(0, 1) }) })
                .Should().Be(ResponseCode.Success);

            // Two failing replacements follow, a null group and a bulk save of two rows sharing id
            // 9; both report DatabaseError, and the first definition still reads back with
            // channels 0 and 1.
            _repository.SetVirtualChannelsDefinitions(new IVirtualChannelData[] { new VirtualChannelData(0, new IPrintingTogetherGroup[] { null }) })
                .Should().Be(ResponseCode.DatabaseError);
            _repository.SaveBulkVirtualChannelsDefinitionsTable(new List<VirtualChannelsDefinition> { new VirtualChannelsDefinition { Id = 9, NodeId = 2 }, new VirtualChannelsDefinition { Id = 9, NodeId = 3 } })
                .Should().Be(ResponseCode.DatabaseError);

            _repository.GetVirtualChannelsDefinitions().Should().ContainSingle().Which.PrintingTogetherGroups.Single().Channels.Should().Equal(0u, 1u);
        }

        [TestMethod]
        public void ModeMaterials_NewRowsOfOneBatch_AreEachInserted()
        {
            _machine.Setup(m => m.MaxChannelsNum).Returns(6);
            _machine.Setup(m => m.NumberOfChannels).Returns(6);
            // Builds a new mode-material row that differs from its sibling only in roller speed.
            ModeMaterialData NewRow(float rollerSpeed) => new ModeMaterialData
            {
                RollerSpeed = rollerSpeed, PrintModeData = new PrintModeData { Name = "HighMix" }, MaterialData = new MaterialData { UserFriendlyName = "None" },
                WaveformData = new WaveformData { Name = "SingleDrop", CalibrationData = new CalibrationData(6) { Name = "head", PrintHeadVppArr = new float[6], PrintheadDropWeightArr = new float[6] } }
            };

            // Both new rows of one batch are expected to get distinct results, and both roller
            // speeds, 1 and 2, to reach the table.
            _repository.AddUpdateModeMaterial(new IModeMaterialData[] { NewRow(1), NewRow(2) }, true).Should().OnlyHaveUniqueItems();
            using (var db = new ParameterDbContext())
                db.ModeMaterials.Select(row => row.RollerSpeed).ToList().Should().BeEquivalentTo(new[] { 1f, 2f });
        }
    }
}
