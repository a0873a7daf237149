using Common.Business.Interfaces.Operations;
using System.Collections.Generic;

namespace Common.Business.Operations
{
    /// <summary>
    /// Q-Bit Sequence
    /// </summary>
    /// <remarks>before bit / bit (2) / after bit</remarks>
    public class BitSequence : OperationSequence
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="sequenceName">name of the sequence</param>
        /// <param name="operations">collection of operations</param>
        /// <param name="validate">true to validate operations are of the correct type, false otherwise</param>
        public BitSequence(string sequenceName, IList<IOperation> operations, bool validate = true)
            : base(OperationSequenceType.Bit, sequenceName, operations, validate)
        {
        }
    }
}
