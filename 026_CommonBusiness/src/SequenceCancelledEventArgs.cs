/*
 * Carries the name of a cancelled sequence, assigned once in the constructor to a get-only
 * property.
 */
using System;

namespace Common.Business
{
    public class SequenceCancelledEventArgs : EventArgs
    {
        #region Properties

        public string SequenceName { get; }

        #endregion Properties

        #region Constructor

        public SequenceCancelledEventArgs(string sequenceName)
        {
            SequenceName = sequenceName;
        }

        #endregion Constructor
    }
}
