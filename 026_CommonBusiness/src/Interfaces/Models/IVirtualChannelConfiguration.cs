using Common.Business.Interfaces.Managers;
using Common.Business.Models;
using Common.Services;
using Common.Services.Interfaces;
using System;
using System.Collections.Generic;

namespace Common.Business.Interfaces.Models
{
    /// <summary>
    /// Virtual Channel Configuration Interface
    /// </summary>
    public interface IVirtualChannelConfiguration
    {
        /// <summary>
        /// An event handler for MaterialToHeadMap changed event
        /// </summary>
        event EventHandler<MaterialToHeadMapEventArgs> MaterialToHeadMapChanged;

        /// <summary>
        /// Material to head map array
        /// </summary>
        public int[] MaterialToHeadMap { get; set; }

        /// <summary>
        /// Virtual Channels List
        /// </summary>
        public List<IVirtualChannelEntry> VirtualChannelsList { get; set; }

        /// <summary>
        /// Set virtual channel configuration.
        /// </summary>
        /// <param name="configuration">Virtual Channels Configuration list.</param>
        /// <param name="isSaveNeeded">Indicates if the configuration needs to be saved into persistance.</param>
        bool SetConfiguration(List<IVirtualChannelInfo> configuration, bool isSaveNeeded);

        /// <summary>
        /// Determine Active Channels.
        /// </summary>
        /// <param name="channelWeight">Channel weight (filled - empty) in milligrams</param>
        /// <param name="channelInTransitionCounterMg">Counts the number of channels which are transitioning from one virtual channel to another</param>
        /// <param name="statuses">Channel's error statuses</param>
        bool DetermineActiveChannels(float[] channelWeight, float[] channelInTransitionCounterMg, ChannelErrorStatus[] statuses);

        /// <summary>
        /// Calculate Active Channels.
        /// Determine which one of the printing together groups for each virtual channel is "active"
        /// (i.e. is printing and all other ones in the same virtual channel supposed to prepare in this time).
        /// </summary>
        /// <param name="channelWeight">Channel weight (filled - empty) in milligrams</param>
        /// <param name="channelInTransitionCounterMg">Counts the number of channels which are transitioning from one virtual channel to another</param>
        /// <param name="statuses">Channel's error statuses</param>
        bool CalculateActiveChannels(float[] channelWeight, float[] channelInTransitionCounterMg, ChannelErrorStatus[] statuses);

        /// <summary>
        /// Convert Internal to Studio material ID.
        /// </summary>
        /// <param name="internalMaterialId">Material ID of the channel internal indication</param>
        /// <param name="isSupport">Flag - indicates whether this is a support virtual channel</param>
        int InternalToStudioMaterialId(uint internalMaterialId, bool isSupport);

        /// <summary>
        /// Convert Internal to Slice Channel ID.
        /// </summary>
        /// <param name="internalChanId">Internal channel ID</param>
        int InternalToSliceDataChannelId(int internalChanId);

        /// <summary>
        /// Caculate Material To Head Map.
        /// </summary>
        int[] CalculateMaterialToHeadMap();

        /// <summary>
        /// Get Active Channels.
        /// </summary>
        bool[] GetActiveChannels();

        /// <summary>
        /// Get Virtual Channels Associations.
        /// </summary>
        int[] GetVirtualChannelAssociations();

        /// <summary>
        /// Load Virtual Channels Definitions.
        /// </summary>
        /// <param name="expectedMaterialsDataPerChannel">expected material per channel</param>
        /// <param name="channelTypes">Channels Types</param>
        void LoadVirtualChannelsDefinitions(IList<IMaterialData> expectedMaterialsDataPerChannel, ChannelType[] channelTypes);

        /// <summary>
        /// Save Virtual Channels Definitions.
        /// </summary>
        void SaveVirtualChannelsDefinitions();

        /// <summary>
        /// Save Default Virtual Channels Definitions.
        /// </summary>
        /// <param name="printMode">Printing mode</param>
        /// <param name="expectedMaterialsDataPerChannel">Expected material per channel</param>
        /// <param name="allExpectedMaterialsAreCleansers">Indicates if all expected materials are cleansers</param>
        void SaveDefaultVirtualChannelsDefinitions(WorkingMode printMode, IList<IMaterialData> expectedMaterialsDataPerChannel, bool allExpectedMaterialsAreCleansers);
    }
}
