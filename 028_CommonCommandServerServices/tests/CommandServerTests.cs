/*
 * Tests the gRPC services that CycloneGrpcCommicationManager hosts, over a real loopback channel,
 * and also calls RPCPrinterCommandService and QuavaVioService directly. The class setup registers
 * mocks in InterfaceRepository, builds a real StateMachine and CommandManager, starts the manager
 * on a free port and opens one channel that the streaming tests share. Each streaming test opens a
 * subscription and waits, by reflection, until the server has attached its handler to the source's
 * event field. It then triggers a change and reads the next streamed message within 30 seconds.
 * The mocks and the state machine are static, so setups made in one test stay for later tests.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Common.Business;
using Common.Business.Interfaces.Factories;
using Common.Business.Interfaces.Logging;
using Common.Business.Interfaces.Managers;
using Common.Business.Interfaces.StateMachines;
using Common.Business.Interfaces.Wrappers;
using Common.Business.Managers;
using Common.Business.StateMachines;
using Common.CommandServer.Services;
using Common.Hardware.Interfaces.Devices;
using Common.Hardware.Interfaces.Messages;
using Common.Hardware.Interfaces.Printer;
using Common.Hardware.Simulation.Interfaces;
using Common.Services;
using Common.Services.Configurations;
using Common.Services.Interfaces;
using Common.Services.Interfaces.Errors;
using Common.Utilities;
using FluentAssertions;
using GalleNo;
using Grpc.Core;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Moq;

namespace Common.CommandServer.Tests
{
    [TestClass]
    public class CommandServerTests
    {
        /// <summary>
        /// Started once for the whole class; the simulated main board test reads its private
        /// service field by reflection.
        /// </summary>
        private static CycloneGrpcCommicationManager _manager;
        private static Channel _channel;
        /// <summary>
        /// Its states come from Factory, so EnterState decides which IState it enters and what
        /// error that state reports.
        /// </summary>
        private static StateMachine _stateMachine;
        /// <summary>
        /// Passed to the server as its command handler; the translation test waits on its event
        /// field and reads its TranslationModeData.
        /// </summary>
        private static CommandManager _commandManager;
        /// <summary>
        /// EnterState adds one CreateState setup per state it enters, and these setups build up
        /// across tests.
        /// </summary>
        private static readonly Mock<IStateMachineFactory> Factory = new Mock<IStateMachineFactory>();
        /// <summary>
        /// Registered in InterfaceRepository so the ResetErrorState RPC reaches it; Times.Once in
        /// the verify counts calls from every test in the class.
        /// </summary>
        private static readonly Mock<IErrorManager> ErrorManager = new Mock<IErrorManager>();

        [ClassInitialize]
        public static void Start(TestContext context)
        {
            // DefaultValue.Mock makes unset members such as MainBoard return mocks, which lets the
            // simulated board test get that mock back with Mock.Get.
            var printer = new Mock<IPrinter> { DefaultValue = DefaultValue.Mock };
            InterfaceRepository.Add(typeof(IPrinter), printer.Object);
            InterfaceRepository.Add(typeof(IErrorManager), ErrorManager.Object);
            // The interface type is known only at run time, so Mock<T> is built through
            // MakeGenericType and its untyped Object is registered under that interface.
            foreach (var type in new[] { typeof(IPrintManager), typeof(IWetWasteManager), typeof(IMessageRouter), typeof(IMaterialManager), typeof(IOperationFactory),
                typeof(IParameterManager), typeof(IPrimitiveModeManager), typeof(IMaterialsLicenseApiWrapper), typeof(IMaintenanceDataManager), typeof(IScaleWrapper), typeof(IFirmwareUpdateManager) })
                InterfaceRepository.Add(type, ((Mock)Activator.CreateInstance(typeof(Mock<>).MakeGenericType(type))).Object);

            _stateMachine = new StateMachine(Factory.Object, printer.Object, TimeSpan.FromSeconds(10), Mock.Of<IFirmwareUpdatePending>(), Mock.Of<IErrorHandler>());
            _commandManager = new CommandManager(Mock.Of<IApplicationManager>(), new Mock<IPrintManager> { DefaultValue = DefaultValue.Mock }.Object, Mock.Of<IAlertManager>(), Mock.Of<IParameterManager>(),
                Mock.Of<IPrinterConfigurationManager>(), Mock.Of<IMaterialManager>(), Mock.Of<IErrorHandler>(), Mock.Of<IMaintenanceDataManager>(), "data",
                Mock.Of<IWetWasteManager>(), Mock.Of<IPrinterMonitor>(), Mock.Of<IPeripheralsManager>(), Mock.Of<IMrwManager>(), Mock.Of<IMachineConfiguration>(),
                Mock.Of<ISystemPowerManager>(), Mock.Of<IDiagnosticManager>(), Mock.Of<IBomgarApi>());

            // FreePort is called twice, once for the service port and once for the logging port.
            var port = FreePort();
            _manager = new CycloneGrpcCommicationManager();
            _manager.Initialize(new TcpConfiguration { Port = port, LoggingPort = FreePort() }, Mock.Of<Common.Business.Interfaces.Configuration.IHardwareConfiguration>(),
                Mock.Of<IMachineConfiguration>(), _commandManager, Mock.Of<IMaintenanceValidation>(), new GRPCMonitorClientConnections(), Mock.Of<IJobQueueManager>(),
                Mock.Of<IGmApiWrapper>(), Mock.Of<Common.DataAccess.Interfaces.IParameterDomination>(), Mock.Of<Cyclone.Business.Interfaces.IAppConfigurationAccess>(),
                new Dictionary<LogType, IMessageLoggingModel>());
            // A plaintext channel to the loopback address on the port the manager listens on.
            _channel = new Channel("127.0.0.1", port, ChannelCredentials.Insecure);
        }

        [ClassCleanup]
        public static void Stop()
        {
            // The channel is shut down and awaited before the manager that hosts the server is
            // disposed.
            _channel.ShutdownAsync().Wait();
            _manager.Dispose();
        }

        [TestMethod]
        public async Task StateMachineService_ServesStateAndError_StreamsChanges_AndResetsErrorState()
        {
            // Idle with error 0, so the snapshot below reports Idle and a CurrentError of 0.
            EnterState(ApplicationState.Idle, 0);
            var client = new GalleNo.StateMachineService.StateMachineServiceClient(_channel);
            var values = client.GetAllValues(new VoidMessage());
            ((ApplicationState)values.ApplicationStateMessage.EState).Should().Be(ApplicationState.Idle);
            values.CurrentError.Message.Should().Be(0u);

            // Disposing the call at the end of the block cancels the server stream.
            using (var call = client.PropertyChangedSubscribe(new VoidMessage()))
            {
                // Without this wait, the state change could fire before the server attaches its
                // handler, and the change would never be streamed.
                WaitForSubscriber(_stateMachine);
                // Entering Error with 0x1234 streams two messages in this order: first the state,
                // then CurrentError carrying 0x1234.
                EnterState(ApplicationState.Error, 0x1234);
                (await Next(call)).EApplicationStateValue.Should().Be(ApplicationStateMessage.Types.eApplicationState.Error);
                (await Next(call)).Should().Match<PropertyChangedResponseMessage>(m => m.PropertyName == "CurrentError" && m.UintValue == 0x1234);
            }

            // The RPC is forwarded to the IErrorManager that was registered in
            // InterfaceRepository.
            client.ResetErrorState(new VoidMessage());
            ErrorManager.Verify(m => m.ResetErrorState(), Times.Once);
        }

        [TestMethod]
        public async Task TranslationService_OpensAndLeavesTranslationModeOnTheCommandHandler()
        {
            var client = new GalleNo.TranslationService.TranslationServiceClient(_channel);
            client.GetAllValues(new VoidMessage()).IsTranslationMode.Should().BeFalse();

            using (var call = client.PropertyChangedSubscribe(new VoidMessage()))
            {
                // Waits on the CommandManager's event field, because that is the source of the
                // translation property changes.
                WaitForSubscriber(_commandManager);
                client.OpenGuiScreenInTranslationMode(new TranslationWizardScreenMessage { WizardName = "Wizard", ScreenName = "Screen" });
                (await Next(call)).Should().Match<PropertyChangedResponseMessage>(m => m.PropertyName == "IsTranslationMode" && m.BoolValue);
                client.GetAllValues(new VoidMessage()).IsTranslationMode.Should().BeTrue();
                // The tuple holds the flag together with the wizard and screen names sent in the
                // request.
                _commandManager.TranslationModeData.Should().Be((true, "Wizard", "Screen"));

                // Leaving translation mode streams IsTranslationMode again, this time with a false
                // value.
                client.ExitTranslationMode(new VoidMessage());
                (await Next(call)).BoolValue.Should().BeFalse();
            }
        }

        [TestMethod]
        public async Task SimulatedMainBoardService_WhenASimulatedBoardReplacesRealHardware_StreamsItsChangesToAnEarlierSubscriber()
        {
            // MainBoard of the registered printer mock; the real device is kept so it can be put
            // back at the end.
            var mainBoard = Mock.Get(InterfaceRepository.Get<IPrinter>().MainBoard);
            var realDevice = mainBoard.Object.MainBoardDevice;
            var simulatedBoard = new Mock<ISimulatedMainBoardDevice>();
            // The service is private to the manager, so it is read by reflection to reach its
            // IsSimulatedEvent field.
            var service = typeof(CycloneGrpcCommicationManager).GetField("_simulatedMainBoardService", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(_manager);
            var client = new GalleNo.SimulatedMainBoardService.SimulatedMainBoardServiceClient(_channel);
            // Does the same as Next, but for the duplex call that this service's subscription
            // uses.
            async Task<PropertyChangedResponseMessage> NextChange(AsyncDuplexStreamingCall<ChangePropertyMessage, PropertyChangedResponseMessage> subscription)
            {
                var next = subscription.ResponseStream.MoveNext(CancellationToken.None);
                (await Task.WhenAny(next, Task.Delay(30000))).Should().BeSameAs(next, "the server streams the change");
                next.Result.Should().BeTrue();
                return subscription.ResponseStream.Current;
            }

            // A duplex subscription; the test never writes any request messages to it.
            using (var call = client.PropertyChangedSubscribe())
            {
                var isSimulatedEvent = service.GetType().GetField("IsSimulatedEvent", BindingFlags.Instance | BindingFlags.NonPublic);
                // The field becomes non-null once the server has attached a handler, so the swap
                // below is not missed.
                SpinWait.SpinUntil(() => isSimulatedEvent.GetValue(service) != null, 30000).Should().BeTrue();
                // Swapping MainBoardDevice to the simulated board and raising PropertyChanged
                // streams IsSimulated with a true value.
                mainBoard.Setup(m => m.MainBoardDevice).Returns(simulatedBoard.Object);
                mainBoard.Raise(m => m.PropertyChanged += null, new PropertyChangedEventArgs(nameof(IMainBoard.MainBoardDevice)));
                (await NextChange(call)).Should().Match<PropertyChangedResponseMessage>(m => m.PropertyName == "IsSimulated" && m.BoolValue);

                // Only a subscription that moved to the new board can stream this ScaleWeight of
                // 2.5, so the test shows that the earlier subscriber follows the swap.
                simulatedBoard.Raise(b => b.WithValuePropertyChanged += null, new PropertyChangedWithValueEventArgs("ScaleWeight", 2.5f));
                (await NextChange(call)).Should().Match<PropertyChangedResponseMessage>(m => m.PropertyName == "ScaleWeight" && m.FloatValue == 2.5f);

                // Puts the real device back so later tests see the board as it was.
                mainBoard.Setup(m => m.MainBoardDevice).Returns(realDevice);
                mainBoard.Raise(m => m.PropertyChanged += null, new PropertyChangedEventArgs(nameof(IMainBoard.MainBoardDevice)));
            }
        }

        [TestMethod]
        public void PrepareForMaintenance_RefusesWhenNotExecutableOrInvalid_ElseForwards_AndCanExecuteKeepsTheCommandValue()
        {
            var handler = new Mock<ICommandHandler>();
            var validation = new Mock<IMaintenanceValidation>();
            // Built directly, not over gRPC; the calls below pass null as the server call context.
            var service = new RPCPrinterCommandService(handler.Object, validation.Object, null, Mock.Of<IJobQueueManager>(), Mock.Of<IMachineConfiguration>());
            var request = new StringMessage { Message = "Purge" };
            // No setups, so CanExecute returns false and the answer is CannotPerformOperation.
            service.PrepareForMaintenance(request, null).Result.ResponseCode.Should().Be((int)JobManagerService.eErrorCode.CannotPerformOperation);

            handler.Setup(h => h.CanExecute(CommandType.PrepareForMaintenance)).Returns(true);
            // Now executable, but IsValidMaintenanceSequence still returns false, so the answer is
            // InvalidMaintenanceSequence.
            service.PrepareForMaintenance(request, null).Result.ResponseCode.Should().Be((int)JobManagerService.eErrorCode.InvalidMaintenanceSequence);

            validation.Setup(v => v.IsValidMaintenanceSequence("Purge")).Returns(true);
            // Once both checks pass, the handler's ResponseCode is returned as an int, here Error.
            handler.Setup(h => h.PrepareForMaintenance("Purge")).Returns(ResponseCode.Error);
            service.PrepareForMaintenance(request, null).Result.ResponseCode.Should().Be((int)ResponseCode.Error);

            handler.Setup(h => h.CanExecute(CommandType.LoopFromList)).Returns(true);
            // The wire enum is cast from CommandType, and the reply carries the handler's
            // CanExecute answer.
            service.CanExecute(new CommandTypeMessage { ECommand = (CommandTypeMessage.Types.eCommandType)CommandType.LoopFromList }, null).Result.Message.Should().BeTrue();
        }

        [TestMethod]
        public void EndModel_WhenThePrintModeHasNoTravelsPerSwath_AnswersTheEndOfTheJob()
        {
            // The shipped parameter database's HighMix mode has TravelsPerSwath 0.
            var parameters = new Mock<IParameterManager>();
            // TravelsPerSwath of 0 is the case this test covers.
            parameters.Setup(p => p.GetPrintMode("HighMix")).Returns(new Common.Services.Models.PrintModeData { Name = "HighMix", TravelsPerSwath = 0 });
            // CurrentWorkingMode is HighMix, so the service looks up the "HighMix" print mode.
            var service = new QuavaVioService(Mock.Of<IPrinter>(), Mock.Of<IMaterialsLicenseApiWrapper>(), Mock.Of<IMaterialManager>(m => m.CurrentWorkingMode == WorkingMode.HighMix),
                parameters.Object, Mock.Of<IMachineConfiguration>(), Mock.Of<ICommandHandler>(), "1.0");

            // StopPrintJob(5) should make EndModel report slice 5 as the last one printed.
            service.StopPrintJob(5);

            var end = service.EndModel(new QuavaVio.VoidMessage(), null).Result;
            end.IsCompleted.Should().BeTrue();
            end.LastPrintedSlice.Should().Be(5u);
        }

        [TestMethod]
        public void PublishPrintJob_WhileAFailedJobWaitsToRestart_RefusesAnotherJobAndTakesTheFailedOne()
        {
            var licence = new Mock<IMaterialsLicenseApiWrapper>();
            // The licence maps the full name "HighMix" to the tag "1", and the jobs below ask for
            // print mode "1".
            licence.Setup(l => l.GetLicensedModesListFullName(It.IsAny<string>())).Returns(new[] { "HighMix" });
            licence.Setup(l => l.GetLicensedModesListTag(It.IsAny<string>())).Returns(new[] { "1" });
            var highMix = new Common.Services.Models.PrintModeData { Name = "HighMix", LayerHeight = 20, TravelsPerSwath = 4 };
            var parameters = new Mock<IParameterManager>();
            parameters.Setup(p => p.GetPrintModes()).Returns(new IPrintModeData[] { highMix });
            parameters.Setup(p => p.GetPrintMode("HighMix")).Returns(highMix);
            var service = new QuavaVioService(Mock.Of<IPrinter>(), licence.Object, Mock.Of<IMaterialManager>(m => m.CurrentWorkingMode == WorkingMode.HighMix),
                parameters.Object, Mock.Of<IMachineConfiguration>(), Mock.Of<ICommandHandler>(), "1.0");
            var submitted = new List<string>();
            service.PrintJobSubmitted += (sender, e) => submitted.Add(e.PrintJobMetadata.JobName);
            // Marks "Failed part" as the job waiting to restart.
            service.SetStudioRestartJobName("Failed part");

            // A different job is refused with StudioRestart, while the waiting job is accepted
            // with NoError.
            var other = service.PublishPrintJob(new QuavaVio.PrintJob { ModelName = "Other part", PrintMode = "1", TotalSlices = 10 }, null).Result;
            var failed = service.PublishPrintJob(new QuavaVio.PrintJob { ModelName = "Failed part", PrintMode = "1", TotalSlices = 10 }, null).Result;

            ((StudioError)other.StudioErrorCode).Should().Be(StudioError.StudioRestart);
            ((StudioError)failed.StudioErrorCode).Should().Be(StudioError.NoError);
            // Only the accepted job raises PrintJobSubmitted.
            submitted.Should().Equal("Failed part");
        }

        private static void EnterState(ApplicationState state, uint error)
        {
            // The mock also implements IErrorState through As, so the state machine can read the
            // error from it.
            var handler = new Mock<IState>();
            handler.Setup(s => s.State).Returns(state);
            handler.As<IErrorState>().Setup(s => s.Error).Returns(error);
            // The setup matches only calls for this state machine and state with a null third
            // argument; Start then enters that state.
            Factory.Setup(f => f.CreateState(_stateMachine, state, null)).Returns(handler.Object);
            _stateMachine.Start(state);
        }

        private static async Task<PropertyChangedResponseMessage> Next(AsyncServerStreamingCall<PropertyChangedResponseMessage> call)
        {
            // Races MoveNext against a 30 second delay; if the delay wins, BeSameAs fails, and
            // MoveNext returning false would mean the stream had ended.
            var next = call.ResponseStream.MoveNext(CancellationToken.None);
            (await Task.WhenAny(next, Task.Delay(30000))).Should().BeSameAs(next, "the server streams the change");
            next.Result.Should().BeTrue();
            return call.ResponseStream.Current;
        }

        /// <summary>The subscription attaches its handler on the server after the call starts.</summary>
        private static void WaitForSubscriber(object source)
        {
            // A field-like event keeps its handlers in a private field of the same name, and that
            // field is null until a handler is added.
            var field = source.GetType().GetField("WithValuePropertyChanged", BindingFlags.Instance | BindingFlags.NonPublic);
            SpinWait.SpinUntil(() => field.GetValue(source) != null, 30000).Should().BeTrue();
        }

        private static int FreePort()
        {
            // Port 0 lets the operating system pick an unused port, which is read back and then
            // released.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }
    }
}
