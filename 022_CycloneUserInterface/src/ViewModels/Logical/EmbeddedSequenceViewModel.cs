/*
 * Lets the user pick another sequence to embed in the host sequence, offering only the active
 * sequence names that differ from the host name. The constructor loads the starting choice from
 * the given configuration, or from the factory's default embedded-sequence configuration. It then
 * subscribes to the maintenance adapter so that every configuration update rebuilds the sorted
 * list. CreateConfiguration saves the choice together with the host name, and HasChanges and
 * Cancel compare against that saved configuration. Dispose removes the event subscription.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyclone.UserInterface.Interfaces;
using Cyclone.UserInterface.Interfaces.Logical;
using Common.Business.Interfaces.Factories;
using Common.Business.Interfaces.Configuration.Logical;
using Common.Business.Interfaces.Configuration.Operation;
using Common.CommandClient.Interfaces;
using Common.Business.Operations;

namespace Cyclone.UserInterface.ViewModels.Logical
{
    public class EmbeddedSequenceViewModel : LogicalViewModel, IEmbeddedSequenceViewModel
    {
        private string _selectedSequence;
        private readonly IMaintenanceSequencesAdapter _maintenanceSequencesAdapter;

        public EmbeddedSequenceViewModel(IOperationConfigurationFactory operationConfigurationFactory, IMaintenanceSequencesAdapter maintenanceSequencesAdapter, string sequenceName, IOperationConfiguration opConfiguration = null, IDragCanvas dragCanvas = null)
            : base(OperationPrimitive.EmbeddedSequence, operationConfigurationFactory, opConfiguration, dragCanvas)
        {
            // An empty name is rejected as well as null; the name becomes HostSequence, which
            // UpdateSequences removes from the choices.
            if (string.IsNullOrEmpty(sequenceName)) throw new ArgumentNullException("sequenceName");

            _maintenanceSequencesAdapter = maintenanceSequencesAdapter;
            // The adapter holds a reference to this view model through this handler until Dispose
            // removes it.
            _maintenanceSequencesAdapter.MaintenanceConfigurationUpdated += OnMaintenanceConfigurationChanged;

            // A passed configuration of another type leaves Sequence null, because the cast yields
            // null.
            var eb = opConfiguration == null ? operationConfigurationFactory.GetLogicalConfiguration(OperationPrimitive.EmbeddedSequence) as IEmbeddedSequenceConfiguration : opConfiguration as IEmbeddedSequenceConfiguration;
            if (eb != null)
            {
                Sequence = eb.Sequence;
            }

            // HostSequence must be set before UpdateSequences runs, or the host's own name would
            // not be filtered out of the list.
            HostSequence = sequenceName;
            UpdateSequences();
        }

        public IList<string> Sequences { get; private set; }

        public string Sequence
        {
            get
            {
                return _selectedSequence;
            }
            set
            {
                _selectedSequence = value;
                NotifyPropertyChanged("", "Sequence");
            }
        }

        public string HostSequence { get; set; }

        public IOperationConfiguration CreateConfiguration(int id, int nextOperationId)
        {
            // The stored configuration becomes the baseline that HasChanges and Cancel compare
            // against.
            Configuration = OperationConfigurationFactory.CreateEmbeddedSequenceConfiguration(Alias, id, nextOperationId, _selectedSequence, HostSequence);
            return Configuration;
        }

        public override bool HasChanges
        {
            get
            {
                var eb = Configuration as IEmbeddedSequenceConfiguration;
                // When Configuration is not an embedded-sequence configuration, the comparison is
                // against null, so any non-null choice counts as a change.
                return base.HasChanges || _selectedSequence != eb?.Sequence;
            }
        }

        public override void Cancel()
        {
            // Nothing is reset when there are no changes; otherwise the base state is cancelled
            // first and the saved sequence is then restored.
            if (HasChanges)
            {
                base.Cancel();
                var eb = Configuration as IEmbeddedSequenceConfiguration;
                if (eb != null)
                {
                    Sequence = eb.Sequence;
                }
            }
        }

        private void UpdateSequences()
        {
            // Example: active names "B", "Host", "A" with HostSequence "Host" give the list ["A",
            // "B"]. The current Sequence is kept even when it no longer appears in the rebuilt
            // list.
            var seqs = _maintenanceSequencesAdapter.ActiveSequences.Select(i => i.Name);

            //Filter out this sequence in case it is already saved. 
            Sequences = seqs.Where(i => i != HostSequence).OrderBy(i => i).ToList();
            NotifyPropertyChanged("", "Sequences");
        }

        private void OnMaintenanceConfigurationChanged(object o, EventArgs e)
        {
            UpdateSequences();
        }

        public override void Dispose()
        {
            _maintenanceSequencesAdapter.MaintenanceConfigurationUpdated -= OnMaintenanceConfigurationChanged;
        }
    }
}
