namespace Cyclone.UserInterface.Interfaces.Models;

using System.Collections.Generic;
using Cyclone.UserInterface.Interfaces.Factories;

/// <summary>
/// Interface for providing an error recovery sequence model.
/// </summary>
public interface IErrorRecoverySequenceModel : IOperationSequenceModel
{
    /// <summary>
    /// Update the sequence's error codes list to include the specified errorCode.
    /// </summary>
    /// <param name="errorCode">The errorCode to include in the sequence's errorcodes list.</param>
    void AddErrorCode(uint errorCode);

    /// <summary>
    /// Update the sequence's error codes list to remove the specified errorCode.
    /// </summary>
    /// <param name="errorCode">The errorCode to remove from the sequence's errorcodes list.</param>
    void RemoveErrorCode(uint errorCode);

    /// <summary>
    /// Save the sequence into the database.
    /// </summary>
    /// <param name="name">The name of the sequence being saved.</param>
    /// <param name="description">The description of the sequence being saved.</param>
    /// <param name="inUse">Whether or not the sequence being saved should be used.</param>
    /// <param name="alert">The alert of the sequence being saved.</param>
    /// <param name="errorCodes">The errorcodes of the sequence being saved.</param>
    /// <param name="states">The printer application states of the sequence being saved.</param>
    /// <param name="currentSequenceName">The current name of the sequence being saved.</param>
    /// <param name="errorCounter">The number of time error recovery was executed.</param>
    /// <returns>An error message, if one occurs.</returns>
    string SaveSequence(string name, string description, bool inUse, uint alert, IEnumerable<uint> errorCodes, IEnumerable<Common.Services.ApplicationState> states, string currentSequenceName, int errorCounter);
}
