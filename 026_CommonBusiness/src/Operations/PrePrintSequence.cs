/*
 * An operation sequence fixed to the PrePrint type; the name, operation list and validate flag
 * pass straight to the base constructor.
 */
using Common.Business.Interfaces.Operations;
using System.Collections.Generic;

namespace Common.Business.Operations
{
    public class PrePrintSequence : OperationSequence
    {
        public PrePrintSequence(string sequenceName, IList<IOperation> operations, bool validate = true)
            : base(OperationSequenceType.PrePrint, sequenceName, operations, validate)
        {
        }
    }
}
