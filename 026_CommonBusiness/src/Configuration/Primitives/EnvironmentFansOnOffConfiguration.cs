/*
 * Holds the same settings as the by-id fan configuration, but it targets a Zone rather than a
 * single fan. Both constructors pass version 1.0 to the OperationConfiguration base. The
 * parameterless one gives alias "EnvironmentFansOnOff", index 1, next index -1, state Start, zone
 * 0 and duty cycle 0.
 */
using System;
using Common.Business.Configuration.Operation;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Operations;
using Common.Hardware;
using Common.Hardware.Configuration;

namespace Common.Business.Configuration.Primitives
{
    public sealed class EnvironmentFansOnOffConfiguration : OperationConfiguration, IEnvironmentFansOnOffConfiguration
    {
        private static readonly Version Version = new Version(1, 0);

        public EnvironmentFansOnOffConfiguration()
            : base(Version, OperationPrimitive.EnvironmentFansOnOff.ToString(), 1, -1)
        {
            this.Primitive = OperationPrimitive.EnvironmentFansOnOff;
            this.State = EnvironmentControlState.Start;
            this.Zone = 0;
            this.DutyCycle = 0;
        }

        /// <summary>
        /// Copies zone and dutyCycle as given; nothing here limits their range.
        /// </summary>
        public EnvironmentFansOnOffConfiguration(string alias, int index, int nextIndex, EnvironmentControlState state, int zone, int dutyCycle)
            : base(Version, alias, index, nextIndex)
        {
            this.Primitive = OperationPrimitive.EnvironmentFansOnOff;
            this.State = state;
            this.Zone = zone;
            this.DutyCycle = dutyCycle;
        }

        public EnvironmentControlState State { get; set; }

        public int Zone { get; set; }

        public int DutyCycle { get; set; }
    }
}
