/*
 * An operation sequence run within a job, with a settable active flag and a settable interval.
 */
using System;

namespace Common.Business.Interfaces.Operations;

public interface  IInJobMaintenanceSequence : IOperationSequence
{
    #region //PropertyReferences

    public bool Active { get; set; }
    public TimeSpan Interval { get; set; }

    #endregion //PropertyReferences
}
