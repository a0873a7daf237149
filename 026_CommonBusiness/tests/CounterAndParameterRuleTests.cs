/*
 * Exercises parameter-rule and save-to-parameter operations against a real parameter database and
 * a simulated printer. It also exercises the printer monitor's preventive-maintenance counter pass
 * against mocks. Each test gets a fresh database folder and printer from the set-up, and cleanup
 * disposes the printer and deletes the folder. Run wraps the given parameter manager and that
 * printer in an operation factory, builds and initialises one operation, and blocks on its result.
 * Every rule test therefore reads its outcome from NextOperationId or Succeeded.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Threading;
using Common.Business.Factories;
using Common.Business.Interfaces.Configuration.Operation;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Interfaces.Factories;
using Common.Business.Interfaces.Helpers;
using Common.Business.Interfaces.Managers;
using Common.Business.Interfaces.Models;
using Common.Business.Interfaces.Operations;
using Common.Business.Interfaces.StateMachines;
using Common.Business.Interfaces.Wrappers;
using Common.Business.Managers;
using Common.Business.Operations;
using Common.DataAccess.Entities;
using Common.DataAccess.Interfaces;
using Common.Hardware;
using Common.Hardware.Configuration;
using Common.Hardware.Factories;
using Common.Hardware.Interfaces.Devices;
using Common.Hardware.Messages;
using Common.Hardware.Printer;
using Common.Hardware.Simulation;
using Common.Hardware.Simulation.Devices;
using Common.Services;
using Common.Services.Interfaces;
using Common.Services.Interfaces.Errors;
using Common.Utilities;
using FluentAssertions;
using Jaldetia.Common.Utilities.Helpers;
using Jaldetia.Common.Utilities.Helpers.Interfaces;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Moq;
using ValueType = Common.Services.ValueType;

namespace Common.Business.Tests
{
    [TestClass]
    public class CounterAndParameterRuleTests
    {
        /// <summary>
        /// Folder holding the test database. It comes from CreateParameterDatabase and is deleted
        /// in Cleanup.
        /// </summary>
        private string _folder;
        private ParameterManager _parameters;
        /// <summary>
        /// Printer on simulated hardware. It reaches the operations through the mocked print
        /// manager and is handed directly to the printer monitor.
        /// </summary>
        private Hardware.Printer.Printer _printer;

        [TestInitialize]
        public void CreateDatabaseAndPrinter()
        {
            // Values the tests rely on: PlatterPosition 5, MTConnectAuthorizationStatus 7,
            // IsSerialNumberMaster true, ShareFolderPath "share" in lower case, and
            // CartridgeLoadCellSlope11 2.5.
            _folder = ParameterManagerTests.CreateParameterDatabase(Row(ParameterIDs.PlatterPosition, ValueType.Integer, "5"), Row(ParameterIDs.MTConnectAuthorizationStatus, ValueType.Integer, "7"),
                Row(ParameterIDs.IsSerialNumberMaster, ValueType.Boolean, "true"), Row(ParameterIDs.ShareFolderPath, ValueType.String, "share"),
                Row(ParameterIDs.CartridgeLoadCellSlope11, ValueType.Float, "2.5"));
            _parameters = ParameterManagerTests.CreateManager();

            // The same router instance goes to the hardware factory and to the printer.
            var router = new MessageRouter(new ResourceFactory());
            var hardware = new SimulatedHardwareFactory(new SimulatedDeviceFactory(), router, MachineType.Solvato, new MainBoardConfiguration(),
                "no-cartridges.csv", 2, 12, 6, Mock.Of<IErrorHandler>(), 5000);
            hardware.CreateDeviceMonitor(IntPtr.Zero);
            _printer = new Hardware.Printer.Printer(hardware.CreateMainBoard(null), new MessageFactory(), router, hardware,
                new List<RgbLedStripConfiguration>(), Mock.Of<IErrorHandler>(), new SaferTimer(true) { Interval = 200 },
                new SaferTimer(true) { Interval = 2000 }, TimeSpan.FromSeconds(500), TimeSpan.Zero, TimeSpan.Zero, false, HardwareType.SimulatedSolvato,
                new FanThresholdsMap(), 0, MachineType.Solvato);
        }

        [TestCleanup]
        public void Cleanup()
        {
            // The printer is disposed before the folder is deleted. Delete with true removes the
            // folder together with its contents.
            _printer.Dispose();
            Directory.Delete(_folder, true);
        }

        /// <summary>
        /// Value and default hold the same text, and every row gets the range 0 to 100. The numeric
        /// values used here, including the saved 12 and 4, stay inside that range.
        /// </summary>
        private static Parameter Row(ParameterIDs id, ValueType type, string value) =>
            new Parameter { Id = (long)id, Name = id.ToString(), Type = (int)type, Value = value, DefaultValue = value, MinValue = "0", MaxValue = "100" };

        private OperationResult Run(IParameterManager parameters, Func<OperationFactory, IOperationConfiguration> configuration)
        {
            // Only the parameter manager and the printer are real. The print manager mock returns
            // the simulated printer and a mocked state machine; every other dependency is a bare
            // mock or null.
            var factory = new OperationFactory(Mock.Of<IPrimitivesConfiguration>(), null, Mock.Of<IPrintManager>(p => p.Printer == _printer && p.StateMachine == Mock.Of<IStateMachine>()),
                Mock.Of<IWasteMonitor>(), Mock.Of<ICycloneRepository>(), Mock.Of<IErrorHandler>(), Mock.Of<IDataPathWrapper>(),
                parameters, Mock.Of<IMaterialManager>(), Mock.Of<IPrimitiveModeManager>(), Mock.Of<IMaintenanceDataManager>(),
                Mock.Of<IMaterialsLicenseApiWrapper>(), Mock.Of<ISharedOperationData>(), new ConcurrentList<Tuple<uint, string>>(), "data",
                Mock.Of<ITelnedexSolvatoFsm>(), Mock.Of<IHaspDataStorageHelper>(), null, null, Mock.Of<IMrwManager>(), Mock.Of<IMaterialPumpManager>(),
                Mock.Of<IMachineConfiguration>(), Mock.Of<IPasswordManager>());
            var operation = factory.ConfigurationToOperation(configuration(factory));
            operation.Initialize("test", Guid.NewGuid(), CancellationToken.None, null);
            // Result blocks until the operation ends, so the assertions run on a finished
            // operation.
            return operation.Run(CancellationToken.None).Result;
        }

        [TestMethod]
        public void ParameterAction_KeepsAMissingParametersSlot_SoLaterRulesCombineTheirOwnResults()
        {
            // NumBays has no row: (false OR true) AND true.
            var rules = new[]
            {
                Tuple.Create(ParameterIDs.NumBays, ActionItem.IsTrue, (object)"", LogicItem.OR),
                Tuple.Create(ParameterIDs.IsSerialNumberMaster, ActionItem.IsTrue, (object)"", LogicItem.AND),
                Tuple.Create(ParameterIDs.ShareFolderPath, ActionItem.IsEqualTo, (object)"SHARE", LogicItem.EvaluateBranches),
            };

            // Expects the true branch 2, which holds only if the stored "share" counts as equal to
            // "SHARE". A failing rule would give 3.
            Run(_parameters, f => f.CreateParameterActionConfiguration("rule", 1, 2, 3, "", "", rules, false)).NextOperationId.Should().Be(2);
        }

        [TestMethod]
        public void ParameterAction_ComparesAnIntegerParameter()
        {
            // Builds a one-row rule on PlatterPosition, which holds 5, ending with
            // EvaluateBranches. It returns the id the operation chose: 2 when the rule holds, 3
            // when it fails.
            int Rule(ActionItem action, object value) => Run(_parameters, f => f.CreateParameterActionConfiguration("rule", 1, 2, 3, "", "",
                new[] { Tuple.Create(ParameterIDs.PlatterPosition, action, value, LogicItem.EvaluateBranches) }, false)).NextOperationId;

            // 5 equal to 5 and 5 not equal to 7 both hold and take 2; 5 not equal to 5 fails and
            // takes 3.
            Rule(ActionItem.IsEqualTo, "5").Should().Be(2);
            Rule(ActionItem.IsNotEqualTo, "7").Should().Be(2);
            Rule(ActionItem.IsNotEqualTo, "5").Should().Be(3);
        }

        [TestMethod]
        public void ParameterAction_ChainEndedAsTheEditorEndsIt_ValidatesAndTakesItsBranch()
        {
            // The editor's last row carries Empty (take the result) or Not (negate it): true AND true.
            int Branch(LogicItem end) => Run(_parameters, f => f.CreateParameterActionConfiguration("rule", 1, 2, 3, "", "", new[]
            {
                Tuple.Create(ParameterIDs.IsSerialNumberMaster, ActionItem.IsTrue, (object)"", LogicItem.And),
                Tuple.Create(ParameterIDs.PlatterPosition, ActionItem.IsEqualTo, (object)"5", end),
            }, false)).NextOperationId;

            // Empty keeps true AND true as true, giving 2; Not turns it into false, giving 3.
            Branch(LogicItem.Empty).Should().Be(2);
            Branch(LogicItem.Not).Should().Be(3);
        }

        [TestMethod]
        public void SaveStatusToParameter_SavesIntegerAndFloatDestinations_WhereTheNextReadFindsThem()
        {
            // First row: PlatterPosition 5 plus the value of MTConnectAuthorizationStatus, 7,
            // gives 12. Second row: slope 2.5 plus the constant 1.5 gives 4.
            var list = new[]
            {
                Tuple.Create(ParameterIDs.PlatterPosition, MathOperation.Add, (object)ParameterIDs.MTConnectAuthorizationStatus, true, false),
                Tuple.Create(ParameterIDs.CartridgeLoadCellSlope11, MathOperation.Add, (object)1.5, false, false),
            };

            Run(_parameters, f => f.CreateSaveStatusToParameterConfiguration("save", 1, 2, list)).Succeeded.Should().BeTrue();

            // Both the cached read and the read that bypasses the cache must show the saved
            // values. The save therefore has to reach the database as well as the cache.
            foreach (var bypassCache in new[] { false, true })
            {
                _parameters.GetValue(ParameterIDs.PlatterPosition, bypassCache).Should().Be(12);
                _parameters.GetValue(ParameterIDs.CartridgeLoadCellSlope11, bypassCache).Should().Be(4f);
            }
        }

        [TestMethod]
        public void PreventiveMaintenanceCounters_EachStoreTheirOwnTime()
        {
            // DefaultValue.Mock makes every member not set up below return a mock instead of null.
            // Strings then read as empty and integers as 2.
            var parameters = new Mock<IParameterManager> { DefaultValue = DefaultValue.Mock };
            parameters.Setup(p => p.GetStringValue(It.IsAny<ParameterIDs>(), It.IsAny<bool>())).Returns("");
            parameters.Setup(p => p.GetIntegerValue(It.IsAny<ParameterIDs>(), It.IsAny<bool>())).Returns(2);
            // Counter inputs: the on-time counter is at 100, and the print-time counter is at 7
            // with a last print time of 20. The expected 480 is built from the last print time,
            // not from the counter's value of 7.
            parameters.Setup(p => p.GetCounter(CounterIDs.PreventiveMaintenanceOverdueOnTimePrintTime)).Returns(Mock.Of<ICounter>(c => c.Value == 100));
            parameters.Setup(p => p.GetCounter(CounterIDs.PreventiveMaintenanceOverdueSystemPrintTime)).Returns(Mock.Of<ICounter>(c => c.Value == 7 && c.LastPrintTime == 20));
            var hasp = new Mock<IHaspDataStorageHelper>();
            // The monitor gets the simulated printer and the hasp mock whose event is raised
            // below. Leaving the using block disposes the monitor before the checks run.
            using (var monitor = new PrinterMonitor(Mock.Of<IOperationFactory>(), _printer, parameters.Object, Mock.Of<IMaintenanceDataManager>(),
                Mock.Of<ITimer>(), Mock.Of<IErrorHandler>(), Mock.Of<IWasteChannelVolumeMonitor>(), Mock.Of<IMaterialManager>(), Mock.Of<IWetWasteManager>(),
                Mock.Of<IErrorManager>(), hasp.Object, Mock.Of<IAlertManager>(), new Mock<IMachineConfiguration> { DefaultValue = DefaultValue.Mock }.Object,
                Mock.Of<IStateMachine>(), new object()))
            {
                // The monitor is told that the hasp helper's InitCompleted changed before the
                // counter pass is invoked.
                hasp.Raise(h => h.PropertyChanged += null, new PropertyChangedEventArgs(nameof(IHaspDataStorageHelper.InitCompleted)));
                // The scheduled counters pass (every 180 s).
                typeof(PrinterMonitor).GetMethod("ScheduledCountersTimerElapsed", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(monitor, new object[] { null, null });
            }

            // On time: 100 + 180 s; print time: 500 - 20 s.
            parameters.Verify(p => p.SetCountersValue(CounterIDs.PreventiveMaintenanceOverdueOnTimePrintTime, 280, false));
            parameters.Verify(p => p.SetCountersValue(CounterIDs.PreventiveMaintenanceOverdueSystemPrintTime, 480, false));
        }
    }
}
