/*
 * Holds the channel numbers of one printing-together group and evaluates arrays that cover all
 * channels, using each channel number as an index. Every evaluation catches any exception, logs it
 * and returns a fallback: 0 for the max and weight queries, true for the error check and false for
 * the dirty check.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Services.Interfaces;
using Jaldetia.Common.Utilities.Logging;

namespace Common.Services.Models
{
    public class PrintingTogetherGroup : IPrintingTogetherGroup
    {
        #region Constructors and Destructors

        public PrintingTogetherGroup(params uint[] channels)
        {
            // Copies the argument, so later changes to the caller's array do not affect the group;
            // a null argument leaves no array.
            _channels = channels?.ToArray();
        }

        #endregion

        #region Fields

        private uint[] _channels;

        #endregion

        #region Operations

        /// <summary>
        ///     Gets maximal channel in transition counter mg for the group.
        /// </summary>
        public float GetMaxChannelInTransitionCounterMg(float[] channelInTransitionCounterMg)
        {
            if (channelInTransitionCounterMg == null)
            {
                return 0;
            }

            float result = 0;

            try
            {
                // Channels {1, 3} with counters [5, 2, 0, 7] give 7; an empty group makes Max
                // throw, which is logged and yields 0.
                result = _channels?.Select(channel => channelInTransitionCounterMg[channel]).Max() ?? default;
            }
            catch (Exception exp)
            {
                Logger.Log(LogLevel.Exception, "Cannot get max in transition counter mg for group.");
                Logger.Log(exp);
            }

            return result;
        }

        #endregion

        #region IPrintingTogetherGroup Interface

        /// <summary>
        /// Returns the internal array itself, so a caller writing into it changes the group.
        /// </summary>
        public uint[] Channels => _channels;

        public void AddChannel(uint channel)
        {
            // Builds a new array with the channel appended; duplicates are not checked.
            List<uint> tmpList = _channels.ToList();
            tmpList.Add(channel);
            _channels = tmpList.ToArray();
        }
        
        public float GetGroupWeight(float[] currentAllChannelsWeights)
        {
            float groupWeight = 0;

            try
            {
                // The weight is the lowest among the group's channels: channels {0, 2} with
                // weights [10, 4, 8] give 8.
                groupWeight = _channels?.Select(channel => currentAllChannelsWeights[channel]).Min() ?? default;
            }
            catch (Exception exp)
            {
                Logger.Log(LogLevel.Exception, "Cannot calculate group weight.");
                Logger.Log(exp);
            }

            return groupWeight;
        }

        public bool IsGroupInErrorState(ChannelErrorStatus[] currentAllChannelsStatuses)
        {
            // Starts true, so a failure or a missing array reports an error. A channel fails
            // unless it is NoError, AlmostEmpty or AlmostExpired, and an empty group is not in
            // error.
            bool isInErrorState = true;

            try
            {
                isInErrorState = _channels?
                    .Any(channel => currentAllChannelsStatuses[channel] != ChannelErrorStatus.NoError &&
                                    currentAllChannelsStatuses[channel] != ChannelErrorStatus.AlmostEmpty && currentAllChannelsStatuses[channel] != ChannelErrorStatus.AlmostExpired) ?? true;
            }
            catch (Exception exp)
            {
                Logger.Log(LogLevel.Exception, "Cannot check if group is in Error state.");
                Logger.Log(exp);
            }
            return isInErrorState;
        }

        public bool IsGroupDirty(float[] channelInTransitionCounterMg)
        {
            if (channelInTransitionCounterMg == null)
            {
                return false;
            }

            bool result = false;

            try
            {
                // Dirty when any channel's counter is above zero.
                result = _channels?.Any(channel => channelInTransitionCounterMg[channel] > 0) ?? false;
            }
            catch (Exception exp)
            {
                Logger.Log(LogLevel.Exception, "Cannot check if group is dirty.");
                Logger.Log(exp);
            }

            return result;
        }

        /// <summary>
        /// Two groups are equal when they hold the same channels in the same order.
        /// </summary>
        public bool IsEqual(IPrintingTogetherGroup other)
        {
            // A missing channel array on either side counts as empty.
            return other != null && (_channels ?? new uint[0]).SequenceEqual(other.Channels ?? new uint[0]);
        }

        #endregion
    }
}
