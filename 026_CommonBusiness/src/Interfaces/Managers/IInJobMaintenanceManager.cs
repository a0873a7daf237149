/*
 * Declares in-job maintenance control: setup, reset and cancel, a request event, and two
 * ManualResetEvent handles, one for timer expiry and one for a running sequence. It holds a state
 * machine and an error manager reference, and can launch a named sequence after the pedestal.
 */
using Common.Business.Interfaces.StateMachines;
using System;
using System.Threading;

namespace Common.Business.Interfaces.Managers;

public interface IInJobMaintenanceManager
{
    string InJobName { get; }
	IStateMachine StateMachine { set; get; }
    event EventHandler InJobMaintenanceRequest;

    void SetupInJobMaintenance();
    void Reset();
    /// <summary>
    /// Both resume and cancelledByUser default to true, so a bare Cancel() is treated as a user
    /// cancel that resumes.
    /// </summary>
    void Cancel(bool resume = true, bool cancelledByUser = true);
    bool IsTimerCancelledInPrinting { set; get; }
    bool IsInJobMaintenanceNeeded { get; }
    ManualResetEvent InJobMaintenanceTimerExpired { get; }
    ManualResetEvent InJobMaintenanceSequenceIsRunning { set; get; }
    IErrorManager ErrorManagerReference { set; get;  }
    void RaiseTimeoutError();

    void LaunchInJobMaintenanceAfterPedestal(string sequenceName);

    bool IsNearInJobMaintenanceAfterPedestal { set; get; }

}
