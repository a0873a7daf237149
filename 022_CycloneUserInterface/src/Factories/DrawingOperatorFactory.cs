/*
 * Turns an OperationPrimitive value into the drawing operator that represents it on a drag canvas.
 * Create first sends any type that OperationNameHelper treats as a primitive to the generic
 * primitive operator. It then picks a dedicated operator class per remaining type and throws for
 * types it does not know. Most operators receive the type, a display name built from the enum
 * name, the view model and configuration factories, the canvas and the optional configuration. A
 * second method wraps an existing sequence view model instead of an operation type.
 */
using System;
using Cyclone.UserInterface.Controls.DrawingOperations;
using Cyclone.UserInterface.Interfaces;
using Cyclone.UserInterface.Interfaces.Factories;
using Common.Utilities;
using Common.Business.Interfaces.Configuration;
using Common.Business.Interfaces.Configuration.Logical;
using Common.Business.Interfaces.Configuration.Operation;
using Common.Business.Interfaces.Factories;
using Common.CommandClient.Interfaces;
using Common.Business.Operations;

namespace Cyclone.UserInterface.Factories
{
    public class DrawingOperatorFactory : IDrawingOperatorFactory
    {
        /// <summary>
        /// The configuration defaults to null and is forwarded unchanged to every operator. Only
        /// EmbeddedSequence uses maintenanceSequencesAdapter and sequenceName, and only InJobBranch
        /// uses sequenceInterval; other types ignore them.
        /// </summary>
        public IDrawingOperator Create(OperationPrimitive type, 
            IViewModelFactory viewModelFactory,
            IOperationConfigurationFactory operationConfigurationFactory,
            IMaintenanceSequencesAdapter maintenanceSequencesAdapter,
            IDragCanvas dragCanvas,
            string sequenceName,
            TimeSpan sequenceInterval,
            IOperationConfiguration configuration = null)
        {
            // This check runs before the switch, so any type IsPrimitive accepts becomes a
            // PrimitiveDrawingOperator even if it also has a case below; the switch only sees the
            // remaining types.
            if (OperationNameHelper.IsPrimitive(type))
            {
                // The display name is the enum member's name passed through CamelCaseToFullString;
                // most other branches build their name the same way.
                return new PrimitiveDrawingOperator(type, 
                    CamelCaseConverter.CamelCaseToFullString(type.ToString()), 
                    viewModelFactory, 
                    operationConfigurationFactory, 
                    dragCanvas, 
                    configuration);
            }

            switch (type)
            {
                case OperationPrimitive.PromptToContinue:
                    return new PromptToContinueDrawingOperator(type,
                        CamelCaseConverter.CamelCaseToFullString(type.ToString()), 
                        viewModelFactory, 
                        operationConfigurationFactory,
                        dragCanvas,
                        configuration);

                case OperationPrimitive.PromptYesNo:
                    return new PromptYesNoDrawingOperator(type, 
                        CamelCaseConverter.CamelCaseToFullString(type.ToString()), 
                        viewModelFactory, 
                        operationConfigurationFactory,
                        dragCanvas,
                        configuration);

                case OperationPrimitive.RecoverWizard:
                    return new RecoverWizardDrawingOperator(type, 
                        CamelCaseConverter.CamelCaseToFullString(type.ToString()), 
                        viewModelFactory, 
                        operationConfigurationFactory,
                        dragCanvas,
                        configuration);

                case OperationPrimitive.RecoverPrintJob:
                    return new RecoverPrintJobDrawingOperator(type, 
                        CamelCaseConverter.CamelCaseToFullString(type.ToString()), 
                        viewModelFactory, 
                        operationConfigurationFactory,
                        dragCanvas,
                        configuration);

                case OperationPrimitive.Repeat:
                    return new RepeatDrawingOperator(type, 
                        CamelCaseConverter.CamelCaseToFullString(type.ToString()), 
                        viewModelFactory, 
                        operationConfigurationFactory,
                        dragCanvas,
                        configuration);

                case OperationPrimitive.Wait:
                    return new WaitDrawingOperator(type, 
                        CamelCaseConverter.CamelCaseToFullString(type.ToString()), 
                        viewModelFactory, 
                        operationConfigurationFactory,
                        dragCanvas,
                        configuration);

                case OperationPrimitive.Conditional:
                    // Title and prompt come from a freshly created default configuration, not from
                    // the configuration argument. If that default is not an
                    // IConditionalConfiguration, the as cast yields null and both are passed as
                    // null.
                    var conditionalConfiguration = operationConfigurationFactory.CreateDefaultConfiguration(type) as IConditionalConfiguration;
                    return new ConditionalDrawingOperator(type,
                        conditionalConfiguration?.Title,
                        conditionalConfiguration?.Prompt,
                        viewModelFactory,
                        operationConfigurationFactory,
                        dragCanvas,
                        configuration);

                case OperationPrimitive.PrimitiveDuration:
                    // This operator receives neither the type nor a name from here. The same holds
                    // for the EnterValue, SetParameter, UpdateFromParameter,
                    // SaveStatusToParameter, SelectChannels and SelectPrintheads operators.
                    return new PrimitiveDurationDrawingOperator(viewModelFactory, 
                        operationConfigurationFactory,
                        dragCanvas,
                        configuration);

                case OperationPrimitive.SelectFromList:
                    return new SelectionDrawingOperator(type, 
                        CamelCaseConverter.CamelCaseToFullString(type.ToString()), 
                        viewModelFactory, 
                        operationConfigurationFactory,
                        dragCanvas,
                        configuration);

                case OperationPrimitive.LoopFromList:
                    return new LoopFromListDrawingOperator(type, 
                        CamelCaseConverter.CamelCaseToFullString(type.ToString()), 
                        viewModelFactory, 
                        operationConfigurationFactory,
                        dragCanvas,
                        configuration);

                case OperationPrimitive.EnterValue:
                    return new EnterValueDrawingOperator(viewModelFactory, 
                        operationConfigurationFactory,
                        dragCanvas,
                        configuration);
                case OperationPrimitive.EmbeddedSequence:
                    // This is the only branch that passes the maintenance sequences adapter and
                    // the sequence name on to its operator.
                    return new EmbeddedSequenceDrawingOperator(
                        CamelCaseConverter.CamelCaseToFullString(type.ToString()),
                        viewModelFactory,
                        operationConfigurationFactory,
                        maintenanceSequencesAdapter,
                        dragCanvas,
                        sequenceName,
                        configuration);

                case OperationPrimitive.InJobBranch:
                    // This is the only branch that passes sequenceInterval on; it gets no adapter
                    // and no type.
                    return new EmbeddedSequenceBranchDrawingOperator(
                        CamelCaseConverter.CamelCaseToFullString(type.ToString()),
                        viewModelFactory,
                        operationConfigurationFactory,
                        dragCanvas,
                        sequenceInterval,
                        configuration);

                case OperationPrimitive.SetParameter:
                    return new SetParameterDrawingOperator(viewModelFactory,
                        operationConfigurationFactory,
                        dragCanvas,
                        configuration);

                case OperationPrimitive.UpdateFromParameter:
                    return new UpdateFromParameterDrawingOperator(viewModelFactory,
                        operationConfigurationFactory,
                        dragCanvas,
                        configuration);

                case OperationPrimitive.SaveStatusToParameter:
                    return new SaveStatusToParameterDrawingOperator(viewModelFactory,
                        operationConfigurationFactory,
                        dragCanvas,
                        configuration);

                case OperationPrimitive.SelectChannels:
                    return new SelectChannelsDrawingOperator(viewModelFactory,
                        operationConfigurationFactory,
                        dragCanvas,
                        configuration);

                case OperationPrimitive.SelectPrintheads:
                    return new SelectPrintheadsDrawingOperator(viewModelFactory,
                        operationConfigurationFactory,
                        dragCanvas,
                        configuration);

                // Reached by any non-primitive type that has no case here; the exception carries
                // no parameter name or message.
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Unlike Create, this takes an existing sequence view model and no configuration factory,
        /// and wraps it directly in a SequenceDrawingOperator.
        /// </summary>
        public IDrawingOperator CreateSequenceDrawingOperator(Interfaces.Operations.IOperationSequenceViewModel operationSequenceViewModel, IViewModelFactory viewModelFactory, IDragCanvas dragCanvas)
        {
            return new SequenceDrawingOperator(operationSequenceViewModel, viewModelFactory, dragCanvas);
        }
    }
}
