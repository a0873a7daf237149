/*
 * Edits a loop-from-list primitive made of an observable list of label names, a default label and
 * a Timeout. The constructor fills Labels through Add, so empty and repeated keys from the
 * configuration are skipped. HasChanges compares the editor state with the stored Configuration,
 * and Cancel rebuilds the editor state from it. The two CreateConfiguration overloads build a new
 * configuration through the factory and store it as Configuration.
 */
using Cyclone.UserInterface.Interfaces;
using Cyclone.UserInterface.Interfaces.Primitives;
using Common.Business.Interfaces.Configuration.Operation;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Interfaces.Factories;
using Common.Business.Operations;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Cyclone.UserInterface.ViewModels.Primitives
{
    public class LoopFromListViewModel : Logical.LogicalViewModel, ILoopFromListViewModel
    {
        private TimeSpan _timeout;
        private string _defaultLabel;

        /// <summary>
        /// This is the bound collection of label names. Add and Delete ignore empty strings, and
        /// Add also keeps the list free of duplicates.
        /// </summary>
        public ObservableCollection<string> Labels { get; set; }

        public LoopFromListViewModel(IOperationConfigurationFactory operationConfigurationFactory,
                                      IOperationConfiguration opConfiguration, IDragCanvas dragCanvas = null)
            : base(OperationPrimitive.LoopFromList, operationConfigurationFactory, opConfiguration, dragCanvas)
        {
            Labels = new ObservableCollection<string>();

            ILoopFromListConfiguration configuration = ((opConfiguration == null) ? operationConfigurationFactory.GetConfiguration(OperationPrimitive.LoopFromList) : opConfiguration)
                   as ILoopFromListConfiguration;

            if (configuration != null)
            {
                foreach (KeyValuePair<string, int> label in configuration.Labels)
                    Add(label.Key);

                // The default label is written straight to the field, so no DefaultLabel
                // notification is raised here. A default KeyValuePair gives a null key.
                _defaultLabel = configuration.DefaultLabel.Key;
                Timeout = configuration.Timeout;
            }
        }

        public void Add(string label)
        {
            if (string.IsNullOrEmpty(label))
                return;

            if (!Labels.Contains(label))
                Labels.Add(label);
        }

        public void Delete(string label)
        {
            if (string.IsNullOrEmpty(label))
                return;

            // Removing a label that is not present leaves the list unchanged.
            Labels.Remove(label);
        }

        public override bool HasChanges
        {
            get
            {
                bool labelChanged = false;
                ILoopFromListConfiguration configuration = Configuration as ILoopFromListConfiguration;

                if (configuration != null)
                {
                    // Detects removed labels, and labels added in the editor but absent from the
                    // configuration.
                    HashSet<string> configuredLabels = new HashSet<string>();
                    // The loop stops at the first configured key missing from Labels. If none is
                    // missing, the count check below catches extra labels. For example, with
                    // configured {A, B} and editor {A, B, C}, every configured key is found, then
                    // 3 != 2 sets labelChanged.
                    foreach (KeyValuePair<string, int> label in configuration.Labels)
                    {
                        configuredLabels.Add(label.Key);
                        if (!Labels.Contains(label.Key))
                        {
                            labelChanged = true;
                            break;
                        }
                    }

                    if (!labelChanged && Labels.Count != configuredLabels.Count)
                        labelChanged = true;

                    // A Timeout or default-label difference returns true at once, without
                    // consulting base.HasChanges.
                    if (_timeout != configuration.Timeout)
                        return true;

                    if (DefaultLabel != configuration.DefaultLabel.Key)
                        return true;
                }

                return base.HasChanges || labelChanged;
            }
        }

        public TimeSpan Timeout
        {
            get { return _timeout; }
            set
            {
                if (value == _timeout)
                    return;

                _timeout = value;
                NotifyPropertyChanged();
            }
        }

        public string DefaultLabel
        {
            get { return _defaultLabel; }
            set
            {
                if (value == _defaultLabel)
                    return;

                _defaultLabel = value;
                NotifyPropertyChanged();
            }
        }

        public override void Cancel()
        {
            base.Cancel();

            ILoopFromListConfiguration configuration = Configuration as ILoopFromListConfiguration;

            if (configuration != null)
            {
                // The list is refilled with Labels.Add rather than Add. Keys are therefore copied
                // as stored, without the empty and duplicate filtering the constructor applies.
                Labels.Clear();
                foreach (KeyValuePair<string, int> label in configuration.Labels)
                    Labels.Add(label.Key);

                Timeout = configuration.Timeout;
                DefaultLabel = configuration.DefaultLabel.Key;
            }
        }

        public IOperationConfiguration CreateConfiguration(int id, int nextId)
        {
            // This overload builds a configuration with null labels and a default KeyValuePair.
            // Neither overload reads the Labels collection.
            Configuration = OperationConfigurationFactory.CreateLoopFromListConfiguration(Alias, id, null, default(KeyValuePair<string, int>), Timeout);
            return Configuration;
        }

        public IOperationConfiguration CreateConfiguration(int id, IList<KeyValuePair<string, int>> labels, KeyValuePair<string, int> defaultLabel)
        {
            // Labels and the default label come from the caller. Only Alias and Timeout are taken
            // from this view model.
            Configuration = OperationConfigurationFactory.CreateLoopFromListConfiguration(Alias, id, labels, defaultLabel, Timeout);
            return Configuration;
        }
    }
}
