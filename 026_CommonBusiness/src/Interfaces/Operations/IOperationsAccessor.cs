/*
 * Looks up operations by name and returns them as one list.
 */
using System.Collections.Generic;

namespace Common.Business.Interfaces.Operations;

public interface IOperationsAccessor
{
    IList<IOperation> GetOperations(IList<string> operationNames);
}
