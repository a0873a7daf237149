/*
 * An operation sequence fixed to the Wizard type and exposed as IWizardSequence; it adds no
 * members beyond the base constructor call.
 */
using Common.Business.Interfaces.Operations;
using System.Collections.Generic;

namespace Common.Business.Operations
{
    public class WizardSequence : OperationSequence, IWizardSequence
    {
        public WizardSequence(string sequenceName, IList<IOperation> operations, bool validate = true) 
            : base(OperationSequenceType.Wizard, sequenceName, operations, validate)
        {
        }
    }
}
