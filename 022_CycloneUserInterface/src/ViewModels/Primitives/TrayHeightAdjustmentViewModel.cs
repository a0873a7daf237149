/*
 * Holds the wizard stage of a tray height adjustment primitive and lets a view choose it through
 * one boolean property per stage. The constructor takes the stage from the supplied configuration
 * or, when none is passed, from the factory's TrayHeightAdjustment configuration, then fixes Name.
 * Every stage write ends in NotifyStageChanged, which raises notices for all thirteen boolean
 * stage properties. HasChanges, Cancel and CreateConfiguration compare with, restore from and
 * rebuild Configuration using only the stage. MeasuredModelHeight and PlatterPosition take no part
 * in them.
 */
using System.ComponentModel;
using System.Threading;
using Common.Business;
using Common.Business.Interfaces.Configuration.Operation;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Interfaces.Factories;
using Common.Business.Interfaces.Operations;
using Common.Business.Operations;
using Cyclone.UserInterface.Interfaces;

namespace Cyclone.UserInterface.ViewModels.Primitives
{
    public class TrayHeightAdjustmentViewModel : PrimitiveViewModel, ITrayHeightAdjustment
    {
        /// <summary>
        /// Single backing value for WizardStage and every Stage_* boolean; they all read and write
        /// this field directly.
        /// </summary>
        private TrayHeightAdjustmentWizardStage _wizardStage;
        private float _measuredModelHeight;
        private int _platterPosition;

        public TrayHeightAdjustmentViewModel(CancellationTokenSource tokenSource, IOperationConfigurationFactory operationConfigurationFactory, IOperationConfiguration opConfiguration, IDragCanvas dragCanvas = null)
                    : base(OperationPrimitive.TrayHeightAdjustment, tokenSource, operationConfigurationFactory, opConfiguration, dragCanvas)
        {
            // The ?? fallback reads the factory's configuration when none is passed. A result of
            // another configuration type casts to null and leaves the stage at its enum default.
            var config = (opConfiguration ?? operationConfigurationFactory.GetConfiguration(OperationPrimitive.TrayHeightAdjustment)) as ITrayHeightAdjustmentConfiguration;
            if (config != null)
            {
                // The field is assigned rather than WizardStage, so no stage notifications fire
                // during construction.
                _wizardStage = config.WizardStage;
            }

            // A fixed text, set regardless of the configuration.
            Name = "Tray Height Adjustment";
        }

        /// <summary>
        /// The setter is private, so views change the stage only through the Stage_* booleans. It
        /// notifies even when the value is unchanged.
        /// </summary>
        [DisplayName("Tray Height Adjustment wizard stage")]
        public TrayHeightAdjustmentWizardStage WizardStage
        {
            get => _wizardStage;
            private set
            {
                _wizardStage = value;
                NotifyStageChanged();
            }
        }

        [DisplayName("Measured model height in mm")]
        public float MeasuredModelHeight
        {
            get => _measuredModelHeight;
            private set
            {
                _measuredModelHeight = value;
                NotifyPropertyChanged();
            }
        }

        [DisplayName("Platter Position in microns")]
        public int PlatterPosition
        {
            get => _platterPosition;
            private set
            {
                _platterPosition = value;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// A stage change flips exactly two booleans, the old stage from true to false and the new
        /// one from false to true. Because the old stage is not kept, all thirteen are raised. A
        /// new stage property needs a line here, or its radio button will not clear when another
        /// stage is chosen.
        /// </summary>
        private void NotifyStageChanged()
        {
            NotifyPropertyChanged(nameof(Stage_Initialize));
            NotifyPropertyChanged(nameof(Stage_EnterMeasuredModelHeight));
            NotifyPropertyChanged(nameof(Stage_FixPlatterPosition));
            NotifyPropertyChanged(nameof(Stage_AddOneStepUpForPlatterPosition));
            NotifyPropertyChanged(nameof(Stage_SuccessfullyFinished));
            NotifyPropertyChanged(nameof(Stage_ReturnOriginalPlatterPosition));
            NotifyPropertyChanged(nameof(Stage_UpdateJobNextSliceZAxis));
            NotifyPropertyChanged(nameof(Stage_UpdateStartZPlatterPosition));
            NotifyPropertyChanged(nameof(Stage_ReInitialize));

            // The ZStartCalibration stages share this notification set with the main stages. A
            // view showing either group therefore updates when a stage from the other group is
            // picked.
            NotifyPropertyChanged(nameof(Stage_Initialize_ZStartCalibration));
            NotifyPropertyChanged(nameof(Stage_AddOneStepUpForPlatterPosition_ZStartCalibration));
            NotifyPropertyChanged(nameof(Stage_ReturnOriginalPlatterPosition_ZStartCalibration));
            NotifyPropertyChanged(nameof(Stage_UpdateStartZPlatterPosition_ZStartCalibration));
        }

        /// <summary>
        /// Radio-button style binding: true selects this stage; an unchecked button writing false
        /// is ignored.
        /// </summary>
        public bool Stage_Initialize
        {
            get => _wizardStage == TrayHeightAdjustmentWizardStage.Initialize;
            set
            {
                if (!value) return;
                // The field is written directly, but the effect matches WizardStage because both
                // paths end in NotifyStageChanged.
                _wizardStage = TrayHeightAdjustmentWizardStage.Initialize;
                NotifyStageChanged();
            }
        }

        public bool Stage_ReInitialize
        {
            // ReInitialize is a separate enum value from Initialize, so choosing it makes
            // Stage_Initialize read false.
            get => _wizardStage == TrayHeightAdjustmentWizardStage.ReInitialize;
            set
            {
                if (!value) return;
                _wizardStage = TrayHeightAdjustmentWizardStage.ReInitialize;
                NotifyStageChanged();
            }
        }

        public bool Stage_EnterMeasuredModelHeight
        {
            get => _wizardStage == TrayHeightAdjustmentWizardStage.EnterMeasuredModelHeight;
            set
            {
                if (!value) return;
                _wizardStage = TrayHeightAdjustmentWizardStage.EnterMeasuredModelHeight;
                NotifyStageChanged();
            }
        }

        public bool Stage_FixPlatterPosition
        {
            get => _wizardStage == TrayHeightAdjustmentWizardStage.FixPlatterPosition;
            set
            {
                if (!value) return;
                _wizardStage = TrayHeightAdjustmentWizardStage.FixPlatterPosition;
                NotifyStageChanged();
            }
        }

        public bool Stage_AddOneStepUpForPlatterPosition
        {
            get => _wizardStage == TrayHeightAdjustmentWizardStage.AddOneStepUpForPlatterPosition;
            set
            {
                if (!value) return;
                _wizardStage = TrayHeightAdjustmentWizardStage.AddOneStepUpForPlatterPosition;
                NotifyStageChanged();
            }
        }

        public bool Stage_SuccessfullyFinished
        {
            get => _wizardStage == TrayHeightAdjustmentWizardStage.SuccessfullyFinished;
            set
            {
                if (!value) return;
                _wizardStage = TrayHeightAdjustmentWizardStage.SuccessfullyFinished;
                NotifyStageChanged();
            }
        }

        public bool Stage_ReturnOriginalPlatterPosition
        {
            get => _wizardStage == TrayHeightAdjustmentWizardStage.ReturnOriginalPlatterPosition;
            set
            {
                if (!value) return;
                _wizardStage = TrayHeightAdjustmentWizardStage.ReturnOriginalPlatterPosition;
                NotifyStageChanged();
            }
        }

        public bool Stage_UpdateJobNextSliceZAxis
        {
            get => _wizardStage == TrayHeightAdjustmentWizardStage.UpdateJobNextSliceZAxis;
            set
            {
                if (!value) return;
                _wizardStage = TrayHeightAdjustmentWizardStage.UpdateJobNextSliceZAxis;
                NotifyStageChanged();
            }
        }

        public bool Stage_UpdateStartZPlatterPosition
        {
            get => _wizardStage == TrayHeightAdjustmentWizardStage.UpdateStartZPlatterPosition;
            set
            {
                if (!value) return;
                _wizardStage = TrayHeightAdjustmentWizardStage.UpdateStartZPlatterPosition;
                NotifyStageChanged();
            }
        }

        /// <summary>
        /// Example: the current stage is FixPlatterPosition and the view writes true here. The
        /// field becomes Initialize_ZStartCalibration, Stage_FixPlatterPosition then reads false
        /// and this property reads true, and both views learn of it through the shared
        /// notification.
        /// </summary>
        public bool Stage_Initialize_ZStartCalibration
        {
            get => _wizardStage == TrayHeightAdjustmentWizardStage.Initialize_ZStartCalibration;
            set
            {
                if (!value) return;
                _wizardStage = TrayHeightAdjustmentWizardStage.Initialize_ZStartCalibration;
                NotifyStageChanged();
            }
        }

        public bool Stage_AddOneStepUpForPlatterPosition_ZStartCalibration
        {
            get => _wizardStage == TrayHeightAdjustmentWizardStage.AddOneStepUpForPlatterPosition_ZStartCalibration;
            set
            {
                if (!value) return;
                _wizardStage = TrayHeightAdjustmentWizardStage.AddOneStepUpForPlatterPosition_ZStartCalibration;
                NotifyStageChanged();
            }
        }

        public bool Stage_ReturnOriginalPlatterPosition_ZStartCalibration
        {
            get => _wizardStage == TrayHeightAdjustmentWizardStage.ReturnOriginalPlatterPosition_ZStartCalibration;
            set
            {
                if (!value) return;
                _wizardStage = TrayHeightAdjustmentWizardStage.ReturnOriginalPlatterPosition_ZStartCalibration;
                NotifyStageChanged();
            }
        }

        public bool Stage_UpdateStartZPlatterPosition_ZStartCalibration
        {
            get => _wizardStage == TrayHeightAdjustmentWizardStage.UpdateStartZPlatterPosition_ZStartCalibration;
            set
            {
                if (!value) return;
                _wizardStage = TrayHeightAdjustmentWizardStage.UpdateStartZPlatterPosition_ZStartCalibration;
                NotifyStageChanged();
            }
        }
        /// <summary>
        /// Only the stage counts; MeasuredModelHeight and PlatterPosition are never compared.
        /// Example: Configuration holds Initialize and the user selects SuccessfullyFinished, so
        /// the result is true.
        /// </summary>
        public override bool HasChanges
        {
            get
            {
                var hasChanges = false;

                var config = Configuration as ITrayHeightAdjustmentConfiguration;
                if (config != null)
                {
                    if (_wizardStage != config.WizardStage)
                        hasChanges = true;
                }
                return base.HasChanges || hasChanges;
            }
        }

        public override void Cancel()
        {
            base.Cancel();

            var config = Configuration as ITrayHeightAdjustmentConfiguration;
            if (config != null)
            {
                // The field is written directly, so the explicit notification is needed. Without
                // it, the radio buttons would keep showing the discarded stage.
                _wizardStage = config.WizardStage;
                NotifyStageChanged();
            }
        }

        public override IOperationConfiguration CreateConfiguration(int id = 1, int nextId = -1)
        {
            // Only Alias, the chain ids and the stage reach the factory. The result becomes the
            // new baseline for HasChanges and Cancel.
            Configuration = OperationConfigurationFactory.CreateTrayHeightAdjustmentConfiguration(Alias, id, nextId, _wizardStage);
            return Configuration;
        }
    }
}
