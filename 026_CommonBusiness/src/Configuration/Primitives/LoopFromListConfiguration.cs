using System;
using System.Collections.Generic;
using Common.Business.Configuration.Logical;
using Common.Business.Interfaces.Configuration.Logical;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Operations;
using static Common.Hardware.Configuration.VersionedConfiguration;
using Common.Services;
using Newtonsoft.Json;

namespace Common.Business.Configuration.Primitives
{
    /// <summary>
    /// Primitive configuration class to Loop actions based on choice from List
    /// </summary>
    /// <seealso cref="Common.Business.Configuration.Logical.PromptUserConfiguration" />
    /// <seealso cref="Common.Business.Interfaces.Configuration.Primitives.ILoopFromListConfiguration" />
    public sealed class LoopFromListConfiguration : PromptUserConfiguration, ILoopFromListConfiguration
    {
        /// <summary>
        /// Schema version for this class, passed to PromptUserConfiguration.
        /// </summary>
        private static readonly Version Version = new Version(1, 0);

        /// <summary>
        /// The choices offered to the operator, each a label paired with an integer value. IsValid
        /// needs at least one entry.
        /// </summary>
        public List<KeyValuePair<string, int>> Labels { get; set; }

        /// <summary>
        /// A KeyValuePair is a struct, so the default here has a null Key. IsValid rejects a null
        /// or empty Key.
        /// </summary>
        public KeyValuePair<string, int> DefaultLabel { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="LoopFromListConfiguration" /> class.
        /// </summary>
        public LoopFromListConfiguration() : base(Version, OperationPrimitive.LoopFromList.ToString(), 1, -1)
        {
            // The prompt primitive is overridden to LoopFromList.
            Primitive = OperationPrimitive.LoopFromList;
            // Starts with an empty list, so this instance fails IsValid until labels are added.
            Labels = new List<KeyValuePair<string, int>>();
            // The operator has to enter a value rather than just confirm.
            RequiredAction = UserAction.EnterManualParameter;
            // A zero timeout is set explicitly for the default instance.
            Timeout = TimeSpan.Zero;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="LoopFromListConfiguration" /> class.
        /// </summary>
        public LoopFromListConfiguration(string alias, int index, int nextOperationIndex) : base(Version, alias, index, nextOperationIndex)
        {
            // This constructor leaves Labels null and DefaultLabel at its default, so IsValid is
            // false until both are assigned.
            Primitive = OperationPrimitive.LoopFromList;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="LoopFromListConfiguration" /> class.
        /// </summary>
        public LoopFromListConfiguration(string alias, int index, IList<KeyValuePair<string, int>> labels, KeyValuePair<string, int> defaultLabel, TimeSpan timeout) : base(Version, OperationPrimitive.LoopFromList, alias, index, -1, "Prompt?", timeout)
        {
            // This constructor passes "Prompt?" and the given timeout to the base. The next index
            // is fixed at -1.
            RequiredAction = UserAction.EnterManualParameter;
            // A new list is created, so later changes to the caller's list do not reach this
            // configuration.
            Labels = new List<KeyValuePair<string, int>>();

            // Set after the base call so LoopFromList replaces whatever primitive the base stored.
            Primitive = OperationPrimitive.LoopFromList;

            // A null labels argument leaves the list empty, which IsValid then rejects.
            if (labels != null)
            {
                // Duplicates are kept as given, and the order is preserved.
                foreach (var label in labels)
                {
                    Labels.Add(label);
                }
            }
            // The default is not checked against the list entries. Only a non-empty Key is
            // required.
            DefaultLabel = defaultLabel;
        }

        /// <summary>
        /// Gets a value indicating whether this <see cref="LoopFromListConfiguration" /> is valid.
        /// </summary>
        /// <value><c>true</c> if valid; otherwise, false.</value>
        public override bool IsValid => !string.IsNullOrEmpty(DefaultLabel.Key) && Labels != null && Labels.Count > 0 && base.IsValid;
    }
}
