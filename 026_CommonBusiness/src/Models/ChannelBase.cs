/*
 * Plain settable data for one channel: weights, status, expected material, compatible material ids
 * and a list of pairs of a cartridge index and an integer. The setters raise no change
 * notifications and validate nothing.
 */
using System.Collections.Generic;
using Jaldetia.Common.Utilities.MVVM;
using Common.Services;
using Common.Services.Interfaces;

namespace Common.Business.Models
{
    public class ChannelBase : ModelBase, IChannelBase
    {
        #region Public Properties 

        public int TotalWeight { get; set; }
        public int InitialWeightMg { get; set; }

        public ChannelErrorStatus CurrentChannelStatus { get; set; }
        public string ExpectedMaterial { get; set; }

        public IEnumerable<int> CompatibleMaterialIDs { get; set; }

        public List<(CartridgeIndex, int)> RelatedCartridgesInTransitionInfoListForQt { get; set; }

        #endregion

    }
}
