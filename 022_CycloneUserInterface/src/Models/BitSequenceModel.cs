using Common.Business;
using Common.Business.Interfaces.Factories;
using Common.CommandClient.Interfaces;
using Cyclone.UserInterface.Interfaces.Operations;
using System;

namespace Cyclone.UserInterface.Models
{
    /// <summary>
    /// Bit sequence model: an operation sequence fixed to the Bit type.
    /// </summary>
    class BitSequenceModel : OperationSequenceModel, IBitSequenceViewModel
    {
        /// <summary>
        /// The guid is passed unchanged to the base, which pairs it with the Bit type.
        /// </summary>
        public BitSequenceModel(IOperationConfigurationFactory operationConfigurationFactory, IMaintenanceSequencesAdapter maintenanceSequencesAdapter, Guid guid)
         : base(operationConfigurationFactory, maintenanceSequencesAdapter, OperationSequenceType.Bit, guid)
        {
        }
    }
}
