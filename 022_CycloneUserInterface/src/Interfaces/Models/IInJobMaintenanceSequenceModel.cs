namespace Cyclone.UserInterface.Interfaces.Models;

using System;
using Cyclone.UserInterface.Interfaces.Factories;

/// <summary>
/// Interface for providing an injob maintenance sequence model.
/// </summary>
internal interface IInJobMaintenanceSequenceModel : IOperationSequenceModel
{
    /// <summary>
    /// Save the sequence into the database.
    /// </summary>
    /// <param name="name">The name of the sequence being saved.</param>
    /// <param name="description">The description of the sequence being saved.</param>
    /// <param name="inUse">Whether or not the sequence being saved should be used.</param>
    /// <param name="alert">The alert of the sequence being saved.</param>
    /// <param name="retries">The retries of the sequence being saved.</param>
    /// <param name="interval">The interval of the sequence being saved.</param>
    /// <param name="currentSequenceName">The current name of the sequence being saved.</param>
    /// <returns>An error message, if one occurs.</returns>
    string SaveSequence(string name, string description, bool inUse, uint alert, uint retries, TimeSpan interval, string currentSequenceName);
}
