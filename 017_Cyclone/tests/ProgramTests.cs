using System.IO;
using Common.Business;
using Common.Business.Helpers;
using Common.CommandClient.Adapters;
using Common.DataAccess;
using Common.Services;
using FluentAssertions;
using GalleNo;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace Cyclone.Tests
{
    [TestClass]
    public class ProgramTests
    {
        /// <summary>
        /// Starts the built back end, reads values through 014's adapters over 028's servers, and
        /// stops it through the registry status it watches.
        /// </summary>
        [TestMethod]
        public void SimulatedBackEnd_StartsFromACleanDataFolder_ServesItsClients_AndEndsOnTheRegistryStatus()
        {
            using (var backEnd = BackEnd.Start())
            {
                new MachineConfigurationAdapter(backEnd.Channel).NumberOfChannels.Should().Be(6, "the program gives the machine configuration the parameter database's channel count");
                using (var stateMachine = new StateMachineAdapter(backEnd.Channel))
                using (var printer = new PrinterAdapter(backEnd.Channel))
                {
                    stateMachine.State.Should().NotBe(ApplicationState.None);
                    printer.Version.Should().NotBeNull("the simulated main board answered the version request");
                }
                new MessageLoggingService.MessageLoggingServiceClient(backEnd.Logging).GetLogTypes(new VoidMessage()).UintArray.Should().Contain((uint)LogType.Cyclone);

                UpgradeRegistryHelper.SetApplicationStatus(0);
                backEnd.Process.WaitForExit(60000).Should().BeTrue("CheckApplicationStatusTask ends the program when the status is 0");
                backEnd.Process.ExitCode.Should().Be(0);
                // The last lines may still sit in the log queue when the process ends, so only the start is read back.
                BackEnd.Log.Should().Contain("Cyclone is starting");
            }
        }

        /// <summary>
        /// A monitors and actuators definition sized by the numOfChannels array size type (which
        /// the program names Printer) is loaded at the start and gets the machine's channel count.
        /// </summary>
        [TestMethod]
        public void SimulatedBackEnd_WithAMonitorDefinitionSizedByTheChannelCount_StartsAndSizesIt()
        {
            if (Directory.Exists(PlatformSettings.DataFolderPath)) Directory.Delete(PlatformSettings.DataFolderPath, true);
            Directory.CreateDirectory(PlatformSettings.DataFolderPath);
            File.WriteAllText(Path.Combine(PlatformSettings.DataFolderPath, "MonitorsAndActuatorsDefinitions.json"),
                @"[{ ""Type"": ""State"", ""Name"": ""Heads"", ""MachineTypes"": [""solvato""], ""ArraySizeType"": ""numOfChannels"" }]");
            using (var backEnd = BackEnd.Restart())
            {
                var configuration = new GalleNoService.GalleNoServiceClient(backEnd.Channel).GetMachineConfiguration(new VoidMessage());

                configuration.MonitorsActuatorsDefinitions.Should().ContainSingle(definition => definition.Name == "Heads" && definition.ArraySize == 6);
                UpgradeRegistryHelper.SetApplicationStatus(0);
                backEnd.Process.WaitForExit(60000);
            }
        }

        /// <summary>
        /// Definition and configuration files that exist but are empty, as an interrupted write
        /// leaves them, are replaced by the defaults and the back end starts.
        /// </summary>
        [TestMethod]
        public void SimulatedBackEnd_WithEmptyDefinitionAndConfigurationFiles_StartsOnTheDefaults()
        {
            if (Directory.Exists(PlatformSettings.DataFolderPath)) Directory.Delete(PlatformSettings.DataFolderPath, true);
            Directory.CreateDirectory(PlatformSettings.DataFolderPath);
            foreach (var name in new[] { "MonitorsAndActuatorsDefinitions.json", "primitives.json", "wasteCuring.json", "BitDefinitions.json" })
                File.WriteAllText(Path.Combine(PlatformSettings.DataFolderPath, name), "");
            using (var backEnd = BackEnd.Restart())
            {
                backEnd.Process.HasExited.Should().BeFalse();
                new MachineConfigurationAdapter(backEnd.Channel).NumberOfChannels.Should().Be(6);
                UpgradeRegistryHelper.SetApplicationStatus(0);
                backEnd.Process.WaitForExit(60000);
            }
        }

        /// <summary>
        /// ErrorShutdown is listed for the idle state; it records the off status, on which the
        /// program ends.
        /// </summary>
        [TestMethod]
        public void ErrorShutdown_InTheIdleState_IsAccepted_AndEndsTheProgram()
        {
            using (var backEnd = BackEnd.Start())
            using (var stateMachine = new StateMachineAdapter(backEnd.Channel))
            {
                var commands = new CommandHandlerAdapter(backEnd.Channel);
                BackEnd.WaitFor(() => stateMachine.State == ApplicationState.Idle, 120).Should().BeTrue();

                commands.ErrorShutdown().Should().Be(ResponseCode.Success);

                backEnd.Process.WaitForExit(60000).Should().BeTrue();
                backEnd.Process.ExitCode.Should().Be(0);
            }
        }
    }
}
