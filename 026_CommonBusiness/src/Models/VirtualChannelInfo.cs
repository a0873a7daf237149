using Common.Business.Interfaces.Models;
using Common.Services.Interfaces;
using Common.Services.Models;
using System.Collections.Generic;
using System.Linq;

namespace Common.Business.Models
{
    /// <summary>
    /// Virtual Channel Info
    /// </summary>
    public class VirtualChannelInfo : IVirtualChannelInfo
    {
        /// <summary>
        /// Printing Together Groups
        /// </summary>
        public IPrintingTogetherGroup[] PrintingTogetherGroups { get; set; }

        /// <summary>
        /// Flag - indicates whether this is a support virtual channel
        /// </summary>
        public bool IsSupport { get; set; }

        /// <summary>
        /// Virtual Channel Info
        /// </summary>
        /// <param name="printingTogetherGroups">Printing Together Groups</param>
        /// <param name="isSupport">Flag - indicates whether this is a support virtual channel</param>
        public VirtualChannelInfo(IPrintingTogetherGroup[] printingTogetherGroups, bool isSupport)
        {
            // Groups are rebuilt from copied channel arrays so the info never shares group objects
            // with its source. A null array gives an empty list of groups, not null.
            var printingTogetherGroupsList = new List<IPrintingTogetherGroup>();
            if (printingTogetherGroups != null)
            {
                System.Array.ForEach(
                    printingTogetherGroups,
                    group => printingTogetherGroupsList.Add(new PrintingTogetherGroup(group?.Channels?.ToArray())));
            }
            PrintingTogetherGroups = printingTogetherGroupsList.ToArray();
            IsSupport = isSupport;
        }
    }
}
