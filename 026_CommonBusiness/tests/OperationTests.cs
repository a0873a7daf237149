/*
 * Tests operations that OperationFactory builds, mostly through ConfigurationToOperation, running
 * them against mocks or against a simulated Solvato printer from the simulated hardware factory.
 * Prompt steps are driven end to end: RunAndAnswer sends a prompt's RequestPrompt and
 * HandleUserResponse through a mocked application manager into a real CommandManager, answering
 * the way the UI does. Other tests cover rule branching in Bit, StatusAction and GenericTrueFalse,
 * schema upgrades, the configuration zipper over temporary folders, the calculate stage of
 * load-cell calibration, the printhead data write, and the recovery list. Tests that create files,
 * folders or parameter databases delete them in finally blocks.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using Common.Business.Configuration;
using Common.Business.Configuration.Logical;
using Common.Business.Configuration.Primitives;
using Common.Business.Factories;
using Common.Business.Interfaces;
using Common.Business.Interfaces.Configuration.Operation;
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
using Common.Services.Errors;
using Common.Services.Interfaces;
using Common.Services.Interfaces.Errors;
using Common.Services.Models;
using Common.Utilities;
using Common.Utilities.Interfaces;
using FluentAssertions;
using Jaldetia.Common.Utilities.Helpers;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Moq;
using ValueType = Common.Services.ValueType;
using static MTConnectCycloneAdapter.MTConnectCommon;

namespace Common.Business.Tests
{
    [TestClass]
    public class OperationTests
    {
        /// <summary>
        /// Everything except the printer, the optional diagnostic report and the optional parameter
        /// manager is a mock. The print manager mock returns the given printer and a state machine
        /// mock. DiagnosticReportManager stays null unless a report is passed in.
        /// </summary>
        private static OperationFactory CreateOperationFactory(IPrinter printer, IDiagnosticReport diagnostics = null, IParameterManager parameters = null) =>
            new OperationFactory(Mock.Of<IPrimitivesConfiguration>(), null, Mock.Of<IPrintManager>(p => p.Printer == printer && p.StateMachine == Mock.Of<IStateMachine>()),
                Mock.Of<IWasteMonitor>(), Mock.Of<ICycloneRepository>(), Mock.Of<IErrorHandler>(), Mock.Of<IDataPathWrapper>(),
                parameters ?? Mock.Of<IParameterManager>(), Mock.Of<IMaterialManager>(), Mock.Of<IPrimitiveModeManager>(), Mock.Of<IMaintenanceDataManager>(),
                Mock.Of<IMaterialsLicenseApiWrapper>(), Mock.Of<ISharedOperationData>(), new ConcurrentList<Tuple<uint, string>>(), "data",
                Mock.Of<ITelnedexSolvatoFsm>(), Mock.Of<IHaspDataStorageHelper>(), null, null, Mock.Of<IMrwManager>(), Mock.Of<IMaterialPumpManager>(),
                Mock.Of<IMachineConfiguration>(), Mock.Of<IPasswordManager>())
            {
                DiagnosticReportManager = diagnostics, JobQueueManager = Mock.Of<IJobQueueManager>(),
                MaintenanceManager = Mock.Of<IMaintenanceManager>(), WasteCuringManager = Mock.Of<IWasteCuringManager>()
            };

        /// <summary>
        /// Initializes with a fresh Guid and no maintenance data, then blocks on Result; if the
        /// task faults, the exception is rethrown as an AggregateException.
        /// </summary>
        private static OperationResult Run(IOperation operation)
        {
            operation.Initialize("test", Guid.NewGuid(), CancellationToken.None, null);
            return operation.Run(CancellationToken.None).Result;
        }

        /// <summary>
        /// The same MessageRouter goes to both the hardware factory and the printer. The hardware
        /// factory is also handed back through the out parameter, so a test can fetch the simulated
        /// board afterwards. The returned printer is disposable, which is why the tests wrap it in
        /// using.
        /// </summary>
        private static Hardware.Printer.Printer CreateSimulatedPrinter(out SimulatedHardwareFactory hardware)
        {
            var router = new MessageRouter(new ResourceFactory());
            hardware = new SimulatedHardwareFactory(new SimulatedDeviceFactory(), router, MachineType.Solvato, new MainBoardConfiguration(),
                "no-cartridges.csv", 2, 12, 6, Mock.Of<IErrorHandler>(), 5000);
            // The device monitor is created before the main board, whose board the printer is then
            // built on.
            hardware.CreateDeviceMonitor(IntPtr.Zero);
            return new Hardware.Printer.Printer(hardware.CreateMainBoard(null), new MessageFactory(), router, hardware,
                new List<RgbLedStripConfiguration>(), Mock.Of<IErrorHandler>(), new SaferTimer(true) { Interval = 200 },
                new SaferTimer(true) { Interval = 2000 }, TimeSpan.Zero, TimeSpan.Zero, TimeSpan.Zero, false, HardwareType.SimulatedSolvato,
                new FanThresholdsMap(), 0, MachineType.Solvato);
        }

        /// <summary>
        /// The command manager as the UI's commands reach it, over the given application manager.
        /// </summary>
        internal static CommandManager CreateCommandManager(IApplicationManager application) =>
            new CommandManager(application, new Mock<IPrintManager> { DefaultValue = DefaultValue.Mock }.Object, Mock.Of<IAlertManager>(),
                Mock.Of<IParameterManager>(), Mock.Of<IPrinterConfigurationManager>(), Mock.Of<IMaterialManager>(), Mock.Of<IErrorHandler>(),
                Mock.Of<IMaintenanceDataManager>(), "data", Mock.Of<IWetWasteManager>(), Mock.Of<IPrinterMonitor>(), Mock.Of<IPeripheralsManager>(),
                Mock.Of<IMrwManager>(), Mock.Of<IMachineConfiguration>(), Mock.Of<ISystemPowerManager>(), Mock.Of<IDiagnosticManager>(), Mock.Of<IBomgarApi>());

        /// <summary>
        /// Runs a prompt step in the maintenance state, keeps its action as the state machine keeps
        /// it, and sends the answer through the command manager as the UI sends it.
        /// </summary>
        private static OperationResult RunAndAnswer(IOperation prompt, Func<CommandManager, ResponseCode> answer)
        {
            // Holds the UserAction of the most recent RequestPrompt.
            var action = UserAction.None;
            ((IPromptUser)prompt).RequestPrompt += (s, e) => action = e.UserAction;
            var application = new Mock<IApplicationManager>();
            application.Setup(a => a.State).Returns(ApplicationState.Maintenance);
            // Returns through a lambda, so the command manager reads the action as it is when
            // asked, not the None it held at setup.
            application.Setup(a => a.CurrentUserAction).Returns(() => action);
            // Sends the response straight back into the waiting prompt, so the command manager's
            // answer is what releases the prompt's Run.
            application.Setup(a => a.HandleUserResponse(It.IsAny<UserResponse>(), It.IsAny<object>()))
                .Callback<UserResponse, object>((response, parameter) => ((IPromptUser)prompt).HandleUserResponse(response, parameter));
            var commands = CreateCommandManager(application.Object);

            prompt.Initialize("test", Guid.NewGuid(), CancellationToken.None, null);
            // Run is started before the answer is sent; the answer must then return Success, and
            // the run task must finish within 30 s.
            var run = prompt.Run(CancellationToken.None);
            answer(commands).Should().Be(ResponseCode.Success);
            run.Wait(TimeSpan.FromSeconds(30)).Should().BeTrue("the answer ends the wait");
            return run.Result;
        }

        [TestMethod]
        public void PromptToContinue_OkPrompt_IsContinuedByTheOkAnswer()
        {
            using (var printer = CreateSimulatedPrinter(out _))
            {
                var factory = CreateOperationFactory(printer);
                var prompt = factory.ConfigurationToOperation(factory.CreatePromptToContinueConfiguration("ok", 1, 2, "Prompt?", false, false,
                    PromptToContinueBlockingType.BlockingOkOnly, TimeSpan.Zero));

                // An Ok-only blocking prompt continues to its single next id, 2.
                RunAndAnswer(prompt, commands => commands.Continue()).NextOperationId.Should().Be(2);
            }
        }

        [TestMethod]
        public void PromptYesNo_IsAnsweredNo_AndTakesTheNoBranch()
        {
            using (var printer = CreateSimulatedPrinter(out _))
            {
                var factory = CreateOperationFactory(printer);
                var prompt = factory.ConfigurationToOperation(factory.CreatePromptYesNoConfiguration("yes-no", 1, 2, 3, "Yes-No", "Prompt?", false, TimeSpan.Zero));

                // A No answer takes the third id given to the configuration, 3.
                RunAndAnswer(prompt, commands => commands.No()).NextOperationId.Should().Be(3);
            }
        }

        /// <summary>
        /// Both Repeat steps map NumRepeats under the same label, "Repeats". The answer gives shown
        /// value i the number 5 + i, so a correct write leaves 5 in the first step and 6 in the
        /// second, not the same value in both.
        /// </summary>
        [TestMethod]
        public void EnterValue_WhenTwoStepsMapTheSameProperty_WritesEachStepsOwnAnswer()
        {
            Operations.Logical.Repeat Repeat(string alias) => new Operations.Logical.Repeat(new RepeatConfiguration(alias, 2, 3, 1, 0, false, ParameterIDs.NONE, false),
                Mock.Of<IErrorHandler>(), Mock.Of<IParameterManager>());
            var steps = new[] { Repeat("first"), Repeat("second") };
            var enter = new Operations.Logical.EnterValue(new EnterValueConfiguration("enter", 1, 2,
                new[] { Tuple.Create("first", "NumRepeats", "Repeats"), Tuple.Create("second", "NumRepeats", "Repeats") }, TimeSpan.Zero),
                Mock.Of<IErrorHandler>(), Mock.Of<IParameterManager>());
            // The accessor mock returns both steps whatever aliases are asked for.
            enter.OperationsAccessor(Mock.Of<IOperationsAccessor>(a => a.GetOperations(It.IsAny<IList<string>>()) == steps.ToList<IOperation>()));
            ICoreValue[] shown = null;
            // The prompt's parameter carries the values to show, one per mapped step; the answer
            // lambda builds its reply from them.
            enter.RequestPrompt += (s, e) => shown = (ICoreValue[])e.Parameter;

            RunAndAnswer(enter, commands => commands.UpdateProperties(shown.Select((v, i) => (IPropertyValue)new IntegerPropertyValue(v.Name, v.Description, 5 + i)).ToArray()));

            steps.Select(r => r.NumRepeats).Should().Equal(5, 6);
        }

        [TestMethod]
        public void SetParameter_PromptAnsweredWithANewValue_WritesTheValue()
        {
            // Builds a real parameter database in a folder; ScanningCycles starts at 2 with a
            // range of 0 to 10, and the folder is deleted in finally.
            var folder = ParameterManagerTests.CreateParameterDatabase(ParameterManagerTests.Row(ParameterIDs.ScanningCycles, ValueType.Integer, "2", "0", "10"),
                ParameterManagerTests.Row(ParameterIDs.MTConnectAuthorizationStatus, ValueType.Integer, "2", "0", "9"));
            try
            {
                var parameters = ParameterManagerTests.CreateManager();
                var factory = CreateOperationFactory(Mock.Of<IPrinter>(), parameters: parameters);
                // The editor's row: ScanningCycles marked for the prompt only.
                var prompt = factory.ConfigurationToOperation(factory.CreateSetParameterConfiguration("set", 1, 2,
                    new[] { Tuple.Create(ParameterIDs.ScanningCycles, false, true, false, (object)null, false, false) }, SetParameterMode.ConfigureParameterOneByOne, false, false));

                // 9 lies inside the 0 to 10 range, and the value is read back through the same
                // manager.
                RunAndAnswer(prompt, commands => commands.UpdateParameters(new IParameterValue[] { new IntegerParameterValue(ParameterIDs.ScanningCycles, 9) }));

                parameters.GetIntegerValue(ParameterIDs.ScanningCycles).Should().Be(9);
            }
            finally
            {
                Directory.Delete(folder, true);
            }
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

                // The factory must map MoveUvAxis to its own primitive type; success and next id 2
                // follow from the board's reply.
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
                // The printhead ends at 1500, the value given to the configuration, while the
                // platter's Z axis stays at 0.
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
            // Gives the report a running test id for the Bit step.
            diagnostics.Setup(d => d.CurrentBitIdRunning).Returns(new GlobalTestId(1, 1, 1));
            var factory = CreateOperationFactory(printer, diagnostics.Object);
            IOperation Bit(ActionItem action, string setpoint) => factory.ConfigurationToOperation(factory.CreateBitConfiguration("bit", 1, 2,
                new[] { Tuple.Create("Printer.Status", action, (object)setpoint, typeof(PrinterStatus), Units.None, LogicItem.NOTSET) },
                null, null, false, BitLogicTypes.TestStatusElements, "not done", true));

            Run(Bit(ActionItem.IsEqualTo, "PostPrint")).Succeeded.Should().BeTrue();
            diagnostics.Verify(d => d.SetBitResult(true, null));
            // The lower-case alias "printedout" must count as the same value as PostPrint, so
            // IsNotEqualTo fails; the report then gets false with the configured text, and
            // AbortBitNeeded is set.
            Run(Bit(ActionItem.IsNotEqualTo, "printedout"));
            diagnostics.Verify(d => d.SetBitResult(false, "not done"));
            diagnostics.VerifySet(d => d.AbortBitNeeded = true);

            // With SelectTrueBranch, a true comparison goes to id 2 and a false one to id 3.
            int Branch(string setpoint) => Run(factory.ConfigurationToOperation(factory.CreateStatusActionConfiguration("status", 1, 2, 3, "", "",
                new[] { Tuple.Create("Printer.Status", ActionItem.IsEqualTo, (object)setpoint, typeof(PrinterStatus), LogicItem.SelectTrueBranch) }, null, null, false))).NextOperationId;
            Branch("PostPrint").Should().Be(2);
            Branch("Printing").Should().Be(3);
        }

        [TestMethod]
        public void StatusAction_ChainEndedAsTheEditorEndsIt_ValidatesAndTakesItsBranch()
        {
            using (var printer = CreateSimulatedPrinter(out _))
            {
                // The second row compares against the status as read while the rows are built, so
                // it matches and makes the Or true. Empty keeps that true result (id 2), and Not
                // negates it (id 3).
                var factory = CreateOperationFactory(printer, Mock.Of<IDiagnosticReport>());
                // The editor's last row carries Empty (take the result) or Not (negate it).
                int Branch(LogicItem end) => Run(factory.ConfigurationToOperation(factory.CreateStatusActionConfiguration("status", 1, 2, 3, "", "",
                    new[] { Tuple.Create("Printer.Status", ActionItem.IsEqualTo, (object)"Printing", typeof(PrinterStatus), LogicItem.Or),
                        Tuple.Create("Printer.Status", ActionItem.IsEqualTo, (object)printer.Status.ToString(), typeof(PrinterStatus), end) }, null, null, false))).NextOperationId;

                Branch(LogicItem.Empty).Should().Be(2);
                Branch(LogicItem.Not).Should().Be(3);
            }
        }

        /// <summary>
        /// Shared data whose channel status is a plain property rather than a list element.
        /// </summary>
        private class HowSharedDataWithStatus : Operations.DataSharing.HowSharedData
        {
            /// <summary>
            /// Shared data that exposes Status as a plain property, so a rule path can end on it.
            /// </summary>
            public HowSharedDataWithStatus() : base(1) { }

            public HOWChannelStatus Status { get; set; }
        }

        [TestMethod]
        public void GenericTrueFalse_WhenAnEnumRuleEndsOnAProperty_ComparesThePropertysValue()
        {
            var data = new HowSharedDataWithStatus { Status = HOWChannelStatus.Calibrated };
            // The rule path names HowSharedData and ends on Status; the comparison must use the
            // enum value Calibrated.
            int Branch(ActionItem action) => GenericTrueFalseBranch(data,
                Tuple.Create("HowSharedData.Status", action, (object)"Calibrated", typeof(HOWChannelStatus), LogicItem.SelectTrueBranch));

            Branch(ActionItem.IsEqualTo).Should().Be(2);
            Branch(ActionItem.IsNotEqualTo).Should().Be(3);
        }

        /// <summary>
        /// Runs a GenericTrueFalse step whose source shared the given data, and returns its branch.
        /// </summary>
        private static int GenericTrueFalseBranch(object data, params Tuple<string, ActionItem, object, Type, LogicItem>[] rule)
        {
            // The key's first part is "test", the same name that Run passes to Initialize, and its
            // second part is the source named in the configuration, so the step can find this
            // data.
            var shared = new SharedOperationData();
            shared.TrySet(shared.GenerateKey("test", "source"), new SharedData(data));
            return Run(new Operations.Logical.GenericTrueFalse(new GenericTrueFalseConfiguration("check", 1, 2, 3, "", "", rule, "source"),
                Mock.Of<IErrorHandler>(), Mock.Of<IParameterManager>(), shared)).NextOperationId;
        }

        [TestMethod]
        public void GenericTrueFalse_WhenAStringRuleComparesOrder_IsLessThanWhenTheValueSortsFirst()
        {
            var data = new Operations.DataSharing.DatabaseMigrationSharedData { DBPathValid = "a.db" };
            int Branch(ActionItem action) => GenericTrueFalseBranch(data,
                Tuple.Create("DatabaseMigrationSharedData.DBPathValid", action, (object)"b.db", typeof(string), LogicItem.SelectTrueBranch));

            // "a.db" sorts before "b.db", so IsLessThan is true (id 2) and IsGreaterThan is false
            // (id 3).
            Branch(ActionItem.IsLessThan).Should().Be(2);
            Branch(ActionItem.IsGreaterThan).Should().Be(3);
        }

        [TestMethod]
        public void GenericTrueFalse_WhenTheClosingRuleIsForAnotherDataType_TakesTheBranchOfTheRest()
        {
            var data = new Operations.DataSharing.DatabaseMigrationSharedData { InputDBPathValid = true };

            // The closing rule names GeoCalSharedData, which no source shares here. The branch
            // still follows the first rule's true result: id 2.
            GenericTrueFalseBranch(data,
                Tuple.Create("DatabaseMigrationSharedData.InputDBPathValid", ActionItem.IsTrue, (object)true, typeof(bool), LogicItem.AND),
                Tuple.Create("GeoCalSharedData.InputPathValid", ActionItem.IsTrue, (object)true, typeof(bool), LogicItem.SelectTrueBranch))
                .Should().Be(2);
        }

        [TestMethod]
        public void GenericTrueFalse_WhenAStringRuleReadsAnUnsetValue_TakesTheFalseBranch()
        {
            // A null string compared for equality gives the false branch, id 3, rather than making
            // the step fail.
            GenericTrueFalseBranch(new Operations.DataSharing.DatabaseMigrationSharedData { DBPathValid = null },
                Tuple.Create("DatabaseMigrationSharedData.DBPathValid", ActionItem.IsEqualTo, (object)"a.db", typeof(string), LogicItem.SelectTrueBranch))
                .Should().Be(3);
        }

        [TestMethod]
        public void FileExists_ConfiguredPathOfAnExistingFile_TakesTheOkBranch()
        {
            var file = Path.GetTempFileName();
            try
            {
                var exists = new Operations.Logical.FileExists(new FileExistsConfiguration(false, file, "exists", 1, 2, 3), Mock.Of<IPrinter>(),
                    Mock.Of<IErrorHandler>(), Mock.Of<IParameterManager>(), Mock.Of<IPeripheralsManager>());

                // GetTempFileName creates the file, so it exists when the step runs, and the step
                // takes the ok branch, id 2.
                Run(exists).NextOperationId.Should().Be(2);
            }
            finally
            {
                File.Delete(file);
            }
        }

        [TestMethod]
        public void OperationRunner_WhenAWizardStepFails_ReportsTheWizardCompletedWithError()
        {
            // The printer gives no async id for the move, so the step fails.
            var factory = CreateOperationFactory(Mock.Of<IPrinter>());
            var move = factory.ConfigurationToOperation(factory.CreateMoveAxisConfiguration(OperationPrimitive.MoveUvAxis, "uv", 1, -1,
                TimeSpan.FromSeconds(20), 100, 50, false));
            // DefaultValue.Mock makes the data's nested members return mocks instead of null.
            var data = new Mock<IMaintenanceOperationData> { DefaultValue = DefaultValue.Mock };
            var runner = factory.CreateOperationRunner(new WizardSequence("Wizard", new List<IOperation> { move }),
                Mock.Of<IMaintenanceOperationDataManager>(m => m.GetMaintenanceOperationData() == data.Object));
            var statuses = new List<WizardAction>();
            runner.OperationRunnerWizardStatusChanged += (s, e) => statuses.Add(e.WizardStatus);

            // The runner must finish within 30 s, end with CancelledByError set, and raise exactly
            // one wizard status: CompletedWithError.
            runner.Run().Wait(TimeSpan.FromSeconds(30)).Should().BeTrue();

            runner.CancelledByError.Should().BeTrue();
            statuses.Should().Equal(WizardAction.CompletedWithError);
        }

        [TestMethod]
        public void Primitives_StampedVersion0AsShipped_UpgradeToAValidAirBlast()
        {
            var primitives = new PrimitivesConfiguration { SchemaVersion = "0.0" };
            var messages = new List<string>();

            // Upgrading from 0.0 must succeed and leave a valid AirBlast with a pressure of 5000
            // milli-PSI.
            primitives.Upgrade(ref messages).Should().BeTrue();
            primitives.AirBlast.PressureMilliPsi.Should().Be(5000);
            primitives.AirBlast.IsValid.Should().BeTrue();
        }

        [TestMethod]
        public void ReadyToPrintAndServiceSequences_WhenStoredAtVersion1_0_UpgradeToTheCurrentVersion()
        {
            var messages = new List<string>();
            foreach (var sequence in new Configuration.Operation.OperationSequenceConfigurationBase[]
            {
                new Configuration.Operation.ReadyToPrintSequenceConfiguration("Ready To Print", Guid.NewGuid(), "", true, 0, 3, new List<IOperationConfiguration>()) { SchemaVersion = "1.0" },
                new Configuration.Operation.ServiceSequenceConfiguration("Service", Guid.NewGuid(), "", true, 0, 3, new List<IOperationConfiguration>()) { SchemaVersion = "1.0" }
            })
            {
                // After one upgrade from 1.0, neither sequence needs another, and the retries
                // passed in (3) are kept.
                sequence.Upgrade(ref messages).Should().BeTrue();
                sequence.UpgradeRequired().Should().BeFalse();
                sequence.Retries.Should().Be(3, "only files at 0.0 get ten retries");
            }
        }

        [TestMethod]
        public void SelectChannelsAndPrintheads_WhenCreatedAsTheEditorCreatesThem_BecomeOperations()
        {
            var factory = CreateOperationFactory(Mock.Of<IPrinter>());

            // Both selection configurations, built with the editor's arguments, must map to their
            // own operation types.
            factory.ConfigurationToOperation(factory.CreateSelectChannelsConfiguration("Channels?", false, "channels", TimeSpan.Zero, 1, 2))
                .Should().BeOfType<Operations.Logical.SelectChannels>();
            factory.ConfigurationToOperation(factory.CreateSelectPrintheadsConfiguration("Heads?", true, "heads", TimeSpan.Zero, 1, 2))
                .Should().BeOfType<Operations.Logical.SelectPrintheads>();
        }

        [TestMethod]
        public void ConfigurationZipper_WhenASubfolderFileIsRetriedFromACopy_KeepsTheFoldersEntryPath()
        {
            var root = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            var data = Path.Combine(root, "Cyclone");
            Directory.CreateDirectory(Path.Combine(data, "Sub", "Deeper"));
            File.WriteAllText(Path.Combine(data, "configuration.json"), "{}");
            File.WriteAllText(Path.Combine(data, "Sub", "locked.json"), "{}");
            File.WriteAllText(Path.Combine(data, "Sub", "Deeper", "deeper.json"), "{}");
            // The zipper cannot add locked.json directly, so it is retried from a copy.
            var entries = new List<string>();
            var zipper = new Mock<IZipFiles>();
            zipper.Setup(z => z.AddToArchive(It.IsAny<System.IO.Compression.ZipArchive>(), It.IsAny<IEnumerable<string>>(), It.IsAny<string>(), It.IsAny<bool>()))
                .Returns((System.IO.Compression.ZipArchive zip, IEnumerable<string> files, string folder, bool firstTry) =>
                {
                    // Fails locked.json only on a first try, so the zipper has to retry it from a
                    // copy. Entries are recorded as the folder argument, a "/", and the file name.
                    var failed = files.Where(f => firstTry && Path.GetFileName(f) == "locked.json").ToList();
                    entries.AddRange(files.Except(failed).Select(f => folder + "/" + Path.GetFileName(f)));
                    return failed;
                });
            try
            {
                // The export goes to root and the zip is named configuration.zip; copies for
                // retries go under root/temp.
                new ConfigurationZipper(zipper.Object, data, Path.Combine(root, "temp")).ZipAndSaveConfiguration(root, "configuration.zip");

                var separator = Path.DirectorySeparatorChar;
                // The folder part uses the platform separator for subfolders, and the retried file
                // keeps its Sub folder path rather than the temp copy's path.
                entries.Should().BeEquivalentTo("Cyclone/configuration.json", $"Cyclone{separator}Sub/locked.json", $"Cyclone{separator}Sub{separator}Deeper/deeper.json");
            }
            finally
            {
                Directory.Delete(root, true);
            }
        }

        [TestMethod]
        public void ConfigurationZipper_WhenAFolderHoldsOnlySubfolders_ZipsTheirFiles()
        {
            var root = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            var data = Path.Combine(root, "Cyclone");
            Directory.CreateDirectory(Path.Combine(data, "Sub"));
            File.WriteAllText(Path.Combine(data, "Sub", "sub.json"), "{}");
            var entries = new List<string>();
            var zipper = new Mock<IZipFiles>();
            // Returns no failed files, so nothing is retried; only the callback records entries.
            zipper.Setup(z => z.AddToArchive(It.IsAny<System.IO.Compression.ZipArchive>(), It.IsAny<IEnumerable<string>>(), It.IsAny<string>(), It.IsAny<bool>()))
                .Callback((System.IO.Compression.ZipArchive zip, IEnumerable<string> files, string folder, bool firstTry) => entries.AddRange(files.Select(f => folder + "/" + Path.GetFileName(f))))
                .Returns(new List<string>());
            try
            {
                new ConfigurationZipper(zipper.Object, data, Path.Combine(root, "temp")).ZipAndSaveConfiguration(root, "configuration.zip");

                // Cyclone holds no files of its own, yet its subfolder's file must still be added,
                // under Cyclone plus its separator plus Sub.
                entries.Should().BeEquivalentTo($"Cyclone{Path.DirectorySeparatorChar}Sub/sub.json");
            }
            finally
            {
                Directory.Delete(root, true);
            }
        }

        [TestMethod]
        public void ConfigurationZipper_WhenAnExportFolderIsMissing_StillZipsTheNextExport()
        {
            var root = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            var data = Path.Combine(root, "Cyclone");
            Directory.CreateDirectory(data);
            File.WriteAllText(Path.Combine(data, "configuration.json"), "{}");
            // Uses the real ZipFileCreator, so a zip file is actually written.
            var zipper = new ConfigurationZipper(new Common.Utilities.ZipFileCreator(), data, Path.Combine(root, "temp"));
            try
            {
                // The export to a folder that does not exist must return without throwing and must
                // not stop the next export.
                zipper.ZipAndSaveConfiguration(Path.Combine(root, "missing"), "configuration.zip");
                zipper.ZipAndSaveConfiguration(root, "configuration.zip");

                File.Exists(Path.Combine(root, "configuration.zip")).Should().BeTrue();
            }
            finally
            {
                Directory.Delete(root, true);
            }
        }

        [TestMethod]
        public void LoadCellCalibrationCalculate_WhenItemsWaitForALaterCycle_LeavesThemNotTested()
        {
            // Cycle 0 of a wizard with more cartridges than channels: cartridge 0 was weighed empty
            // and full; cartridge 1 and the waste container, weighed empty only, wait for their cycles.
            LoadCellCalibWizardData Item(bool selected, int empty, int full) => new LoadCellCalibWizardData("item")
            {
                IsItemSelectedInWizard = selected, LoadCellCalibStatus = LoadCellCalibStatus.NotTested,
                WeightA2DEmptyLoadCell = empty, WeightA2DFullContainerLoadCell = full, FullContainerWeightInGrams = full == 0 ? 0 : 1000
            };
            // The material manager reports 2 cartridges, 1 channel and 2 load-cell cycles.
            var cartridges = new ICartridgeLoadCellCalibWizardData[]
            {
                new CartridgeLoadCellCalibWizardData(0) { LoadCellCalibWizardData = Item(true, 2000, 12000) },
                new CartridgeLoadCellCalibWizardData(1) { LoadCellCalibWizardData = Item(false, 2000, 0) }
            };
            // Item sets the full weight to 0 grams when there is no full reading, and to 1000
            // grams otherwise.
            var waste = Item(false, 3000, 0);
            var parameters = new Mock<IParameterManager>();
            // These setups match only GetValue calls whose second argument is false. They set
            // offsets between -1000 and 1000 grams and slopes between 0.01 and 1.
            foreach (var limit in new[] { ParameterIDs.CartridgesLoadCellOffsetInGramsMinValue, ParameterIDs.WetWasteOffsetInGramsMinValue })
                parameters.Setup(p => p.GetValue(limit, false)).Returns(-1000);
            foreach (var limit in new[] { ParameterIDs.CartridgesLoadCellOffsetInGramsMaxValue, ParameterIDs.WetWasteOffsetInGramsMaxValue })
                parameters.Setup(p => p.GetValue(limit, false)).Returns(1000);
            foreach (var limit in new[] { ParameterIDs.CartridgesLoadCellSlopeMinValue, ParameterIDs.WetWasteSlopeMinValue })
                parameters.Setup(p => p.GetValue(limit, false)).Returns(0.01f);
            foreach (var limit in new[] { ParameterIDs.CartridgesLoadCellSlopeMaxValue, ParameterIDs.WetWasteSlopeMaxValue })
                parameters.Setup(p => p.GetValue(limit, false)).Returns(1f);
            var calculate = new Operations.Primitives.LoadCellCalibration(
                new LoadCellCalibrationConfiguration("calculate", 1, 2, LoadCellCalibWizardStage.Stage_5_Calculate), Mock.Of<IPrinter>(),
                Mock.Of<IErrorHandler>(), parameters.Object,
                Mock.Of<IMaterialManager>(m => m.CartridgeCount == 2 && m.ChannelCount == 1 && m.CartridgesLoadCellCalibWizardData == cartridges),
                Mock.Of<IWetWasteManager>(w => w.LoadCellCalibWizardData == waste), Mock.Of<IMachineConfiguration>(c => c.NumOfLoadCellCycles == 2));

            calculate.Initialize("Load Cell Calibration", Guid.NewGuid(), CancellationToken.None, Mock.Of<IMaintenanceOperationData>());
            calculate.Run(CancellationToken.None).Result.Succeeded.Should().BeTrue();

            // Only cartridge 0, which has both readings, is graded; the cartridge and waste items
            // still waiting for a later cycle stay NotTested.
            cartridges[0].LoadCellCalibWizardData.LoadCellCalibStatus.Should().Be(LoadCellCalibStatus.Ok);
            cartridges[1].LoadCellCalibWizardData.LoadCellCalibStatus.Should().Be(LoadCellCalibStatus.NotTested);
            waste.LoadCellCalibStatus.Should().Be(LoadCellCalibStatus.NotTested);
        }

        [TestMethod]
        public void ReadWritePrintheadData_AfterAHeadReplacement_WritesTheReplacedHeadsDates()
        {
            // The head replacement wizard's last successful record: head 0 was replaced, head 1 kept.
            var records = new MaintenanceDataFactory();
            var record = records.UpdateSequenceMaintenanceRecord(records.CreateSequenceMaintenanceData("HRW", Guid.NewGuid(),
                CycloneErrorsAlerts.HRWStatusAlert.Code, TimeSpan.Zero, TimeSpan.Zero, MaintenanceDbStatus.Success),
                new List<IMaintenanceDataBase> { new HRWMainResult(0, 1, "PH-0"), new HRWMainResult(1, 1, "PH-1") });
            var printer = new Mock<IPrinter>();
            var write = new Operations.Primitives.ReadWritePrintheadData(new ReadWritePrintheadDataConfiguration(false, true, false, "write", 1, 2),
                printer.Object, Mock.Of<IErrorHandler>(), Mock.Of<IParameterManager>(), Mock.Of<IMaterialManager>(),
                Mock.Of<IMaintenanceDataManager>(m => m.GetSequenceRecord(CycloneErrorsAlerts.HRWStatusAlert.Code, MaintenanceDbStatus.Success) == record),
                Mock.Of<IMachineConfiguration>(c => c.NumberOfHeads == 2));

            Run(write).Succeeded.Should().BeTrue();

            // The replaced head 0 gets both its removed date and its installed date, and the kept
            // head 1 gets no removed date.
            printer.Verify(p => p.PrintheadInfoSetRemovedDate(0));
            printer.Verify(p => p.PrintheadInfoSetInstalledDate(0));
            printer.Verify(p => p.PrintheadInfoSetRemovedDate(1), Times.Never);
        }

        [TestMethod]
        public void ErrorRecoverySequence_SavedWithTheEditorsPreemptibleBox_IsPreemptible()
        {
            using (var printer = CreateSimulatedPrinter(out _))
            {
                var factory = CreateOperationFactory(printer);
                // A 100 ms wait as the sequence's only step, with -1 as its next id.
                var wait = new WaitConfiguration(OperationPrimitive.Wait, "Wait", 1, -1, "", WaitAction.None, TimeSpan.FromMilliseconds(100), false, 0);
                // The editor adds Preemptible to the states it saves when its box is ticked.
                factory.UpdateMaintenanceSequenceConfiguration(new MaintenanceSequenceConfiguration(new List<IOperationSequenceConfiguration>
                {
                    factory.CreateSequenceConfiguration("Recovery", Guid.NewGuid(), "", true, 0, 3, new uint[0],
                        new[] { ApplicationState.Idle, ApplicationState.Preemptible }, new List<IOperationConfiguration> { wait }, 0)
                }));

                // The recovery list must hold exactly this one sequence, and its sequence object
                // must be preemptible because Preemptible is among its saved states.
                factory.ErrorRecoveryList.Single().Item2.Preemptible.Should().BeTrue();
            }
        }
    }
}
