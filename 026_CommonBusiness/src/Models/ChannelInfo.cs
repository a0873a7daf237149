/*
 * Extends the basic channel data with replacement-state tracking and two usability checks. Both
 * checks ask the shared IChannelsManager whether replacement is in progress; if it is, they read
 * the intended cartridge list, and otherwise the current one. IsChannelUsable also asks the
 * manager which cartridge of this channel is active. A new channel starts with no replacement
 * state, no bay selection and an unknown expected material.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jaldetia.Common.Utilities.MVVM;
using Newtonsoft.Json;
using Common.Utilities;
using Common.Business.Interfaces.Managers;
using Common.Business.Interfaces.Models;
using Common.Services;
using Common.Services.Interfaces;

namespace Common.Business.Models
{
    public class ChannelInfo : ChannelBase, IChannelInfo
    {
        #region Public Properties 

        private const int HeadMaterialHistoryLengthMax = 5;

        private IChannelsManager _channelsManager;
        private int _channelId;

        public ChannelMrwStatus MrwStatus { get; set; }
        public int LastSampledExpectedMaterial { get; set; }

        /// <summary>
        /// An alias that returns LastSampledExpectedMaterial; Usage below aliases UsageType the
        /// same way.
        /// </summary>
        public int ExpectedMaterialId 
        {
            get => LastSampledExpectedMaterial;
        }

        public ChannelType UsageType
        { get; set; }

        public ChannelType Usage
        {
            get => UsageType;
        }

        /// <summary>
        /// Identifies the specific material head connected to this channel.
        /// Only one 'hot' channel should be connected to each head.
        /// Values include (typically) 1, 2 & 3.
        /// </summary>
        public int DestinationHead { get; set; }

        public LogicalHeadType DestinationLogicalHead { get; set; }

        /// <summary>
        /// Depends on MrwStatus being non-null. The constructor sets it, but assigning null later
        /// makes this getter throw.
        /// </summary>
        public bool IsInMrw
        {
            get => MrwStatus.CurrentMrwState != MrwState.None;
        }

        public BaySelectionMode ActiveBaySelectionMode { get; set; }

        public bool IsInMiddleOfMaterialReplacement
        {
            get
            {
                // True only once at least one travel has happened in the InTransition state: 0
                // travels while InTransition gives false, and 2 travels gives true.
                return (MrwStatus.MrwCurrentTravels > 0) &&
                       (MrwStatus.CurrentMrwState == MrwState.InTransition);
            }
        }
        public List<ICartridgeInfo> ChannelCartridgesInfo { get; set; }
        public List<ICartridgeInfo> IntendedChannelCartridgesInfo { get; set; }
        #endregion
        #region Constructors
        public ChannelInfo(int chanelId, IChannelsManager channelsManager)
        {
            if (channelsManager == null) throw new ArgumentNullException(nameof(channelsManager));

            _channelsManager = channelsManager;
            _channelId = chanelId;
            ExpectedMaterial = ServiceConsts.UnknownString;
            // The arguments map to state None, not required, 0 current travels, 0 total travels,
            // objective -1, not dirty and a transition weight of -1.
            MrwStatus = new ChannelMrwStatus(MrwState.None, false, 0, 0, -1, false, -1);
            ActiveBaySelectionMode = BaySelectionMode.SelectNone;
        }
        #endregion

        #region JSON
        public bool IsChannelUsable
        {
            get
            {
                List<ICartridgeInfo> channelCartridges;

                // During replacement the intended assignment is judged, not the present one.
                if (_channelsManager.IsInMrw)
                {
                    channelCartridges = IntendedChannelCartridgesInfo;
                }
                else
                {
                    channelCartridges = ChannelCartridgesInfo;
                }

                if (channelCartridges == null || channelCartridges.Count == 0) return false;

                var activeCartridgeIndex = _channelsManager.GetActiveCartridgeIndex(_channelId);
                // Without an active cartridge the channel is unusable, even if all its cartridges
                // are enabled.
                if (activeCartridgeIndex == (int)CartridgeIndex.None) return false;

                var cartridge = channelCartridges.FirstOrDefault(cartridgeInfo => cartridgeInfo.CartridgeIndex == activeCartridgeIndex);

                // When no entry has the active index, the cartridge is null and the result is
                // false. For example, active index 3 with list entries 1 and 2 returns false.
                return cartridge?.Enabled ?? false;
            }
        }

        public bool AllChannelCartridgesEnabled
        { 
            get
            {
                List<ICartridgeInfo> channelCartridges;

                if (_channelsManager.IsInMrw)
                {
                    channelCartridges = IntendedChannelCartridgesInfo;
                }
                else
                {
                    channelCartridges = ChannelCartridgesInfo;
                }

                // A null or empty list reports false, not a vacuous true.
                if (channelCartridges == null || channelCartridges.Count == 0) return false;

                for (int i = 0; i < channelCartridges.Count; i++)
                {
                    if (!channelCartridges[i].Enabled)
                    {
                        return false;
                    }
                }

                return true;
            }
        }

        #endregion

    }
}
