using System;

using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Interfaces.Operations;
using Common.Business.Operations;
using Common.Hardware;
using Common.Hardware.Configuration;

namespace Common.Business.Configuration.Primitives
{
    /// <summary>
    /// Base configuration for waste operations.
    /// </summary>
    /// <seealso cref="OperationConfiguration" />
    /// <seealso cref="IWasteOperationConfiguration" />
    /// <seealso cref="IWaste" />
    public abstract class WasteOperationConfiguration : Operation.OperationConfiguration, IWasteOperationConfiguration, IWaste
    {
        #region Public methods

        /// <summary>
        /// Initializes a new instance of the <see cref="WasteOperationConfiguration" /> class.
        /// </summary>
        /// <param name="version">The version.</param>
        /// <param name="alias">The alias.</param>
        /// <param name="index">The index.</param>
        /// <param name="nextIndex">The next index.</param>
        /// <param name="wasteChannelVolumesMl">The waste channel volumes ML.</param>
        /// <param name="wasteInlet">The waste inlet.</param>
        protected WasteOperationConfiguration(Version version, string alias, int index, int nextIndex, float[] wasteChannelVolumesMl, WasteInlet wasteInlet)
            : base(version, alias, index, nextIndex)
        {
            // The array reference is kept as passed, not copied, so a later change by the caller
            // is seen here.
            WasteChannelVolumesMl = wasteChannelVolumesMl;
            // WasteInlet.None fails IsValid, so callers must pass a real inlet.
            WasteInlet = wasteInlet;
        }

        #endregion

        #region IWasteOperation Members

        /// <summary>
        /// Gets or sets the waste channel volumes m l.
        /// </summary>
        /// <value>The waste channel volumes m l.</value>
        public float[] WasteChannelVolumesMl { get; set; }

        /// <summary>
        /// Gets or sets the waste inlet.
        /// </summary>
        /// <value>The waste inlet.</value>
        public WasteInlet WasteInlet { get; set; }

        /// <summary>
        /// Gets a value indicating whether this instance is valid.
        /// </summary>
        /// <value><c>true</c> if this instance is valid; otherwise, <c>false</c>.</value>
        public override bool IsValid => WasteChannelVolumesMl != null && WasteInlet != WasteInlet.None && base.IsValid;

        #endregion
    }
}
