using System;

using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Operations;
using Common.Hardware;

namespace Common.Business.Configuration.Primitives
{
    /// <summary>
    /// Manages operation configuration for the SetLevelSenseState operation.
    /// </summary>
    /// <seealso cref="Operation.OperationConfiguration" />
    /// <seealso cref="ISetLevelSenseStateConfiguration" />
    public sealed class SetLevelSenseStateConfiguration : Operation.OperationConfiguration, ISetLevelSenseStateConfiguration
    {
        #region Public types/data

        /// <summary>
        /// Schema version for saved configurations; still 1.0, so no migrations are defined.
        /// </summary>
        private static readonly Version Version = new Version(1, 0);

        #endregion

        #region Public methods

        /// <summary>
        /// Initializes a new instance of the <see cref="SetLevelSenseStateConfiguration"/> class.
        /// </summary>
        public SetLevelSenseStateConfiguration()
            : base(Version, OperationPrimitive.SetLevelSenseState.ToString(), 1, -1)
        {
            // State keeps its zero default, which passes the 0 to 3 range check in IsValid.
            Primitive = OperationPrimitive.SetLevelSenseState;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SetLevelSenseStateConfiguration" /> class.
        /// </summary>
        /// <param name="alias">The alias.</param>
        /// <param name="index">The index.</param>
        /// <param name="nextIndex">The next index.</param>
        /// <param name="state">The state.</param>
        public SetLevelSenseStateConfiguration(string alias, int index, int nextIndex, MdsLevelSenseState state)
            : base(Version, alias, index, nextIndex)
        {
            // The state is not range-checked here; an out-of-range cast enum value is rejected
            // only by IsValid.
            Primitive = OperationPrimitive.SetLevelSenseState;
            State = state;
        }

        #endregion

        #region ISetLevelSenseStateConfiguration Members

        /// <summary>
        /// Gets or sets the state.
        /// </summary>
        /// <value>The state.</value>
        public MdsLevelSenseState State { get; set; }


        /// <summary>
        /// Gets a value indicating whether this instance is valid.
        /// </summary>
        /// <value><c>true</c> if this instance is valid; otherwise, <c>false</c>.</value>
        public override bool IsValid => (int) State >= 0 && (int) State <= 3 && base.IsValid;

        #endregion

    }
}
