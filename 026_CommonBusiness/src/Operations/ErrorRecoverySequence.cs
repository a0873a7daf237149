using Common.Business.Interfaces.Operations;
using Common.Services;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Common.Business.Operations
{
    /// <summary>
    /// Error Recovery Sequence
    /// </summary>
    /// <remarks>repeatable operations</remarks>
    public class ErrorRecoverySequence : OperationSequence, IErrorRecoverySequence
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="sequenceName">name of the sequence</param>
        /// <param name="operations">collection of operations</param>
        /// <param name="validate">true to validate operations are of the correct type, false otherwise</param>
        public ErrorRecoverySequence(string sequenceName, IList<IOperation> operations, bool validate = true)
            : base(OperationSequenceType.ErrorRecovery, sequenceName, operations, validate)
        {
        }

        /// <summary>
        /// A list of error codes to sequence applies (null and empty = none/all)
        /// </summary>
        [XmlArray]
        [IgnoreDataMember]
        public IList<uint> ErrorCodes { get; set; }

        /// <summary>
        /// Gets a value indicating whether the sequence is preemptible
        /// </summary>
        /// <remarks>run a new sequence (not the same sequence) while existing sequence is running</remarks>
        public bool Preemptible => States.Contains(ApplicationState.ErrorRecovery);

        /// <summary>
        /// Gets or sets the application state(s) the sequence applies
        /// <remarks>not configured by the user in the sequence file; but rather configured by the run-time application</remarks>
        /// </summary>
        [IgnoreDataMember]
        public IList<ApplicationState> States { get; set; }
    }
}
