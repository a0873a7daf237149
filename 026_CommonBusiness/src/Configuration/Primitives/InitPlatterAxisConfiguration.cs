/*
 * Configures the InitPlatterAxis primitive through InitAxisPrimitiveConfiguration, at schema
 * version 1.0.
 */
using System;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Operations;

namespace Common.Business.Configuration.Primitives
{
    public sealed class InitPlatterAxisConfiguration : InitAxisPrimitiveConfiguration, IInitPlatterAxisConfiguration
    {
        private static readonly Version Version = new Version(1, 0);

        /// <summary>
        /// The zero timeout makes this default instance fail IsValid until Timeout is given a
        /// non-zero value.
        /// </summary>
        public InitPlatterAxisConfiguration()
            : base(Version, OperationPrimitive.InitPlatterAxis, OperationPrimitive.InitPlatterAxis.ToString(), 1, -1, TimeSpan.Zero)
        {
        }

        public InitPlatterAxisConfiguration(string alias, int id, int nextOperationId, TimeSpan timeout)
            : base(Version, OperationPrimitive.InitPlatterAxis, alias, id, nextOperationId, timeout)
        {
        }
    }
}
