/*
 * Runs the tests against one simulated back end that every test in the class shares, driven over
 * its gRPC channel. ClassInitialize starts it and builds the state machine and command adapters
 * once, and ClassCleanup sets the registry application status to 0 so that the program ends itself
 * before the wrapper is disposed. The order of the tests is not fixed, so each test first waits
 * for the idle state instead of assuming what an earlier test left. Results come from command
 * responses, the state machine's state and counts of phrases in Cyclone.log.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using Common.Business;
using Common.Business.Configuration.Logical;
using Common.Business.Configuration.Primitives;
using Common.Business.Operations;
using Common.CommandClient.Adapters;
using Common.Hardware;
using Common.Services;
using FluentAssertions;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace Cyclone.Tests
{
    /// <summary>
    /// One simulated back end for the class, driven through 014's adapters as the UI drives it.
    /// </summary>
    [TestClass]
    public class StateCommandTests
    {
        /// <summary>
        /// These fields are static because they are set once in ClassInitialize and read by every
        /// test.
        /// </summary>
        private static BackEnd _backEnd;
        private static StateMachineAdapter _stateMachine;
        private static CommandHandlerAdapter _commands;

        [ClassInitialize]
        public static void StartBackEnd(TestContext context)
        {
            // If the start throws, the later fields stay null, which is why cleanup uses
            // null-conditional calls.
            _backEnd = BackEnd.Start();
            _stateMachine = new StateMachineAdapter(_backEnd.Channel);
            _commands = new CommandHandlerAdapter(_backEnd.Channel);
        }

        [ClassCleanup(ClassCleanupBehavior.EndOfClass)]
        public static void StopBackEnd()
        {
            _stateMachine?.Dispose();
            // The status of 0 is what the program watches to end itself, so the wait below can see
            // a normal exit before Dispose kills what still runs.
            Common.Business.Helpers.UpgradeRegistryHelper.SetApplicationStatus(0);
            // WaitForExit returns false rather than throwing after 60 seconds, so cleanup goes on
            // to Dispose either way.
            _backEnd?.Process.WaitForExit(60000);
            _backEnd?.Dispose();
        }

        private static void WaitForIdle()
        {
            // The 120 seconds covers the startup sequence on a fresh start, and a timeout fails
            // the calling test.
            BackEnd.WaitFor(() => _stateMachine.State == ApplicationState.Idle, 120).Should().BeTrue("the back end reaches the idle state");
        }

        /// <summary>
        /// This counts every startup sequence in the whole log, so callers compare it with a count
        /// they took earlier, never with a fixed number.
        /// </summary>
        private static int StartupRuns => Regex.Matches(BackEnd.Log, "Sequence Startup completed without errors").Count;

        /// <summary>
        /// The licence stand-in refuses, so a licence error is raised every two seconds, and its
        /// default action cancels what runs and goes idle; a command that must hold for a moment is
        /// sent right after one has been handled.
        /// </summary>
        internal static void WaitForALicenceCheck()
        {
            // The count is taken first so that only a new recovery counts. For example, with 3
            // already logged, the wait ends when a fourth appears.
            var checks = Regex.Matches(BackEnd.Log, "Completed error recovery sequence").Count;
            BackEnd.WaitFor(() => Regex.Matches(BackEnd.Log, "Completed error recovery sequence").Count > checks, 30).Should().BeTrue();
            // This short pause lets the recovery settle before the caller sends its command.
            Thread.Sleep(200);
        }

        [TestMethod]
        public void PowerUp_RunsTheStartupSequence_AndGoesIdle()
        {
            WaitForIdle();

            BackEnd.Log.Should().Contain("Creator MaintenanceManager is running sequence Startup");
            BackEnd.WaitFor(() => StartupRuns > 0, 30).Should().BeTrue();
        }

        [TestMethod]
        public void PrepareForMaintenance_RunsTheNamedSequenceToItsEnd_AndRefusesAnUnknownName()
        {
            WaitForIdle();
            WaitForALicenceCheck();
            // The count is taken before the command, so the power-up run is not mistaken for the
            // requested one.
            var runs = StartupRuns;

            // The job manager's error code is cast to ResponseCode, so the two are compared as
            // numbers.
            _commands.PrepareForMaintenance("NoSuchSequence").Should().Be((ResponseCode)JobManagerService.eErrorCode.InvalidMaintenanceSequence);
            _commands.PrepareForMaintenance("Startup").Should().Be(ResponseCode.Success);

            BackEnd.WaitFor(() => StartupRuns > runs, 60).Should().BeTrue();
            WaitForIdle();
        }

        [TestMethod]
        public void Service_IsEnteredFromIdle_TakesServiceCommands_AndIsLeft()
        {
            WaitForIdle();
            WaitForALicenceCheck();

            _commands.BeginService().Should().Be(ResponseCode.Success);
            // MoveAxis is checked only while in service, after BeginService has succeeded.
            _commands.CanExecute(CommandType.MoveAxis).Should().BeTrue();
            _commands.EndService().Should().Be(ResponseCode.Success);
            WaitForIdle();
        }

        /// <summary>
        /// The names that 022's axis view models ask before they send their commands, and the
        /// platter axis as 022's ViewModelFactory names it, read back as its service screen reads it.
        /// </summary>
        [TestMethod]
        public void Service_AllowsTheServiceScreensAxisCommands_AndMovesItsPlatterAxis()
        {
            WaitForIdle();
            WaitForALicenceCheck();

            _commands.BeginService().Should().Be(ResponseCode.Success);
            // Where keeps only the refused names, so a failure lists exactly which ones were
            // refused.
            new[] { CommandType.AxisMove, CommandType.AxisHome, CommandType.AxisDisable, CommandType.SpinAxisCommand, CommandType.StopSpinAxisCommand,
                    CommandType.AbortSpinAxisCommand, CommandType.WaitAxisCommand, CommandType.DisableRotationalAxisCommand }
                .Where(name => !_commands.CanExecute(name)).Should().BeEmpty();
            _commands.MoveAxis(Axis.PlatterLinear, 1000, 100).Should().Be(ResponseCode.Success);
            // The move is confirmed when the ZAxis position of the service control data reaches
            // the requested 1000.
            BackEnd.WaitFor(() => _commands.GetServiceControlData().ZAxis.CurrentPosition == 1000, 30).Should().BeTrue();
            // No EndService is sent here, so the test relies on the back end going back to idle on
            // its own.
            WaitForIdle();
        }

        /// <summary>
        /// The UI's Online button sends MemjetDisable outside ReadyToPrint and Reset in it.
        /// </summary>
        [TestMethod]
        public void OnlineButton_WithTheUIsValues_TakesIdleToReadyToPrint_AndBack()
        {
            WaitForIdle();
            // The count is taken before the buttons are pressed, so only the stop caused by Reset
            // raises it.
            var stops = Regex.Matches(BackEnd.Log, "Unlock the front door command before Idle").Count;
            WaitForALicenceCheck();

            _commands.GlobalButtonEvent(ButtonAction.MemjetDisable).Should().Be(ResponseCode.Success);
            BackEnd.WaitFor(() => _stateMachine.State == ApplicationState.ReadyToPrint, 30).Should().BeTrue();
            _commands.GlobalButtonEvent(ButtonAction.Reset).Should().Be(ResponseCode.Success);
            // A new occurrence of this line shows that the Reset path ran, not just that the state
            // is idle.
            BackEnd.WaitFor(() => Regex.Matches(BackEnd.Log, "Unlock the front door command before Idle").Count > stops, 30).Should().BeTrue();
            WaitForIdle();
        }

        [TestMethod]
        public void PrimitiveMode_RunsWaitAndAxisMoves_WithTheBackEndUp_AndIsLeft()
        {
            WaitForIdle();
            using (var primitiveMode = new PrimitiveModeManagerAdapter(_backEnd.Channel))
            using (var sequences = new MaintenanceSequencesAdapter(_backEnd.Channel))
            {
                // The next licence error may end the mode again, so its entry is caught as it happens.
                var entered = false;
                // The |= keeps the flag true once Active is seen, even if a later licence error
                // ends the mode before the wait checks it.
                primitiveMode.PropertyChanged += (s, e) => entered |= primitiveMode.Status == PrimitiveModeManagerStatus.Active;
                WaitForALicenceCheck();
                primitiveMode.EnterPrimitiveMode();
                BackEnd.WaitFor(() => entered, 30).Should().BeTrue();

                var wait = new WaitConfiguration(OperationPrimitive.Wait, "Wait", 1, -1, "", WaitAction.None, TimeSpan.FromSeconds(1), false, 0);
                // Result blocks until each primitive finishes, and each one must report success
                // before the next is sent.
                sequences.RunPrimitive(wait, CancellationToken.None).Result.Succeeded.Should().BeTrue();
                var moveUv = new MoveUvAxisConfiguration("MoveUvAxis", 1, -1, TimeSpan.FromSeconds(30), 1200, 10000, false);
                sequences.RunPrimitive(moveUv, CancellationToken.None).Result.Succeeded.Should().BeTrue();
                var movePlatter = new MovePlatterAxisConfiguration("MovePlatterAxis", 1, -1, TimeSpan.FromSeconds(30), 5000, 10000, false);
                sequences.RunPrimitive(movePlatter, CancellationToken.None).Result.Succeeded.Should().BeTrue();
                // The back end gets two seconds to fail after the moves before the handshake
                // checks that it is still answering.
                Thread.Sleep(2000);
                _backEnd.Connection.Handshake().Should().BeTrue("the back end is still up after the moves");

                primitiveMode.LeavePrimitiveMode();
                // ReadyToEnter is the status that shows the mode was left.
                BackEnd.WaitFor(() => primitiveMode.Status == PrimitiveModeManagerStatus.ReadyToEnter, 30).Should().BeTrue();
            }
        }

        [TestMethod]
        public void FirmwareUpdate_InIdle_RefusesAJunkPackageForItsContent_NotForTheState()
        {
            WaitForIdle();
            // These eight arbitrary bytes are not a valid package, so only the content check can
            // refuse them.
            var junk = Path.GetTempFileName();
            File.WriteAllBytes(junk, new byte[] { 1, 2, 3, 4, 5, 6, 7, 8 });
            using (var firmware = new FirmwareUpdateManagerAdapter(_backEnd.Channel))
            {
                firmware.CanUpdate.Should().BeTrue("the UI enables its firmware commands only then");
                WaitForALicenceCheck();
                // The mask the UI's headboard FPGA command sends.
                firmware.Update(0x1, junk).Should().Be(FirmwarePackageState.HeadboardFpgaInvalid);
            }
            File.Delete(junk);
            // The absence of the state refusal shows that the package was rejected for its
            // content.
            BackEnd.Log.Should().NotContain("Device not in an updatable state");
        }

        /// <summary>
        /// The wiper counter is read about a minute after the start.
        /// </summary>
        [TestMethod]
        public void Log_AfterTheFirstMinute_HoldsNoneOfTheStartOrMoveFaults()
        {
            // This sleeps until 75 seconds after the start. For example, a start 30 seconds ago
            // gives a 45-second sleep, and once 75 seconds have passed, Math.Max gives 0.
            Thread.Sleep(TimeSpan.FromSeconds(Math.Max(0, 75 - (DateTime.Now - _backEnd.Started).TotalSeconds)));

            _backEnd.Process.HasExited.Should().BeFalse();
            // And chains the checks, so any one of the three phrases in the log fails the test.
            BackEnd.Log.Should().NotContain("Collection was modified").And.NotContain("FormatException").And.NotContain("ArgumentException: counter");
        }
    }
}
