/*
 * Marks an operation step as a mainboard reset. Beyond the primitive, version 1.0 and what
 * OperationConfiguration stores, it holds no settings and adds no validation.
 */
using System;
using Common.Business.Configuration.Operation;
using Common.Business.Configuration.Primitives.Subsystems;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Operations;
using static Common.Hardware.Configuration.VersionedConfiguration;

namespace Common.Business.Configuration.Primitives
{
    public sealed class ResetMainboardConfiguration : OperationConfiguration, IResetMainboardConfiguration
    {
        private static readonly Version Version = new (1, 0);

        public ResetMainboardConfiguration() : base(Version, OperationPrimitive.ResetMainboard.ToString(), 1, -1)
        {
            Primitive = OperationPrimitive.ResetMainboard;
        }

        /// <summary>
        /// Differs from the parameterless form only in taking the alias and both indexes from the
        /// caller.
        /// </summary>
        public ResetMainboardConfiguration(string alias, int index, int nextOperationIndex) : base(
            Version, alias, index, nextOperationIndex)
        {
            Primitive = OperationPrimitive.ResetMainboard;
        }
    }
}
