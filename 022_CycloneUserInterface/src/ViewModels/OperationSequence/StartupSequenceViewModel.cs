/*
 * Locks OperationSequenceViewModel to the Startup sequence type and defines nothing further, so
 * all editing, saving and change tracking come from the base class.
 */
using Common.Business;
using Common.Business.Interfaces.Configuration.Operation;
using Common.Business.Interfaces.Factories;
using Common.CommandClient.Interfaces;
using Cyclone.UserInterface.Interfaces;
using Cyclone.UserInterface.Interfaces.Factories;
using Cyclone.UserInterface.Interfaces.Operations;

namespace Cyclone.UserInterface.ViewModels.OperationSequence;

internal class StartupSequenceViewModel : OperationSequenceViewModel, IStartupSequenceViewModel
{
    /// <summary>
    /// Starts a new Startup sequence from a name and guid, forwarding every dependency to the base.
    /// </summary>
    public StartupSequenceViewModel(string name, Guid guid, IOperationConfigurationFactory operationConfigurationFactory, IMaintenanceSequencesAdapter maintenanceSequencesAdapter, IViewModelFactory viewModelFactory, IDragCanvas dragCanvas, IDrawingOperatorFactory drawingOperatorFactory, IUIModelFactory uiModelFactory) : base(OperationSequenceType.Startup, name, guid, operationConfigurationFactory, maintenanceSequencesAdapter, viewModelFactory, dragCanvas, drawingOperatorFactory, uiModelFactory)
    {
    }

    /// <summary>
    /// Opens a saved Startup sequence by giving its configuration, unchanged, to the base with the
    /// fixed Startup type.
    /// </summary>
    public StartupSequenceViewModel(IOperationConfigurationFactory operationConfigurationFactory, IMaintenanceSequencesAdapter maintenanceSequencesAdapter, IViewModelFactory viewModelFactory, IDragCanvas dragCanvas, IDrawingOperatorFactory drawingOperatorFactory, IUIModelFactory uiModelFactory, IOperationSequenceConfiguration configuration) : base(OperationSequenceType.Startup, operationConfigurationFactory, maintenanceSequencesAdapter, viewModelFactory, dragCanvas, drawingOperatorFactory, uiModelFactory, configuration)
    {
    }
}
