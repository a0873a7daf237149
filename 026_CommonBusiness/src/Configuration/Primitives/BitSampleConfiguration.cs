using System;
using System.Collections.Generic;

using Common.Business.Configuration.Operation;
using Common.Business.Operations;
using Common.Hardware.Configuration;
using Common.Services;
using Common.Business.Interfaces.Configuration.Primitives;

namespace Common.Business.Configuration.Primitives
{
    /// <summary>
    /// The concrete class that implements the "BitSample Configuration Primitive" in the Crux Service Interface
    /// </summary>
    public sealed class BitSampleConfiguration : OperationConfiguration, IBitSampleConfiguration
    {
        /// <summary>
        /// Sample step of the self-test. It has no Rule checks of its own.
        /// </summary>
        private static readonly Version Version = new Version(1, 0);

        /// <summary>
        /// Creates a default configuration object
        /// </summary>
        public BitSampleConfiguration() : base(Version, OperationPrimitive.BitSample.ToString(), 1, -1) 
        { 
            Primitive = OperationPrimitive.BitSample;
            UseStepIdIndex = false;
        }

        /// <summary>
        /// Creates a configuration object for the primitive
        /// </summary>
        /// <param name="alias">The name of the primitive</param>
        /// <param name="index">The current operation index</param>
        /// <param name="nextOperationIndex">The next operation index</param>
        /// <param name="rule">A collection of the rules for the element, description, type, and unit</param>
        /// <param name="expressions">A collection of expressions of name, operand1, operator, value, type, unit </param>
        /// <param name="extendedExpressions">A collection of extended operations of name, ExtendedOperation, Foreach value, type, unit</param>
        /// <param name="useStepIdIndex">The option to use current step id or the global step StepIdIndex Counter  </param>
        public BitSampleConfiguration(string alias, int index, int nextOperationIndex, IList<Tuple<string, Type, Units>> rule = null,
                                  IList<Tuple<string, string, MathOperation, object, Type, Units>> expressions = null,
                                  IList<Tuple<string, string, ExtendedOperation, string, Type, Units>> extendedExpressions = null,
                                  bool useStepIdIndex = false)
            : base(Version, alias, index, nextOperationIndex)
        {
            Primitive = OperationPrimitive.BitSample;
            Rule = rule;
            Expressions = expressions;
            ExtendedExpressions = extendedExpressions;
            UseStepIdIndex = useStepIdIndex;
        }

        /// <summary>
        /// A collection of the rules for the element, description, type, and unit
        /// </summary>
        public IList<Tuple<string, Type, Units>> Rule { get; set; }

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
        /// Null or empty Rule and expression lists are accepted. Only the base checks apply.
        /// </summary>
        public override bool IsValid => base.IsValid;
    }
}
