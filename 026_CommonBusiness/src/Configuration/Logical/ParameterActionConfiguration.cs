/*
 * Defines a conditional step that evaluates a Rule, a chain of tuples of parameter id, action,
 * operand and logic item, plus a BypassCache flag. IsValid checks the shape of the chain before
 * the base index rules. The class reports version 0.1 and lists no migrations.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Common.Business.Configuration.Logical
{
    using Common.Business.Interfaces.Configuration.Logical;
    using Common.Business.Operations;
    using static Common.Hardware.Configuration.VersionedConfiguration;
    using Common.Services;

    public class ParameterActionConfiguration : ConditionalConfigurationBase, IParameterActionConfiguration
    {
        #region Fields

        private static readonly Version Version = new Version(0, 1);

        #endregion

        #region Constructors and Destructors

        public ParameterActionConfiguration()
            : base(Version, OperationPrimitive.ParameterAction)
        {
            this.Title = "Check Parameter";
            this.Prompt = "Parameter Value Rule";
        }

        public ParameterActionConfiguration(string alias, int index = 1, int trueIndex = -1, int falseIndex = -1, string title = null, string prompt = null, IList<Tuple<ParameterIDs, ActionItem, Object, LogicItem>> rule = null, bool bypassCache = false)
            : base(Version, OperationPrimitive.ParameterAction, alias, index, trueIndex, falseIndex, title, prompt)
        {
            // The title is fixed whatever title is passed, while prompt keeps the caller's value.
            this.Title = "Check Parameter";
            this.Prompt = prompt;
            this.Rule = rule;
            this.BypassCache = bypassCache;
        }

        #endregion

        #region Public Properties

        public IList<Tuple<ParameterIDs, ActionItem, Object, LogicItem>> Rule { get; set; }

        public bool BypassCache { get; set; }

        public override bool IsValid
        {
            get
            {
                // A null or empty rule is invalid before any index is examined.
                if (this.Rule == null || !this.Rule.Any())
                {
                    return false;
                }

                foreach (var tuple in this.Rule)
                {
                    // Each entry needs a parameter other than NOT_SET and a non-null operand.
                    if (tuple.Item1 == ParameterIDs.NOT_SET || tuple.Item3 == null)
                    {
                        return false;
                    }

                    // The final entry must close the chain with EvaluateBranches or
                    // SelectFalseBranch. Example: AND, OR, EvaluateBranches passes, while AND,
                    // EvaluateBranches, OR fails at the second entry.
                    if (tuple == this.Rule.Last())
                    {
                        if (tuple.Item4 != LogicItem.EvaluateBranches && tuple.Item4 != LogicItem.SelectFalseBranch)
                        {
                            return false;
                        }
                    }
                    else
                    {
                        // Each entry before the last must link to the next one with AND or OR.
                        if (tuple.Item4 != LogicItem.AND && tuple.Item4 != LogicItem.OR)
                        {
                            return false;
                        }
                    }
                }

                // Reached only when every entry passes, after which the base checks the index and
                // branch targets.
                return base.IsValid;
            }
        }

        #endregion

        #region Methods

        protected override IEnumerable<ConfigMigration> GetMigrations()
        {
            // An empty array means this configuration defines no migration steps.
            return new ConfigMigration[0];
        }

        #endregion
    }
}
