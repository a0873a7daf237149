/*
 * An operation sequence fixed to the Service type; the name, operation list and validate flag pass
 * straight to the base constructor.
 */
using Common.Business.Interfaces.Operations;
using System.Collections.Generic;

namespace Common.Business.Operations
{
    public class ServiceSequence : OperationSequence
    {
        public ServiceSequence(string sequenceName, IList<IOperation> operations, bool validate = true) 
            : base(OperationSequenceType.Service, sequenceName, operations, validate)
        {
        }
    }
}
