/*
 * Saves an in-job maintenance sequence using the shared OperationSequenceModel steps. SaveSequence
 * checks the drawing, rebuilds OperationSequenceList from it and builds a new configuration with
 * the caller's retries and interval, returning the first failing step's message or string.Empty.
 */
using Common.Business.Interfaces.Configuration.Operation;
using Common.Business.Interfaces.Factories;
using Common.CommandClient.Interfaces;
using Cyclone.UserInterface.Interfaces;
using Cyclone.UserInterface.Interfaces.Models;
using Cyclone.UserInterface.Models;
using System;
using System.Linq;

namespace Cyclone.UserInterface.Models
{
    public class InJobMaintenanceSequenceModel : OperationSequenceModel, IInJobMaintenanceSequenceModel
    {
        public InJobMaintenanceSequenceModel(IOperationConfigurationFactory operationConfigurationFactory, IMaintenanceSequencesAdapter maintenanceSequencesAdapter, Guid guid) :
            base(operationConfigurationFactory, maintenanceSequencesAdapter, Common.Business.OperationSequenceType.InJobMaintenance, guid)
        {
        }

        public string SaveSequence(string name, string description, bool inUse, uint alert, uint retries, TimeSpan interval, string currentSequenceName)
        {
            Name = name;

            var dataSharingMessage = ErrorTest();
            if (dataSharingMessage != string.Empty) return dataSharingMessage;

            // ResetSequence runs only after ErrorTest passes, so a failed check returns with the
            // earlier parsed state untouched.
            ResetSequence();

            if (Sequence.Count > 1)
            {
                IDrawingOperator firstElement = Sequence[0].Connections[0].Destination.Origin;
                ParseSequence(firstElement, 1);
            }
            // Operations are sorted by Index before the factory receives them.
            OperationSequence = OperationConfigurationFactory.CreateSequenceConfiguration(name, Guid, description, inUse, alert, retries, interval, OperationSequenceList.OrderBy(i => i.Index).ToList());
            // OperationSequence keeps the new configuration even when it is invalid, because the
            // assignment comes first.
            if (!OperationSequence.IsValid) return "Operation sequence " + name + " Interval not valid!";
            // The data-sharing tests run only when the saved name matches currentSequenceName
            // exactly, including case.
            if (string.Equals(name, currentSequenceName))
            {
                dataSharingMessage = DataSharingTests();
                if (dataSharingMessage != string.Empty) return dataSharingMessage;
            }
            return string.Empty;
        }
    }
}
