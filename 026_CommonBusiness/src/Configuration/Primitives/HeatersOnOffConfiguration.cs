/*
 * Configures the HeatersOnOff primitive with a heater state and two setpoint integers, for the
 * block and the preheater. Both constructors pass version 1.0 to the base.
 */
using System;
using Common.Business.Configuration.Operation;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Operations;
using Common.Hardware;

namespace Common.Business.Configuration.Primitives
{
    public sealed class HeatersOnOffConfiguration : OperationConfiguration, IHeatersOnOffConfiguration
    {
        private static readonly Version Version = new Version(1, 0);

        public HeatersOnOffConfiguration()
            : base(Version, OperationPrimitive.HeatersOnOff.ToString(), 1, -1)
        {
            // State keeps its enum default here, and both setpoints stay 0.
            this.Primitive = OperationPrimitive.HeatersOnOff;
        }

        /// <summary>
        /// The preheaterSetpointMillidegC argument is stored in PreheatSetpointMillidegC; neither
        /// setpoint is checked against a range.
        /// </summary>
        public HeatersOnOffConfiguration(string alias, int index, int nextIndex, HeaterState state, int blockSetpointMillidegC,
            int preheaterSetpointMillidegC) : base(Version, alias, index, nextIndex)

        {
            this.Primitive = OperationPrimitive.HeatersOnOff;
            State = state;
            BlockSetpointMillidegC = blockSetpointMillidegC;
            PreheatSetpointMillidegC = preheaterSetpointMillidegC;
        }

        public HeaterState State { get; set; }

        public int BlockSetpointMillidegC { get; set; }

        public int PreheatSetpointMillidegC { get; set; }
    }
}
