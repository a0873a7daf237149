/*
 * Binds OperationSequenceViewModel to the PostPrint sequence type and adds nothing else, so
 * editing, saving and change tracking all come from the base class.
 */
using Common.Business;
using Common.Business.Interfaces.Factories;
using Common.Business.Interfaces.Configuration.Operation;
using Common.CommandClient.Interfaces;
using Cyclone.UserInterface.Interfaces;
using Cyclone.UserInterface.Interfaces.Factories;
using Cyclone.UserInterface.Interfaces.Operations;

namespace Cyclone.UserInterface.ViewModels.OperationSequence;

internal class PostPrintSequenceViewModel : OperationSequenceViewModel, IPostPrintSequenceViewModel
{
    /// <summary>
    /// Starts a new PostPrint sequence from a name and guid, passing each dependency straight to
    /// the base.
    /// </summary>
    public PostPrintSequenceViewModel(string name, Guid guid, IOperationConfigurationFactory operationConfigurationFactory, IMaintenanceSequencesAdapter maintenanceSequencesAdapter, IViewModelFactory viewModelFactory, IDragCanvas dragCanvas, IDrawingOperatorFactory drawingOperatorFactory, IUIModelFactory uiModelFactory) : base(OperationSequenceType.PostPrint, name, guid, operationConfigurationFactory, maintenanceSequencesAdapter, viewModelFactory, dragCanvas, drawingOperatorFactory, uiModelFactory)
    {
    }

    /// <summary>
    /// Opens an existing PostPrint sequence from its stored configuration, which the base receives
    /// unchanged together with the fixed PostPrint type.
    /// </summary>
    public PostPrintSequenceViewModel(IOperationConfigurationFactory operationConfigurationFactory, IMaintenanceSequencesAdapter maintenanceSequencesAdapter, IViewModelFactory viewModelFactory, IDragCanvas dragCanvas, IDrawingOperatorFactory drawingOperatorFactory, IUIModelFactory uiModelFactory, IOperationSequenceConfiguration configuration) : base(OperationSequenceType.PostPrint, operationConfigurationFactory, maintenanceSequencesAdapter, viewModelFactory, dragCanvas, drawingOperatorFactory, uiModelFactory, configuration)
    {
    }
}
