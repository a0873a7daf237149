using System;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Operations;

namespace Common.Business.Configuration.Primitives
{
    /// <summary>
    /// Defines the configuration for the SetIsLastOperation operation.
    /// </summary>
    /// <seealso cref="Operation.OperationConfiguration" />
    /// <seealso cref="ISetIsLastOperationConfiguration" />
    public sealed class SetIsLastOperationConfiguration : Operation.OperationConfiguration,
                                                          ISetIsLastOperationConfiguration
    {
        #region Public types/data

        /// <summary>
        /// Schema version for saved configurations; still 1.0, so no migrations are defined.
        /// </summary>
        private static readonly Version Version = new Version(1, 0);

        #endregion

        #region Public methods

        /// <summary>
        /// Initializes a new instance of the <see cref="SetIsLastOperationConfiguration"/> class.
        /// </summary>
        public SetIsLastOperationConfiguration()
            : base(Version, OperationPrimitive.SetIsLastOperation.ToString(), 1, -1)
        {
            // The default constructor uses true, unlike the bool default; the other constructor
            // takes the value explicitly.
            Primitive = OperationPrimitive.SetIsLastOperation;
            // A fresh instance marks its step as the last operation.
            IsLastOperation = true;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SetIsLastOperationConfiguration" /> class.
        /// </summary>
        /// <param name="alias">The alias.</param>
        /// <param name="index">The index.</param>
        /// <param name="nextOperationIndex">Index of the next operation.</param>
        /// <param name="LastOperation">The state.</param>
        public SetIsLastOperationConfiguration(string alias, int index, int nextOperationIndex, bool LastOperation)
            : base(Version, alias, index, nextOperationIndex)
        {
            Primitive = OperationPrimitive.SetIsLastOperation;
            IsLastOperation = LastOperation;
        }
        #endregion

        #region ISetIsLastOperationConfiguration Members

        /// <summary>
        /// Gets or sets the state.
        /// </summary>
        /// <value>The state.</value>
        public bool IsLastOperation { get; set; }

        #endregion
    }
}
