/*
 * Branch operator for embedded sequences: on top of SelectionDrawingOperator it builds an
 * embedded-sequence-branch view model with the given sequence interval and keeps that view model's
 * named sequence entries in step with the operator's outgoing links. Each link is identified by
 * the alias of the destination operator's view model. Deleting a link removes that alias, and
 * drawing a link to an alias not yet listed rebuilds the whole list from every linked OutMany
 * connection.
 */
using System;
using Cyclone.UserInterface.Interfaces;
using Cyclone.UserInterface.Interfaces.Factories;
using Cyclone.UserInterface.Interfaces.Logical;
using Cyclone.UserInterface.ViewModels.Logical;
using Common.Business.Interfaces.Configuration.Operation;
using Common.Business.Interfaces.Factories;
using Common.Business.Operations;
using System.Linq;

namespace Cyclone.UserInterface.Controls.DrawingOperations
{
    public class EmbeddedSequenceBranchDrawingOperator : SelectionDrawingOperator
    {
        private readonly IOperationConfigurationFactory _operationConfigurationFactory;
        private readonly TimeSpan _sequenceInterval;

        public EmbeddedSequenceBranchDrawingOperator(string label,
            IViewModelFactory viewModelFactory, IOperationConfigurationFactory operationConfigurationFactory,
            IDragCanvas dragCanvas, TimeSpan sequenceInterval, IOperationConfiguration configuration)
            : base(OperationPrimitive.InJobBranch, label, viewModelFactory, operationConfigurationFactory, dragCanvas, configuration)
        {
            _operationConfigurationFactory = operationConfigurationFactory;
            _sequenceInterval = sequenceInterval;
        }

        public override void CreateOperationalViewModel()
        {
            if (ViewModelFactory != null)
                OperationViewModel = ViewModelFactory.CreateEmbeddedSequenceBranchViewModel(_operationConfigurationFactory, _sequenceInterval, OperationConfiguration);
        }

        #region Logic Changes ...
        /// <summary>
        /// Called from Connection.ClearLine while Destination is still set, so the alias can still
        /// be read; does nothing for a connection that has no link.
        /// </summary>
        public override void ProcessConnectionDeleting(Connection connection)
        {
            if (connection?.Destination == null)
                return;

            // The alias is removed from the view model first, and then the connection is removed
            // from MultiConnection.
            var alias = connection.Destination.Origin.OperationViewModel.Alias;

            (OperationViewModel as IEmbeddedSequenceBranchViewModel)?.Delete(alias);

            MultiConnection.Remove(connection);
        }

        public override void ProcessConnection(Connection connection)
        {
            if (connection?.Destination == null)
                return;

            var alias = connection.Destination.Origin.OperationViewModel.Alias;

            if (OperationViewModel is IEmbeddedSequenceBranchViewModel viewModel)
            {
                // This runs on every DrawLine, so redrawing a link whose alias is already listed
                // changes nothing.
                var sequenceIntervalExists = viewModel.SequenceIntervals.FirstOrDefault(i => i.Name == alias);

                if (sequenceIntervalExists == null)
                {
                    (OperationViewModel as IEmbeddedSequenceBranchViewModel)?.SequenceIntervals.Clear();

                    // The list is rebuilt from scratch in the order of Connections, not in the
                    // order the links were made.
                    foreach (var c in Connections)
                    {
                        // Unlinked points and connections whose type is not OutMany are skipped.
                        if (c.Destination == null || c.Type != ConnectionType.OutMany)
                            continue;

                        alias = c.Destination.Origin.OperationViewModel.Alias;

                        (OperationViewModel as IEmbeddedSequenceBranchViewModel)?.Add(alias);
                    }
                }
            }
        }
        #endregion
    }
}
