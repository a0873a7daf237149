/*
 * Base for the configuration of one operation node in a sequence graph. It holds the node's
 * primitive, its index, the index of the next node, an alias, a drawing position and its
 * connections. It also provides a one-step migration list that subclasses may replace.
 * OperationConfigurationWrapper holds a single configuration behind the interface type.
 */
using System;
using System.Collections.Generic;
using Common.Business.Interfaces.Configuration.Operation;
using Common.Business.Operations;
using Common.Hardware.Configuration;
using Common.Services;

namespace Common.Business.Configuration.Operation
{
    /// <summary>
    /// Class for persisting an the graph node configuration to disk
    /// </summary>
    public abstract class OperationConfiguration : VersionedConfiguration , IOperationConfiguration
    {
        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        protected OperationConfiguration(Version version, string alias, int index = 1, int nextOperationIndex = -1) : base(version)
        {
            // Defaults are index 1 and next index -1, so a node built with the defaults passes
            // IsValid.
            Alias = alias;
            Index = index;
            NextOperationIndex = nextOperationIndex;
        }


        #endregion

        #region IOperationConfiguration Members

        public OperationPrimitive Primitive { get; set; }
        public int Index { get; set; }
        public int NextOperationIndex { get; set; }
        public string Alias { get; set; }
        public double X { get; set; }
        public double Y { get; set; }
        public List<IConnectionConfiguration> ConnectionConfigurations { get; set; }

        #endregion

        /// <summary>
        /// An index of 0 or below is invalid; WriteHeadboardRegConfiguration adds range checks and
        /// still ANDs this one.
        /// </summary>
        public virtual bool IsValid => Index > 0;

        protected override IEnumerable<ConfigMigration> GetMigrations()
        {
            return new[]
            {
                new ConfigMigration(new Version(0, 0), new Version(1, 0), () => { }),
            };
        }
    }

    public sealed class OperationConfigurationWrapper
    {
        public IOperationConfiguration OperationConfiguration { get; set; }

        /// <summary>
        /// Leaves OperationConfiguration null until it is set.
        /// </summary>
        public OperationConfigurationWrapper()
        {

        }

        public OperationConfigurationWrapper(IOperationConfiguration operationConfiguration)
        {
            OperationConfiguration = operationConfiguration;
        }
    }
}
