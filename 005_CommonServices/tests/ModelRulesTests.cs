/*
 * Unit tests of two model types: how PrintingTogetherGroup reduces per-channel arrays and keeps
 * its channel list, and how CartridgeRejectionInfo sets, clears and thins out flags per cartridge.
 */
using Common.Services.Models;
using FluentAssertions;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace Common.Services.Tests
{
    [TestClass]
    public class ModelRulesTests
    {
        [TestMethod]
        public void PrintingTogetherGroup_TakesItsChannelsMinimumWeight_AndIsInErrorOnlyForBlockingStatuses()
        {
            var group = new PrintingTogetherGroup(new uint[] { 0, 2 });

            // Channels 0 and 2 read 5 and 3, so the group weight is the minimum, 3. An array too
            // short to hold channel 2 gives 0.
            group.GetGroupWeight(new[] { 5f, 9f, 3f }).Should().Be(3f);
            group.GetGroupWeight(new[] { 5f }).Should().Be(0f);
            // Only indexes 0 and 2 count here too: max(1, 4) is 4, and the 9 at index 1 is
            // ignored.
            group.GetMaxChannelInTransitionCounterMg(new[] { 1f, 9f, 4f }).Should().Be(4f);
            // The group is dirty when a member channel has a non-zero counter, and a null array
            // counts as clean.
            group.IsGroupDirty(new[] { 0f, 5f, 0f }).Should().BeFalse();
            group.IsGroupDirty(new[] { 0f, 0f, 1f }).Should().BeTrue();
            group.IsGroupDirty(null).Should().BeFalse();

            // Empty and AlmostEmpty are not errors but AlmostExpired is, and an array too short
            // for the member channels counts as an error.
            group.IsGroupInErrorState(new[] { ChannelErrorStatus.NoError, ChannelErrorStatus.Empty, ChannelErrorStatus.AlmostEmpty }).Should().BeFalse();
            group.IsGroupInErrorState(new[] { ChannelErrorStatus.AlmostExpired, ChannelErrorStatus.NoError, ChannelErrorStatus.Empty }).Should().BeTrue();
            group.IsGroupInErrorState(new ChannelErrorStatus[0]).Should().BeTrue();

            group.AddChannel(1);
            group.Channels.Should().Equal(0u, 2u, 1u);
        }

        [TestMethod]
        public void CartridgeRejections_CombineAndClearFlags_AndThinOutKeepsTheFirstMatchingPriority()
        {
            var rejections = new CartridgeRejectionInfo();

            rejections.Set(CartridgeIndex.CartridgeIndex0, CartridgeRejectionCause.Disabled).Should().Be(CartridgeRejectionCause.Disabled);
            rejections.Set(CartridgeIndex.CartridgeIndex0, CartridgeRejectionCause.Insufficient)
                .Should().Be(CartridgeRejectionCause.Disabled | CartridgeRejectionCause.Insufficient);
            rejections.Clear(CartridgeIndex.CartridgeIndex1, CartridgeRejectionCause.Unexpected).Should().Be(CartridgeRejectionCause.None);
            rejections.Set(CartridgeIndex.CartridgeIndex2, CartridgeRejectionCause.Unexpected | CartridgeRejectionCause.Insufficient);

            // For each cartridge, ThinOut keeps only the first cause in the list that the
            // cartridge has. Cartridge 0 keeps Disabled, cartridge 2 keeps Unexpected and loses
            // Insufficient, and cartridge 1, which has no cause, is absent from GetList.
            rejections.ThinOut(new[] { CartridgeRejectionCause.Unexpected, CartridgeRejectionCause.Disabled });

            rejections.GetList().Should().BeEquivalentTo(new[]
            {
                new System.Collections.Generic.KeyValuePair<CartridgeIndex, CartridgeRejectionCause>(CartridgeIndex.CartridgeIndex0, CartridgeRejectionCause.Disabled),
                new System.Collections.Generic.KeyValuePair<CartridgeIndex, CartridgeRejectionCause>(CartridgeIndex.CartridgeIndex2, CartridgeRejectionCause.Unexpected),
            });
        }
    }
}
