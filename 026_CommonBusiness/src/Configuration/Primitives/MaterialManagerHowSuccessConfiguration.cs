using System;
using Common.Business.Configuration.Operation;
using Common.Business.Interfaces.Configuration.Operation;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Operations;
using static Common.Hardware.Configuration.VersionedConfiguration;

namespace Common.Business.Configuration.Primitives
{
    /// <summary>
    /// Configuration class for MaterialManagerHowSuccess
    /// </summary>
    /// <seealso cref="OperationConfiguration" />
    /// <seealso cref="IMaterialManagerHowSuccessConfiguration" />
    public sealed class MaterialManagerHowSuccessConfiguration : OperationConfiguration, IMaterialManagerHowSuccessConfiguration
    {
        /// <summary>
        /// Schema version for this class, passed to OperationConfiguration.
        /// </summary>
        private static readonly Version Version = new Version(1, 0);

        /// <summary>
        /// Initializes a new instance of the <see cref="MaterialManagerHowSuccessConfiguration"/> class.
        /// </summary>
        public MaterialManagerHowSuccessConfiguration() : base(Version, OperationPrimitive.MaterialManagerHowSuccess.ToString(), 1, -1)
        {
            // The primitive is set in the body. The alias is the enum name, with index 1 and next
            // index -1.
            Primitive = OperationPrimitive.MaterialManagerHowSuccess;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MaterialManagerHowSuccessConfiguration" /> class.
        /// </summary>
        /// <param name="alias">The alias.</param>
        /// <param name="index">The index.</param>
        /// <param name="nextOperationIndex">Next operation index.</param>
        public MaterialManagerHowSuccessConfiguration(string alias, int index, int nextOperationIndex) : base(Version, alias, index, nextOperationIndex)
        {
            // The base constructor does not take a primitive, so each constructor sets it.
            Primitive = OperationPrimitive.MaterialManagerHowSuccess;
        }
    }
}
