/*
 * Edits a yes/no step whose only setting beyond title and prompt is one wizard stage. The
 * constructor takes the stage from the given configuration, or from the factory's default when
 * none is given. HasChanges and Cancel compare against or restore from the last saved
 * configuration, and CreateConfiguration replaces that baseline.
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
    /// Editor for a yes/no step of the geo calibration wizard; the chosen wizard stage picks the check that runs.
    /// </summary>
    public class IsGeoCalibFileExistViewModel : ConditionalViewModel
    {
        private IsGeoCaliFileExistStage _wizardStage;

        public IsGeoCalibFileExistViewModel(IOperationConfigurationFactory operationConfigurationFactory, IOperationConfiguration opConfiguration = null)
            : base(OperationPrimitive.IsGeoCalibFileExist, new CancellationTokenSource(), operationConfigurationFactory, opConfiguration)
        {
            // If neither configuration has the expected type, title, prompt and stage keep their
            // defaults, the stage being the enum's zero value.
            if ((opConfiguration ?? operationConfigurationFactory.GetLogicalConfiguration(OperationPrimitive.IsGeoCalibFileExist)) is IIsGeoCalibFileExistConfiguration configuration)
            {
                Title = configuration.Title;
                Prompt = configuration.Prompt;
                _wizardStage = configuration.WizardStage;
            }
        }

        /// <summary>
        /// Builds a new array of all the enum's values on each read, for the stage picker.
        /// </summary>
        public IEnumerable<IsGeoCaliFileExistStage> WizardStages => (IsGeoCaliFileExistStage[])Enum.GetValues(typeof(IsGeoCaliFileExistStage));

        public IsGeoCaliFileExistStage WizardStage
        {
            get => _wizardStage;
            set
            {
                _wizardStage = value;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Only a saved configuration of this type can report a differing stage; without one, the
        /// base check alone decides.
        /// </summary>
        public override bool HasChanges =>
            base.HasChanges || (Configuration is IIsGeoCalibFileExistConfiguration configuration && configuration.WizardStage != _wizardStage);

        public override void Cancel()
        {
            base.Cancel();
            // Assigns through the property so the view is told of the restored stage.
            if (Configuration is IIsGeoCalibFileExistConfiguration configuration) WizardStage = configuration.WizardStage;
        }

        public override IOperationConfiguration CreateConfiguration(int id, int trueIndex, int falseIndex)
        {
            // The new configuration becomes the baseline that HasChanges and Cancel use.
            Configuration = OperationConfigurationFactory.CreateIsGeoCalibFileExistConfiguration(Alias, id, trueIndex, falseIndex, Title, Prompt, _wizardStage);
            return Configuration;
        }
    }
}
