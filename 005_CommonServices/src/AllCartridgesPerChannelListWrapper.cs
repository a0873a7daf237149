/*
 * Holds a nested list of CartridgeIndex values, one inner list per outer entry, behind one
 * settable property.
 */
using System.Collections.Generic;

namespace Common.Services
{
    public class AllCartridgesPerChannelListWrapper
    {
        public List<List<CartridgeIndex>> AllCartridgesPerChannelList { get; set; }

        /// <summary>
        /// Leaves the list null until the property is set.
        /// </summary>
        public AllCartridgesPerChannelListWrapper() { }

        public AllCartridgesPerChannelListWrapper(List<List<CartridgeIndex>> allCartridgesPerChannelList)
        {
            // Stores the caller's list reference, so later edits to it show here.
            AllCartridgesPerChannelList = allCartridgesPerChannelList;
        }
    }
}
