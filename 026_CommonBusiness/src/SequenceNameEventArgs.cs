using System;

namespace Common.Business
{
    /// <summary>
    /// EventArgs that contains the name of an executing sequence.
    /// </summary>
    public class SequenceNameEventArgs : EventArgs
    {
        #region Properties

        /// <summary>
        /// Gets the sequence's name.
        /// </summary>
        public string SequenceName { get; }

        #endregion

        #region Constructor

        ///<summary>
        ///Initializes a new instance of the EventArgs containing the executing sequence's name.
        ///</summary>
        ///<param name="sequenceName">The sequence's name.</param>
        public SequenceNameEventArgs(string sequenceName)
        {
            // Stored as passed, so a null or empty name reaches subscribers unchanged.
            SequenceName = sequenceName;
        }

        #endregion
    }
}
