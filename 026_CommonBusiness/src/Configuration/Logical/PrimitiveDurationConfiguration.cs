/*
 * Defines a conditional step that holds a maximum duration and a list of primitives, each paired
 * with a string, plus true and false branch targets. The parameterless constructor sets the
 * maximum to 30 minutes and leaves the list null. IsValid is inherited, so neither the list nor
 * the duration is checked.
 */
using System;
using System.Collections.Generic;

namespace Common.Business.Configuration.Logical
{
    using Common.Business.Interfaces.Configuration.Logical;
    using Common.Business.Operations;

    public sealed class PrimitiveDurationConfiguration : ConditionalConfigurationBase, IPrimitiveDurationConfiguration
    {
        #region StaticFields

        private static readonly Version Version = new Version(1, 0);

        #endregion

        #region Constructors and Destructors

        public PrimitiveDurationConfiguration() : base(Version, OperationPrimitive.PrimitiveDuration)
        {
            this.Index = 1;
            this.OkOperationIndex = -1;
            this.NotOkOperationIndex = -1;
            this.Title = "Primitive Duration";
            this.Prompt = "";
            this.MaximumDuration = TimeSpan.FromMinutes(30);
        }

        /// <summary>
        /// trueOperationIndex becomes OkOperationIndex and falseOperationIndex becomes
        /// NotOkOperationIndex. The empty title and prompt passed to the base are what the step
        /// keeps.
        /// </summary>
        public PrimitiveDurationConfiguration(string alias, int index, int trueOperationIndex, int falseOperationIndex, TimeSpan maximumDuration, IList<Tuple<OperationPrimitive, string>> primitives)
            : base(Version, OperationPrimitive.PrimitiveDuration, alias, index, trueOperationIndex, falseOperationIndex, "", "")
        {
            this.MaximumDuration = maximumDuration;
            this.Primitives = primitives;
        }

        #endregion

        #region Public Properties

        public TimeSpan MaximumDuration { get; set; }

        public IList<Tuple<OperationPrimitive, string>> Primitives { get; set; }
        #endregion
    }
}
