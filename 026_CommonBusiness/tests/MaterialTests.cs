/*
 * Builds a material manager over a Solvato machine configuration with mocked services and checks
 * its channel setup and error classification. It then drives the simulated GM wrapper through one
 * cartridge's authentication states, and checks the usability rules of a single ChannelInfo. The
 * first two tests build the manager the same way, and each sets the print mode before it inspects
 * or fills the channels. The last test's channel reads the mocked channels manager each time it is
 * asked, so changing the mock's setups between assertions changes what the channel reports.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Common.Business.Interfaces.Factories;
using Common.Business.Interfaces.Helpers;
using Common.Business.Interfaces.Managers;
using Common.Business.Interfaces.Models;
using Common.Business.Interfaces.Wrappers;
using Common.Business.Managers;
using Common.Business.Models;
using Common.Business.Wrappers;
using Common.Hardware.Interfaces.Printer;
using Common.Services;
using Common.Services.Errors;
using Common.Services.Interfaces;
using Common.Services.Interfaces.Errors;
using FluentAssertions;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Moq;

namespace Common.Business.Tests
{
    [TestClass]
    public class MaterialTests
    {
        [TestMethod]
        public void MaterialManager_SetsChannelUsageByPrintMode_AndKnowsCartridgeAndChannelErrors()
        {
            // Six channels over two bays; the temp path serves as the configuration folder.
            var machine = new MachineConfigurationSolvato(Path.GetTempPath()) { NumberOfChannels = 6, NumberOfBays = 2 };
            // DefaultValue.Mock makes every unset interface-returning member return a mock instead
            // of null, so the manager's parameter reads while it is built and while the mode
            // changes do not fail.
            var parameters = new Mock<IParameterManager> { DefaultValue = DefaultValue.Mock };
            var manager = new MaterialManager(parameters.Object, Mock.Of<IMaterialsLicenseApiWrapper>(), "hook", Mock.Of<IErrorHandler>(),
                Mock.Of<IPrinter>(), Mock.Of<IModelFactory>(), Mock.Of<IMaintenanceDataManager>(), Mock.Of<IGmApiWrapper>(), Mock.Of<IScaleWrapper>(),
                Mock.Of<IHaspStatus>(), false, Mock.Of<IHaspDataStorageHelper>(), Mock.Of<IMrwManager>(), machine, true);

            // Setting the mode is what gives each channel its usage type. The expected list comes
            // from the same configuration, so the test holds whatever the mode table says.
            manager.SetPrintMode(WorkingMode.LongPrint);
            manager.Channels.Select(c => ((ChannelInfo)c).UsageType).Should().Equal(machine.GetChannelUsageByMode(WorkingMode.LongPrint));

            // A cartridge-invalid code from the configuration and a channel-missing code from the
            // shared alert table both count as cartridge errors; a sequence-cancelled code does
            // not.
            manager.IsCartridgeError(machine.CartridgeInvalid[3].Code).Should().BeTrue();
            manager.IsCartridgeError(CycloneErrorsAlerts.ChannelMissing[1].Code).Should().BeTrue();
            manager.IsCartridgeError(CycloneErrorsAlerts.SequenceCancelledError.Code).Should().BeFalse();
            // With nothing loaded in the mocked services, channel 0 is expected to be unusable,
            // and a negative index returns false rather than throwing.
            manager.IsChannelUsable(0).Should().BeFalse();
            manager.IsChannelUsable(-1).Should().BeFalse();
        }

        [TestMethod]
        public void UpdateFillChannels_WithNoCartridgeLoadCellCalibrated_ReportsTheNotCalibratedError()
        {
            var machine = new MachineConfigurationSolvato(Path.GetTempPath()) { NumberOfChannels = 6, NumberOfBays = 2 };
            var parameters = new Mock<IParameterManager> { DefaultValue = DefaultValue.Mock };
            var errors = new Mock<IErrorHandler>();
            var manager = new MaterialManager(parameters.Object, Mock.Of<IMaterialsLicenseApiWrapper>(), "hook", errors.Object,
                Mock.Of<IPrinter>(), Mock.Of<IModelFactory>(), Mock.Of<IMaintenanceDataManager>(), Mock.Of<IGmApiWrapper>(), Mock.Of<IScaleWrapper>(),
                Mock.Of<IHaspStatus>(), false, Mock.Of<IHaspDataStorageHelper>(), Mock.Of<IMrwManager>(), machine, true);
            manager.SetPrintMode(WorkingMode.LongPrint);

            // One flag per channel, all false.
            manager.UpdateFillChannels(new bool[6]);

            // Only the first entry of the reported error data is checked, and the sender must be
            // the manager itself.
            errors.Verify(e => e.OnError(manager, It.Is<Services.ErrorEventArgs>(a => a.ErrorData[0].Code == CycloneErrorsAlerts.MaterialLoadCellIsNotCalibratedError.Code)));
        }

        /// <summary>
        /// The material manager's cartridge loop, which runs only after a licence login (refused
        /// here), authenticates a cartridge in place whose status reads None, and reads the result
        /// as Authenticated; the simulated GM wrapper answers under its own names.
        /// </summary>
        [TestMethod]
        public void SimulatedGmWrapper_CartridgeStatuses_ReadAsTheMaterialManagerReadsThem()
        {
            var machine = new MachineConfigurationSolvato(Path.GetTempPath()) { NumberOfChannels = 6, NumberOfBays = 2 };
            // A temporary CSV feeds the simulated wrapper one cartridge; each data row follows the
            // header's column order.
            var csv = Path.GetTempFileName();
            File.WriteAllLines(csv, new[] { "Cartridge,Channel,Bay,SerialNumber,InitialWeight,BatchNumber,MaterialId,LeftoverWeight,SelfWeight,ExtraWeight,ExpirationDate",
                "0,0,0,S1,1000,B1,5,0,0,0,01-01-2100" });
            var gm = new SimulatedGmApiWrapper(csv, machine);

            // Reading the status before authenticating, after it and after clearing shows it going
            // None, Authenticated, then back to None.
            gm.CartridgeLevelData(0).AuthenticationStatus.Should().Be(GmAuthenticationStatus.None);
            gm.AuthenticateCartridge(0).Should().BeTrue();
            gm.CartridgeLevelData(0).AuthenticationStatus.Should().Be(GmAuthenticationStatus.Authenticated);
            gm.ClearCartridge(0);
            gm.CartridgeLevelData(0).AuthenticationStatus.Should().Be(GmAuthenticationStatus.None);
            // The file is deleted only after all the assertions pass.
            File.Delete(csv);
        }

        [TestMethod]
        public void Channel_IsUsableWhenItsActiveCartridgeIsEnabled_ReadingTheIntendedCartridgesDuringMrw()
        {
            var manager = new Mock<IChannelsManager>();
            // Channel 2 reports cartridge 7 as its active cartridge.
            manager.Setup(m => m.GetActiveCartridgeIndex(2)).Returns(7);
            // Cartridge 7 is in both lists but is set enabled only in the loaded list, so the two
            // lists read different Enabled values for it.
            var channel = new ChannelInfo(2, manager.Object)
            {
                ChannelCartridgesInfo = new List<ICartridgeInfo> { new CartridgeInfo(1) { Enabled = true }, new CartridgeInfo(7) { Enabled = true } },
                IntendedChannelCartridgesInfo = new List<ICartridgeInfo> { new CartridgeInfo(7) }
            };
            (channel.IsChannelUsable, channel.AllChannelCartridgesEnabled).Should().Be((true, true));

            // A later setup replaces an earlier one on the same mock, and the channel reads
            // IsInMrw each time. From here it reads the intended list, where cartridge 7 is not
            // set enabled.
            manager.Setup(m => m.IsInMrw).Returns(true);
            (channel.IsChannelUsable, channel.AllChannelCartridgesEnabled).Should().Be((false, false));

            manager.Setup(m => m.IsInMrw).Returns(false);
            // An active index of -1 names no cartridge, and the channel is then expected to be
            // unusable even outside MRW with both cartridges enabled.
            manager.Setup(m => m.GetActiveCartridgeIndex(2)).Returns(-1);
            channel.IsChannelUsable.Should().BeFalse();
        }
    }
}
