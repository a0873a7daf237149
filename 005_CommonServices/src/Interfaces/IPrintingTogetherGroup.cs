/*
 * A set of channel numbers that grows through AddChannel. The query methods take arrays indexed by
 * channel number across all channels and reduce them to one answer for the group.
 */
using System;

namespace Common.Services.Interfaces
{
    /// <summary>Channels that print together.</summary>
    public interface IPrintingTogetherGroup
    {
        UInt32[] Channels { get; }

        void AddChannel(uint channel);

        float GetGroupWeight(float[] currentAllChannelsWeights);

        float GetMaxChannelInTransitionCounterMg(float[] channelInTransitionCounterMg);

        bool IsGroupInErrorState(ChannelErrorStatus[] currentAllChannelsStatuses);

        bool IsGroupDirty(float[] channelInTransitionCounterMg);

        bool IsEqual(IPrintingTogetherGroup other);
    }
}
