using Common.Services;
using System;
using ValueType = Common.Services.ValueType;

namespace Common.Business
{
    /// <summary>
    /// Contains information about a change in an alias type of an extended expression.
    /// </summary>
    public class RuleExtendedExpressionTypeEventArgs : EventArgs
    {
        /// <summary>
        /// Gets expression real name.
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        /// Gets new type of the extended expression.
        /// </summary>
        public ValueType NewType { get; private set; }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="name">Real name.</param>
        /// <param name="newType">New type value.</param>
        public RuleExtendedExpressionTypeEventArgs(string name, ValueType newType)
        {
            // Name is the expression's real name, not its alias, so subscribers look it up by that
            // name and apply NewType to it.
            Name = name;
            NewType = newType;
        }
    }
}
