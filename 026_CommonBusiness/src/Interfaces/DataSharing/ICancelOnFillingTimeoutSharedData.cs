using Common.Business.Interfaces.Models;
using Common.Hardware.Interfaces.Comm;

namespace Common.Business.Interfaces.DataSharing
{
    /// <summary>
    ///     Shared Data for CancelPrintOnFillingTimeoutOperation.
    /// </summary>
    public interface ICancelOnFillingTimeoutSharedData
    {
        /// <summary>
        ///     Gets or sets the channel number of materials which has increased volumes.
        /// </summary>
        int ChannelNumber { get; set; }
    }
}
