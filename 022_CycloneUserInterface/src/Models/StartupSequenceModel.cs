/*
 * Operation sequence model for the Startup sequence type; unlike its internal sibling models, this
 * class is public.
 */
using Common.Business;
using Common.Business.Interfaces.Factories;
using Common.CommandClient.Interfaces;
using Cyclone.UserInterface.Interfaces.Models;
using System;

namespace Cyclone.UserInterface.Models
{
    public class StartupSequenceModel : OperationSequenceModel, IStartupSequenceModel
    {
        /// <summary>
        /// The sequence type is not a parameter, so every instance is a Startup sequence; the guid
        /// and both collaborators go to the base unchanged.
        /// </summary>
        public StartupSequenceModel(
            IOperationConfigurationFactory operationConfigurationFactory, 
            IMaintenanceSequencesAdapter maintenanceSequencesAdapter,
            Guid guid)
            : base(
                operationConfigurationFactory,
                maintenanceSequencesAdapter,
                OperationSequenceType.Startup,
                guid)
        {
        }
    }
}
