/*
 * Holds an array of channels handed over at construction. A null array is rejected, and the array
 * reference itself is kept rather than copied.
 */
using System;

using Jaldetia.Common.Utilities.MVVM;

using Common.Services.Interfaces;

namespace Common.Business.Models
{
    public class ChannelsInfoModel : ModelBase, IChannelsForQt
    {
        #region Constructor(s)
        public ChannelsInfoModel(IChannelBase[] channels)
        {
            if (channels == null) throw new ArgumentNullException(nameof(channels));
            
            Channels = channels;
        }
        #endregion

        #region Public Members
        public IChannelBase[] Channels { get; }
        #endregion
    }
}
