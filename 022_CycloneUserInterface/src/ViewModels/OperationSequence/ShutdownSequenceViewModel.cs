/*
 * Pins OperationSequenceViewModel to the Shutdown sequence type and adds no behavior, so editing,
 * saving and change tracking are all the base class's.
 */
using Common.Business;
using Common.Business.Interfaces.Configuration.Operation;
using Common.Business.Interfaces.Factories;
using Common.CommandClient.Interfaces;
using Cyclone.UserInterface.Interfaces;
using Cyclone.UserInterface.Interfaces.Factories;
using Cyclone.UserInterface.Interfaces.Operations;

namespace Cyclone.UserInterface.ViewModels.OperationSequence;

internal class ShutdownSequenceViewModel : OperationSequenceViewModel, IShutdownSequenceViewModel
{
    /// <summary>
    /// Creates a new Shutdown sequence from a name and guid, passing each dependency to the base as
    /// it arrives.
    /// </summary>
    public ShutdownSequenceViewModel(string name, Guid guid, IOperationConfigurationFactory operationConfigurationFactory, IMaintenanceSequencesAdapter maintenanceSequencesAdapter, IViewModelFactory viewModelFactory, IDragCanvas dragCanvas, IDrawingOperatorFactory drawingOperatorFactory, IUIModelFactory uiModelFactory) : base(OperationSequenceType.Shutdown, name, guid, operationConfigurationFactory, maintenanceSequencesAdapter, viewModelFactory, dragCanvas, drawingOperatorFactory, uiModelFactory)
    {
    }

    /// <summary>
    /// Loads a stored Shutdown sequence; its configuration reaches the base unchanged together with
    /// the fixed Shutdown type.
    /// </summary>
    public ShutdownSequenceViewModel(IOperationConfigurationFactory operationConfigurationFactory, IMaintenanceSequencesAdapter maintenanceSequencesAdapter, IViewModelFactory viewModelFactory, IDragCanvas dragCanvas, IDrawingOperatorFactory drawingOperatorFactory, IUIModelFactory uiModelFactory, IOperationSequenceConfiguration configuration) : base(OperationSequenceType.Shutdown, operationConfigurationFactory, maintenanceSequencesAdapter, viewModelFactory, dragCanvas, drawingOperatorFactory, uiModelFactory, configuration)
    {
    }
}
