using System;
using System.Collections.Generic;
using System.Linq;

using Common.Business.Configuration.Operation;
using Common.Business.Enums.BIT;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Operations;
using Common.Hardware.Configuration;
using Common.Services;

namespace Common.Business.Configuration.Primitives
{
    /// <summary>
    /// The concrete class that implements the "Bit Configuration Primitive" in the Crux Service Interface
    /// </summary>
    public sealed class BitConfiguration : OperationConfiguration, IBitConfiguration
    {
        /// <summary>
        /// Rule-based self-test step. Its validity depends on BitLogic and on the Rule list.
        /// </summary>
        private static readonly Version Version = new Version(1, 0);

        /// <summary>
        /// Creates a default configuration object
        /// </summary>
        public BitConfiguration() : base(Version, OperationPrimitive.Bit.ToString(), 1, -1)
        {
            Primitive = OperationPrimitive.Bit;
            UseStepIdIndex = false;
            BitLogic = BitLogicTypes.TestStatusElements;
            FailureReason = String.Empty;
            AbortBitIfFail = false;
        }

        /// <summary>
        /// Creates a configuration object for the primitive
        /// </summary>
        /// <param name="alias">The name of the primitive</param>
        /// <param name="index">The current operation index</param>
        /// <param name="nextOperationIndex">The next operation index</param>
        /// <param name="rule">A collection of the rules for the element, description,  operand1, type, unit and logic</param>
        /// <param name="expressions">A collection of expressions of name, operand1, operator, value, type, unit</param>
        /// <param name="extendedExpressions">A collection of extended operations of name, ExtendedOperation, Foreach value, type, unit</param>
        /// <param name="useStepIdIndex">The option to use current step id or the global step StepIdIndex Counter  </param>
        /// <param name="bitLogic">The option to select the exit point as pass=true or pass=false after extended operation.  </param>
        /// <param name="failureReason">The failure reason string that should be passed as a result of just executed BIT.</param>
        /// <param name="abortBitIfFail">The flag that indicates whether to abort the executing BIT if an error occured.</param>
        public BitConfiguration(string alias, int index, int nextOperationIndex, 
            IList<Tuple<string, ActionItem, object, Type, Units, LogicItem>> rule = null, 
            IList<Tuple<string, string, MathOperation, object, Type, Units>> expressions = null,
            IList<Tuple<string, string, ExtendedOperation, string, Type, Units>> extendedExpressions = null,
            bool useStepIdIndex = false, BitLogicTypes bitLogic = BitLogicTypes.TestStatusElements,
            string failureReason = "", bool abortBitIfFail = false) 
            : base(Version, alias, index, nextOperationIndex)
        {
            Primitive = OperationPrimitive.Bit;
            Rule = rule;
            Expressions = expressions;
            ExtendedExpressions = extendedExpressions;
            UseStepIdIndex = useStepIdIndex;
            BitLogic = bitLogic;
            FailureReason = failureReason;
            AbortBitIfFail = abortBitIfFail;
        }

        /// <summary>
        /// A collection of the rules for the element, description,  operand1, type, unit and logic
        /// </summary>
        public IList<Tuple<string, ActionItem, object, Type, Units, LogicItem>> Rule { get; set; }

        /// <summary>
        /// A collection of expressions of name, operand1, operator, value, type, unit
        /// </summary>
        public IList<Tuple<string, string, MathOperation, object, Type, Units>> Expressions { get; set; }

        /// <summary>
        /// A collection of extended operations of name, ExtendedOperation, Foreach value, type, unit
        /// </summary>
        public IList<Tuple<string, string, ExtendedOperation, string, Type, Units>> ExtendedExpressions { get; set; }

        /// <summary>
        /// Use current step is or global counter
        /// </summary>
        public bool UseStepIdIndex { get; set; }

        /// <summary>
        /// Indicate how executed BIT status test should be indicated
        /// </summary>
        public BitLogicTypes BitLogic { get; set; }

        /// <summary>
        /// This property defines a failure reason string that should appear in the result of executed BIT.
        /// </summary>
        public string FailureReason { get; set; }

        /// <summary>
        /// This property defines whether BIT should be aborted if an error occured.
        /// </summary>
        public bool AbortBitIfFail { get; set; }

        /// <summary>
        /// Only TestStatusElements needs a well-formed Rule. Every other BitLogic defers to the
        /// base check.
        /// </summary>
        public override bool IsValid
        {
            get
            {
                if (BitLogic == BitLogicTypes.TestStatusElements)
                {
                    var hasCorrectRule = false;
                    // A null or empty Rule leaves hasCorrectRule false, so the configuration is
                    // invalid.
                    if (Rule != null && Rule.Any())
                        foreach (var item in Rule)
                        {
                            // Rules without a name, operand or type are skipped. They count
                            // neither for nor against validity.
                            if (!String.IsNullOrEmpty(item.Item1) && item.Item3 != null && item.Item4 != null)
                            {
                                // A single rule is valid only if its logic is NOTSET or
                                // SelectFalseBranch.
                                if (Rule.Count == 1)
                                {
                                    if (item.Item6 == LogicItem.NOTSET || item.Item6 == LogicItem.SelectFalseBranch)
                                    {
                                        hasCorrectRule = true;
                                    }
                                }
                                else
                                {
                                    // Equals compares tuples by value. So a rule identical to the
                                    // last one is also treated as the last rule.
                                    if (!Equals(item, Rule.Last()))
                                    {
                                        // A rule before the last must chain with AND or OR. Any
                                        // other logic stops the scan and keeps the result found so
                                        // far.
                                        if (item.Item6 != LogicItem.AND && item.Item6 != LogicItem.OR)
                                        {
                                            break;
                                        }

                                        // This branch can never be true here, because the check
                                        // above only lets AND and OR through.
                                        if (item.Item6 == LogicItem.NOTSET || item.Item6 == LogicItem.SelectFalseBranch)
                                        {
                                            hasCorrectRule = true;
                                        }

                                        continue;
                                    }

                                    // Example: [A AND, B OR, C NOTSET] is valid, while [A AND, B
                                    // AND] is not, because the last rule must end the chain.
                                    if (item.Item6 == LogicItem.NOTSET || item.Item6 == LogicItem.SelectFalseBranch)
                                    {
                                        hasCorrectRule = true;
                                    }
                                }
                            }
                        }

                    if (!hasCorrectRule) return false;
                }

                return base.IsValid;
            }
        }
    }
}
