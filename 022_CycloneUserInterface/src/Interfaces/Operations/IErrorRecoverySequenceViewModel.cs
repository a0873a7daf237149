namespace Cyclone.UserInterface.Interfaces.Operations;

using System.Collections.Generic;
using Cyclone.UserInterface.ViewModels;
using Cyclone.UserInterface.ViewModels.OperationSequence;

/// <summary>
/// Interface for providing an error recovery sequence viewmodel.
/// </summary>
public interface IErrorRecoverySequenceViewModel : IOperationSequenceViewModel
{
    /// <summary>
    /// Gets the error codes that are in the selectable error sequence.
    /// </summary>
    IEnumerable<SelectableErrorViewModel> ErrorCodes { get; }

    /// <summary>
    /// Gets the states paired with the error codes that are in the selectable error sequence.
    /// </summary>
    IEnumerable<SelectableState> SelectedStates { get; }

    /// <summary>
    /// Update the error recovery sequence UI.
    /// </summary>
    /// <param name="updatedErrorCodesDictionary">The updated Errorcode dictionary.</param>
    /// <param name="duplicatedErrorCodesList">The list of all duplicated ErrorCode.</param>
    void UpdateErrorRecoverySequenceUi(IDictionary<uint, SelectableErrorsStates> updatedErrorCodesDictionary, IDictionary<uint, List<SelectableErrorsStates>> duplicatedErrorCodesList);
}
