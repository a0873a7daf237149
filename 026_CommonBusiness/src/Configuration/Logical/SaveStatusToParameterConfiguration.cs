/*
 * Holds the entry list for a save-status-to-parameter step. Each entry is a tuple of a parameter
 * id, a math operation, a value object and two booleans. The step is valid only when the index
 * rules hold and the list has at least one entry.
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
    public sealed class SaveStatusToParameterConfiguration : Operation.OperationConfiguration, ISaveStatusToParameterConfiguration
    {
        private static readonly Version Version = new Version(1, 0);

        /// <summary>
        /// ParameterList stays null here, so IsValid is false until a list is assigned.
        /// </summary>
        public SaveStatusToParameterConfiguration()
            : base(Version, OperationPrimitive.SaveStatusToParameter.ToString())
        {
            this.Primitive = OperationPrimitive.SaveStatusToParameter;
        }

        public SaveStatusToParameterConfiguration(
            string alias,
            int index,
            int nextOperationIndex,
            IList<Tuple<ParameterIDs, MathOperation, object, bool, bool>> parameterList)
            : base(Version, alias, index, nextOperationIndex)
        {
            // The list reference is stored as given, not copied.
            this.Primitive = OperationPrimitive.SaveStatusToParameter;
            this.ParameterList = parameterList;
        }

        /// <summary>
        /// Requires a non-empty list, unlike the set-parameter and update-from-parameter checks,
        /// which accept an empty one.
        /// </summary>
        public override bool IsValid => this.Index > 0 &&
                                        this.NextOperationIndex >= -1 &&
                                        this.Index != this.NextOperationIndex &&
                                        this.ParameterList != null && this.ParameterList.Any();

        public IList<Tuple<ParameterIDs, MathOperation, object, bool, bool>> ParameterList { get; set; }
    }
}
