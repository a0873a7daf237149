using System;
using System.Collections.Generic;

using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Interfaces.Operations;
using Common.Hardware.Configuration;

namespace Common.Business.Configuration.Primitives
{
    /// <summary>
    /// Defines the configuration for the SetHeadboardVpp operation.
    /// </summary>
    /// <seealso cref="Common.Business.Configuration.Operation.OperationConfiguration" />
    /// <seealso cref="Common.Business.Interfaces.Configuration.Primitives.ISetHeadboardVppConfiguration" />
    public class SetHeadboardVppConfiguration : Operation.OperationConfiguration, ISetHeadboardVppConfiguration, IAsyncPrimitive
    {
        #region Private data

        /// <summary>
        /// Version 1.2 is reached only through the two upgrade steps below; bumping it needs a
        /// matching new migration.
        /// </summary>
        private static readonly Version Version = new Version(1, 2);

        #endregion

        #region Public methods

        /// <summary>
        /// Initializes a new instance of the <see cref="SetHeadboardVppConfiguration"/> class.
        /// </summary>
        public SetHeadboardVppConfiguration()
            : base(Version, Operations.OperationPrimitive.SetHeadboardVpp.ToString(), 1, -1)
        {
            // Head, Volts and Timeout keep their type defaults here, and a zero Timeout makes
            // IsValid false.
            Primitive = Operations.OperationPrimitive.SetHeadboardVpp;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SetHeadboardVppConfiguration" /> class.
        /// </summary>
        /// <param name="alias">The alias.</param>
        /// <param name="index">The index.</param>
        /// <param name="nextIndex">The next index.</param>
        /// <param name="head">The head.</param>
        /// <param name="volts">The volts.</param>
        /// <param name="timeout">The timeout.</param>
        public SetHeadboardVppConfiguration(string alias, int index, int nextIndex, int head, float volts, TimeSpan timeout)
            : base(Version, alias, index, nextIndex)
        {
            Primitive = Operations.OperationPrimitive.SetHeadboardVpp;
            Head = head;
            Volts = volts;
            Timeout = timeout;
        }

        #endregion

        #region ISetHeadboardVpp Members

        /// <summary>
        /// When overridden in a derived class, handles version-to-version migration of 
        /// configurations stored in files or databases.
        /// </summary>
        /// <returns>VersionConfigurationMigration.</returns>
        protected override IEnumerable<ConfigMigration> GetMigrations()
        {
            // Order matters: the 1.0 to 1.1 step fills in the timeout before the 1.1 to 1.2 step
            // sets the voltage.
            return new[]
            {
                new ConfigMigration(new Version(0, 0), new Version(1, 0),
                    () =>
                    {
                    }),
                new ConfigMigration(new Version(1, 0), new Version(1, 1),
                    () =>
                    {
                        // default timeout 60 seconds
                        if (Timeout == TimeSpan.Zero)
                        {
                            // Only zero timeouts are replaced with 60 s, so a nonzero timeout
                            // saved by an older version survives the upgrade.
                            Timeout = TimeSpan.FromMilliseconds(60000);
                        }
                    }),
                new ConfigMigration(new Version(1, 1),  new Version(1, 2),
                    () =>
                    {
                        // Any voltage saved before 1.2 is overwritten with 26, whatever it was.
                        Volts = 26;
                    })
            };
        }

        /// <summary>
        /// Gets or sets the head.
        /// </summary>
        /// <value>The head.</value>
        public int Head { get; set; }

        /// <summary>
        /// Gets or sets the volts.
        /// </summary>
        /// <value>The volts.</value>
        public float Volts { get; set; }

        /// <summary>
        /// Gets or sets the timeout.
        /// </summary>
        /// <value>
        /// The timeout.
        /// </value>
        public TimeSpan Timeout { get; set; }


        /// <summary>
        /// Gets a value indicating whether this instance is valid.
        /// </summary>
        /// <value><c>true</c> if this instance is valid; otherwise, <c>false</c>.</value>
        public override bool IsValid => Timeout.TotalMilliseconds > 0 && Head >= 0 && Head < 6 && base.IsValid;

        #endregion
    }
}
