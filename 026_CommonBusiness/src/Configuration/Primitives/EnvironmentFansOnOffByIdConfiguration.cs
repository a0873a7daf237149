/*
 * Carries the settings for switching one fan, chosen by FanId, with a control state and a duty
 * cycle. Both constructors pass version 1.0 to the OperationConfiguration base. The parameterless
 * one uses the primitive's enum name as alias, index 1, next index -1, state Start, fan 0 and duty
 * cycle 0.
 */
using System;
using Common.Business.Configuration.Operation;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Operations;
using Common.Hardware;
using Common.Hardware.Configuration;

namespace Common.Business.Configuration.Primitives
{
    public sealed class EnvironmentFansOnOffByIdConfiguration : OperationConfiguration, IEnvironmentFansOnOffByIdConfiguration
    {
        private static readonly Version Version = new Version(1, 0);

        public EnvironmentFansOnOffByIdConfiguration()
            : base(Version, OperationPrimitive.EnvironmentFansOnOffById.ToString(), 1, -1)
        {
            this.Primitive = OperationPrimitive.EnvironmentFansOnOffById;
            this.State = EnvironmentControlState.Start;
            this.FanId = 0;
            this.DutyCycle = 0;
        }

        /// <summary>
        /// Stores the values as given, with no range check on fanId or dutyCycle; IsValid is not
        /// overridden, so only the base rules apply.
        /// </summary>
        public EnvironmentFansOnOffByIdConfiguration(string alias, int index, int nextOperationIndex, EnvironmentControlState state, int fanId, int dutyCycle)
            : base(Version, alias, index, nextOperationIndex)
        {
            this.Primitive = OperationPrimitive.EnvironmentFansOnOffById;
            this.State = state;
            this.FanId = fanId;
            this.DutyCycle = dutyCycle;
        }

        public EnvironmentControlState State { get; set; }

        public int FanId { get; set; }

        public int DutyCycle { get; set; }
    }
}
