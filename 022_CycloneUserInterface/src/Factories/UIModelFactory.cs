/*
 * Picks and builds the UI model objects for maintenance screens. CreateOperationSequenceModel
 * tests the view model's runtime type against a fixed series of interfaces and creates the
 * matching sequence model, handing each one the same configuration factory, adapter and guid.
 * CreateMaintenanceModel builds the top-level maintenance model and gives it this factory, so that
 * model can call back here.
 */
using System;
using Common.Business.Interfaces.Factories;
using Common.CommandClient.Interfaces;
using Cyclone.UserInterface.Interfaces;
using Cyclone.UserInterface.Interfaces.Factories;
using Cyclone.UserInterface.Interfaces.Models;
using Cyclone.UserInterface.Interfaces.Operations;
using Cyclone.UserInterface.Models;

namespace Cyclone.UserInterface.Factories
{
    public class UIModelFactory : IUIModelFactory
    {
        /// <summary>
        /// The view model only decides which class is built and is not passed on; two calls with
        /// the same view model kind and guid create two separate model instances.
        /// </summary>
        public IOperationSequenceModel CreateOperationSequenceModel(
            IOperationSequenceViewModel viewModel,
            IOperationConfigurationFactory operationConfigurationFactory,
            IMaintenanceSequencesAdapter maintenanceSequencesAdapter,
            Guid guid)
        {
            // The checks run top to bottom and the first match wins, so a view model that
            // implements both IWizardSequenceViewModel and IBitSequenceViewModel gets a
            // WizardSequenceModel; reordering these lines changes the result for such types.
            if (viewModel is IInJobMaintenanceSequenceViewModel)
                return new InJobMaintenanceSequenceModel(operationConfigurationFactory,
                    maintenanceSequencesAdapter, guid);
            if (viewModel is IErrorRecoverySequenceViewModel)
                return new ErrorRecoverySequenceModel(operationConfigurationFactory,
                    maintenanceSequencesAdapter, guid);
            if (viewModel is IPrePrintSequenceViewModel)
                return new PrePrintSequenceModel(operationConfigurationFactory,
                    maintenanceSequencesAdapter, guid);
            if (viewModel is IPostPrintSequenceViewModel)
                return new PostPrintSequenceModel(operationConfigurationFactory,
                    maintenanceSequencesAdapter, guid);
            if (viewModel is IShutdownSequenceViewModel)
                return new ShutdownSequenceModel(operationConfigurationFactory, maintenanceSequencesAdapter, guid);
            if (viewModel is IStartupSequenceViewModel)
                return new StartupSequenceModel(operationConfigurationFactory, maintenanceSequencesAdapter, guid);
            if (viewModel is IReadyToPrintSequenceViewModel)
                return new ReadyToPrintSequenceModel(operationConfigurationFactory,
                    maintenanceSequencesAdapter, guid);
            if (viewModel is IWizardSequenceViewModel)
                return new WizardSequenceModel(operationConfigurationFactory, maintenanceSequencesAdapter, guid);
            if (viewModel is IServiceSequenceViewModel)
                return new ServiceSequenceModel(operationConfigurationFactory, maintenanceSequencesAdapter, guid);
            if (viewModel is IBitSequenceViewModel)
                return new BitSequenceModel(operationConfigurationFactory, maintenanceSequencesAdapter, guid);

            // Any view model matching none of the interfaces above lands here, and so does a null
            // view model, because an is test on null is false.
            return new MaintenanceSequenceModel(
                operationConfigurationFactory,
                maintenanceSequencesAdapter, guid);
        }

        public IMaintenanceModel CreateMaintenanceModel(IViewModelFactory viewModelFactory,
            IOperationConfigurationFactory operationConfigurationFactory,
            IMaintenanceSequencesAdapter maintenanceSequencesAdapter,
            IDrawingOperatorFactory drawingOperatorFactory)
        {
            // Passing this lets the maintenance model build its sequence models through this same
            // factory.
            return new MaintenanceModel(viewModelFactory, operationConfigurationFactory, maintenanceSequencesAdapter,
                drawingOperatorFactory, this);
        }
    }
}
