/*
 * Gives the in-job maintenance sequences and a default one, and sets the active sequence by name
 * with a time interval.
 */
using System;
using System.Collections.Generic;
using Common.Business.Interfaces.Operations;

namespace Common.Business.Interfaces
{
    public interface IInJobMaintenanceInfo
    {
        IList<IInJobMaintenanceSequence> InJobMaintenanceList { get; }

        IInJobMaintenanceSequence DefaultInJobMaintenanceSequence { get; }

        void SetActiveInJobMaintenanceSequence(string name, TimeSpan interval);
    }
}
