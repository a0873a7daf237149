/*
 * Operation sequence model for the Shutdown sequence type, exposed as IShutdownSequenceModel.
 */
using System;
using Common.Business;
using Common.Business.Interfaces.Factories;
using Common.CommandClient.Interfaces;
using Cyclone.UserInterface.Interfaces.Models;

namespace Cyclone.UserInterface.Models
{
    internal class ShutdownSequenceModel : OperationSequenceModel, IShutdownSequenceModel
    {
        /// <summary>
        /// The sequence type is not a parameter, so every instance is a Shutdown sequence; the guid
        /// and both collaborators go to the base unchanged.
        /// </summary>
        public ShutdownSequenceModel(
            IOperationConfigurationFactory operationConfigurationFactory, 
            IMaintenanceSequencesAdapter maintenanceSequencesAdapter,
            Guid guid)
            : base(
                operationConfigurationFactory,
                maintenanceSequencesAdapter,
                OperationSequenceType.Shutdown,
                guid)
        {
        }
    }
}
