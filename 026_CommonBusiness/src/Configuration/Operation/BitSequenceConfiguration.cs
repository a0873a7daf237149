/*
 * Configuration for a sequence of type Bit: the constructor passes every argument to
 * OperationSequenceConfigurationBase together with schema version 1.0 and
 * OperationSequenceType.Bit, and the migration list holds a single step.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Common.Business.Interfaces.Configuration.Operation;
using Common.Hardware.Configuration;

namespace Common.Business.Configuration.Operation
{
    public sealed class BitSequenceConfiguration : OperationSequenceConfigurationBase
    {
        private static readonly Version Version = new(1, 0);

        public BitSequenceConfiguration(
            string name, 
            Guid guid,
            string description, 
            bool inUse, 
            uint scheduledAlert,
            uint retries, 
            IList<IOperationConfiguration> operationsConfigurations
        ) 
            : base(Version, OperationSequenceType.Bit, name, guid, description, inUse, scheduledAlert, retries, operationsConfigurations)
        {
        }        
        
        /// <summary>
        /// The only step goes from 0.0 to 1.0 with an empty action, so reaching the current version
        /// changes no field.
        /// </summary>
        protected override IEnumerable<VersionedConfiguration.ConfigMigration> GetMigrations()
        {
            return new[]
            {
                new VersionedConfiguration.ConfigMigration(new Version(0, 0), new Version(1, 0), () => { })
            };
        }
    }
}
