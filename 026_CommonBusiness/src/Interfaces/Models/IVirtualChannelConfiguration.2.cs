using System;
using System.Collections.Generic;
using Common.Services;
using Common.Services.Interfaces;

namespace Common.Business.Interfaces.Models
{
    /// <summary>
    /// Maps the virtual channels, meaning material groups, to the hardware heads and works out
    /// which channels are active. A change to the map is reported through MaterialToHeadMapChanged.
    /// </summary>
    public interface IVirtualChannelConfiguration
    {
        /// <summary>
        /// Gets the list of configurable virtual channels.
        /// </summary>
        /// <value>
        /// The virtual channel list.
        /// </value>
        List<IVirtualChannelEntry> VirtualChannelsList { get; set; }

        /// <summary>
        /// Gets the material to head map.
        /// </summary>
        /// <value>
        /// The material to head map.
        /// </value>
        int[] MaterialToHeadMap { get; }

        /// <summary>
        /// Sets a new virtual channel configuration.
        /// </summary>
        /// <param name="configuration">The configuration.</param>
        /// <param name="isSaveNeeded"></param>
        /// <returns>
        /// Returns true if the configuration constructed appropriately
        /// </returns>
        bool SetConfiguration(List<IVirtualChannelInfo> configuration, bool isSaveNeeded);

        /// <summary>
        /// Sets the remaining weight of each virtual channel.
        /// </summary>
        /// <param name="weights">The weights.</param>
        /// <param name="channelInTransitionCounterMg"></param>
        /// <param name="statuses">The statuses.</param>
        /// <returns>
        /// If there is change in the active channel
        /// </returns>
        bool DetermineActiveChannels(float[] weights,float[] channelInTransitionCounterMg, ChannelErrorStatus[] statuses);

        /// <summary>
        /// Converts an internal material ID into a studio material ID.
        /// The material ID coming from a G-Code is different from the material ID used by the print manager,
        /// so we need to convert to output to G-Code to use the corresponding G-Code mapping.
        /// </summary>
        /// <param name="internalMaterialId">The internal material ID.</param>
        /// <param name="isSupport">Whether it is support material.</param>
        /// <returns>
        /// The studio material ID.
        /// </returns>
        int InternalToStudioMaterialId(uint internalMaterialId, bool isSupport);

        /// <summary>
        /// Converts an internal channel ID used for slice data into a channel Id that can be pumped up
        /// and preconditioned by the hardware.  Coming from the platform, the channel IDs are described
        /// in terms of the materials n the virtual channels.  Since the hardware doesn't care about
        /// materials, it needs the channel ID for hardware based channel.
        /// </summary>
        /// <param name="internalChanId">The internal chan id.</param>
        /// <returns>
        ///  The channel ID to use to look up pump up and preconditioning information in the hardware
        /// </returns>
        int InternalToSliceDataChannelId(int internalChanId);

        /// <summary>
        /// Calculates the material to head map.
        /// </summary>
        /// <returns>
        /// The material to head map.
        /// </returns>
        int[] CalculateMaterialToHeadMap();

        /// <summary>
        /// Calculate which channel are active for printing.
        /// This is the same method as <see cref="DetermineActiveChannels"/>, but with results returned rather than the internal member values updated.
        /// </summary>
        /// <param name="channelWeight">the channel weights.</param>
        /// <param name="channelInTransitionCounterMg">the channel counter of material removal for printing.</param>
        /// <param name="statuses">The statuses.</param>
        /// <returns>true if the channels active change from last update.</returns>
        bool CalculateActiveChannels(float[] channelWeight, float[] channelInTransitionCounterMg, ChannelErrorStatus[] statuses);

        /// <summary>
        /// Gets the virtual channel associations.
        /// </summary>
        /// <returns>The virtual channel associations.</returns>
        int[] GetVirtualChannelAssociations();

        /// <summary>
        /// Gets the active channels.
        /// </summary>
        /// <returns>The active channels.</returns>
        bool[] GetActiveChannels();

        /// <summary>
        /// Makes a printing together group virtual channel for each expected material loaded.
        /// Note that the printing together group virtual chanel ID is the same as the channel Id that the smedia manager would use
        /// for single channel assignment.  We want to use this mapping so that the whether the user is using single channel or multi-channel assignment,
        /// the material will always end up on the right head.
        /// </summary>
        /// <param name="expectedMaterialsDataPerChannel">The expected materials data per channel.</param>
        /// <param name="channelTypes"> </param>
        void LoadVirtualChannelsDefinitions(IList<IMaterialData> expectedMaterialsDataPerChannel, ChannelType[] channelTypes);
        /// <summary>
        /// Saves the virtual channels definitions.
        /// </summary>
        void SaveVirtualChannelsDefinitions();

        /// <summary>
        /// Saves the default virtual channels definitions.
        /// </summary>
        /// <param name="printMode">The print mode.</param>
        /// <param name="expectedMaterialsDataPerChannel">The expected materials data per channel.</param>
        /// <param name="allExpectedMaterialsAreCleansers">True of all expected materials are cleansers</param>
        void SaveDefaultVirtualChannelsDefinitions(WorkingMode printMode, IList<IMaterialData> expectedMaterialsDataPerChannel, bool allExpectedMaterialsAreCleansers);


        /// <summary>
        /// Occurs when material to head map changed.
        /// </summary>
        event EventHandler<MaterialToHeadMapEventArgs> MaterialToHeadMapChanged;
    }
}
