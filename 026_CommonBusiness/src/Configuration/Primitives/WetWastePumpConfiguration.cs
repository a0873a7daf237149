/*
 * Operation configuration for the WetWastePump primitive, holding pump state, speed, a duty-cycle
 * flag, a pump id and two timeouts. The parameterless constructor fills fixed defaults and uses
 * the primitive name as alias; the other constructor takes every value from the caller. It
 * overrides neither IsValid nor GetMigrations, so the base index check and the single 0.0 to 1.0
 * step apply.
 */
using System;
using Common.Business.Configuration.Operation;
using Common.Business.Interfaces.Configuration.Operation;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Interfaces.Operations;
using Common.Business.Operations;

namespace Common.Business.Configuration.Primitives
{
    public sealed class WetWastePumpConfiguration : OperationConfiguration, IWetWastePumpConfiguration
    {
        private static readonly Version Version = new(1, 0);

        public WetWastePumpConfiguration()
            : base(Version, OperationPrimitive.WetWastePump.ToString(), 1, -1)
        {
            Primitive = OperationPrimitive.WetWastePump;
            WetWastePumpState = WetWastePumpState.On;
            WetWasteSpeed = WetWastePumpSpeed.NormalSpeed;
            EnableDutyCycle = true;
            // 100000 ms is 100 seconds.
            Timeout = TimeSpan.FromMilliseconds(100000);
            WetWastePumpId = WetWastePumpId.RollerPump;
            // Zero by default; the full constructor lets a caller set any duration.
            PumpTimeout = TimeSpan.FromMilliseconds(0);
        }

        /// <summary>
        /// Sets no defaults: every pump field comes from the arguments, while X, Y and
        /// ConnectionConfigurations keep their default values.
        /// </summary>
        public WetWastePumpConfiguration(string alias, int index, int nextIndex, WetWastePumpState onOff, WetWastePumpSpeed speed, bool enableDutyCycle, TimeSpan timeout, WetWastePumpId pumpId, TimeSpan pumpTimeout)
            : base(Version, alias, index, nextIndex)
        {
            Primitive = OperationPrimitive.WetWastePump;
            WetWastePumpState = onOff;
            WetWasteSpeed = speed;
            EnableDutyCycle = enableDutyCycle;
            Timeout = timeout;
            WetWastePumpId = pumpId;
            PumpTimeout = pumpTimeout;
        }

        public WetWastePumpState WetWastePumpState { get; set; }
        public WetWastePumpSpeed WetWasteSpeed { get; set; }
        public bool EnableDutyCycle { get; set; }
        public WetWastePumpId WetWastePumpId { get; set; }
        public TimeSpan Timeout { get; set; }
        public TimeSpan PumpTimeout { get; set; }
    }
}
