using System;

using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Operations;
using Common.Hardware;

namespace Common.Business.Configuration.Primitives
{
    /// <summary>
    /// Defines the configuration for the SetFirmwareState operation.
    /// </summary>
    /// <seealso cref="Operation.OperationConfiguration" />
    /// <seealso cref="ISetFirmwareStateConfiguration" />
    public sealed class SetFirmwareStateConfiguration : Operation.OperationConfiguration, ISetFirmwareStateConfiguration
    {
        #region Public types/data

        /// <summary>
        /// Schema version for saved configurations; still 1.0, so no migrations are defined.
        /// </summary>
        private static readonly Version Version = new Version(1, 0);

        #endregion

        #region Public methods

        /// <summary>
        /// Initializes a new instance of the <see cref="SetFirmwareStateConfiguration"/> class.
        /// </summary>
        public SetFirmwareStateConfiguration()
            : base(Version, OperationPrimitive.SetFirmwareState.ToString(), 1, -1)
        {
            // State keeps the default PrinterStatus value, which is the enum member whose value is
            // zero.
            Primitive = OperationPrimitive.SetFirmwareState;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SetFirmwareStateConfiguration" /> class.
        /// </summary>
        /// <param name="alias">The alias.</param>
        /// <param name="index">The index.</param>
        /// <param name="nextIndex">The next index.</param>
        /// <param name="state">The state.</param>
        public SetFirmwareStateConfiguration(string alias, int index, int nextIndex, PrinterStatus state)
            : base(Version, alias, index, nextIndex)
        {
            Primitive = OperationPrimitive.SetFirmwareState;
            State = state;
        }

        #endregion

        #region ISetFirmwareStateConfiguration Members

        /// <summary>
        /// Gets or sets the state.
        /// </summary>
        /// <value>The state.</value>
        public PrinterStatus State { get; set; }

        #endregion
    }
}
