using Common.Business.Interfaces.Configuration.Operation;
using Common.Hardware.Interfaces.Configuration;

namespace Common.Business.Interfaces.Configuration.Primitives
{
    /// <summary>
    /// Interface for SetHeadboardWaveformConfiguration configuration .
    /// </summary>
    public interface ISetHeadboardWaveformConfiguration : IPrimitiveConfiguration
    {
        /// <summary>
        /// Gets the Head #.
        /// </summary>
        public int Head { get; }

        /// <summary>
        /// Gets the Num Pulses.
        /// </summary>
        public int NumPulses { get; }

        /// <summary>
        /// Gets the Fall Time Length 1.
        /// </summary>
        public int Fall1TenNs { get; }

        /// <summary>
        /// Gets the Dwell Time Length 1.
        /// </summary>
        public int Dwell1TenNs { get; }

        /// <summary>
        /// Gets the Delay Time Length 1.
        /// </summary>
        public int Delay1TenNs { get; }

        /// <summary>
        /// Gets the Rise Time Length 2.
        /// </summary>
        public int Width2TenNs { get; }

        /// <summary>
        /// Gets the Dwell Time Length 2.
        /// </summary>
        public int Mn2TenNs { get; }

        /// <summary>
        /// Gets the Fall Time Length 2.
        /// </summary>
        public int Hin2TenNs { get; }

        /// <summary>
        /// Gets the Down States Delay.
        /// </summary>
        public int StatesDelayTenNs { get; }
    }
}
