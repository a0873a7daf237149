/*
 * Operation sequence model for the ReadyToPrint sequence type, exposed through the
 * IReadyToPrintSequenceViewModel interface.
 */
using System;
using Common.Business;
using Common.Business.Interfaces.Factories;
using Common.CommandClient.Interfaces;
using Cyclone.UserInterface.Interfaces.Operations;

namespace Cyclone.UserInterface.Models
{
    internal class ReadyToPrintSequenceModel : OperationSequenceModel, IReadyToPrintSequenceViewModel
    {
        /// <summary>
        /// The sequence type is not a parameter, so every instance is a ReadyToPrint sequence; the
        /// guid and both collaborators go to the base unchanged.
        /// </summary>
        public ReadyToPrintSequenceModel(
            IOperationConfigurationFactory operationConfigurationFactory, 
            IMaintenanceSequencesAdapter maintenanceSequencesAdapter,
            Guid guid)
            : base(
                operationConfigurationFactory,
                maintenanceSequencesAdapter,
                OperationSequenceType.ReadyToPrint,
                guid
            )
        {
        }
    }
}
