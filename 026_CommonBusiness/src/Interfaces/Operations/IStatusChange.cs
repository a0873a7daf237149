/*
 * A logical operation that reports status changes through its StatusChanged event.
 */
using System;

namespace Common.Business.Interfaces.Operations;

public interface IStatusChange : ILogical
{
    #region EventReferences


    event EventHandler<OperationStatusChangedEventArgs> StatusChanged;
    #endregion //EventReferences
}
