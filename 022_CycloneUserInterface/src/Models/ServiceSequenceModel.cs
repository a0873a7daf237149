/*
 * Operation sequence model for the Service sequence type, exposed through the
 * IServiceSequenceViewModel interface.
 */
using System;
using Common.Business;
using Common.Business.Interfaces.Factories;
using Common.CommandClient.Interfaces;
using Cyclone.UserInterface.Interfaces.Operations;

namespace Cyclone.UserInterface.Models
{
    internal class ServiceSequenceModel : OperationSequenceModel, IServiceSequenceViewModel
    {
        /// <summary>
        /// The sequence type is not a parameter, so every instance is a Service sequence; the guid
        /// and both collaborators go to the base unchanged.
        /// </summary>
        public ServiceSequenceModel(
            IOperationConfigurationFactory operationConfigurationFactory, 
            IMaintenanceSequencesAdapter maintenanceSequencesAdapter,
            Guid guid)
            : base(
                operationConfigurationFactory,
                maintenanceSequencesAdapter,
                OperationSequenceType.Service,
                guid)
        {
        }
    }
}
