using System;

namespace Common.Business.Configuration.Logical
{
    using Common.Business.Interfaces.Configuration.Logical;
    using Common.Business.Operations;

    /// <summary>
    /// Yes/no step for one stage of the geo calibration wizard.
    /// </summary>
    public class IsGeoCalibFileExistConfiguration : ConditionalConfigurationBase, IIsGeoCalibFileExistConfiguration
    {
        #region StaticFields

        private static readonly Version Version = new Version(1, 0);

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Sets local variables
        /// </summary>
        public IsGeoCalibFileExistConfiguration()
            : base(Version, OperationPrimitive.IsGeoCalibFileExist)
        {
            this.Title = "Can Geo Calibration Calibration continue?";
            this.Prompt = "Enabled?";
            this.WizardStage = IsGeoCaliFileExistStage.Stage_1_IsGeoCalibFileExistInFolder;
        }

        /// <summary>
        /// Sets all properties
        /// </summary>
        /// <param name="alias">Primitive alias name</param>
        /// <param name="index">Primitive index</param>
        /// <param name="trueIndex">This index will be used in the sequence if the check is true</param>
        /// <param name="falseIndex">This index will be used in the sequence if the check is false</param>
        /// <param name="title">Operation title</param>
        /// <param name="prompt">Operation prompt</param>
        /// <param name="stage">The wizard stage of the geo calibration file check</param>
        public IsGeoCalibFileExistConfiguration(
            string alias,
            int index = 1,
            int trueIndex = -1,
            int falseIndex = -1,
            string title = null,
            string prompt = null,
            IsGeoCaliFileExistStage stage = IsGeoCaliFileExistStage.Stage_1_IsGeoCalibFileExistInFolder)
            : base(Version, OperationPrimitive.IsGeoCalibFileExist, alias, index, trueIndex, falseIndex, title, prompt)
        {
            // These assignments repeat what the base already set, so a null title or prompt stays
            // null and does not fall back to the parameterless defaults.
            this.Title = title;
            this.Prompt = prompt;
            this.WizardStage = stage;
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// The wizard stage of the geo calibration file check
        /// </summary>
        public IsGeoCaliFileExistStage WizardStage { get; set; }

        #endregion
    }
}
