/*
 * Declares the Exit Loop step as a conditional drawing operator. It passes the ExitLoop primitive
 * and the text "Exit Loop" for both string arguments, and adds no behaviour of its own.
 */
using Common.Business.Interfaces.Configuration.Operation;
using Common.Business.Interfaces.Factories;
using Common.Business.Operations;
using Cyclone.UserInterface.Interfaces;
using Cyclone.UserInterface.Interfaces.Factories;
namespace Cyclone.UserInterface.Controls.DrawingOperations
{
    public class ExitLoopDrawingOperator : ConditionalDrawingOperator
    {
        public ExitLoopDrawingOperator(IViewModelFactory viewModelFactory,  IOperationFactory operationFactory, IDragCanvas dragCanvas, IOperationConfiguration config)
            : base(OperationPrimitive.ExitLoop, "Exit Loop", "Exit Loop", viewModelFactory, operationFactory, dragCanvas, config)
        {
        }
    }
}
