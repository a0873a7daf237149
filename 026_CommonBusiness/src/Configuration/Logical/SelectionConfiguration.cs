/*
 * Configures a select-from-list prompt whose Labels pair display text with an integer. It is valid
 * only when at least one label exists and the inherited prompt checks pass. The full constructor
 * copies the given labels into a new list, so later changes to the caller's list do not reach it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Business.Interfaces.Configuration.Logical;
using Common.Business.Operations;
using static Common.Hardware.Configuration.VersionedConfiguration;
using Common.Services;

namespace Common.Business.Configuration.Logical
{
    public class SelectionConfiguration : PromptUserConfiguration, ISelectionConfiguration
    {
        private static readonly Version Version = new Version(1, 0);

        /// <summary>
        /// Starts with an empty label list, so IsValid is false until labels are added.
        /// </summary>
        public SelectionConfiguration()
            : base(Version, OperationPrimitive.SelectFromList.ToString(), 1, -1)
        {
            this.Primitive = OperationPrimitive.SelectFromList;
            this.RequiredAction = UserAction.Select;
            this.Labels = new List<KeyValuePair<string, int>>();
            this.Timeout = TimeSpan.Zero;
        }

        public SelectionConfiguration(Version version, string alias, int index = 1, int nextIndex = -1)
            : base(version, alias, 1, -1)
        {
            this.RequiredAction = UserAction.Select;
        }

        /// <summary>
        /// The next index is fixed at -1 and the prompt at "Prompt?". A null labels argument gives
        /// an empty list, not null.
        /// </summary>
        public SelectionConfiguration(
            string alias,
            int index,
            IList<KeyValuePair<string, int>> labels,
            TimeSpan timeout)
            : base(Version, OperationPrimitive.SelectFromList, alias, index, -1, "Prompt?", timeout)
        {
            this.RequiredAction = UserAction.Select;
            this.Labels = new List<KeyValuePair<string, int>>();
            if (labels != null)
            {
                foreach (var label in labels)
                {
                    this.Labels.Add(label);
                }
            }
        }

        public List<KeyValuePair<string, int>> Labels { get; set; }

        /// <summary>
        /// The label checks run first, so a null list short-circuits before base.IsValid.
        /// </summary>
        public override bool IsValid => this.Labels != null && this.Labels.Any() && base.IsValid;
    }
}
