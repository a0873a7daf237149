/*
 * A unit test of MachineConfigurationArbel built from the string "data". It checks the one-to-one
 * mapping of channels to cartridges in each working mode, the title lists for each mode, and the
 * lookup of wash parameter ids by cartridge.
 */
using System.Collections.Generic;
using FluentAssertions;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace Common.Services.Tests
{
    [TestClass]
    public class MachineConfigurationArbelTests
    {
        [TestMethod]
        public void Arbel_MapsEachChannelToItsOwnCartridge_AndTitlesCartridgesByChannelUsage()
        {
            var configuration = new MachineConfigurationArbel("data");

            configuration.GetCartridgeListByMode(WorkingMode.LongPrint).Should().BeEquivalentTo(new List<List<CartridgeIndex>>
            {
                new List<CartridgeIndex> { CartridgeIndex.CartridgeIndex0 },
                new List<CartridgeIndex> { CartridgeIndex.CartridgeIndex1 },
                new List<CartridgeIndex> { CartridgeIndex.CartridgeIndex2 },
                new List<CartridgeIndex> { CartridgeIndex.CartridgeIndex3 },
            }, options => options.WithStrictOrdering());
            configuration.GetCartridgeToChannelsListByMode(WorkingMode.HighSpeed).Should().BeEquivalentTo(
                new[] { new[] { 0 }, new[] { 1 }, new[] { 2 }, new[] { 3 } }, options => options.WithStrictOrdering());
            // Draft has no cartridge list in this configuration, so the lookup gives null rather
            // than an empty list.
            configuration.GetCartridgeListByMode(WorkingMode.Draft).Should().BeNull();

            configuration.ChannelTitleListByMode[WorkingMode.LongPrint].Should().Equal("M1", "M2", "M3", "S");
            // Cartridge titles can differ from channel titles. LongPrint turns the last channel's
            // S into S1, and HighSpeed titles two cartridges S1 and S2.
            configuration.CartridgeTitleListByMode[WorkingMode.LongPrint].Should().Equal("M1", "M2", "M3", "S1");
            configuration.CartridgeTitleListByMode[WorkingMode.HighSpeed].Should().Equal("M1", "M2", "S1", "S2");

            configuration.GetMaterialWeightMgNeededToWashAfterMrwParamId(2, CartridgeIndex.CartridgeIndex2)
                .Should().Be(ParameterIDs.MaterialWeightMgNeededToWashAfterMrw2);
            // With the same first argument 2, cartridge 3 has no matching wash parameter, so the
            // lookup gives ParameterIDs.None, which callers have to check for.
            configuration.GetMaterialWeightMgNeededToWashAfterMrwParamId(2, CartridgeIndex.CartridgeIndex3)
                .Should().Be(ParameterIDs.None);
        }
    }
}
