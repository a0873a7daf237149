/*
 * Edits a yes/no step of the load cell calibration wizard, holding a wizard stage beside the title
 * and prompt. The stage is read once in the constructor, from the passed configuration or else the
 * factory's default for this primitive. It is then edited through WizardStage, compared with the
 * saved configuration by HasChanges, restored by Cancel and written out by CreateConfiguration,
 * which also makes the written configuration the new saved one.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Common.Business;
using Common.Business.Interfaces.Configuration.Logical;
using Common.Business.Interfaces.Configuration.Operation;
using Common.Business.Interfaces.Factories;
using Common.Business.Operations;

namespace Cyclone.UserInterface.ViewModels.Logical
{
    /// <summary>
    /// Editor for a yes/no step of the load cell calibration wizard; the chosen wizard stage picks the check that runs.
    /// </summary>
    public class IsLoadCellCalibrationEnabledToContinueViewModel : ConditionalViewModel
    {
        private IsLoadCellCalibEnabledToContinueStage _wizardStage;

        public IsLoadCellCalibrationEnabledToContinueViewModel(IOperationConfigurationFactory operationConfigurationFactory, IOperationConfiguration opConfiguration = null)
            : base(OperationPrimitive.IsLoadCellCalibrationEnabledToContinue, new CancellationTokenSource(), operationConfigurationFactory, opConfiguration)
        {
            // When no configuration of this type is found, the fields stay at their defaults and
            // the stage is the enum's zero value.
            if ((opConfiguration ?? operationConfigurationFactory.GetLogicalConfiguration(OperationPrimitive.IsLoadCellCalibrationEnabledToContinue)) is IIsLoadCellCalibrationEnabledToContinueConfiguration configuration)
            {
                Title = configuration.Title;
                Prompt = configuration.Prompt;
                _wizardStage = configuration.WizardStage;
            }
        }

        /// <summary>
        /// Enum.GetValues returns a fresh array of every stage each time the picker reads it.
        /// </summary>
        public IEnumerable<IsLoadCellCalibEnabledToContinueStage> WizardStages => (IsLoadCellCalibEnabledToContinueStage[])Enum.GetValues(typeof(IsLoadCellCalibEnabledToContinueStage));

        public IsLoadCellCalibEnabledToContinueStage WizardStage
        {
            get => _wizardStage;
            set
            {
                _wizardStage = value;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// With no saved configuration of this type, only the base comparison counts, so a changed
        /// stage alone is not reported.
        /// </summary>
        public override bool HasChanges =>
            base.HasChanges || (Configuration is IIsLoadCellCalibrationEnabledToContinueConfiguration configuration && configuration.WizardStage != _wizardStage);

        public override void Cancel()
        {
            base.Cancel();
            // The setter raises the change notification, so the picker shows the restored stage.
            if (Configuration is IIsLoadCellCalibrationEnabledToContinueConfiguration configuration) WizardStage = configuration.WizardStage;
        }

        public override IOperationConfiguration CreateConfiguration(int id, int trueIndex, int falseIndex)
        {
            // Saves the current stage, not the one loaded; the result is kept so later HasChanges
            // checks compare with it.
            Configuration = OperationConfigurationFactory.CreateIsLoadCellCalibrationEnabledToContinueConfiguration(Alias, id, trueIndex, falseIndex, Title, Prompt, _wizardStage);
            return Configuration;
        }
    }
}
