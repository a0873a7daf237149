using System;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Operations;

namespace Common.Business.Configuration.Primitives
{
    /// <summary>
    /// Defines the configuration for the UpdateFwParametersFromDb operation.
    /// </summary>
    /// <seealso cref="Operation.OperationConfiguration" />
    /// <seealso cref="IUpdateFwParametersFromDbConfiguration" />
    public sealed class UpdateFwParametersFromDbConfiguration : Operation.OperationConfiguration, IUpdateFwParametersFromDbConfiguration
    {
        #region Public types/data

        /// <summary>
        /// Schema version for saved configurations; still 1.0, so no migrations are defined.
        /// </summary>
        private static readonly Version Version = new Version(1, 0);

        #endregion

        #region Public methods

        /// <summary>
        /// Initializes a new instance of the <see cref="UpdateFwParametersFromDbConfiguration"/> class.
        /// </summary>
        public UpdateFwParametersFromDbConfiguration()
            :  base(Version, OperationPrimitive.UpdateFwParametersFromDb.ToString(), 1, -1)
        {
            // The step carries no settings of its own beyond the base fields.
            Primitive = OperationPrimitive.UpdateFwParametersFromDb;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UpdateFwParametersFromDbConfiguration" /> class.
        /// </summary>
        /// <param name="alias">The alias.</param>
        /// <param name="index">The index.</param>
        /// <param name="nextOperationIndex">Index of the next operation.</param>
        public UpdateFwParametersFromDbConfiguration(string alias, int index, int nextOperationIndex)
            : base(Version, alias, index, nextOperationIndex)
        {
            Primitive = OperationPrimitive.UpdateFwParametersFromDb;
        }

        #endregion
    }
}
