using System;
using Common.Business;
using Common.Business.Interfaces.Factories;
using Common.CommandClient.Interfaces;
using Cyclone.UserInterface.Interfaces.Models;

namespace Cyclone.UserInterface.Models
{
    /// <summary>
    /// Pre-print sequence model. It only fixes the sequence type to PrePrint; everything else,
    /// including the guid, is handled by the base.
    /// </summary>
    internal class PrePrintSequenceModel : OperationSequenceModel, IPrePrintSequenceModel, IOperationSequenceModel
    {
        /// <summary>
        /// The sequence type is not a parameter, so every instance of this class is always a
        /// PrePrint sequence.
        /// </summary>
        public PrePrintSequenceModel(
            IOperationConfigurationFactory operationConfigurationFactory, 
            IMaintenanceSequencesAdapter maintenanceSequencesAdapter,
            Guid guid)
            : base(
                operationConfigurationFactory,
                maintenanceSequencesAdapter,
                OperationSequenceType.PrePrint,
                guid)
        {
        }
    }
}
