using System;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Interfaces.Operations;
using Common.Business.Operations;

namespace Common.Business.Configuration.Primitives
{
    /// <summary>
    /// Defines the configuration for the WetHOWSetHeadboardVpp operation.
    /// </summary>
    /// <seealso cref="Common.Business.Configuration.Operation.OperationConfiguration" />
    /// <seealso cref="Common.Business.Interfaces.Configuration.Primitives.IWetHOWSetHeadboardVppConfiguration" />
    /// <seealso cref="Common.Business.Interfaces.Configuration.Primitives.ISetHeadboardVppConfiguration" />
    public sealed class WetHOWSetHeadboardVppConfiguration : Operation.OperationConfiguration, IWetHOWSetHeadboardVppConfiguration, IAsyncPrimitive
    {
        #region Private data

        /// <summary>
        /// Schema version for saved configurations; still 1.0, so no migrations are defined.
        /// </summary>
        private static readonly Version Version = new Version(1, 0);

        #endregion

        #region Public methods

        /// <summary>
        /// Initializes a new instance of the <see cref="WetHOWSetHeadboardVppConfiguration"/> class.
        /// </summary>
        public WetHOWSetHeadboardVppConfiguration()
            :  base(Version, OperationPrimitive.WetHOWSetHeadboardVpp.ToString(), 1, -1)
        {
            // The defaults match what SetHeadboardVppConfiguration migrates to: head 0, 26 V and a
            // 60 s timeout.
            Primitive = OperationPrimitive.WetHOWSetHeadboardVpp;
            Head = 0;
            Volts = 26;
            Timeout = TimeSpan.FromMilliseconds(60000);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="WetHOWSetHeadboardVppConfiguration" /> class.
        /// </summary>
        /// <param name="alias">The alias.</param>
        /// <param name="index">The index.</param>
        /// <param name="nextIndex">The next index.</param>
        /// <param name="timeout">The timeout.</param>
        public WetHOWSetHeadboardVppConfiguration(string alias, int index, int nextIndex, TimeSpan timeout)
            :  base(Version, alias, index, nextIndex)
        {
            // Only the timeout comes from the caller; head and voltage are fixed at 0 and 26.
            Primitive = OperationPrimitive.WetHOWSetHeadboardVpp;
            Head = 0;
            Volts = 26;
            // A zero or negative timeout passed here makes IsValid false.
            Timeout = timeout;
        }

        #endregion
        #region ISetHeadboardVpp Members

        /// <summary>
        /// Gets or sets the head.
        /// </summary>
        /// <value>The head.</value>
        public int Head { get; set; }

        /// <summary>
        /// Gets or sets the volts.
        /// </summary>
        /// <value>The volts.</value>
        public float Volts { get; set; }

        /// <summary>
        /// Gets or sets the timeout.
        /// </summary>
        /// <value>
        /// The timeout.
        /// </value>
        public TimeSpan Timeout { get; set; }

        /// <summary>
        /// Gets a value indicating whether this instance is valid.
        /// </summary>
        /// <value><c>true</c> if this instance is valid; otherwise, <c>false</c>.</value>
        public override bool IsValid => Timeout.TotalMilliseconds > 0 && Head >= 0 && Head < 6 && base.IsValid;

        #endregion
    }
}
