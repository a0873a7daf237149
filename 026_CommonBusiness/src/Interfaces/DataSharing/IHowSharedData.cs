using Common.Services;
using System.Collections.Generic;

namespace Common.Business.Interfaces.DataSharing
{
    /// <summary>
    /// Interface for HOW calibration shared data.
    /// </summary>
    public interface IHowSharedData
    {
        /// <summary>
        /// Gets or sets the vpps before Wet and Dry HOW calibration for which operator need to give value.
        /// </summary>
        IList<float> Vpps { get; set; }

        /// <summary>
        /// Gets or sets the vpps after Wet or Dry HOW calibration.
        /// </summary>
        IList<float> CalibratedVpps { get; set; }

        /// <summary>
        /// Gets or sets the flushing status of channels based on cartridge scan.
        /// </summary>
        IList<HOWChannelStatus> ChannelStatuses { get; set; }

        /// <summary>
        /// Gets or sets the gain values for each head.
        /// </summary>
        IList<float> Gains { get; set; }

        /// <summary>
        /// Gets or sets the target film weights for each head.
        /// </summary>
        IList<float> TargetWeights { get; set; }

        /// <summary>
        /// Gets or sets the best weight achieved for each head.
        /// </summary>
        IList<float> BestWeights { get; set; }

        /// <summary>
        /// Gets or sets index of the current iteration
        /// </summary>
        int IterationIndex { get; set; }

        /// <summary>
        /// Gets or sets a value to indicate adjustment of Vpp for all channels
        /// Indicates all target/working channels require adjustment
        /// </summary>
        public bool AllChannelsAdjustmentRequired { get; set; }

        /// <summary>
        /// Gets or sets a value to indicate adjustment of Vpp for at least one channel 
        /// Indicates atleast on channel require adjustment
        /// </summary>
        public bool IsAnyChannelsAdjustmentRequired { get; set; }

        /// <summary>
        /// Gets or sets a value to indicate if atleast one channel has Failed to calibrate
        /// </summary>
        public bool IsAnyChannelsFailedToCalibrate { get; set; }
    }
}
