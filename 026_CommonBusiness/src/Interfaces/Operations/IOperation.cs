/*
 * The core contract for one step in an operation sequence. A step names its primitive, alias,
 * display name and index, gives the next index to run, and runs asynchronously to produce an
 * OperationResult. Initialize takes the sequence context, and Uninitialize is told whether the
 * step was cancelled.
 */
using Common.Business.Operations;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Common.Business.Interfaces.Operations;

public interface IOperation
{
    #region //PropertyReferences

    OperationPrimitive Primitive { get; }
    string Alias { get; }
    string DisplayName { get; }
    int Index { get; }

    int NextOperationIndex { get; }

    #endregion //PropertyReferences

    #region //Methods

    Task <OperationResult> Run(CancellationToken token);
    void OperationsAccessor(IOperationsAccessor operationsAccessor = null);
    void Initialize(string sequenceName, Guid guid, CancellationToken token, IMaintenanceOperationData maintenanceOperationData, IErrorStatus errorStatus = null);
    void Uninitialize(bool cancelled);
    /// <summary>
    /// The flags record whether the cancel came from the user, from a print job cancel, or from a
    /// timeout.
    /// </summary>
    void Cancel(CancellationToken token, bool userCancel, bool runPrintJobCancel = false, bool timeoutCancel = false);
    #endregion //Methods    
}
