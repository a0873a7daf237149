/*
 * An operation sequence tied to a list of error codes and application states. A flag says whether
 * the sequence can be preempted.
 */
using System.Collections.Generic;
using Common.Services;

namespace Common.Business.Interfaces.Operations;

public interface IErrorRecoverySequence : IOperationSequence
{
    #region //PropertyReferences

    public IList<uint> ErrorCodes { get; }
    public bool Preemptible { get; }
    public IList<ApplicationState> States { get; set; }

    #endregion //PropertyReferences
}
