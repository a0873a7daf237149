/*
 * Configures a wait operation and adds a parameter choice, UseParameter and Parameter, to the base
 * wait settings. Its version is 1.1, and GetMigrations gives one step from 1.0 to 1.1 that sets
 * the two added properties for a configuration at the older version.
 */
using System;
using System.Collections.Generic;
using Common.Business.Interfaces.Configuration.Logical;
using Common.Business.Operations;
using static Common.Hardware.Configuration.VersionedConfiguration;
using Common.Services;

namespace Common.Business.Configuration.Logical
{
    public sealed class WaitConfiguration : WaitConfigurationBase, IParameterWaitConfiguration
    {
        private static readonly Version Version = new Version(1, 1);

        /// <summary>
        /// Wait's name goes in as a string, so the base alias overload runs with index 1 and next
        /// index -1, and the body then sets a one-second timeout.
        /// </summary>
        public WaitConfiguration() : base(Version, OperationPrimitive.Wait.ToString())
        {
            Primitive = OperationPrimitive.Wait;
            RequiredAction = WaitAction.All;
            Timeout = TimeSpan.FromSeconds(1);
            Prompt = "Wait For Timeout";
        }

        public WaitConfiguration(string alias, int index = 1, int nextOperationIndex = -1)
            : base(Version, alias, index, nextOperationIndex)
        {
        }

        /// <summary>
        /// Chains through the alias constructor, then overwrites every wait field and the parameter
        /// pair with the arguments.
        /// </summary>
        public WaitConfiguration(OperationPrimitive primitive, string alias, int index, int nextOperationIndex, string prompt, WaitAction requiredAction, TimeSpan timeout, bool useParameter, ParameterIDs parameter)
            : this(alias, index, nextOperationIndex)
        {
            Primitive = primitive;
            RequiredAction = requiredAction;
            Prompt = prompt;
            Timeout = timeout;
            UseParameter = useParameter;
            Parameter = parameter;
        }
        public bool UseParameter { get; set; }
        public ParameterIDs Parameter { get; set; }

        protected override IEnumerable<ConfigMigration> GetMigrations()
        {
            return new[]
                {
                    new ConfigMigration(
                        new Version(1, 0),
                        new Version(1, 1),
                        () =>
                        {
                            // A 1.0 configuration ends up with no parameter use and the NULL ID.
                            UseParameter = false;
                            Parameter = ParameterIDs.NULL;
                        })
                };
        }
    }
}
