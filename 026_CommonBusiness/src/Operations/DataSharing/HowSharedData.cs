using System.Collections.Generic;
using Common.Business.Interfaces.DataSharing;
using Common.Services;

namespace Common.Business.Operations.DataSharing
{
    /// <summary>
    /// Per-channel state shared across iterations; each list holds one entry per channel, indexed
    /// by channel.
    /// </summary>
    public class HowSharedData : IHowSharedData
    {
        public HowSharedData(int numOfChannels)
        {
            // Every per-channel value starts at zero and every status starts at Invalid.
            const float floatSylkRadius = 0f;
            const HOWChannelStatus status = HOWChannelStatus.Invalid;
            Vpps = new List<float>();
            CalibratedVpps = new List<float>();
            ChannelStatuses = new List<HOWChannelStatus>();
            Gains = new List<float>();
            TargetWeights = new List<float>();
            BestWeights = new List<float>();
            // Iterations are counted from one.
            IterationIndex = 1;

            // A numOfChannels of zero or less leaves all lists empty.
            for (var i = 0; i < numOfChannels; i++)
            {
                Vpps.Add(floatSylkRadius);
                CalibratedVpps.Add(floatSylkRadius);
                ChannelStatuses.Add(status);
                Gains.Add(floatSylkRadius);
                TargetWeights.Add(floatSylkRadius);
                BestWeights.Add(floatSylkRadius);
            }
        }

        /// <summary>
        /// List is sized based on the number of channels.
        /// </summary>
        /// <value>The vpps [um] of all channels in procedure.</value>
        public IList<float> Vpps { get; set; }

        /// <summary>
        /// List is sized based on the number of channels.
        /// </summary>
        /// <value>The calibrated [um] of all channels in procedure.</value>
        public IList<float> CalibratedVpps { get; set; }

        /// <summary>
        /// List is sized based on the number of channels.
        /// </summary>
        /// <value>The status of all channels in procedure.</value>
        public IList<HOWChannelStatus> ChannelStatuses { get; set; }

        /// <summary>
        /// List is sized based on the number of channels.
        /// </summary>
        /// <value>The gains of all channels in procedure.</value>
        public IList<float> Gains { get; set; }

        /// <summary>
        /// List is sized based on the number of channels.
        /// </summary>
        /// <value>The target weights of all channels in procedure.</value>
        public IList<float> TargetWeights { get; set; }

        /// <summary>
        /// List is sized based on the number of channels.
        /// </summary>
        /// <value>The best weights of all channels in procedure.</value>
        public IList<float> BestWeights { get; set; }

        /// <summary>
        /// The iteration index of HOW algo procedure.
        /// </summary>
        public int IterationIndex { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the number of all channel enabled equals to all channel adjustment required in next iteration.
        /// </summary>
        public bool AllChannelsAdjustmentRequired { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether there are some channel disabled and some channel enabled while only enabled channel required adjustment.
        /// </summary>
        public bool IsAnyChannelsAdjustmentRequired
        {
            get; set;
        }

        /// <summary>
        /// Gets or sets a value indicating whether any channels calibration failed.
        /// </summary>
        public bool IsAnyChannelsFailedToCalibrate
        {
            get; set;
        }
    }
}
