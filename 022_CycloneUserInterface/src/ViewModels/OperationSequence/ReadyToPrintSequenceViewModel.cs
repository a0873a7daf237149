/*
 * Fixes OperationSequenceViewModel to the ReadyToPrint sequence type and adds no members, so every
 * behavior of the sequence comes from the base class.
 */
using Common.Business;
using Common.Business.Interfaces.Configuration.Operation;
using Common.Business.Interfaces.Factories;
using Common.CommandClient.Interfaces;
using Cyclone.UserInterface.Interfaces;
using Cyclone.UserInterface.Interfaces.Factories;
using Cyclone.UserInterface.Interfaces.Operations;

namespace Cyclone.UserInterface.ViewModels.OperationSequence;

internal class ReadyToPrintSequenceViewModel : OperationSequenceViewModel, IReadyToPrintSequenceViewModel
{
    /// <summary>
    /// Builds a new ReadyToPrint sequence from a name and guid, forwarding each dependency to the
    /// base without change.
    /// </summary>
    public ReadyToPrintSequenceViewModel(string name, Guid guid, IOperationConfigurationFactory operationConfigurationFactory, IMaintenanceSequencesAdapter maintenanceSequencesAdapter, IViewModelFactory viewModelFactory, IDragCanvas dragCanvas, IDrawingOperatorFactory drawingOperatorFactory, IUIModelFactory uiModelFactory) : base(OperationSequenceType.ReadyToPrint, name, guid, operationConfigurationFactory, maintenanceSequencesAdapter, viewModelFactory, dragCanvas, drawingOperatorFactory, uiModelFactory)
    {
    }

    /// <summary>
    /// Rebuilds a ReadyToPrint sequence from its stored configuration, which goes to the base
    /// unchanged with the fixed ReadyToPrint type.
    /// </summary>
    public ReadyToPrintSequenceViewModel(IOperationConfigurationFactory operationConfigurationFactory, IMaintenanceSequencesAdapter maintenanceSequencesAdapter, IViewModelFactory viewModelFactory, IDragCanvas dragCanvas, IDrawingOperatorFactory drawingOperatorFactory, IUIModelFactory uiModelFactory, IOperationSequenceConfiguration configuration) : base(OperationSequenceType.ReadyToPrint, operationConfigurationFactory, maintenanceSequencesAdapter, viewModelFactory, dragCanvas, drawingOperatorFactory, uiModelFactory, configuration)
    {
    }
}
