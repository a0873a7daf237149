/*
 * Configures the HeatersOnMaxTemp primitive, which carries nothing beyond the common alias, index
 * and next index. Both constructors pass version 1.0 to the base.
 */
using System;
using Common.Business.Configuration.Operation;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Operations;

namespace Common.Business.Configuration.Primitives
{
    public sealed class HeatersOnMaxTempConfiguration : OperationConfiguration, IHeatersOnMaxTempConfiguration
    {
        private static readonly Version Version = new Version(1, 0);

        public HeatersOnMaxTempConfiguration()
            : base(Version, OperationPrimitive.HeatersOnMaxTemp.ToString(), 1, -1)
        {
            this.Primitive = OperationPrimitive.HeatersOnMaxTemp;

        }

        /// <summary>
        /// Only the alias and the indices vary between instances; the primitive is fixed.
        /// </summary>
        public HeatersOnMaxTempConfiguration(string alias, int index, int nextOperationIndex)
            : base(Version, alias, index, nextOperationIndex)
        {
            this.Primitive = OperationPrimitive.HeatersOnMaxTemp;
        }
    }
}
