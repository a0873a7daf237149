/*
 * Holds the settings for a reset-counters step, carrying a WizardName string alongside the alias
 * and indexes.
 */
using System;
using Common.Business.Configuration.Operation;
using Common.Business.Configuration.Primitives.Subsystems;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Operations;
using static Common.Hardware.Configuration.VersionedConfiguration;

namespace Common.Business.Configuration.Primitives
{
    public sealed class ResetCountersConfiguration : OperationConfiguration, IResetCountersConfiguration
    {
        private static readonly Version Version = new (1, 0);

        /// <summary>
        /// WizardName is not assigned here, so it stays null until it is set.
        /// </summary>
        public ResetCountersConfiguration() : base(Version, OperationPrimitive.ResetCounters.ToString(), 1, -1)
        {
            Primitive = OperationPrimitive.ResetCounters;
        }

        public ResetCountersConfiguration(string alias, int index, int nextOperationIndex, string wizardName) 
            : base(Version, alias, index, nextOperationIndex)
        {
            Primitive = OperationPrimitive.ResetCounters;
            WizardName = wizardName;
        }

        /// <summary>
        /// There is no IsValid override, so an empty or null WizardName still passes whatever
        /// OperationConfiguration checks.
        /// </summary>
        public string WizardName { get; set; }
    }
}
