/*
 * A maintenance sequence model: it passes OperationSequenceType.Maintenance to the
 * OperationSequenceModel base with the given factory, adapter and Guid, and adds no members.
 */
using Common.Business;
using Common.Business.Interfaces.Factories;
using Common.CommandClient.Interfaces;

namespace Cyclone.UserInterface.Models
{
    class MaintenanceSequenceModel : OperationSequenceModel
    {
        public MaintenanceSequenceModel(IOperationConfigurationFactory operationConfigurationFactory, IMaintenanceSequencesAdapter maintenanceSequencesAdapter, System.Guid guid) :
            base(operationConfigurationFactory, maintenanceSequencesAdapter, OperationSequenceType.Maintenance, guid)
        {
        }
    }
}
