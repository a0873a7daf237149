/*
 * The top-level application state machine, which extends IReportState with control. It is started
 * with an initial state, and both ChangeState and IsPermittedToChangeState take a permission flag.
 * It also marks critical sections and tracks user and error cancel requests, which are cleared
 * through the reset methods.
 */
using Common.Services;
using Common.Services.Errors;
using Common.Services.Interfaces;

namespace Common.Business.Interfaces.StateMachines;

public interface IStateMachine : IReportState
{
    bool FirmwareUpdatePending { get; }
    void Start(ApplicationState initialState, object parameter = null);

    void ChangeState(ApplicationState nextState, object parameter = null, bool permission = false);

    bool HandleUserResponse(UserResponse response, object parameter = null);

    void SetCriticalSection(bool isEntering);

    Boolean IsPermittedToChangeState(bool permission = false);

    void ResetUserCancelIndicators();

    void ResetErrorCancelIndicators();

    void ResetErrorCancelInProcessIndicator();

    void PrepareToCancel(bool userCancel);
    bool UserCancelInProcess { get;}
    bool UserCancelRequestPending { get;}
    bool ErrorCancelInProcess { get; }
    bool ErrorCancelRequestPending { get; }

    void HandleNewPrimitiveActivated(NewPrimitiveActivatedEventArgs eventArgs);

    bool IsCycloneInitialized { get; set; }

    /// <summary>
    /// Takes the poll as a delegate and returns the IPrinterState it produces.
    /// </summary>
    IPrinterState CallPrinterStatePoll(Func<IPrinterState> poll);
}
