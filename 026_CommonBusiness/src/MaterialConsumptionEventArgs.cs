using System;

namespace Common.Business
{
    /// <summary>
    /// Event args for material consumption.
    /// </summary>
    public class MaterialConsumptionEventArgs : EventArgs
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public MaterialConsumptionEventArgs(int channel, float volumeMg, float filterFactor)
        {
            // The values are stored without unit conversion or validation; the volume is reported
            // in mg, as the name says.
            Channel = channel;
            VolumeMg = volumeMg;
            FilterFactor = filterFactor;
        }

        /// <summary>
        /// Channel number.
        /// </summary>
        public int Channel { get; private set; }

        /// <summary>
        /// Filter factor.
        /// </summary>
        public float FilterFactor { get; private set; }

        /// <summary>
        /// Volume in mg.
        /// </summary>
        public float VolumeMg { get; private set; }
    }
}
