using System;

using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Operations;

namespace Common.Business.Configuration.Primitives
{
    /// <summary>
    /// Defines the configuration for the TrayHeightAdjustment operation.
    /// </summary>
    /// <seealso cref="Operation.OperationConfiguration" />
    /// <seealso cref="ITrayHeightAdjustmentConfiguration" />
    public sealed class TrayHeightAdjustmentConfiguration : Operation.OperationConfiguration, ITrayHeightAdjustmentConfiguration
    {
        #region Private data

        /// <summary>
        /// Schema version for saved configurations; still 1.0, so no migrations are defined.
        /// </summary>
        private static readonly Version Version = new Version(1, 0);

        #endregion
        #region Public methods

        /// <summary>
        /// Initializes a new instance of the <see cref="TrayHeightAdjustmentConfiguration"/> class.
        /// </summary>
        public TrayHeightAdjustmentConfiguration()
            :  base(Version, OperationPrimitive.TrayHeightAdjustment.ToString(), 1, -1)
        {
            // A fresh instance starts at the Initialize stage of the wizard.
            Primitive = OperationPrimitive.TrayHeightAdjustment;
            // Initialize is assigned explicitly rather than relying on the enum's zero member.
            WizardStage = TrayHeightAdjustmentWizardStage.Initialize;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TrayHeightAdjustmentConfiguration" /> class.
        /// </summary>
        /// <param name="alias">The alias.</param>
        /// <param name="index">The index.</param>
        /// <param name="nextOperationIndex">Index of the next operation.</param>
        /// <param name="stage">The stage.</param>
        public TrayHeightAdjustmentConfiguration(string alias, int index, int nextOperationIndex, TrayHeightAdjustmentWizardStage stage)
            : base(Version, alias, index, nextOperationIndex)
        {
            Primitive = OperationPrimitive.TrayHeightAdjustment;
            WizardStage = stage;
        }

        #endregion

        #region ITrayHeightAdjustmentConfiguration Members

        /// <summary>
        /// Gets or sets the wizard stage.
        /// </summary>
        /// <value>The wizard stage.</value>
        public TrayHeightAdjustmentWizardStage WizardStage { get; set; }
        #endregion
    }
}
