using System;
using System.Collections.Generic;
using Common.Business.Configuration.Operation;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Operations;
using Common.Hardware.Configuration;
using Common.Business.Interfaces.Operations;

namespace Common.Business.Configuration.Primitives
{
    /// <summary>
    /// The concrete class that implements the "Air Blast Configuration Primitive" in the Crux Service Interface
    /// </summary>
    public sealed class AirBlastConfiguration : OperationConfiguration, IAirBlastConfiguration, IAirBlast
    {
        /// <summary>
        /// Raising this version needs a matching migration from the previous version, or older
        /// saved files cannot reach it.
        /// </summary>
        private static readonly Version Version = new Version(1, 3);

        /// <summary>
        /// Creates a default configuration object
        /// </summary>
        public AirBlastConfiguration() : base(Version, OperationPrimitive.AirBlast.ToString(), 1, -1)
        {        
            Primitive = OperationPrimitive.AirBlast;
        }

        /// <summary>
        /// Creates a configuration object for the primitive
        /// </summary>
	    /// <param name="alias">The name of the primitive</param>
        /// <param name="index">The current operation index</param>
	    /// <param name="nextIndex">The next operation index</param>
	    /// <param name="pressureMilliPsi">The target pressure for the adjustable vacuum regulator (Set to zero to disable the vacuum)</param>
	    /// <param name="buildSpeed">The ramp speed to the target pressure</param>
	    /// <param name="buildTimeout">The timeout of the air blast in building mode</param>
	    /// <param name="purgeTime">The amount of time in seconds to purge the vacuum with positive pressure before entering recovery mode</param>
	    /// <param name="purgeSpeed">The ramp speed to the atmosphere pressure</param>
	    /// <param name="recoverSpeed">The ramp speed to believe the transport belt (negative is on the other side of the belt, positive is near the platen)</param>
	    /// <param name="timeout">The timeout of the air blast in recovery mode</param>
            /// <param name="block2AtmosTimeoutMs">Maximum allowed time from reaching Block2 until the atmos sensor signal is detected. Zero means disabled</param>
            /// <param name="airBlastRecoverMilliPsi">Pressure to achive in normal mode. If zero motion error is ignored</param>
            /// <param name="airBlastRecover2SwitchTimeoutMs">Timeout for reaching the recover2Switch</param>
        public AirBlastConfiguration(string alias, int index, int nextIndex, int pressureMilliPsi,
                                        int buildSpeed, TimeSpan buildTimeout, TimeSpan purgeTime, int purgeSpeed,
                                        int recoverSpeed, TimeSpan timeout,
                                        uint block2AtmosTimeoutMs = 1000, uint airBlastRecoverMilliPsi = 1500, uint airBlastRecover2SwitchTimeoutMs = 100)
            : base(Version, alias, index, nextIndex)
        {
            // The base constructor does not set Primitive, so every constructor here sets it.
            Primitive = OperationPrimitive.AirBlast;
            PressureMilliPsi = pressureMilliPsi;
            BuildSpeed = buildSpeed;
            BuildTimeout = buildTimeout;
            PurgeTime = purgeTime;
            PurgeSpeed = purgeSpeed;
            RecoverSpeed = recoverSpeed;
            Timeout = timeout;
            Block2AtmosTimeoutMs = block2AtmosTimeoutMs;
            AirBlastRecoverMilliPsi = airBlastRecoverMilliPsi;
            AirBlastRecover2SwitchTimeoutMs = airBlastRecover2SwitchTimeoutMs;
        }

        /// <summary>
        /// From 1.0 to 1.1 nothing is filled in. Files older than 1.2 get a 90 second Timeout.
        /// Files older than 1.3 get the same three defaults as the optional constructor arguments:
        /// 1000 ms, 1500 milli psi and 100 ms.
        /// </summary>
        protected override IEnumerable<ConfigMigration> GetMigrations()
        {
            return new[]
            {
                new ConfigMigration(new Version(0, 0), new Version(1, 0), () => { }),
                new ConfigMigration(new Version(1, 0), new Version(1, 1), () => { }),
                new ConfigMigration(new Version(1, 1), new Version(1, 2), () => Timeout = TimeSpan.FromMilliseconds(90000)),
                new ConfigMigration(new Version(1, 2), new Version(1, 3),
                    () =>
                    {
                        // Keep these equal to the constructor defaults, so migrated and newly
                        // built objects agree.
                        Block2AtmosTimeoutMs = 1000;
                        AirBlastRecoverMilliPsi = 1500;
                        AirBlastRecover2SwitchTimeoutMs = 100;
                    })
            };
        }

        /// <summary>
        /// This property will be used to get or set the target pressure for the adjustable vacuum regulator
        /// </summary>
        public int PressureMilliPsi { get; set; }
        /// <summary>
        /// This property will be used to get or set the ramp speed to the target pressure
        /// </summary>
        public int BuildSpeed { get; set; }
        /// <summary>
        /// This property will be used to get or set the timeout of the air blast in building mode
        /// </summary>
        public TimeSpan BuildTimeout { get; set; }
        /// <summary>
        /// This property will be used to get or set the time to purge the vacuum with positive pressure before entering recovery mode
        /// </summary>
        public TimeSpan PurgeTime { get; set; }
        /// <summary>
        /// This property will be used to get or set the ramp speed to the atmosphere pressure
        /// </summary>
        public int PurgeSpeed { get; set; }
        /// <summary>
        /// This property will be used to get or set the ramp speed to believe the transport belt (negative is on the other side of the belt, positive is near the platen)
        /// </summary>
        public int RecoverSpeed { get; set; }
        /// <summary>
        /// This property will be used to get or set the timeout of the air blast in recovery mode
        /// </summary>
        public TimeSpan Timeout { get; set; }

        /// <summary>
        /// This property will be used to get or set the timeout in ms from reching block2 position until the atmos sensor shows atmos pressure
        /// zero = disabled.
        /// </summary>
        public uint Block2AtmosTimeoutMs { get; set; }

        /// <summary>
        /// This property will be used to get or set the pressure in milli psi at which to start normal mode.
        /// If zero then Motion error detection is skipped.
        /// </summary>
        public uint AirBlastRecoverMilliPsi { get; set; }

        /// <summary>
        /// This property will be used to get or set the timeout in ms for reaching the recover2 switch
        /// </summary>
        public uint AirBlastRecover2SwitchTimeoutMs { get; set; }

        /// <summary>
        /// PurgeSpeed and PressureMilliPsi may be zero, RecoverSpeed may be negative but not zero,
        /// and every other speed and time must be strictly
        /// positive. The three uint settings added at 1.3 are not checked, since zero is a
        /// meaningful value for them.
        /// </summary>
        public override bool IsValid => Timeout.TotalMilliseconds > 0 &&
                                        PressureMilliPsi >= 0 &&
                                        BuildSpeed > 0 &&
                                        BuildTimeout.TotalMilliseconds > 0 &&
                                        PurgeTime.TotalMilliseconds > 0 && PurgeSpeed >= 0 && RecoverSpeed != 0 &&
                                        base.IsValid;
    }
}
