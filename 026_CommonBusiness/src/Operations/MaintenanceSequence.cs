using Common.Business.Interfaces.Operations;
using System.Collections.Generic;

namespace Common.Business.Operations
{
    /// <summary>
    /// Maintenance Sequence
    /// </summary>
    /// <remarks>batch of operations</remarks>
    public class MaintenanceSequence : OperationSequence
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="sequenceName">name of the sequence</param>
        /// <param name="operations">collection of operations</param>
        /// <param name="validate">true to validate operations are of the correct type, false otherwise</param>
        public MaintenanceSequence(string sequenceName, IList<IOperation> operations, bool validate = true)
            : base(OperationSequenceType.Maintenance, sequenceName, operations, validate)
        {
        }
    }
}
