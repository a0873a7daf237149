/*
 * One application state in the state machine. It names its ApplicationState and current operation,
 * raises PromptUser, and is entered through Enter. It returns a bool from handling a user response
 * or a channel selection.
 */
using Common.Services;
using Common.Business.Interfaces.Operations;
using System;


namespace Common.Business.Interfaces.StateMachines;

public interface IState : IDisposable
{
    #region //PropertyReferences

    ApplicationState State { get; }
    IOperation CurrentOperation { get; }

    #endregion //PropertyReferences

    #region //EventReferences

    event EventHandler<PromptUserEventArgs> PromptUser;

    #endregion //EventReferences

    #region //Methods

    void Enter();

    bool HandleUserResponse(UserResponse response, object parameter = null);

    bool HandleSelectedChannels(bool[] selectedChannels);
    #endregion //Methods
}
