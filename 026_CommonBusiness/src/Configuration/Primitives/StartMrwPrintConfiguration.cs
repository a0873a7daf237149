using System;

using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Interfaces.Operations;
using Common.Business.Operations;
using Common.Services;

namespace Common.Business.Configuration.Primitives
{
    /// <summary>
    /// Defines the configuration for the StartMrwPrint operation.
    /// </summary>
    /// <seealso cref="Operation.OperationConfiguration" />
    /// <seealso cref="IStartMrwPrintConfiguration" />
    public sealed class StartMrwPrintConfiguration : Operation.OperationConfiguration, IStartMrwPrintConfiguration
    {
        #region Public types/data

        /// <summary>
        /// Schema version for saved configurations; still 1.0, so no migrations are defined.
        /// </summary>
        private static readonly Version Version = new Version(1, 0);

        #endregion

        #region Public methods

        /// <summary>
        /// Initializes a new instance of the <see cref="StartMrwPrintConfiguration"/> class.
        /// </summary>
        public StartMrwPrintConfiguration()
            : base(Version, OperationPrimitive.StartMrwPrint.ToString(), 1, -1)
        {
            Primitive = OperationPrimitive.StartMrwPrint;
            // Starts empty, not null, so readers of SequenceName get a string without a null
            // check.
            SequenceName = string.Empty;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="StartMrwPrintConfiguration" /> class.
        /// </summary>
        /// <param name="alias">The alias.</param>
        /// <param name="index">The index.</param>
        /// <param name="nextOperationIndex">Index of the next operation.</param>
        /// <param name="sequenceName">Name of the sequence.</param>
        public StartMrwPrintConfiguration(string alias, int index, int nextOperationIndex, string sequenceName)
            : base(Version, alias, index, nextOperationIndex)
        {
            Primitive = OperationPrimitive.StartMrwPrint;
            // The sequence name is stored as given and may be null.
            SequenceName = sequenceName;
        }

        #endregion

        #region IStartMrwPrintConfiguration members

        /// <summary>
        /// Gets or sets the print job id.
        /// </summary>
        /// <value>The print job.</value>
        public ParameterIDs PrintJob
        {
            // PrintJob always returns the same parameter id, and the empty setter throws away any
            // assigned value.
            get { return ParameterIDs.mrw_iSeqJobId; }
            set { }
        }

        /// <summary>
        /// Gets or sets the name of the sequence.
        /// </summary>
        /// <value>The name of the sequence.</value>
        public string SequenceName { get; set; }
        #endregion
    }
}
