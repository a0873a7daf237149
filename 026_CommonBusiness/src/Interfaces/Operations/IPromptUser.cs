/*
 * A logical operation that asks the user something. It exposes the prompt text, the required
 * action and a timeout, raises RequestPrompt and StatusChanged, and takes the answer through
 * HandleUserResponse with an optional parameter.
 */
using Common.Services;
using System;

namespace Common.Business.Interfaces.Operations;

public interface IPromptUser : ILogical
{
    #region //PropertyReferences

    string Prompt { get; }
    UserAction RequiredAction { get; }
    TimeSpan Timeout { get; }
    #endregion //PropertyReferences

    #region //EventReferences

    event EventHandler<PromptUserEventArgs> RequestPrompt;
    event EventHandler<OperationStatusChangedEventArgs> StatusChanged;

    #endregion //EventReferences

    #region //Methods

    void HandleUserResponse(UserResponse response, object parameter = null);

    #endregion //Methods
}
