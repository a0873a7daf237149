using System;
using Common.Business.Configuration.Operation;
using Common.Business.Interfaces.Configuration.Operation;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Operations;
using static Common.Hardware.Configuration.VersionedConfiguration;

namespace Common.Business.Configuration.Primitives
{
    /// <summary>
    /// Configuration class for load cell calibration
    /// </summary>
    /// <seealso cref="Common.Business.Configuration.Operation.OperationConfiguration" />
    /// <seealso cref="Common.Business.Interfaces.Configuration.Primitives.ILoadCellCalibrationConfiguration" />
    public sealed class LoadCellCalibrationConfiguration : OperationConfiguration, ILoadCellCalibrationConfiguration
    {
        /// <summary>
        /// Schema version for load cell calibration settings, passed to OperationConfiguration.
        /// </summary>
        private static readonly Version Version = new Version(1, 0);

        /// <summary>
        /// Selects the step of the calibration wizard this operation runs.
        /// </summary>
        public LoadCellCalibWizardStage WizardStage { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="LoadCellCalibrationConfiguration"/> class.
        /// </summary>
        public LoadCellCalibrationConfiguration() : base(Version, OperationPrimitive.LoadCellCalibration.ToString(), 1, -1)
        {
            // The primitive is set in the body because the base constructor does not take it.
            Primitive = OperationPrimitive.LoadCellCalibration;
            // A default-constructed configuration starts at the first wizard stage.
            WizardStage = LoadCellCalibWizardStage.Stage_1_SelectItemsBeforeRemovingFromLoadCell;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="LoadCellCalibrationConfiguration" /> class.
        /// </summary>
        /// <param name="alias">The alias.</param>
        /// <param name="index">The index.</param>
        /// <param name="nextOperationIndex">Next operation index.</param>
        /// <param name="stage">The stage.</param>
        public LoadCellCalibrationConfiguration(string alias, int index, int nextOperationIndex, LoadCellCalibWizardStage stage) : base(Version, alias, index, nextOperationIndex)
        {
            // Every constructor must set the primitive itself.
            Primitive = OperationPrimitive.LoadCellCalibration;
            // The stage is taken as given, with no check against the other stages.
            WizardStage = stage;
        }
    }
}
