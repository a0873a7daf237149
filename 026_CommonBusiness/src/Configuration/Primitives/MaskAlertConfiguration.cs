using System;
using Common.Business.Configuration.Logical;
using Common.Business.Configuration.Operation;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Operations;
using static Common.Hardware.Configuration.VersionedConfiguration;

namespace Common.Business.Configuration.Primitives
{
    /// <summary>
    /// The Mask alert configuration.
    /// </summary>
    public sealed class MaskAlertConfiguration : OperationConfiguration, IMaskAlertConfiguration
    {
        /// <summary>
        /// Schema version for the mask alert settings, passed to OperationConfiguration.
        /// </summary>
        private static readonly Version Version = new Version(1, 0);

        /// <summary>
        /// Uses the enum name as alias, index 1 and next index -1.
        /// </summary>
        public MaskAlertConfiguration() : base(Version, OperationPrimitive.MaskAlert.ToString(), 1, -1)
        {
            // The base constructor takes no primitive, so it is set here.
            Primitive = OperationPrimitive.MaskAlert;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MaskAlertConfiguration"/> class.
        /// </summary>
        /// <param name="alias">Alias</param>
        /// <param name="index">Index</param>
        /// <param name="nextIndex">Next index</param>
        public MaskAlertConfiguration(string alias, int index, int nextIndex) : base(Version, alias, index, nextIndex)
        {
            // Every constructor must set the primitive itself.
            Primitive = OperationPrimitive.MaskAlert;
        }
    }
}
