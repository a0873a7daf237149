/*
 * Wizard-type sequence that overrides SaveSequence to go through the model's wizard-specific
 * SaveSequence. Only when that returns an empty error string does it adopt the model's
 * OperationSequence as its configuration and then call SaveOperations.
 */
using Common.Business;
using Common.Business.Interfaces.Factories;
using Common.Business.Interfaces.Configuration.Operation;
using Common.CommandClient.Interfaces;
using Cyclone.UserInterface.Interfaces;
using Cyclone.UserInterface.Interfaces.Factories;
using Cyclone.UserInterface.Interfaces.Operations;
using Cyclone.UserInterface.Interfaces.Models;

namespace Cyclone.UserInterface.ViewModels.OperationSequence;

internal class WizardSequenceViewModel : OperationSequenceViewModel, IWizardSequenceViewModel
{
    public WizardSequenceViewModel(string name, Guid guid, IOperationConfigurationFactory operationConfigurationFactory, IMaintenanceSequencesAdapter maintenanceSequencesAdapter, IViewModelFactory viewModelFactory, IDragCanvas dragCanvas, IDrawingOperatorFactory drawingOperatorFactory, IUIModelFactory uiModelFactory) : base(OperationSequenceType.Wizard, name, guid, operationConfigurationFactory, maintenanceSequencesAdapter, viewModelFactory, dragCanvas, drawingOperatorFactory, uiModelFactory)
    {
    }

    /// <summary>
    /// Unlike the other sequence types, the loading constructor requires an
    /// IWizardSequenceConfiguration.
    /// </summary>
    public WizardSequenceViewModel(IOperationConfigurationFactory operationConfigurationFactory, IMaintenanceSequencesAdapter maintenanceSequencesAdapter, IViewModelFactory viewModelFactory, IDragCanvas dragCanvas, IDrawingOperatorFactory drawingOperatorFactory, IUIModelFactory uiModelFactory, IWizardSequenceConfiguration operationSequenceConfiguration) : base(OperationSequenceType.Wizard, operationConfigurationFactory, maintenanceSequencesAdapter, viewModelFactory, dragCanvas, drawingOperatorFactory, uiModelFactory, operationSequenceConfiguration)
    {
    }

    public override string SaveSequence(string currentSequenceName)
    {
        // If Model is not an IWizardSequenceModel, errors is null, which is not string.Empty.
        // Nothing is then adopted or saved, and null is returned.
        var errors = (Model as IWizardSequenceModel)?.SaveSequence(Name, Description, InUse, Alert, Retries, currentSequenceName);
        if (errors == string.Empty)
        {
            // The configuration is taken from the model before SaveOperations runs. Any non-empty
            // result skips both steps and is returned as is.
            OperationSequenceConfiguration = Model.OperationSequence;
            SaveOperations();
        }
        return errors;
    }
}
