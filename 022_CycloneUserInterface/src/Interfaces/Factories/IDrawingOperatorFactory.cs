/*
 * Creates the drawing operators that are placed on an IDragCanvas. One method builds an operator
 * from an operation primitive with a sequence name, interval and maintenance adapter; the other
 * wraps a whole operation sequence view model.
 */
using Common.Business.Interfaces.Configuration.Operation;
using Common.Business.Interfaces.Factories;
using Common.Business.Operations;
using Common.CommandClient.Interfaces;
using Cyclone.UserInterface.Interfaces.Operations;
using System;

namespace Cyclone.UserInterface.Interfaces.Factories
{
    public interface IDrawingOperatorFactory
    {
        /// <summary>
        /// The configuration argument is optional and defaults to null when a caller omits it.
        /// </summary>
        IDrawingOperator Create(OperationPrimitive type, IViewModelFactory viewModelFactory, IOperationConfigurationFactory operationConfigurationFactory, IMaintenanceSequencesAdapter maintenanceSequencesAdapter, IDragCanvas dragCanvas, string sequenceName, TimeSpan sequenceInterval, IOperationConfiguration configuration = null);
        IDrawingOperator CreateSequenceDrawingOperator(IOperationSequenceViewModel operationSequenceViewModel, IViewModelFactory viewModelFactory, IDragCanvas dragCanvas);
    }
}
