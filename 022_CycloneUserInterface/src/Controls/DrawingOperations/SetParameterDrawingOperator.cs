/*
 * Draws the set-parameter step by reusing the prompt-to-continue operator with the SetParameter
 * primitive and its own label, so the box and optional Yes/No branches come from that base.
 * CreateOperationalViewModel asks the factory for the view model using the base's configuration
 * factory and configuration. It then calls AddBinding so the drawn elements follow the view model.
 */
using System.Threading;
using Common.Business.Interfaces.Configuration.Operation;
using Common.Business.Interfaces.Factories;
using Common.Business.Operations;
using Cyclone.UserInterface.Interfaces;
using Cyclone.UserInterface.Interfaces.Factories;

namespace Cyclone.UserInterface.Controls.DrawingOperations;

/// <summary>
/// Logical Operation indicating a branch to set printhead parameters - optional Yes / No branching
/// </summary>
public class SetParameterDrawingOperator : PromptToContinueDrawingOperator
{

    public SetParameterDrawingOperator(IViewModelFactory viewModelFactory, IOperationConfigurationFactory operationConfigurationFactory, IDragCanvas dragCanvas, IOperationConfiguration config)
        : base(OperationPrimitive.SetParameter, "SetParameter", viewModelFactory, operationConfigurationFactory, dragCanvas, config)
    {
    }

    public override void CreateOperationalViewModel()
    {
        if (ViewModelFactory != null) OperationViewModel = ViewModelFactory.CreateOperationViewModel(Operation, new CancellationTokenSource(), OperationConfigurationFactory, OperationConfiguration, DragCanvas);
        AddBinding();
    }

}
