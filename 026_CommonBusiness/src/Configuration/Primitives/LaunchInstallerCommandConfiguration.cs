using System;
using Common.Business.Configuration.Operation;
using Common.Business.Interfaces.Configuration.Operation;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Operations;
using static Common.Hardware.Configuration.VersionedConfiguration;
using Common.Utilities.Helpers;

namespace Common.Business.Configuration.Primitives
{
    /// <summary>
    /// Primitive configuration class to launch an installer command.
    /// </summary>
    public sealed class LaunchInstallerCommandConfiguration : OperationConfiguration, ILaunchInstallerCommandConfiguration
    {
        /// <summary>
        /// Schema version given to OperationConfiguration. It is separate from the version
        /// constants of the other primitive classes.
        /// </summary>
        private static readonly Version Version = new Version(1, 0);

        /// <summary>
        ///     Initializes a new instance of the <see cref="LaunchInstallerCommandConfiguration" /> class.
        /// </summary>
        public LaunchInstallerCommandConfiguration() : base(Version, OperationPrimitive.LaunchInstallerCommand.ToString(), 1, -1)
        {
            // This base constructor takes no primitive, so it is set here. The alias defaults to
            // the enum name, the index to 1 and the next index to -1.
            Primitive = OperationPrimitive.LaunchInstallerCommand;
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="LaunchInstallerCommandConfiguration" /> class.
        /// </summary>
        public LaunchInstallerCommandConfiguration(string alias, int index, int nextOperationIndex) : base(Version, alias, index, nextOperationIndex)
        {
            // The primitive must be set in every constructor, because the base constructor does
            // not receive it.
            Primitive = OperationPrimitive.LaunchInstallerCommand;
        }
    }
}
