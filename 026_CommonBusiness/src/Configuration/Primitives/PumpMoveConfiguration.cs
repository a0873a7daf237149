/*
 * Holds the settings for a pump-move operation step: a pump number, a step count and a timeout, on
 * top of the version, alias and indexes kept by OperationConfiguration.
 */
using System;
using Common.Business.Configuration.Operation;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Operations;
using static Common.Hardware.Configuration.VersionedConfiguration;

namespace Common.Business.Configuration.Primitives
{
    public sealed class PumpMoveConfiguration : OperationConfiguration, IPumpMoveConfiguration
    {
        /// <summary>
        /// Static and shared by every instance; both constructors pass it to the base as the
        /// settings version.
        /// </summary>
        private static readonly Version Version = new (1, 0);

        /// <summary>
        /// With no arguments, the primitive's name serves as the alias, with index 1 and next index
        /// -1; Pump, Steps and Timeout stay at 0 and TimeSpan.Zero.
        /// </summary>
        public PumpMoveConfiguration() : base(Version, OperationPrimitive.PumpMove.ToString(), 1, -1)
        {
            Primitive = OperationPrimitive.PumpMove;
        }

        public PumpMoveConfiguration(string @alias, int index, int nextIndex, int pump, int steps, TimeSpan timeout) : base(Version, alias, index, nextIndex)
        {
            Primitive = OperationPrimitive.PumpMove;
            Pump = pump;
            Steps = steps;
            Timeout = timeout;
        }

        public int Pump { get; set; }

        public int Steps { get; set; }

        public TimeSpan Timeout { get; set; }
    }
}
