/*
 * BitSequenceViewModel adds no behaviour of its own. It pins the sequence type to
 * OperationSequenceType.Bit and hands every other argument to OperationSequenceViewModel. One
 * constructor takes a name and guid. The other takes an existing IOperationSequenceConfiguration.
 * The base class does all the work in both cases.
 */
using Common.Business;
using Common.Business.Interfaces.Configuration.Operation;
using Common.Business.Interfaces.Factories;
using Common.CommandClient.Interfaces;
using Cyclone.UserInterface.Interfaces;
using Cyclone.UserInterface.Interfaces.Factories;
using Cyclone.UserInterface.Interfaces.Operations;
using System;

namespace Cyclone.UserInterface.ViewModels.OperationSequence
{
    /// <summary>
    /// A sequence view fixed to the Bit operation sequence type; apart from that type, all
    /// arguments pass straight to the base class.
    /// </summary>
    internal class BitSequenceViewModel : OperationSequenceViewModel, IBitSequenceViewModel
    {
        /// <summary>
        /// The base call mixes named and positional arguments, which C# allows only while each
        /// named argument sits in its own parameter position. Reordering the base constructor's
        /// parameters would therefore break this call or shift the positional factory arguments.
        /// </summary>
        public BitSequenceViewModel(
            string name,
            Guid guid,
            IOperationConfigurationFactory operationConfigurationFactory,
            IMaintenanceSequencesAdapter maintenanceSequencesAdapter,
            IViewModelFactory viewModelFactory,
            IDragCanvas dragCanvas,
            IDrawingOperatorFactory drawingOperatorFactory,
            IUIModelFactory uiModelFactory)
            : base(
              operationSequenceType: OperationSequenceType.Bit,
              name: name,
              guid: guid,
              operationConfigurationFactory: operationConfigurationFactory,
              maintenanceSequencesAdapter,
              viewModelFactory,
              dragCanvas,
              drawingOperatorFactory,
              uiModelFactory)
        {
        }

        /// <summary>
        /// Unlike the name/guid constructor, this one passes no name or guid, so those presumably
        /// come from the base class's handling of the configuration argument.
        /// </summary>
        public BitSequenceViewModel(
            IOperationConfigurationFactory operationConfigurationFactory,
            IMaintenanceSequencesAdapter maintenanceSequencesAdapter,
            IViewModelFactory viewModelFactory,
            IDragCanvas dragCanvas,
            IDrawingOperatorFactory drawingOperatorFactory,
            IUIModelFactory uiModelFactory,
            IOperationSequenceConfiguration configuration)
            : base(
              operationSequenceType: OperationSequenceType.Bit,
              operationConfigurationFactory: operationConfigurationFactory,
              maintenanceSequencesAdapter,
              viewModelFactory,
              dragCanvas,
              drawingOperatorFactory,
              uiModelFactory,
              configuration: configuration)
        {
        }
    }
}
