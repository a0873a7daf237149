/*
 * Edits and saves an error-recovery operation sequence on top of the shared OperationSequenceModel
 * steps. Error codes are edited directly on the configuration held in OperationSequence.
 * SaveSequence checks the drawing, rebuilds OperationSequenceList from it and replaces
 * OperationSequence with a new factory-built configuration, returning the first non-empty message
 * or string.Empty.
 */
using Cyclone.UserInterface.Interfaces.Models;
using Common.Business.Interfaces.Configuration.Operation;
using Common.Business.Interfaces.Factories;
using Common.CommandClient.Interfaces;
using Cyclone.UserInterface.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using Cyclone.UserInterface.Interfaces;
using Common.Services;

namespace Cyclone.UserInterface.Models
{
    internal class ErrorRecoverySequenceModel : OperationSequenceModel, IErrorRecoverySequenceModel    
    {
        public ErrorRecoverySequenceModel(IOperationConfigurationFactory operationConfigurationFactory, IMaintenanceSequencesAdapter maintenanceSequencesAdapter, Guid guid) :
            base(operationConfigurationFactory, maintenanceSequencesAdapter, Common.Business.OperationSequenceType.ErrorRecovery, guid)
        {
        }

        /// <summary>
        /// This is null when OperationSequence is not an error-recovery configuration.
        /// </summary>
        public IErrorRecoverySequenceConfiguration ErrorRecoverySequence => OperationSequence as IErrorRecoverySequenceConfiguration;

        public void AddErrorCode(uint errorCode)
        {
            // The Contains check keeps each code in the list at most once, so adding a duplicate
            // does nothing.
            if (!ErrorRecoverySequence.ErrorCodes.Contains(errorCode))
            {
                ErrorRecoverySequence.ErrorCodes.Add(errorCode);
            }
        }

        public void RemoveErrorCode(uint errorCode)
        {
            if (ErrorRecoverySequence.ErrorCodes.Contains(errorCode))
            {
                ErrorRecoverySequence.ErrorCodes.Remove(errorCode);
            }
        }

        public string SaveSequence(string name, string description, bool inUse, uint alert, IEnumerable<uint> errorCodes, IEnumerable<ApplicationState> states, string currentSequenceName, int errorCounter)
        {
            // Name is set before ErrorTest runs, so the checks see the new name.
            Name = name;
            var dataSharingMessage = ErrorTest();
            if (dataSharingMessage != string.Empty) return dataSharingMessage;
            ResetSequence();
            // Parsing starts from the element reached by the first element's first connection, and
            // only when more than one element is drawn.
            if (Sequence.Count > 1)
            {
                IDrawingOperator firstElement = Sequence[0].Connections[0].Destination.Origin;
                ParseSequence(firstElement, 1);
            }
            // The new configuration is assigned before IsValid is read, so an invalid one stays in
            // OperationSequence.
            OperationSequence = OperationConfigurationFactory.CreateSequenceConfiguration(name, Guid, description, inUse, alert, 3, errorCodes, states, OperationSequenceList.OrderBy(i => i.Index).ToList(), errorCounter);
                if (!OperationSequence.IsValid) return "Operation sequence " + name + " not valid!";
            // string.Equals compares ordinally, so names differing only in case skip the
            // data-sharing tests.
            if (string.Equals(name, currentSequenceName))
            {
                dataSharingMessage = DataSharingTests();
                if (dataSharingMessage != string.Empty) return dataSharingMessage;
            }
            return string.Empty;
        }
    }
}
