/*
 * An operation sequence fixed to the Shutdown type; the name, operation list and validate flag
 * pass straight to the base constructor.
 */
using Common.Business.Interfaces.Operations;
using System.Collections.Generic;

namespace Common.Business.Operations
{
    public class ShutdownSequence : OperationSequence
    {
        public ShutdownSequence(string sequenceName, IList<IOperation> operations, bool validate = true) 
            : base(OperationSequenceType.Shutdown, sequenceName, operations, validate)
        {
        }
    }
}
