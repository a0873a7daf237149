/*
 * Edits a reset-counters operation by choosing one wizard sequence name. The choices come from
 * _maintenanceSequencesAdapter, and the selection loads from the supplied or default
 * configuration. CreateConfiguration stores it, and HasChanges and Cancel compare against and
 * restore from Configuration.
 */
using System.Collections.Generic;
using System.Threading;
using Common.Business.Interfaces.Configuration.Operation;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Interfaces.Factories;
using Common.Business.Interfaces.Operations;
using Common.Business.Operations;
using Common.CommandClient.Interfaces;
using Common.Sequence.Interfaces;
using Common.Services;
using Common.Utilities;
using Cyclone.UserInterface.Interfaces;

namespace Cyclone.UserInterface.ViewModels.Primitives
{
    public class ResetCountersViewModel : PrimitiveViewModel, IResetCounters
    {
        private string _selectedWizard;

        #region constructor

        public ResetCountersViewModel(CancellationTokenSource tokenSource,
                                      IOperationConfigurationFactory operationConfigurationFactory,
                                      IOperationConfiguration opCconfiguration, IDragCanvas dragCanvas = null)
            : base(OperationPrimitive.ResetCounters, tokenSource, operationConfigurationFactory, opCconfiguration, dragCanvas)
        {
            // The configuration parameter has no default but may be null, in which case the
            // factory's default for ResetCounters is used.
            var configuration = (opCconfiguration == null ? operationConfigurationFactory.GetConfiguration(OperationPrimitive.ResetCounters) : opCconfiguration) as IResetCountersConfiguration;
            if (configuration != null)
            {
                SelectedWizard = configuration.WizardName;
            }
        }

        #endregion
        #region properties

        /// <summary>
        /// Read from _maintenanceSequencesAdapter on every access; no copy is kept.
        /// </summary>
        public IList<string> WizardsName => _maintenanceSequencesAdapter.WizardSequenceNames;

        public string SelectedWizard
        {
            get => _selectedWizard;
            set
            {
                _selectedWizard = value;
                NotifyPropertyChanged();
            }
        }
        public override bool HasChanges
        {
            get
            {
                var changed = false;
                var configuration = Configuration as IResetCountersConfiguration;
                if (configuration != null)
                {
                    // Plain string inequality: a difference in case counts, and null differs from
                    // an empty string.
                    if (configuration.WizardName != _selectedWizard) changed = true;
                }             
                return base.HasChanges || changed;
            }
        }

        #endregion
        public override void Cancel()
        {
            // Unlike the other primitives' Cancel, this runs base.Cancel and reloads the wizard
            // name whether or not HasChanges is true.
            base.Cancel();
            var configuration = Configuration as IResetCountersConfiguration;
            if (configuration != null)
            {
                SelectedWizard = configuration.WizardName;
            }
        }
        public override IOperationConfiguration CreateConfiguration(int id = 1, int nextId = -1)
        {
            // The selected name is passed as is, including null when nothing was chosen.
            Configuration = OperationConfigurationFactory.CreateResetCountersConfiguration(Alias, id, nextId, _selectedWizard);
            return Configuration;
        }
    }
}
