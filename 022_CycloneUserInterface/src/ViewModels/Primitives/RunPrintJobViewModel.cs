/*
 * Edits a run-print-job operation by choosing a dynamic-data parameter as the print job. The
 * constructor loads the DynamicData parameters from the IParameterManagerAdapter in
 * InterfaceRepository into a lookup list and a bindable collection. It then selects the parameter
 * whose ParameterIDs matches Configuration's PrintJob. CreateConfiguration stores that choice with
 * SequenceName, HasChanges compares the choice with Configuration, and Cancel re-runs the lookup.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using Cyclone.UserInterface.Interfaces.Primitives;
using Common.Business.Interfaces.Configuration.Operation;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Interfaces.Factories;
using Common.Business.Interfaces.Operations;
using Common.Business.Operations;
using Common.CommandClient.Interfaces;
using Common.Services;
using Common.Services.Interfaces;
using Common.Utilities;
using Cyclone.UserInterface.Interfaces;

namespace Cyclone.UserInterface.ViewModels.Primitives
{
    public class RunPrintJobViewModel : PrimitiveViewModel, IRunPrintJob, IRunPrintJobViewModel
    {
        #region fields

        /// <summary>
        /// Lookup list used by SelectParameter; PrintJobParameters is a separate collection built
        /// from it for binding.
        /// </summary>
        private readonly IList<IParameter> _parameters;
        private IParameter _selectedPrintJobParameter;

        #endregion

        #region constructors

        public RunPrintJobViewModel(CancellationTokenSource tokenSource,
                                    IOperationConfigurationFactory operationConfigurationFactory,
                                    IOperationConfiguration opConfiguration = null,
                                    IDragCanvas dragCanvas = null)
            : base(OperationPrimitive.RunPrintJob, tokenSource, operationConfigurationFactory, opConfiguration, dragCanvas)
        {
            var adapter = InterfaceRepository.Get<IParameterManagerAdapter>();
            // A missing adapter stops construction with a NullReferenceException carrying the text
            // parameterManagerAdapter.
            if (adapter == null) throw new System.NullReferenceException("parameterManagerAdapter");
            // ToList reads the parameters once; neither the list nor the collection built from it
            // is refreshed afterwards.
            _parameters = adapter.GetParameters(Category.DynamicData).ToList();
            PrintJobParameters = new ObservableCollection<IParameter>(_parameters);

            // Selection reads Configuration only. If it is not a run-print-job configuration,
            // SelectedPrintJobParameter stays null.
            SelectParameter();
        }

        #endregion

        #region Properties

        public ObservableCollection<IParameter> PrintJobParameters { get; }

        public IParameter SelectedPrintJobParameter
        {
            get => _selectedPrintJobParameter;
            set
            {
                _selectedPrintJobParameter = value;
                NotifyPropertyChanged();
            }
        }

        #endregion

        #region Overrides of PrimitiveViewModel

        public override IOperationConfiguration CreateConfiguration(int id = 1, int nextId = -1)
        {
            // With nothing selected, the print job is stored as ParameterIDs.Undefined.
            var printJob = _selectedPrintJobParameter?.ParameterIDs ?? ParameterIDs.Undefined;
            Configuration = OperationConfigurationFactory.CreateRunPrintJobConfiguration(Alias, id, nextId,
                printJob, SequenceName);
            return Configuration;
        }

        public override bool HasChanges
        {
            get
            {
                var configuration = Configuration as IRunPrintJobConfiguration;
                var changed = false;
                // With no selection, HasChanges reflects only the base state, even if the stored
                // print job is set.
                if (configuration != null && _selectedPrintJobParameter != null)
                {
                    changed = configuration.PrintJob != _selectedPrintJobParameter.ParameterIDs;
                }
                return base.HasChanges || changed;
            }
        }

        public override void Cancel()
        {
            if (HasChanges)
            {
                base.Cancel();
                SelectParameter();
            }
        }

        private void SelectParameter()
        {
            var configuration = Configuration as IRunPrintJobConfiguration;
            if (configuration != null)
            {
                var referenced = _parameters.FirstOrDefault(i => i.ParameterIDs == configuration.PrintJob);
                // The selection is set through the property so the view is notified, and an unmatched
                // print job keeps the previous selection.
                if (referenced != null) SelectedPrintJobParameter = referenced;
            }
        }

        /// <summary>
        /// Passed to CreateConfiguration, but neither compared in HasChanges nor restored by
        /// Cancel.
        /// </summary>
        public string SequenceName { get; set; }

        #endregion
    }
}
