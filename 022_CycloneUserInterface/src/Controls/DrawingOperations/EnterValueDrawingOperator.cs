/*
 * Draws the enter-value step by reusing the prompt-to-continue visuals with the EnterValue
 * primitive. It builds its view model through the general operation view model factory, and asks
 * that view model to re-enumerate its branches whenever a connection is made or deleted.
 */
using System.Windows;
using System.Windows.Controls;
using Common.Business.Interfaces.Configuration.Operation;
using Common.Business.Interfaces.Factories;
using Common.Business.Operations;
using Cyclone.UserInterface.Interfaces;
using Cyclone.UserInterface.Interfaces.Factories;
using Cyclone.UserInterface.Interfaces.Logical;

namespace Cyclone.UserInterface.Controls.DrawingOperations
{
    public class EnterValueDrawingOperator : PromptToContinueDrawingOperator
    {
        public EnterValueDrawingOperator(IViewModelFactory viewModelFactory, IOperationConfigurationFactory operationConfigurationFactory,  IDragCanvas dragCanvas, IOperationConfiguration config)
            : base(OperationPrimitive.EnterValue, "EnterValue", viewModelFactory, operationConfigurationFactory, dragCanvas, config)
        {
        }

        public override void CreateOperationalViewModel()
        {
            // With no view model factory, OperationViewModel is left as it was, but the base
            // AddBinding still runs.
            if (ViewModelFactory != null)
                OperationViewModel = ViewModelFactory.CreateOperationViewModel(Operation, new System.Threading.CancellationTokenSource(), OperationConfigurationFactory, OperationConfiguration, DragCanvas);

            AddBinding();
        }

        /// <summary>
        /// Any deleted connection triggers a full re-enumeration, and the argument itself is not
        /// inspected. Nothing happens when the view model is not an IEnterValueViewModel.
        /// </summary>
        public override void ProcessConnectionDeleted(Connection connection)
        {
            //Need to go down to bottom connect the branchs 
            IEnterValueViewModel viewModel = OperationViewModel as IEnterValueViewModel;
            if (viewModel != null)
            {
                (OperationViewModel as Interfaces.Logical.IEnterValueViewModel).EnumerateBranch();
            }
        }

        public override void ProcessConnection(Connection connection)
        {
            // A connection with no destination end is ignored; any other connection re-enumerates
            // the branches.
            if (connection?.Destination == null) return;
           
            //Need to go down to bottom connect the branchs 
            IEnterValueViewModel viewModel = OperationViewModel as IEnterValueViewModel;
            if (viewModel != null)
            {
                (OperationViewModel as Interfaces.Logical.IEnterValueViewModel).EnumerateBranch();
            }
        }

    }
}
