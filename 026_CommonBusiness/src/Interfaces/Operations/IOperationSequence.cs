/*
 * An ordered list of operations with a first index, a type, a unique name and a guid, plus an
 * alert code and a retry count. RetriesExceeded checks the retry count and ResetRetryCount clears
 * it.
 */
using System;
using System.Collections.Generic;

namespace Common.Business.Interfaces.Operations;

public interface IOperationSequence
{
    #region //PropertyReferences

    int FirstOperationIndex { get; }
    OperationSequenceType SequenceType { get; }
    string UniqueName { get; }
    Guid Guid { get; }
    bool InUse { get; }
    uint Alert { get; }
    uint Retries { get; }
    IList<IOperation> Operations { get; }

    #endregion //PropertyReferences

    #region //Methods

    bool RetriesExceeded();
    void ResetRetryCount();

    #endregion //Methods
}
