/*
 * An operation sequence fixed to the PostPrint type; the name, operation list and validate flag
 * pass straight to the base constructor.
 */
using Common.Business.Interfaces.Operations;
using System.Collections.Generic;

namespace Common.Business.Operations
{
    public class PostPrintSequence : OperationSequence
    {
        public PostPrintSequence(string sequenceName, IList<IOperation> operations, bool validate = true) 
            : base(OperationSequenceType.PostPrint, sequenceName, operations, validate)
        {
        }
    }
}
