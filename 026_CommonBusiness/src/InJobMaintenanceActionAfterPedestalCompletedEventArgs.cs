/*
 * Carries the name of the in-job maintenance sequence to run once the pedestal completes; it is
 * set only by the constructor.
 */
using System;

namespace Common.Business
{
    public class InJobMaintenanceActionAfterPedestalCompletedEventArgs : EventArgs
    {
        public InJobMaintenanceActionAfterPedestalCompletedEventArgs(string inJobMaintenanceSequenceName)
        {
            InJobMaintenanceSequenceName = inJobMaintenanceSequenceName;
        }
        public string InJobMaintenanceSequenceName { get; private set; }
    }
}
