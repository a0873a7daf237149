/*
 * Configures the InitPrintheadAxis primitive through InitAxisPrimitiveConfiguration, at schema
 * version 1.0.
 */
using System;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Operations;

namespace Common.Business.Configuration.Primitives
{
    public sealed class InitPrintheadAxisConfiguration : InitAxisPrimitiveConfiguration, IInitPrintheadAxisConfiguration
    {
        private static readonly Version Version = new Version(1, 0);

        /// <summary>
        /// It passes TimeSpan.Zero as the timeout, so the base IsValid reports false until Timeout
        /// is changed.
        /// </summary>
        public InitPrintheadAxisConfiguration()
            : base(Version, OperationPrimitive.InitPrintheadAxis, OperationPrimitive.InitPrintheadAxis.ToString(), 1, -1, TimeSpan.Zero)
        {
        }

        public InitPrintheadAxisConfiguration(string alias, int id, int nextOperationId, TimeSpan timeout)
            : base(Version, OperationPrimitive.InitPrintheadAxis, alias, id, nextOperationId, timeout)
        {
        }
    }
}
