/*
 * Shows a recover-wizard operation exactly as a prompt-to-continue step: the base constructor
 * receives every argument and draws the box, four connections and, later, the SelectedPrompt text.
 */
using System.Windows;
using System.Windows.Controls;
using Common.Business.Operations;
using Cyclone.UserInterface.Interfaces;
using Cyclone.UserInterface.Interfaces.Factories;
using Cyclone.UserInterface.Interfaces.Logical;
using Common.Business.Interfaces.Factories;
using Common.Business.Interfaces.Configuration.Operation;

namespace Cyclone.UserInterface.Controls.DrawingOperations
{
    public class RecoverWizardDrawingOperator : PromptToContinueDrawingOperator
    {
        public RecoverWizardDrawingOperator(OperationPrimitive primitive, string label, IViewModelFactory viewModelFactory, IOperationConfigurationFactory operationConfigurationFactory, IDragCanvas dragCanvas, IOperationConfiguration config) : base(primitive, label, viewModelFactory, operationConfigurationFactory, dragCanvas, config)
        {
        }

    }
}
