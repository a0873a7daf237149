/*
 * Value-type container description: existence, weight, resin name and channel index are fixed at
 * construction, and a settable list holds (cartridge index, int) pairs.
 */
using System.Collections.Generic;

namespace Common.Services
{
    public struct TContainerInfo
    {
        public bool ContainerExists { get; }
        public int ContainerWeight { get; }
        public string ResinName { get; }
        public int ChannelIndex { get; }
        /// <summary>
        /// Unlike the other members this one is settable; a default struct leaves it null, while
        /// the constructor supplies an empty list.
        /// </summary>
        public List<(CartridgeIndex, int)> RelatedCartridges { get; set; }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="containerExists"></param>
        /// <param name="containerWeight"></param>
        /// <param name="resinName"></param>
        /// <param name="channelIndex"></param>
        public TContainerInfo(bool containerExists, int containerWeight, string resinName, int channelIndex)
        {
            this.ContainerExists = containerExists;
            this.ContainerWeight = containerWeight;
            this.ResinName = resinName;
            this.ChannelIndex = channelIndex;
            // Copies of the struct share this list, so an item added through one copy is seen by
            // all of them.
            this.RelatedCartridges = new List<(CartridgeIndex, int)>();   
        }
    }
}
