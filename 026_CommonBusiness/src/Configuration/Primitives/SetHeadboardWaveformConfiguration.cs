using System;

using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Operations;

namespace Common.Business.Configuration.Primitives
{
    /// <summary>
    /// Defines the configuration for the SetHeadboardWaveform operation.
    /// </summary>
    /// <seealso cref="Operation.OperationConfiguration" />
    /// <seealso cref="ISetHeadboardWaveformConfiguration" />
    public sealed class SetHeadboardWaveformConfiguration : Operation.OperationConfiguration, ISetHeadboardWaveformConfiguration
    {
        #region Private data

        /// <summary>
        /// Schema version for saved configurations; still 1.0, so no migrations are defined.
        /// </summary>
        private static readonly Version Version = new Version(1, 0);

        #endregion

        #region Public methods

        /// <summary>
        /// Initializes a new instance of the <see cref="SetHeadboardWaveformConfiguration"/> class.
        /// </summary>
        public SetHeadboardWaveformConfiguration()
            : base(Version, OperationPrimitive.SetHeadboardWaveform.ToString(), 1, -1)
        {
            // All timing fields start at 0, but NumPulses also starts at 0 and falls outside 1 to
            // 2, so a default instance is not valid.
            Primitive = OperationPrimitive.SetHeadboardWaveform;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SetHeadboardWaveformConfiguration" /> class.
        /// </summary>
        /// <param name="alias">The alias.</param>
        /// <param name="index">The index.</param>
        /// <param name="nextIndex">The next index.</param>
        /// <param name="head">The head.</param>
        /// <param name="numPulse">The number pulse.</param>
        /// <param name="fall1TenNs">The fall1 ten ns.</param>
        /// <param name="dwell1TenNs">The dwell1 ten ns.</param>
        /// <param name="delay1TenNs">The delay1 ten ns.</param>
        /// <param name="width2TenNs">The width2 ten ns.</param>
        /// <param name="mn2TenNs">The MN2 ten ns.</param>
        /// <param name="hin2TenNs">The hin2 ten ns.</param>
        /// <param name="statesDelayTenNs">The states delay ten ns.</param>
        public SetHeadboardWaveformConfiguration(string alias, int index, int nextIndex, int head, int numPulse, int fall1TenNs, int dwell1TenNs, int delay1TenNs, int width2TenNs, int mn2TenNs, int hin2TenNs, int statesDelayTenNs)
            : base(Version, alias, index, nextIndex)
        {
            // Values are stored unchecked; the range limits are enforced only by IsValid.
            Primitive = OperationPrimitive.SetHeadboardWaveform;
            Head = head;
            NumPulses = numPulse;
            Fall1TenNs = fall1TenNs;
            Dwell1TenNs = dwell1TenNs;
            Delay1TenNs = delay1TenNs;
            Width2TenNs = width2TenNs;
            Mn2TenNs = mn2TenNs;
            Hin2TenNs = hin2TenNs;
            StatesDelayTenNs = statesDelayTenNs;
        }

        #endregion

        #region ISetHeadboardWaveform Members

        /// <summary>
        /// Gets or sets the head.
        /// </summary>
        /// <value>The head.</value>
        public int Head { get; set; }

        /// <summary>
        /// Gets or sets the number pulses.
        /// </summary>
        /// <value>The number pulse.</value>
        public int NumPulses { get; set; }

        /// <summary>
        /// Gets or sets the fall1 ten ns.
        /// </summary>
        /// <value>The fall1 ten ns.</value>
        public int Fall1TenNs { get; set; }

        /// <summary>
        /// Gets or sets the dwell1 ten ns.
        /// </summary>
        /// <value>The dwell1 ten ns.</value>
        public int Dwell1TenNs { get; set; }

        /// <summary>
        /// Gets or sets the delay1 ten ns.
        /// </summary>
        /// <value>The delay1 ten ns.</value>
        public int Delay1TenNs { get; set; }

        /// <summary>
        /// Gets or sets the width2 ten ns.
        /// </summary>
        /// <value>The width2 ten ns.</value>
        public int Width2TenNs { get; set; }

        /// <summary>
        /// Gets or sets the MN2 ten ns.
        /// </summary>
        /// <value>The MN2 ten ns.</value>
        public int Mn2TenNs { get; set; }

        /// <summary>
        /// Gets or sets the hin2 ten ns.
        /// </summary>
        /// <value>The hin2 ten ns.</value>
        public int Hin2TenNs { get; set; }

        /// <summary>
        /// Gets or sets the states delay ten ns.
        /// </summary>
        /// <value>The states delay ten ns.</value>
        public int StatesDelayTenNs { get; set; }


        /// <summary>
        /// Gets a value indicating whether this instance is valid.
        /// </summary>
        /// <value><c>true</c> if this instance is valid; otherwise, <c>false</c>.</value>
        public override bool IsValid =>
            Head >= 0 && Head < 6 && NumPulses >= 1 && NumPulses <= 2 &&
            Fall1TenNs >= 0 && Fall1TenNs <= 65535 &&
            Dwell1TenNs >= 0 && Dwell1TenNs <= 65535 &&
            Delay1TenNs >= 0 && Delay1TenNs <= 65535 &&
            Width2TenNs >= 0 && Width2TenNs <= 65535 &&
            Mn2TenNs >= 0 && Mn2TenNs <= 65535 &&
            Hin2TenNs >= 0 && Hin2TenNs <= 65535 &&
            StatesDelayTenNs >= 0 && StatesDelayTenNs <= 65535 && 
            base.IsValid;

        #endregion
    }
}
