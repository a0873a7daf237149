/*
 * View model for a select-from-list operation: it keeps an editable set of distinct, non-empty
 * label strings and a timeout, loaded from the keys of a given or default selection configuration.
 * HasChanges treats the labels as a set compared with the saved configuration's keys, and Cancel
 * restores both labels and timeout. Of the two CreateConfiguration overloads, only the one taking
 * labels with their integer values stores its result as Configuration; the other returns a
 * configuration with null labels and leaves Configuration as it was.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Common.Business.Interfaces.Configuration.Logical;
using Cyclone.UserInterface.Interfaces;
using Cyclone.UserInterface.Interfaces.Logical;
using Cyclone.UserInterface.Interfaces.Operations;
using Common.Business.Interfaces.Configuration.Operation;
using Common.Business.Interfaces.Factories;
using Common.Business.Operations;
using Cyclone.UserInterface.Interfaces.Resources;

namespace Cyclone.UserInterface.ViewModels.Logical;

public class SelectionViewModel : LogicalViewModel, ISelectionViewModel
{
    private TimeSpan _timeout;

    public SelectionViewModel(IOperationConfigurationFactory operationConfigurationFactory, IOperationConfiguration opConfiguration = null,
        IDragCanvas dragCanvas = null) : base(OperationPrimitive.SelectFromList, operationConfigurationFactory, opConfiguration, dragCanvas)
    {
        Labels = new ObservableCollection<string>();

        var opConfig = opConfiguration == null ? operationConfigurationFactory.GetLogicalConfiguration(OperationPrimitive.SelectFromList) as ISelectionConfiguration : opConfiguration as ISelectionConfiguration;

        if (opConfig != null)
        {
            // Only the keys are kept; the integer values of the saved pairs are dropped here and
            // must be supplied again to the label-taking CreateConfiguration.
            foreach (var kvp in opConfig.Labels)
                Add(kvp.Key);

            Timeout = opConfig.Timeout;
        }
    }

    
    /// <summary>
    /// Null or empty labels and duplicates are ignored, e.g. adding "A" twice leaves one "A".
    /// </summary>
    public void Add(string label)
    {
        if (!String.IsNullOrEmpty(label))
        {
            if (!Labels.Contains(label))
                Labels.Add(label);
        }
    }

    /// <summary>
    /// Removes the matching label; an absent label is a no-op.
    /// </summary>
    public void Delete(string label)
    {
        if (!String.IsNullOrEmpty(label))
        {
            Labels.Remove(label);
        }
    }

    public ObservableCollection<string> Labels { get; set; }

    public TimeSpan Timeout
    {
        get { return _timeout; }
        set
        {
            if (value == _timeout)
                return;
            _timeout = value;
            NotifyPropertyChanged(string.Empty, nameof(Timeout));
        }
    }

    #region IWorkspaceViewModel

    public override bool HasChanges
    {
        get
        {
            var bHasChanges = false;

            var opConfig = Configuration as ISelectionConfiguration;
            if (opConfig != null)
            {
                // Labels missing from Labels, and labels added beyond the saved set, count as changes.
                foreach (var kvp in opConfig.Labels)
                {
                    if (!Labels.Contains(kvp.Key))
                    {
                        bHasChanges = true;
                        break;
                    }
                }

                // Order is ignored: saved {A, B} against current {B, A} gives no change, while
                // current {A, B, C} does.
                if (!bHasChanges && Labels.Any(label => opConfig.Labels.All(kvp => kvp.Key != label)))
                    bHasChanges = true;

                // A changed timeout returns at once, skipping base.HasChanges.
                if (_timeout != opConfig.Timeout)
                    return true;
            }

            return base.HasChanges || bHasChanges;
        }

    }

    public override void Cancel()
    {
        base.Cancel();

        var opConfig = Configuration as ISelectionConfiguration;
        if (opConfig != null)
        {
            // Keys are added directly, bypassing the empty and duplicate checks of Add.
            Labels.Clear();
            foreach (var kvp in opConfig.Labels)
                Labels.Add(kvp.Key);

            Timeout = opConfig.Timeout;
        }
    }

    #endregion IWorkspaceViewModel

    #region IOperationViewModel

    public IOperationConfiguration CreateConfiguration(int id, int nextOperationId)
    {
        var configuration = OperationConfigurationFactory.CreateSelectionConfiguration(Alias, id, null, Timeout);

        return configuration;
    }

    #endregion IOperationViewModel

    #region ISelectionViewModel

    /// <summary>
    /// The caller supplies each label with its integer value; Alias and Timeout come from this view
    /// model.
    /// </summary>
    public IOperationConfiguration CreateConfiguration(int id, IList<KeyValuePair<string, int>> labels)
    {
        Configuration = OperationConfigurationFactory.CreateSelectionConfiguration(Alias, id, labels, Timeout);

        return Configuration;
    }

    #endregion
}
