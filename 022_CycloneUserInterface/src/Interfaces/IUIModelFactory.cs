/*
 * Builds UI-side models. One is an operation sequence model tied to its view model, a
 * configuration factory, a maintenance adapter and a Guid; the other is a maintenance model built
 * from the view model, configuration and drawing operator factories plus the adapter.
 */
using Common.Business.Interfaces.Factories;
using Common.CommandClient.Interfaces;
using Cyclone.UserInterface.Interfaces.Models;
using Cyclone.UserInterface.Interfaces.Operations;
using System;

namespace Cyclone.UserInterface.Interfaces
{
    public interface IUIModelFactory
    {
        IOperationSequenceModel CreateOperationSequenceModel(IOperationSequenceViewModel viewModel, IOperationConfigurationFactory operationConfigurationFactory, IMaintenanceSequencesAdapter maintenanceSequencesAdapter, Guid guid);
        IMaintenanceModel CreateMaintenanceModel(Factories.IViewModelFactory viewModelFactory, IOperationConfigurationFactory operationConfigurationFFactory, IMaintenanceSequencesAdapter maintenanceSequencesAdapter, Factories.IDrawingOperatorFactory drawingOperatorFactory);
    }
}
