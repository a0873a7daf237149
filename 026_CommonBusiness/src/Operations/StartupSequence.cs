/*
 * An operation sequence fixed to the Startup type; the name, operation list and validate flag pass
 * straight to the base constructor.
 */
using Common.Business.Interfaces.Operations;
using System.Collections.Generic;

namespace Common.Business.Operations
{
    public class StartupSequence : OperationSequence
    {
        public StartupSequence(string sequenceName, IList<IOperation> operations, bool validate = true) 
            : base(OperationSequenceType.Startup, sequenceName, operations, validate)
        {
        }
    }
}
