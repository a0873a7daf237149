/*
 * Reuses the prompt-to-continue step for channel selection with an empty label, but shows the view
 * model's Prompt text through AddBinding instead of SelectedPrompt.
 */
using System.Threading;
using Common.Business.Operations;
using Cyclone.UserInterface.Interfaces;
using Cyclone.UserInterface.Interfaces.Factories;
using Common.Business.Interfaces.Factories;
using Common.Business.Interfaces.Configuration.Operation;

namespace Cyclone.UserInterface.Controls.DrawingOperations
{
    internal class SelectChannelsDrawingOperator : PromptToContinueDrawingOperator
    {
        /// <summary>
        /// Built with an empty label and the SelectChannels primitive.
        /// </summary>
        public SelectChannelsDrawingOperator(IViewModelFactory viewModelFactory, IOperationConfigurationFactory operationConfigurationFactory, IDragCanvas dragCanvas, IOperationConfiguration config) : base(OperationPrimitive.SelectChannels, string.Empty, viewModelFactory, operationConfigurationFactory, dragCanvas, config)
        {
        }

        /// <summary>
        /// Replaces the base method entirely rather than calling it, so only one text block is
        /// added; it uses the protected factory field the base constructor has checked for null.
        /// </summary>
        public override void CreateOperationalViewModel()
        {
            if (ViewModelFactory != null)
                OperationViewModel = ViewModelFactory.CreateOperationViewModel(Operation, new CancellationTokenSource(), OperationConfigurationFactory, OperationConfiguration, DragCanvas);
            AddBinding();
        }
    }
}
