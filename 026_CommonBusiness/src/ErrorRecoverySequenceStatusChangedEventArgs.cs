using Common.Services;
using System;

namespace Common.Business
{
    /// <summary>
    /// ErrorRecoverySequenceStatusChangedEventArgs
    /// </summary>
    public class ErrorRecoverySequenceStatusChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="errorRecoverySequenceStatus"></param>
        public ErrorRecoverySequenceStatusChangedEventArgs(string sequenceName, SequenceAction errorRecoverySequenceStatus, bool isResume, ErrorTerminationDefaultMode terminationMode)
        {
            SequenceName = sequenceName;
            ErrorRecoverySequenceStatus = errorRecoverySequenceStatus;
            IsResume = isResume;
            TerminationMode = terminationMode;
        }

        /// <summary>
        /// get sequence name.
        /// </summary>
        public string SequenceName { get; private set; }

        /// <summary>
        /// get sequence action.
        /// </summary>
        public SequenceAction ErrorRecoverySequenceStatus { get; private set; }

        /// <summary>
        /// Passed through from the constructor, together with the sequence action and the
        /// termination mode.
        /// </summary>
        public bool IsResume { get; private set; }

        /// <summary>
        /// get the new termination mode.
        /// </summary>
        public ErrorTerminationDefaultMode TerminationMode { get; private set; }
    }
}
