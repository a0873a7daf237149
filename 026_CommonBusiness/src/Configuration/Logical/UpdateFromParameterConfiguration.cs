/*
 * Configures an update-from-parameter step whose PropertyMap pairs two strings with a parameter
 * id. The step is valid when the index rules pass and the map is not null, even if it is empty.
 */
using System;
using System.Collections.Generic;
using Common.Business.Interfaces.Configuration.Logical;
using Common.Business.Operations;
using Common.Services;

namespace Common.Business.Configuration.Logical
{
    public sealed class UpdateFromParameterConfiguration : Operation.OperationConfiguration, IUpdateFromParameterConfiguration
    {
        private static readonly Version Version = new Version(1, 0);

        /// <summary>
        /// PropertyMap stays null here, so IsValid is false until a map is assigned.
        /// </summary>
        public UpdateFromParameterConfiguration()
            : base(Version, OperationPrimitive.UpdateFromParameter.ToString())
        {
            this.Primitive = OperationPrimitive.UpdateFromParameter;
        }

        public UpdateFromParameterConfiguration(
            string alias,
            int index,
            int nextOperationIndex,
            IList<Tuple<string, string, ParameterIDs>> propertyMap)
            : base(Version, alias, index, nextOperationIndex)
        {
            this.Primitive = OperationPrimitive.UpdateFromParameter;
            // The map reference is stored as given, not copied.
            this.PropertyMap = propertyMap;
        }

        public override bool IsValid => this.Index > 0 && this.NextOperationIndex >= -1 && this.Index != this.NextOperationIndex && this.PropertyMap != null;

        public IList<Tuple<string, string, ParameterIDs>> PropertyMap { get; set; }
    }
}
