using System;
using Common.Business;
using Common.Business.Interfaces.Factories;
using Common.CommandClient.Interfaces;
using Cyclone.UserInterface.Interfaces.Models;

namespace Cyclone.UserInterface.Models
{
    /// <summary>
    /// Print wizard sequence model. It only fixes the sequence type to Wizard and passes the
    /// guid and collaborators to the base.
    /// </summary>
    internal class WizardSequenceModel : OperationSequenceModel, IWizardSequenceModel, IOperationSequenceModel
    {
        /// <summary>
        /// The sequence type is not a parameter, so every instance of this class is always a
        /// Wizard sequence.
        /// </summary>
        public WizardSequenceModel(
            IOperationConfigurationFactory operationConfigurationFactory, 
            IMaintenanceSequencesAdapter maintenanceSequencesAdapter,
            Guid guid)
            : base(
                operationConfigurationFactory,
                maintenanceSequencesAdapter,
                OperationSequenceType.Wizard,
                guid
            )
        {
        }
    }
}
