using System;

using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Operations;

namespace Common.Business.Configuration.Primitives
{
    /// <summary>
    /// Defines the configuration for the SetMainUvIntensity operation.
    /// </summary>
    /// <seealso cref="Operation.OperationConfiguration" />
    /// <seealso cref="ISetMainUvIntensityConfiguration" />
    public sealed class SetMainUvIntensityConfiguration : Operation.OperationConfiguration, ISetMainUvIntensityConfiguration
    {
        #region Public types/data

        /// <summary>
        /// Schema version for saved configurations; still 1.0, so no migrations are defined.
        /// </summary>
        private static readonly Version Version = new Version(1, 0);

        #endregion

        #region Public methods

        /// <summary>
        /// Initializes a new instance of the <see cref="SetMainUvIntensityConfiguration"/> class.
        /// </summary>
        public SetMainUvIntensityConfiguration()
            : base(Version, OperationPrimitive.SetMainUvIntensity.ToString(), 1, -1)
        {
            // Intensity defaults to 0, which IsValid accepts as a separate allowed value outside
            // the 10 to 100 range.
            Primitive = OperationPrimitive.SetMainUvIntensity;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SetMainUvIntensityConfiguration" /> class.
        /// </summary>
        /// <param name="alias">The alias.</param>
        /// <param name="index">The index.</param>
        /// <param name="nextIndex">The next index.</param>
        /// <param name="intensity">The intensity.</param>
        public SetMainUvIntensityConfiguration(string alias, int index, int nextIndex, int intensity) : base(Version, alias, index, nextIndex)
        {
            // The intensity is stored unchecked; for example 5 is kept here but fails IsValid.
            Primitive = OperationPrimitive.SetMainUvIntensity;
            Intensity = intensity;
        }

        #endregion

        #region ISetMainUvIntensity Members

        /// <summary>
        /// Gets or sets the intensity.
        /// </summary>
        /// <value>The intensity.</value>
        public int Intensity { get; set; }


        /// <summary>
        /// Gets a value indicating whether this instance is valid.
        /// </summary>
        /// <value><c>true</c> if this instance is valid; otherwise, <c>false</c>.</value>
        public override bool IsValid => (Intensity == 0 || (Intensity >= 10 && Intensity <= 100)) && base.IsValid;

        #endregion
    }
}
