/*
 * Holds the settings of a BofaEnable operation step: one on/off flag, with the alias and the
 * current and next operation indexes passed on to the base configuration constructor. Both
 * constructors fix Primitive to BofaEnable, so only the flag varies.
 */
using System;
using Common.Business.Configuration.Operation;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Operations;
using Common.Hardware.Configuration;
using Common.Business.Interfaces.Operations;

namespace Common.Business.Configuration.Primitives
{
    public sealed class BofaEnableConfiguration : OperationConfiguration, IBofaEnableConfiguration, IBofaEnable
    {
        private static readonly Version Version = new Version(1, 0);

        /// <summary>
        /// The default step uses the primitive's own name as alias, index 1 and next index -1, and
        /// starts with the flag off.
        /// </summary>
        public BofaEnableConfiguration() : base(Version, OperationPrimitive.BofaEnable.ToString(), 1, -1)
        {
            Primitive = OperationPrimitive.BofaEnable;
            IsBofaEnable = false;
        }

        public BofaEnableConfiguration(string alias, int index, int nextOperationIndex, bool isBofaEnable)
            : base(Version, alias, index, nextOperationIndex)
        {
            Primitive = OperationPrimitive.BofaEnable;
            IsBofaEnable = isBofaEnable;
        }

        /// <summary>
        /// This property defines is bofa enable or disabled  
        /// </summary>
        public bool IsBofaEnable { get; set; }
    }
}
