/*
 * Draws the primitive-duration step as a conditional operator. Whenever an origin connection is
 * processed or a connection is deleted, it asks its view model to re-enumerate its branches.
 */
using Common.Business.Interfaces.Configuration.Operation;
using Common.Business.Interfaces.Factories;
using Common.Business.Operations;
using Cyclone.UserInterface.Interfaces;
using Cyclone.UserInterface.Interfaces.Factories;
using Cyclone.UserInterface.Interfaces.Logical;

namespace Cyclone.UserInterface.Controls.DrawingOperations
{
    public class PrimitiveDurationDrawingOperator : ConditionalDrawingOperator
    {
        public PrimitiveDurationDrawingOperator(IViewModelFactory viewModelFactory, IOperationConfigurationFactory operationConfigurationFactory, IDragCanvas dragCanvas, IOperationConfiguration config)
            : base(OperationPrimitive.PrimitiveDuration, "Primitive Duration", "Primitive Duration", viewModelFactory, operationConfigurationFactory, dragCanvas, config)
        {
        }

        #region public overrides

        public override void ProcessConnectionDeleted(Connection connection)
        {
            //Need to go down to bottom connect the branchs 
            IPrimitiveDurationViewModel viewModel = OperationViewModel as IPrimitiveDurationViewModel;
            // When the view model is not an IPrimitiveDurationViewModel, including when none has
            // been created yet, the method returns without doing anything.
            if (viewModel == null) return;
            viewModel.EnumerateBranch();
        }

        public override void ProcessOriginConnection(Connection connection)
        {
            // A link with no destination end leaves the branches untouched.
            if (connection?.Destination == null) return;

            //Need to go down to bottom connect the branchs 
            IPrimitiveDurationViewModel viewModel = OperationViewModel as IPrimitiveDurationViewModel;
            if (viewModel == null) return;
            viewModel.EnumerateBranch();
        }

        #endregion

    }
}
