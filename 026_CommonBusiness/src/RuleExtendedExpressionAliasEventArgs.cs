using System;

namespace Common.Business
{
    /// <summary>
    /// Contains informaion about a change in an alias name of an extended expression.
    /// </summary>
    public class RuleExtendedExpressionAliasEventArgs : EventArgs
    {
        /// <summary>
        /// Gets old alias name of the extended expression.
        /// </summary>
        public string OldName { get; private set; }

        /// <summary>
        /// Gets new alias name of the extended expression.
        /// </summary>
        public string NewName { get; private set; }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="oldName">Old name.</param>
        /// <param name="newName">New name.</param>
        public RuleExtendedExpressionAliasEventArgs(string oldName, string newName)
        {
            // Both names are stored as given; subscribers find the expression by OldName and
            // rename it to NewName, so the order of the arguments matters.
            OldName = oldName;
            NewName = newName;
        }
    }
}
