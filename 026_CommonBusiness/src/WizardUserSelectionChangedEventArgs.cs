using System;

namespace Common.Business
{
    /// <summary>
    /// Carries the user's new wizard selection as a raw string.
    /// </summary>
    public class WizardUserSelectionChangedEventArgs: EventArgs
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="userSelectionValue">The updated data.</param>
        public WizardUserSelectionChangedEventArgs(string userSelectionValue)
        {
            UserSelectionValue = userSelectionValue;
        }

        /// <summary>
        /// Gets the updated user selection data.
        /// </summary>
        public string UserSelectionValue { get; private set; }
    }
}
