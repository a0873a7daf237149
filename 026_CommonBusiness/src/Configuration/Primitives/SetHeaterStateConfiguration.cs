using System;

using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Interfaces.Operations;
using Common.Business.Operations;
using Common.Hardware;

namespace Common.Business.Configuration.Primitives
{
    /// <summary>
    /// Defines the configuration for the SetHeaterState operation.
    /// </summary>
    /// <seealso cref="Operation.OperationConfiguration" />
    /// <seealso cref="ISetHeaterStateConfiguration" />
    public sealed class SetHeaterStateConfiguration : Operation.OperationConfiguration, ISetHeaterStateConfiguration, ISetHeaterState
    {
        #region Public types/data

        /// <summary>
        /// Schema version for saved configurations; still 1.0, so no migrations are defined.
        /// </summary>
        private static readonly Version Version = new Version(1, 0);

        #endregion

        #region Public methods

        /// <summary>
        /// Initializes a new instance of the <see cref="SetHeaterStateConfiguration"/> class.
        /// </summary>
        public SetHeaterStateConfiguration()
            : base(Version, OperationPrimitive.SetHeaterState.ToString(), 1, -1)
        {
            // State keeps the default HeaterState value, the enum member whose value is zero.
            Primitive = OperationPrimitive.SetHeaterState;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SetHeaterStateConfiguration" /> class.
        /// </summary>
        /// <param name="alias">The alias.</param>
        /// <param name="index">The index.</param>
        /// <param name="nextOperationIndex">Index of the next operation.</param>
        /// <param name="state">The state.</param>
        public SetHeaterStateConfiguration(string alias, int index, int nextOperationIndex, HeaterState state)
            : base(Version, alias, index, nextOperationIndex)
        {
            Primitive = OperationPrimitive.SetHeaterState;
            State = state;
        }

        #endregion

        #region ISetHeaterStateConfiguration Members

        /// <summary>
        /// Gets or sets the state.
        /// </summary>
        /// <value>The state.</value>
        public HeaterState State { get; set; }
        #endregion

    }
}
