/*
 * Configures a conditional status-action step. It holds a rule list of tuples, each with a name,
 * an action, a value, a type and a logic item, plus optional math and extended expression lists
 * and an error-module-id flag. The branch indexes, title and prompt go to the conditional base.
 * Validity adds a rule-chain check to the base check.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Business.Interfaces.Configuration.Logical;
using Common.Business.Operations;
using static Common.Hardware.Configuration.VersionedConfiguration;

namespace Common.Business.Configuration.Logical
{
    /// <summary>
    /// Encapsulates the configuration of a StatusActionPrimitive.
    /// </summary>
    public class StatusActionConfiguration : ConditionalConfigurationBase, IStatusActionConfiguration
    {
        private static readonly Version Version = new Version(1, 2);

        /// <summary>
        /// Initializes a new instance of the <see cref="StatusActionConfiguration"/> class.
        /// </summary>
        public StatusActionConfiguration()
            : base(Version, OperationPrimitive.StatusAction)
        {
            this.Title = "Check Status";
            this.Prompt = "Status Change Rule";
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="StatusActionConfiguration"/> class.
        /// </summary>
        /// <param name="alias">The alias of the CheckStatus primitive.</param>
        /// <param name="index">The index of the CheckStatus primitive.</param>
        /// <param name="trueIndex">The true branch index of the CheckStatus primitive.</param>
        /// <param name="falseIndex">The false branch index of the CheckStatus primitive.</param>
        /// <param name="title">The title of the CheckStatus primitive.</param>
        /// <param name="prompt">The prompt of the CheckStatus primitive.</param>
        /// <param name="rule">The StatusChange rule of the CheckStatus primitive.</param>
        public StatusActionConfiguration(string alias, int index = 1, int trueIndex = -1, int falseIndex = -1, string title = null, string prompt = null,
            IList<Tuple<string, ActionItem, object, Type, LogicItem>> rule = null,
            IList<Tuple<string, string, MathOperation, object, Type>> expressions = null, IList<Tuple<string, string, ExtendedOperation, string, Type>> extendedExpressions = null,
             bool useErrorModuleId = true)
            : base(Version, OperationPrimitive.StatusAction, alias, index, trueIndex, falseIndex, title, prompt)
        {
            this.Title = "Check Status";
            this.Prompt = prompt;
            this.Rule = rule;
            this.Expressions = expressions;
            this.ExtendedExpressions = extendedExpressions;
            this.UseErrorModuleId = useErrorModuleId;
        }

        public IList<Tuple<string, ActionItem, object, Type, LogicItem>> Rule { get; set; }

        public IList<Tuple<string, string, MathOperation, object, Type>> Expressions { get; set; }

        public IList<Tuple<string, string, ExtendedOperation, string, Type>> ExtendedExpressions { get; set; }

        public bool UseErrorModuleId { get; set; }

        public override bool IsValid
        {
            get
            {
                // Stays false unless some complete rule selects a branch, so a null or empty rule
                // list is invalid.
                var isValidStatuses = false;
                if (this.Rule != null && this.Rule.Any())
                {
                    foreach (var rule in this.Rule)
                    {
                        // A rule that lacks a name, value or type is skipped, not rejected.
                        if (!string.IsNullOrEmpty(rule.Item1) && rule.Item3 != null && rule.Item4 != null)
                        {
                            // A single rule must itself select the true or false branch.
                            if (this.Rule.Count == 1)
                            {
                                if (rule.Item5 == LogicItem.SelectTrueBranch || rule.Item5 == LogicItem.SelectFalseBranch)
                                {
                                    isValidStatuses = true;
                                }
                            }
                            else
                            {
                                // Every rule before the last must join with AND or OR; otherwise
                                // the scan stops and the flag keeps its current value. Tuple
                                // equality compares by value, so an earlier rule equal to the last
                                // one counts as last. For example, [A AND, B SelectTrueBranch] is
                                // valid, while [A SelectTrueBranch, B AND] stops at A and is
                                // invalid.
                                if (!object.Equals(rule, this.Rule.Last()) && rule.Item5 != LogicItem.AND && rule.Item5 != LogicItem.OR)
                                {
                                    break;
                                }

                                if (rule.Item5 == LogicItem.SelectTrueBranch || rule.Item5 == LogicItem.SelectFalseBranch)
                                {
                                    isValidStatuses = true;
                                }
                            }
                        }
                    }
                }

                // Both the base conditional checks and the rule check must pass.
                return base.IsValid && isValidStatuses;
            }
        }

        /// <summary>
        /// The chain starts at 1.0, and each step resets one field: UseErrorModuleId to false, then
        /// Expressions to null, then ExtendedExpressions to null.
        /// </summary>
        protected override IEnumerable<ConfigMigration> GetMigrations()
        {
            return new[]
            {
                new ConfigMigration(new Version(1, 0), new Version(1, 1), () =>
                {
                    this.UseErrorModuleId = false;
                }),
                new ConfigMigration(new Version(1, 1), new Version(1, 2), () =>
                {
                    this.Expressions = null;
                }),
                new ConfigMigration(new Version(1, 2), new Version(1, 3), () =>
                {
                    this.ExtendedExpressions = null;
                })
			};
        }
    }
}
