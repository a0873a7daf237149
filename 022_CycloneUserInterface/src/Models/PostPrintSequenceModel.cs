using System;
using Common.Business;
using Common.Business.Interfaces.Factories;
using Common.CommandClient.Interfaces;
using Cyclone.UserInterface.Interfaces.Models;

namespace Cyclone.UserInterface.Models
{
    /// <summary>
    /// Post-print sequence model. It only fixes the sequence type to PostPrint; the guid and
    /// both collaborators go to the base unchanged.
    /// </summary>
    internal class PostPrintSequenceModel : OperationSequenceModel, IPostPrintSequenceModel
    {
        /// <summary>
        /// The sequence type is not a parameter, so every instance of this class is always a
        /// PostPrint sequence.
        /// </summary>
        public PostPrintSequenceModel(
            IOperationConfigurationFactory operationConfigurationFactory, 
            IMaintenanceSequencesAdapter maintenanceSequencesAdapter,
            Guid guid)
            : base(
                operationConfigurationFactory,
                maintenanceSequencesAdapter,
                OperationSequenceType.PostPrint,
                guid)
        {
        }
    }
}
