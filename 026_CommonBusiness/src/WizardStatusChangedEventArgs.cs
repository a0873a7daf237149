/*
 * Pairs a sequence name with a WizardAction status for wizard status handlers; both are set once
 * in the constructor and are read-only from outside.
 */
using System;
using static MTConnectCycloneAdapter.MTConnectCommon;

namespace Common.Business
{
    public class WizardStatusChangedEventArgs : EventArgs
    {
        public WizardStatusChangedEventArgs(string sequenceName, WizardAction wizardStatus)
        {
            SequenceName = sequenceName;
            WizardStatus = wizardStatus;
        }

        public string SequenceName { get; private set; }
        public WizardAction WizardStatus { get; private set; }
    }
}
