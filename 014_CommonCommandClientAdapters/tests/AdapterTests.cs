/*
 * Four client adapters are run against in-process gRPC servers on loopback. Each test binds a
 * hand-written fake service and builds the adapter on a channel to it, using TaskCompletionSource
 * gates to hold the fake's stream so snapshot values can be asserted before updates. It then
 * checks the mirrored values and that Dispose returns within a timeout. The fakes record calls in
 * public fields that the tests read after the blocking client calls return.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Common.CommandClient.Adapters;
using Common.Services;
using FluentAssertions;
using GalleNo;
using Google.Protobuf.WellKnownTypes;
using Grpc.Core;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using eState = GalleNo.ApplicationStateMessage.Types.eApplicationState;

namespace Common.CommandClient.Tests
{
    [TestClass]
    public class AdapterTests
    {
        /// <summary>
        /// Upper bound for every blocking wait, so a hung stream fails the test instead of stalling
        /// the run.
        /// </summary>
        private static readonly TimeSpan Wait = TimeSpan.FromSeconds(30);

        private static (Server, Channel) Serve(ServerServiceDefinition service)
        {
            // Port 0 lets the OS pick a free port; BoundPort after Start gives the real one for
            // the channel.
            var server = new Server { Services = { service }, Ports = { new ServerPort("127.0.0.1", 0, ServerCredentials.Insecure) } };
            server.Start();
            return (server, new Channel($"127.0.0.1:{server.Ports.Single().BoundPort}", ChannelCredentials.Insecure));
        }

        private class FakeConnection : ConnectionService.ConnectionServiceBase
        {
            /// <summary>
            /// Completes when the server-side call is cancelled, which is how the test sees that
            /// the client's Dispose ended the stream.
            /// </summary>
            public readonly TaskCompletionSource<bool> StreamCancelled = new TaskCompletionSource<bool>();
            public override Task<VoidMessage> Handshake(VoidMessage request, ServerCallContext context) => Task.FromResult(new VoidMessage());
            public override Task<IntMessage> GetNumClientsConnected(VoidMessage request, ServerCallContext context) => Task.FromResult(new IntMessage { Message = 2 });
            public override async Task PropertyChangedSubscribe(VoidMessage request, IServerStreamWriter<PropertyChangedResponseMessage> responseStream, ServerCallContext context)
            {
                await responseStream.WriteAsync(new PropertyChangedResponseMessage { PropertyName = "NumClientsConnected", IntValue = 3 });
                // Registered after the write; if the token is already cancelled, Register runs the
                // callback at once, so no cancellation is missed.
                context.CancellationToken.Register(() => StreamCancelled.TrySetResult(true));
                // Holds the stream open until cancelled; ContinueWith swallows the cancellation so
                // the handler returns instead of faulting.
                await Task.Delay(Timeout.Infinite, context.CancellationToken).ContinueWith(_ => { });
            }
        }

        [TestMethod]
        public void ConnectionAdapterHandshakesFollowsTheClientCountAndDisposeEndsTheOpenStream()
        {
            // Nothing listens on port 1, so Handshake is expected to return false rather than
            // throw.
            var unreachable = new Channel("127.0.0.1:1", ChannelCredentials.Insecure);
            new ConnectionAdapter(unreachable).Handshake().Should().BeFalse();

            var service = new FakeConnection();
            var (server, channel) = Serve(ConnectionService.BindService(service));
            var adapter = new ConnectionAdapter(channel);
            var changed = new ManualResetEventSlim();
            // The handler runs on any property change but sets the flag only once the count of 3
            // from the stream is visible.
            adapter.PropertyChanged += (s, e) => { if (adapter.NumClientsConnected == 3) changed.Set(); };

            adapter.Handshake().Should().BeTrue();
            adapter.Init();
            changed.Wait(Wait).Should().BeTrue();

            // Dispose runs on a pool thread so a hang ends as a false Wait result after the
            // timeout.
            Task.Run(() => adapter.Dispose()).Wait(Wait).Should().BeTrue();
            service.StreamCancelled.Task.Wait(Wait).Should().BeTrue();
            // KillAsync cancels any call still active on the server.
            server.KillAsync().Wait();
        }

        private class FakeStateMachine : StateMachineService.StateMachineServiceBase
        {
            /// <summary>
            /// Gate that holds the stream until the test has checked the snapshot values.
            /// </summary>
            public readonly TaskCompletionSource<bool> Release = new TaskCompletionSource<bool>();
            public bool ResetCalled;
            /// <summary>
            /// Snapshot the constructor reads: Idle with error 7.
            /// </summary>
            public override Task<StateMachineAllValuesMessage> GetAllValues(VoidMessage request, ServerCallContext context) =>
                Task.FromResult(new StateMachineAllValuesMessage { ApplicationStateMessage = new ApplicationStateMessage { EState = eState.Idle }, CurrentError = new UintMessage { Message = 7 } });
            public override async Task PropertyChangedSubscribe(VoidMessage request, IServerStreamWriter<PropertyChangedResponseMessage> responseStream, ServerCallContext context)
            {
                await Release.Task;
                // Error is written before state, so the client sees CurrentError then State;
                // returning after the second write completes the stream.
                await responseStream.WriteAsync(new PropertyChangedResponseMessage { PropertyName = "CurrentError", UintValue = 42 });
                // Casts the client enum back to the message enum by number, the reverse of the
                // adapter's cast.
                await responseStream.WriteAsync(new PropertyChangedResponseMessage { PropertyName = "State", EApplicationStateValue = (eState)ApplicationState.FatalError });
            }
            public override Task<VoidMessage> ResetErrorState(VoidMessage request, ServerCallContext context)
            {
                ResetCalled = true;
                return Task.FromResult(new VoidMessage());
            }
        }

        [TestMethod]
        public void StateMachineAdapterMirrorsStateAndErrorRaisesFatalErrorAndResets()
        {
            var service = new FakeStateMachine();
            var (server, channel) = Serve(StateMachineService.BindService(service));
            var adapter = new StateMachineAdapter(channel);
            var names = new List<string>();
            var fatal = new ManualResetEventSlim();
            // Attached after construction, so the snapshot assignments contribute no names.
            adapter.PropertyChanged += (s, e) => names.Add(e.PropertyName);
            adapter.FatalError += (s, e) => fatal.Set();

            adapter.State.Should().Be(ApplicationState.Idle);
            adapter.CurrentError.Should().Be(7u);
            // Releasing now, with both handlers attached, makes the two stream updates observable.
            service.Release.SetResult(true);
            // FatalError fires after State's PropertyChanged, which follows CurrentError's, so
            // both names are in the list once this returns.
            fatal.Wait(Wait).Should().BeTrue();
            adapter.CurrentError.Should().Be(42u);
            adapter.State.Should().Be(ApplicationState.FatalError);
            // Exactly these two, in stream order; a repeated or snapshot notification would add
            // entries.
            names.Should().Equal("CurrentError", "State");

            adapter.ResetErrorState();
            // The call is blocking, so the flag is already set when it returns.
            service.ResetCalled.Should().BeTrue();
            // The server has ended the stream, so the reader has finished and Dispose returns.
            Task.Run(() => adapter.Dispose()).Wait(Wait).Should().BeTrue();
            server.KillAsync().Wait();
        }

        private class FakeTranslation : TranslationService.TranslationServiceBase
        {
            public TranslationWizardScreenMessage Opened;
            public bool Exited;
            /// <summary>
            /// Reports translation mode on; with no PropertyChangedSubscribe override, the
            /// generated base answers the stream with Unimplemented and the adapter's reader ends
            /// at once.
            /// </summary>
            public override Task<TranslationAllValuesMessage> GetAllValues(VoidMessage request, ServerCallContext context) => Task.FromResult(new TranslationAllValuesMessage { IsTranslationMode = true });
            public override Task<VoidMessage> OpenGuiScreenInTranslationMode(TranslationWizardScreenMessage request, ServerCallContext context)
            {
                Opened = request;
                return Task.FromResult(new VoidMessage());
            }
            public override Task<VoidMessage> ExitTranslationMode(VoidMessage request, ServerCallContext context)
            {
                Exited = true;
                return Task.FromResult(new VoidMessage());
            }
        }

        [TestMethod]
        public void TranslationAdapterReadsTheModeAndForwardsScreenAndExit()
        {
            var service = new FakeTranslation();
            var (server, channel) = Serve(TranslationService.BindService(service));
            var adapter = new TranslationAdapter(channel);

            // True from the snapshot alone, since the stream never sends an update.
            adapter.IsTranslationMode.Should().BeTrue();
            adapter.OpenGuiScreenInTranslationMode("Startup", "Welcome");
            adapter.ExitTranslationMode();

            service.Opened.WizardName.Should().Be("Startup");
            service.Opened.ScreenName.Should().Be("Welcome");
            service.Exited.Should().BeTrue();
            // Returns promptly because the reader already stopped on the Unimplemented status.
            Task.Run(() => adapter.Dispose()).Wait(Wait).Should().BeTrue();
            server.KillAsync().Wait();
        }

        private class FakePrinter : PrinterService.PrinterServiceBase
        {
            public readonly TaskCompletionSource<bool> Release = new TaskCompletionSource<bool>();
            /// <summary>
            /// Sub-messages get empty instances and CabinetFloodOk is false, so the test starts
            /// from a known flood state.
            /// </summary>
            public override Task<PrinterAllValuesMessage> GetAllValues(VoidMessage request, ServerCallContext context) =>
                Task.FromResult(new PrinterAllValuesMessage
                {
                    PrinterStatusMessage = new PrinterStatusMessage(), IsConnected = new BoolMessage(), PowerButtonPressed = new BoolMessage(),
                    BofaIsInstalled = new BoolMessage(), RollerBathIsInPlace = new BoolMessage(), ServiceStationOpen = new BoolMessage(),
                    CabinetFloodOk = new BoolMessage { Message = false }, PrintTime = new TimeSpanMessage { Duration = new Duration() },
                    OnTime = new TimeSpanMessage { Duration = new Duration() }, PrintedTravels = new LongMessage(), NumWipes = new LongMessage(),
                    AsyncCommandInProgress = new BoolMessage(), Printheads = new PrintheadsMessage(), BlockHeaters = new ChannelHeatersMessage(),
                });
            public override async Task PropertyChangedSubscribe(VoidMessage request, IServerStreamWriter<PropertyChangedResponseMessage> responseStream, ServerCallContext context)
            {
                await Release.Task;
                // A channel that the snapshot's printhead list does not hold.
                await responseStream.WriteAsync(new PropertyChangedResponseMessage { PropertyName = "Printhead_CurrentTemperature", ChannelFloatMessage = new ChannelFloatMessage { Channel = 5, Message = 60 } });
                // Sent only after the unknown-channel update, so the flood flag turns true only if
                // the reader kept going past it.
                await responseStream.WriteAsync(new PropertyChangedResponseMessage { PropertyName = "CabinetFloodOk", BoolValue = true });
            }
        }

        [TestMethod]
        public void PrinterAdapterKeepsTheSnapshotsFlood_AndReadsOnPastAnUnknownChannel()
        {
            var service = new FakePrinter();
            var (server, channel) = Serve(PrinterService.BindService(service));
            var adapter = new PrinterAdapter(channel);
            var floodOk = new ManualResetEventSlim();
            // Sets the event on the first notification that finds the flood flag true.
            adapter.PropertyChanged += (s, e) => { if (adapter.CabinetFloodOk) floodOk.Set(); };

            // Snapshot value, read before the gate opens.
            adapter.CabinetFloodOk.Should().BeFalse();
            service.Release.SetResult(true);
            floodOk.Wait(Wait).Should().BeTrue();

            Task.Run(() => adapter.Dispose()).Wait(Wait).Should().BeTrue();
            server.KillAsync().Wait();
        }
    }
}
