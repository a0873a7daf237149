using Common.CommandClient.Adapters;
using Common.Services;
using FluentAssertions;
using GalleNo;
using Grpc.Core;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace Cyclone.Tests
{
    /// <summary>
    /// One simulated back end for the class: the licence values and the scale through 014's
    /// adapters, as the UI reads them, the Studio server (port 11) as Studio calls it, and a
    /// simulated door.
    /// </summary>
    [TestClass]
    public class StudioLicenceScaleTests
    {
        private static BackEnd _backEnd;

        [ClassInitialize]
        public static void StartBackEnd(TestContext context) => _backEnd = BackEnd.Start();

        [ClassCleanup(ClassCleanupBehavior.EndOfClass)]
        public static void StopBackEnd()
        {
            Common.Business.Helpers.UpgradeRegistryHelper.SetApplicationStatus(0);
            _backEnd?.Process.WaitForExit(60000);
            _backEnd?.Dispose();
        }

        /// <summary>
        /// The licence engine refuses: the values answer with no licences.
        /// </summary>
        [TestMethod]
        public void LicenceValues_WithTheRefusingEngine_AnswerWithNothingLicensed()
        {
            var licence = new MaterialsLicenseApiWrapperAdapter(_backEnd.Channel);

            licence.HostName.Should().NotBeNullOrEmpty("GetAllValues answered");
            licence.LicensedPackageNameList.Should().BeEmpty();
            licence.LicensedMaterialList.Should().BeEmpty();
            licence.LicensedModesListTag.Should().BeEmpty();
        }

        /// <summary>
        /// Studio's configuration, data and current-status calls answer, with no licensed mode or
        /// material and no cartridge in any channel.
        /// </summary>
        [TestMethod]
        public void StudioServer_AnswersConfigurationDataAndCurrentStatus()
        {
            var channel = new Channel("127.0.0.1", 11, ChannelCredentials.Insecure);
            try
            {
                var studio = new QuavaVio.QuavaVioServer.QuavaVioServerClient(channel);

                var configuration = studio.GetPrinterConfiguration(new QuavaVio.VoidMessage());
                var data = studio.GetPrinterData(new QuavaVio.StringMessage { Message = "HighMix" });
                var status = studio.GetPrinterCurrentStatus(new QuavaVio.VoidMessage());

                configuration.HwSwList.Should().Contain(version => version.HwSwName == "RPJetSoftware");
                configuration.OperationModes.Should().BeEmpty();
                configuration.LicensedMaterials.Should().BeEmpty();
                data.CurrentPrintMode.Should().Be("0", "no print mode is licensed");
                status.ModelContainers.Should().HaveCount(6).And.OnlyContain(container => container.ResinName == "None");
            }
            finally
            {
                channel.ShutdownAsync().Wait();
            }
        }

        /// <summary>
        /// With the simulated scale connected, a weight set on the simulated board is read back.
        /// </summary>
        [TestMethod]
        public void SimulatedScale_Connected_ReadsTheBoardsWeight()
        {
            // The simulated board's changes are streamed as 014's SimulatedMainBoardDeviceAdapter
            // streams them (that adapter needs WPF and does not load under Mono).
            var board = new SimulatedMainBoardService.SimulatedMainBoardServiceClient(_backEnd.Channel);
            using (var changes = board.PropertyChangedSubscribe())
            using (var scale = new ScaleWrapperAdapter(_backEnd.Channel))
            {
                changes.RequestStream.WriteAsync(new ChangePropertyMessage { PropertyName = "ScaleSimulatedHardware", BoolValue = true }).Wait();
                BackEnd.WaitFor(() => scale.Connect(), 30).Should().BeTrue("the printer reports the simulated scale");
                // The scale follows the board's weight from Connect on.
                changes.RequestStream.WriteAsync(new ChangePropertyMessage { PropertyName = "ScaleWeight", FloatValue = 12.5f }).Wait();

                float weight = 0;
                BackEnd.WaitFor(() => scale.ReadFromScale(ref weight) && weight == 12.5f, 30).Should().BeTrue($"the last read gave {weight}");
                changes.RequestStream.CompleteAsync().Wait();
            }
        }

        /// <summary>
        /// A front door opened on the simulated board sets the door bit of the preconditions mask
        /// that CommandManager reports (read from the poll message: 014's conversion leaves the
        /// mask out), and closing it clears the bit.
        /// </summary>
        [TestMethod]
        public void SimulatedDoor_OpenedAndClosed_SetsAndClearsItsPreconditionsBit()
        {
            var board = new SimulatedMainBoardService.SimulatedMainBoardServiceClient(_backEnd.Channel);
            var commands = new GalleNoService.GalleNoServiceClient(_backEnd.Channel);
            const int doorBit = 1 << 20;
            using (var changes = board.PropertyChangedSubscribe())
            {
                foreach (var open in new[] { true, false })
                {
                    changes.RequestStream.WriteAsync(new ChangePropertyMessage { PropertyName = "Doors", DoorMessage = new DoorMessage { Index = (int)SafetyDoors.FrontDoorA, IsOpen = open } }).Wait();

                    var mask = 0;
                    BackEnd.WaitFor(() => ((mask = commands.Poll(new VoidMessage()).PrintingPreconditionsMask) & doorBit) == (open ? doorBit : 0), 30)
                        .Should().BeTrue($"the door is {(open ? "open" : "closed")}; the mask is {mask:X8}");
                }
                changes.RequestStream.CompleteAsync().Wait();
            }
        }
    }
}
