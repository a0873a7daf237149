/*
 * An operation sequence fixed to the ReadyToPrint type; the name, operation list and validate flag
 * pass straight to the base constructor.
 */
using Common.Business.Interfaces.Operations;
using System.Collections.Generic;

namespace Common.Business.Operations
{
    public class ReadyToPrintSequence : OperationSequence
    {
        public ReadyToPrintSequence(string sequenceName, IList<IOperation> operations, bool validate = true)
            : base(OperationSequenceType.ReadyToPrint, sequenceName, operations, validate)
        {
        }
    }
}
