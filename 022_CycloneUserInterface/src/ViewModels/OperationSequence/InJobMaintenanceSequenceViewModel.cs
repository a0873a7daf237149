/*
 * Edits an in-job maintenance sequence, adding a repeat interval to the base sequence editor. The
 * interval starts at 15 minutes and is overwritten from the configuration when one is given. Every
 * assignment to Interval pushes the new value down to any embedded-sequence branch operations.
 * SaveSequence passes the interval to the model, and on success adopts the model's configuration
 * and saves the operations. HasChanges and Cancel compare against or restore from that
 * configuration.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Business;
using Common.Business.Interfaces.Configuration.Operation;
using Common.Business.Interfaces.Factories;
using Common.CommandClient.Interfaces;
using Common.Business.Operations;
using Cyclone.UserInterface.Interfaces.Factories;
using Cyclone.UserInterface.Interfaces.Models;
using Cyclone.UserInterface.Interfaces.Operations;
using Cyclone.UserInterface.ViewModels.Logical;

namespace Cyclone.UserInterface.ViewModels.OperationSequence
{
    public class InJobMaintenanceSequenceViewModel : OperationSequenceViewModel, IInJobMaintenanceSequenceViewModel
    {
        private TimeSpan _interval;

        public InJobMaintenanceSequenceViewModel(string name,
                                                 Guid guid,
                                                 IOperationConfigurationFactory operationConfigurationFactory,
                                                 IMaintenanceSequencesAdapter maintenanceSequencesAdapter,
                                                 IViewModelFactory viewModelFactory,
                                                 Interfaces.IDragCanvas dragCanvas,
                                                 IDrawingOperatorFactory drawingOperatorFactory,
                                                 Interfaces.IUIModelFactory uiModelFactory)
            : base(OperationSequenceType.InJobMaintenance, name, guid, operationConfigurationFactory, maintenanceSequencesAdapter, viewModelFactory, dragCanvas, drawingOperatorFactory, uiModelFactory)
        {
            // A new sequence defaults to a 15-minute interval, and this value is also pushed to
            // any embedded branches.
            Interval = TimeSpan.FromMinutes(15);
        }
        public InJobMaintenanceSequenceViewModel(IOperationConfigurationFactory operationConfigurationFactory,
                                                 IMaintenanceSequencesAdapter maintenanceSequencesAdapter,
                                                 IViewModelFactory viewModelFactory,
                                                 Interfaces.IDragCanvas dragCanvas,
                                                 IDrawingOperatorFactory drawingOperatorFactory,
                                                 Interfaces.IUIModelFactory uiModelFactory,
                                                 IInJobMaintenanceSequenceConfiguration? operationSequenceConfiguration)
            : base(OperationSequenceType.InJobMaintenance, operationConfigurationFactory, maintenanceSequencesAdapter, viewModelFactory, dragCanvas, drawingOperatorFactory, uiModelFactory, operationSequenceConfiguration)
        {
            // The default covers a null configuration; a given configuration overrides it just
            // below.
            Interval = TimeSpan.FromMinutes(15);

            if (operationSequenceConfiguration != null)
            {
                Interval = operationSequenceConfiguration.Interval;
            }
        }
        
        /// <summary>
        /// A new empty list is returned on each read, so no primitive is excluded for this sequence
        /// type.
        /// </summary>
        public override IEnumerable<OperationPrimitive> ExcludedPrimitives => new List<OperationPrimitive>();

        public TimeSpan Interval
        {
            get
            {
                return _interval;
            }

            set
            {
                _interval = value;
                NotifyPropertyChanged("", nameof(Interval));
                // Each assignment, including those in the constructors and in Cancel, propagates
                // the interval to the embedded branches.
                UpdateChildren();
            }
        }

        public override string SaveSequence(string currentSequenceName)
        {
            var inJobMaintenanceSequenceModel = (Model as IInJobMaintenanceSequenceModel);
            // Returns null, rather than a message, when the model is not an in-job maintenance
            // model.
            if (inJobMaintenanceSequenceModel == null)
                return null;
            
            // An empty message means success. The configuration is then refreshed from the model
            // before the operations are saved.
            var message = inJobMaintenanceSequenceModel.SaveSequence(Name, Description, InUse, Alert, Retries, _interval, currentSequenceName);
            if (message == String.Empty)
            {
                OperationSequenceConfiguration = Model.OperationSequence;
                SaveOperations();
            }
            return message;
        }

        public override bool HasChanges
        {
            get
            {
                // With no configuration the right side is a null TimeSpan?, and any interval
                // compares unequal to it. An unsaved sequence therefore always reports changes.
                return base.HasChanges || _interval != ((IInJobMaintenanceSequenceConfiguration?)OperationSequenceConfiguration)?.Interval;
            }

        }
        public override void Cancel()
        {
            base.Cancel();

            // Restoring goes through the Interval setter, so the restored value also reaches the
            // embedded branches.
            if (OperationSequenceConfiguration != null)
                Interval = ((IInJobMaintenanceSequenceConfiguration?)OperationSequenceConfiguration).Interval;
        }

        /// <summary>
        /// Finds the embedded-sequence branch operations and passes each the current interval. A
        /// branch that does not implement the branch interface is skipped by the null-conditional
        /// call.
        /// </summary>
        private void UpdateChildren()
        {
            var embeddedSequenceOperations =
                OperationViewModels.Where(i => i is EmbeddedSequenceBranchViewModel).ToList();

            if (embeddedSequenceOperations.Any())
            {
                foreach (var operation in embeddedSequenceOperations)
                {
                    (operation as Interfaces.Logical.IEmbeddedSequenceBranchViewModel)?.UpdateInterval(_interval);
                }
            }
        }
    }
}
