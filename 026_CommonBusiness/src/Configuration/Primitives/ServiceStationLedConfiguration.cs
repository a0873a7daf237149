/*
 * Holds the settings for driving the service station LED: a single ServiceStationLedMode value,
 * with no added validation.
 */
using System;
using Common.Business.Configuration.Operation;
using Common.Business.Configuration.Primitives.Subsystems;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Operations;
using static Common.Hardware.Configuration.VersionedConfiguration;

namespace Common.Business.Configuration.Primitives
{
    public sealed class ServiceStationLedConfiguration : OperationConfiguration, IServiceStationLedConfiguration
    {
        private static readonly Version Version = new (1, 0);

        /// <summary>
        /// ServiceStationLedMode is not assigned here, so it holds the enum's zero value until it
        /// is set.
        /// </summary>
        public ServiceStationLedConfiguration() : base(Version, OperationPrimitive.ServiceStationLed.ToString(), 1, -1)
        {
            Primitive = OperationPrimitive.ServiceStationLed;
        }

        /// <summary>
        /// The mode is stored unchanged, so an undefined enum value cast from an integer would be
        /// kept as well.
        /// </summary>
        public ServiceStationLedConfiguration(string alias, int index, int nextOperationIndex, ServiceStationLedMode mode)
            : base(Version, alias, index, nextOperationIndex)
        {
            Primitive = OperationPrimitive.ServiceStationLed;
            ServiceStationLedMode = mode;
        }

        public ServiceStationLedMode ServiceStationLedMode { get; set; }
    }
}
