using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Threading;
using Common.Business.Factories;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Interfaces.Helpers;
using Common.Business.Interfaces.Managers;
using Common.Business.Interfaces.Models;
using Common.Business.Interfaces.Operations;
using Common.Business.Interfaces.StateMachines;
using Common.Business.Interfaces.Wrappers;
using Common.Business.Managers;
using Common.Business.Models;
using Common.Business.Operations;
using Common.DataAccess.Interfaces;
using Common.Hardware;
using Common.Hardware.Configuration;
using Common.Hardware.Factories;
using Common.Hardware.Interfaces.Devices;
using Common.Hardware.Interfaces.Printer;
using Common.Hardware.Messages;
using Common.Hardware.Printer;
using Common.Hardware.Simulation;
using Common.Hardware.Simulation.Devices;
using Common.Hardware.Simulation.Interfaces;
using Common.Services;
using Common.Services.Interfaces.Errors;
using Common.Utilities;
using FluentAssertions;
using Jaldetia.Common.Utilities.Helpers;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Moq;

namespace Common.Business.Tests
{
    [TestClass]
    public class OperationTests
    {
        private static OperationFactory CreateOperationFactory(IPrinter printer, IDiagnosticReport diagnostics = null) =>
            new OperationFactory(Mock.Of<IPrimitivesConfiguration>(), null, Mock.Of<IPrintManager>(p => p.Printer == printer && p.StateMachine == Mock.Of<IStateMachine>()),
                Mock.Of<IWasteMonitor>(), Mock.Of<ICycloneRepository>(), Mock.Of<IErrorHandler>(), Mock.Of<IDataPathWrapper>(),
                Mock.Of<IParameterManager>(), Mock.Of<IMaterialManager>(), Mock.Of<IPrimitiveModeManager>(), Mock.Of<IMaintenanceDataManager>(),
                Mock.Of<IMaterialsLicenseApiWrapper>(), Mock.Of<ISharedOperationData>(), new ConcurrentList<Tuple<uint, string>>(), "data",
                Mock.Of<ITelnedexSolvatoFsm>(), Mock.Of<IHaspDataStorageHelper>(), null, null, Mock.Of<IMrwManager>(), Mock.Of<IMaterialPumpManager>(),
                Mock.Of<IMachineConfiguration>(), Mock.Of<IPasswordManager>())
            {
                DiagnosticReportManager = diagnostics, JobQueueManager = Mock.Of<IJobQueueManager>(),
                MaintenanceManager = Mock.Of<IMaintenanceManager>(), WasteCuringManager = Mock.Of<IWasteCuringManager>()
            };

        private static OperationResult Run(IOperation operation)
        {
            operation.Initialize("test", Guid.NewGuid(), CancellationToken.None, null);
            return operation.Run(CancellationToken.None).Result;
        }

        private static Hardware.Printer.Printer CreateSimulatedPrinter(out SimulatedHardwareFactory hardware)
        {
            var router = new MessageRouter(new ResourceFactory());
            hardware = new SimulatedHardwareFactory(new SimulatedDeviceFactory(), router, MachineType.Solvato, new MainBoardConfiguration(),
                "no-cartridges.csv", 2, 12, 6, Mock.Of<IErrorHandler>(), 5000);
            hardware.CreateDeviceMonitor(IntPtr.Zero);
            return new Hardware.Printer.Printer(hardware.CreateMainBoard(null), new MessageFactory(), router, hardware,
                new List<RgbLedStripConfiguration>(), Mock.Of<IErrorHandler>(), new SaferTimer(true) { Interval = 200 },
                new SaferTimer(true) { Interval = 2000 }, TimeSpan.Zero, TimeSpan.Zero, TimeSpan.Zero, false, HardwareType.SimulatedSolvato,
                new FanThresholdsMap(), 0, MachineType.Solvato);
        }

        [TestMethod]
        public void MoveUvAxis_RunsOnTheSimulatedPrinter_AndEndsOnTheBoardsReply()
        {
            using (var printer = CreateSimulatedPrinter(out _))
            {
                var factory = CreateOperationFactory(printer);
                var configuration = factory.CreateMoveAxisConfiguration(OperationPrimitive.MoveUvAxis, "uv", 1, 2, TimeSpan.FromSeconds(20), 100, 50, false);
                var move = factory.ConfigurationToOperation(configuration);

                var watch = Stopwatch.StartNew();
                var result = Run(move);

                move.Should().BeOfType<Operations.Primitives.MoveUvAxis>();
                result.Succeeded.Should().BeTrue();
                result.NextOperationId.Should().Be(2);
                watch.Elapsed.Should().BeLessThan(TimeSpan.FromSeconds(10), "the board's completion reply ends the wait, not the timeout");
            }
        }

        [TestMethod]
        public void MovePrintheadAxis_MovesThePrintheadOnTheSimulatedBoard_AndLeavesThePlatter()
        {
            using (var printer = CreateSimulatedPrinter(out var hardware))
            {
                var factory = CreateOperationFactory(printer);
                Run(factory.ConfigurationToOperation(factory.CreateMoveAxisConfiguration(OperationPrimitive.MovePrintheadAxis, "printhead", 1, 2,
                    TimeSpan.FromSeconds(20), 1500, 50, false))).Succeeded.Should().BeTrue();

                // The simulated board is kept by its factory, which hands the same one back.
                var board = (ISimulatedMainBoardDevice)hardware.CreateMainBoardDevice(null);
                board.PhAxisPosition.Should().Be(1500);
                board.ZAxisPosition.Should().Be(0);
            }
        }

        [TestMethod]
        public void BitAndStatusAction_CompareAnEnumStatusWithTheSetpointByValue()
        {
            // PostPrint has the alias PrintedOut, whose name ToString may give.
            var printer = Mock.Of<IPrinter>(p => p.Status == PrinterStatus.PostPrint);
            var diagnostics = new Mock<IDiagnosticReport>();
            diagnostics.Setup(d => d.CurrentBitIdRunning).Returns(new GlobalTestId(1, 1, 1));
            var factory = CreateOperationFactory(printer, diagnostics.Object);
            IOperation Bit(ActionItem action, string setpoint) => factory.ConfigurationToOperation(factory.CreateBitConfiguration("bit", 1, 2,
                new[] { Tuple.Create("Printer.Status", action, (object)setpoint, typeof(PrinterStatus), Units.None, LogicItem.NOTSET) },
                null, null, false, BitLogicTypes.TestStatusElements, "not done", true));

            Run(Bit(ActionItem.IsEqualTo, "PostPrint")).Succeeded.Should().BeTrue();
            diagnostics.Verify(d => d.SetBitResult(true, null));
            Run(Bit(ActionItem.IsNotEqualTo, "printedout"));
            diagnostics.Verify(d => d.SetBitResult(false, "not done"));
            diagnostics.VerifySet(d => d.AbortBitNeeded = true);

            int Branch(string setpoint) => Run(factory.ConfigurationToOperation(factory.CreateStatusActionConfiguration("status", 1, 2, 3, "", "",
                new[] { Tuple.Create("Printer.Status", ActionItem.IsEqualTo, (object)setpoint, typeof(PrinterStatus), LogicItem.SelectTrueBranch) }, null, null, false))).NextOperationId;
            Branch("PostPrint").Should().Be(2);
            Branch("Printing").Should().Be(3);
        }

        /// <summary>
        /// A round starts in Idle and each test's maintenance sequence ends back in Idle.
        /// </summary>
        [TestMethod]
        public void BitRound_StartedInIdle_GoesOnToItsSecondTest_WhenTheFirstSequenceEndsInIdle()
        {
            using (var printer = CreateSimulatedPrinter(out _))
            {
                BitDefinition Test(int id) => new BitDefinition { MachineTypes = new List<MachineType> { MachineType.Solvato }, GlobalTestId = new GlobalTestId(1, id, 1),
                    TestSequenceName = "sequence" + id, Dependencies = new List<GlobalTestId>() };
                var application = new Mock<IApplicationManager>();
                application.Setup(a => a.State).Returns(ApplicationState.Idle);
                var sequences = new List<string>();
                application.Setup(a => a.PrepareForMaintenance(It.IsAny<string>(), -99)).Callback<string, int>((sequence, _) =>
                {
                    lock (sequences) sequences.Add(sequence);
                    application.Raise(a => a.PropertyChanged += null, new PropertyChangedEventArgs(nameof(IApplicationManager.State)));
                });
                // The BIT report names its file through variables of the NLog configuration that the program loads.
                NLog.LogManager.Configuration = new NLog.Config.LoggingConfiguration();
                var diagnostics = new DiagnosticManager(Mock.Of<IMachineConfiguration>(m => m.MachineType == MachineType.Solvato), Mock.Of<IErrorHandler>(),
                    Mock.Of<IParameterManager>(), printer, Mock.Of<IMaterialsLicenseApiWrapper>(), new List<BitDefinition> { Test(1), Test(2) }, "1")
                    { MaintenanceManager = Mock.Of<IMaintenanceManager>(), ApplicationManager = application.Object };

                diagnostics.SetSelectedBitDataList(new[] { new GlobalTestId(1, 1, 1), new GlobalTestId(1, 2, 1) });
                diagnostics.StartBitRound();

                SpinWait.SpinUntil(() => !diagnostics.IsRunning, TimeSpan.FromSeconds(10)).Should().BeTrue("the round ends after its last test");
                lock (sequences) sequences.Should().Equal("sequence1", "sequence2");
            }
        }
    }
}
