using System;

namespace Common.Business.Configuration.Logical
{
    using Common.Business.Interfaces.Configuration.Logical;
    using Common.Business.Operations;

    /// <summary>
    /// Yes/no step for one stage of the load cell calibration wizard.
    /// </summary>
    public class IsLoadCellCalibrationEnabledToContinueConfiguration : ConditionalConfigurationBase, IIsLoadCellCalibrationEnabledToContinueConfiguration
    {
        #region StaticFields

        private static readonly Version Version = new Version(1, 0);

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Sets local variables
        /// </summary>
        public IsLoadCellCalibrationEnabledToContinueConfiguration()
            : base(Version, OperationPrimitive.IsLoadCellCalibrationEnabledToContinue)
        {
            this.Title = "Can Load Cell Calibration continue?";
            this.Prompt = "Enabled?";
            this.WizardStage = IsLoadCellCalibEnabledToContinueStage.Stage_1_RemovingCartridgesFromLoadCell;
        }

        /// <summary>
        /// Sets all properties
        /// </summary>
        /// <param name="alias">Primitive alias name</param>
        /// <param name="index">Primitive index</param>
        /// <param name="trueIndex">This index will be used in the sequence if IsLoadCellCalibEnabled is true</param>
        /// <param name="falseIndex">This index will be used in the sequence if IsLoadCellCalibEnabled is false</param>
        /// <param name="title">Operation title</param>
        /// <param name="prompt">Operation prompt</param>
        /// <param name="stage">The wizard stage to determine if load cell can be continue</param>
        public IsLoadCellCalibrationEnabledToContinueConfiguration(
            string alias, 
            int index = 1, 
            int trueIndex = -1, 
            int falseIndex = -1, 
            string title = null, 
            string prompt = null, 
            IsLoadCellCalibEnabledToContinueStage stage = IsLoadCellCalibEnabledToContinueStage.Stage_1_RemovingCartridgesFromLoadCell)
            : base(Version, OperationPrimitive.IsLoadCellCalibrationEnabledToContinue, alias, index, trueIndex, falseIndex, title, prompt)
        {
            // Re-assigns the values the base already stored. Leaving out title or prompt gives
            // null, not "Can Load Cell Calibration continue?" or "Enabled?".
            this.Title = title;
            this.Prompt = prompt;
            this.WizardStage = stage;
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// The wizard stage to determine if load cell can be continue or not
        /// </summary>
        public IsLoadCellCalibEnabledToContinueStage WizardStage { get; set; }

        #endregion
    }
}
