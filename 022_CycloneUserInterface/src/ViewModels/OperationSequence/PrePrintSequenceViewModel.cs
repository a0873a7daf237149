/*
 * Ties OperationSequenceViewModel to the PrePrint sequence type with no behavior of its own, so
 * all editing, saving and change tracking live in the base class.
 */
using Common.Business;
using Common.Business.Interfaces.Configuration.Operation;
using Common.Business.Interfaces.Factories;
using Common.CommandClient.Interfaces;
using Cyclone.UserInterface.Interfaces;
using Cyclone.UserInterface.Interfaces.Factories;
using Cyclone.UserInterface.Interfaces.Operations;

namespace Cyclone.UserInterface.ViewModels.OperationSequence;

internal class PrePrintSequenceViewModel : OperationSequenceViewModel, IPrePrintSequenceViewModel
{ 
    /// <summary>
    /// Creates a fresh PrePrint sequence from a name and guid, handing every dependency to the base
    /// as given.
    /// </summary>
    public PrePrintSequenceViewModel(string name, Guid guid, IOperationConfigurationFactory operationConfigurationFactory, IMaintenanceSequencesAdapter maintenanceSequencesAdapter, IViewModelFactory viewModelFactory, IDragCanvas dragCanvas, IDrawingOperatorFactory drawingOperatorFactory, IUIModelFactory uiModelFactory) : base(OperationSequenceType.PrePrint, name, guid, operationConfigurationFactory, maintenanceSequencesAdapter, viewModelFactory, dragCanvas, drawingOperatorFactory, uiModelFactory)
    {
    }

    /// <summary>
    /// Loads a stored PrePrint sequence by passing its configuration unchanged to the base along
    /// with the fixed PrePrint type.
    /// </summary>
    public PrePrintSequenceViewModel(IOperationConfigurationFactory operationConfigurationFactory, IMaintenanceSequencesAdapter maintenanceSequencesAdapter, IViewModelFactory viewModelFactory, IDragCanvas dragCanvas, IDrawingOperatorFactory drawingOperatorFactory, IUIModelFactory uiModelFactory, IOperationSequenceConfiguration configuration) : base(OperationSequenceType.PrePrint, operationConfigurationFactory, maintenanceSequencesAdapter, viewModelFactory, dragCanvas, drawingOperatorFactory, uiModelFactory, configuration)
    {
    }
}
