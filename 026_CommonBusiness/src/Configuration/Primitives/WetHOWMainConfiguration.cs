using System;

using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Operations;

namespace Common.Business.Configuration.Primitives
{
    /// <summary>
    /// Configuration WetHOWMain
    /// </summary>
    /// <seealso cref="Common.Business.Configuration.Operation.OperationConfiguration" />
    /// <seealso cref="Common.Business.Interfaces.Configuration.Primitives.IWetHOWMainConfiguration" />
    public sealed class WetHOWMainConfiguration : Operation.OperationConfiguration, IWetHOWMainConfiguration
    {
        #region Private data

        /// <summary>
        /// Schema version for saved configurations; still 1.0, so no migrations are defined.
        /// </summary>
        private static readonly Version Version = new Version(1, 0);

        #endregion
        #region Public methods

        /// <summary>
        /// Initializes a new instance of the <see cref="WetHOWMainConfiguration"/> class.
        /// </summary>
        public WetHOWMainConfiguration()
            :  base(Version, OperationPrimitive.WetHOWMain.ToString(), 1, -1)
        {
            // A fresh instance starts with both the stage and its category at Init.
            Primitive = OperationPrimitive.WetHOWMain;
            // The stage and category are stored separately, and nothing here checks that they
            // agree.
            WetHowStage = WetHOWStage.Init;
            WetHowStageCategory = WetHOWStageCategory.Init;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="WetHOWMainConfiguration" /> class.
        /// </summary>
        /// <param name="alias">The alias.</param>
        /// <param name="index">The index.</param>
        /// <param name="nextOperationIndex">Index of the next operation.</param>
        /// <param name="wetHowStage">The WetHOW stage.</param>
        /// <param name="wetHowStageCategory">The WetHOW stage category.</param>
        public WetHOWMainConfiguration(string alias, int index, int nextOperationIndex, WetHOWStage wetHowStage, WetHOWStageCategory wetHowStageCategory)
            :  base(Version, alias, index, nextOperationIndex)
        {
            Primitive = OperationPrimitive.WetHOWMain;
            WetHowStage = wetHowStage;
            WetHowStageCategory = wetHowStageCategory;
        }

        #endregion

        #region IWetHOWMainConfiguration Members

        /// <summary>
        /// Gets or sets the WetHOW stage.
        /// </summary>
        /// <value>The stage.</value>
        public WetHOWStage WetHowStage { get; set; }

        /// <summary>
        /// Gets or sets the WetHOW stage category.
        /// </summary>
        /// <value>The stage.</value>
        public WetHOWStageCategory WetHowStageCategory { get; set; }
        #endregion
    }
}
