/*
 * Loop step editor that keeps an editable list of labels and a default label, which it turns into
 * a stored step configuration.
 */
namespace Cyclone.UserInterface.Interfaces.Primitives;

using System.Collections.Generic;
using System.Collections.ObjectModel;
using Common.Business.Interfaces.Configuration.Operation;
using Cyclone.UserInterface.Interfaces.Logical;

/// <summary>
/// Interface for providing a loop from list viewmodel.
/// </summary>
public interface ILoopFromListViewModel : ILogicalViewModel
{
    ObservableCollection<string> Labels { get; }

    string DefaultLabel { get; set; }

    void Add(string label);

    void Delete(string label);

    /// <summary>
    /// Each pair joins a label to an int, which the sequence loader reads back as the index of the
    /// step that label links to.
    /// </summary>
    IOperationConfiguration CreateConfiguration(int id, IList<KeyValuePair<string, int>> labels, KeyValuePair<string, int> defaultLabel);
}
