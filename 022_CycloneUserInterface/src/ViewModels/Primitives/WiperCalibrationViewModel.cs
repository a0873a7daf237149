/*
 * Edits a wiper calibration step: one stage chosen by five radio bools, plus an integer value. The
 * stage lives in one field that every radio getter reads. The WiperCalibrationStage property and
 * the radio setters both write that field and both refresh the radios through NotifyStageChanged.
 * The constructor and Cancel load stage and value from a configuration, HasChanges compares them
 * with Configuration, and CreateConfiguration builds a new one and stores it.
 */
using System.Threading;
using Cyclone.UserInterface.Interfaces;
using Common.Business;
using Common.Business.Interfaces.Configuration.Operation;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Interfaces.Factories;
using Common.Business.Interfaces.Operations;
using Common.Business.Operations;

namespace Cyclone.UserInterface.ViewModels.Primitives
{
    public class WiperCalibrationViewModel : PrimitiveViewModel, IWiperCalibration
    {
        /// <summary>
        /// The enum value Initialize is shown by the radio named Init.
        /// </summary>
        private WiperCalibrationStage _selectedWiperCalibrationStage;
        private int _value;

        public WiperCalibrationViewModel(CancellationTokenSource tokenSource, IOperationConfigurationFactory operationConfigurationFactory, IOperationConfiguration opConfiguration,
            IDragCanvas dragCanvas = null)
            : base(OperationPrimitive.WiperCalibration, tokenSource, operationConfigurationFactory, opConfiguration, dragCanvas)
        {
            // A configuration of another type becomes null, leaving the stage at the enum's zero
            // value and Value at 0.
            IWiperCalibrationConfiguration config = opConfiguration == null
                   ? operationConfigurationFactory.GetConfiguration(OperationPrimitive.WiperCalibration) as IWiperCalibrationConfiguration
                   : opConfiguration as IWiperCalibrationConfiguration;

            if (config != null)
            {
                WiperCalibrationStage = config.WiperCalibrationStage;
                Value = config.Value;
            }
        }

        public WiperCalibrationStage WiperCalibrationStage
        {
            get { return _selectedWiperCalibrationStage; }
            // There is no equality check, so every write raises all six events, even for the
            // current stage.
            set
            {
                _selectedWiperCalibrationStage = value;
                // Raises the stage property and refreshes the radio bools, so the constructor and
                // Cancel update them too.
                NotifyPropertyChanged(nameof(WiperCalibrationStage));
                NotifyStageChanged();
            }
        }

        /// <summary>
        /// Setters select their stage only when true is written, so an unchecked button writing
        /// false does not move the selection.
        /// </summary>
        public bool Init
        {
            get { return _selectedWiperCalibrationStage == WiperCalibrationStage.Initialize; }
            set
            {
                if (!value) return;
                // Writes the field directly, so a radio click raises only the five radio events,
                // not WiperCalibrationStage's own; writing true again refires them.
                _selectedWiperCalibrationStage = WiperCalibrationStage.Initialize;
                NotifyStageChanged();
            }
        }

        public bool Decrease
        {
            get { return _selectedWiperCalibrationStage == WiperCalibrationStage.Decrease; }
            set
            {
                if (!value) return;
                _selectedWiperCalibrationStage = WiperCalibrationStage.Decrease;
                NotifyStageChanged();
            }
        }

        public bool Increase
        {
            get { return _selectedWiperCalibrationStage == WiperCalibrationStage.Increase; }
            set
            {
                if (!value) return;
                _selectedWiperCalibrationStage = WiperCalibrationStage.Increase;
                NotifyStageChanged();
            }
        }

        public bool Validate
        {
            get { return _selectedWiperCalibrationStage == WiperCalibrationStage.Validate; }
            set
            {
                if (!value) return;
                _selectedWiperCalibrationStage = WiperCalibrationStage.Validate;
                NotifyStageChanged();
            }
        }

        public bool Restore
        {
            get { return _selectedWiperCalibrationStage == WiperCalibrationStage.Restore; }
            set
            {
                if (!value) return;
                _selectedWiperCalibrationStage = WiperCalibrationStage.Restore;
                NotifyStageChanged();
            }
        }

        public int Value
        {
            get
            {
                return _value;
            }
            set
            {
                // An unchanged value raises no event.
                if (_value == value)
                    return;
                _value = value;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Raises an event for each of the five radios so the one that was checked clears.
        /// </summary>
        private void NotifyStageChanged()
        {
            NotifyPropertyChanged(nameof(Init));
            NotifyPropertyChanged(nameof(Decrease));
            NotifyPropertyChanged(nameof(Increase));
            NotifyPropertyChanged(nameof(Validate));
            NotifyPropertyChanged(nameof(Restore));
        }

        public override bool HasChanges
        {
            get
            {
                // With no configuration of this type both flags stay false and base.HasChanges
                // decides.
                var hasChanges = false;
                var hasValueChange = false;
                var config = Configuration as IWiperCalibrationConfiguration;
                if (config != null)
                {
                    hasChanges = _selectedWiperCalibrationStage != config.WiperCalibrationStage;
                    hasValueChange = Value != config.Value;
                }
                return base.HasChanges || hasChanges || hasValueChange;
            }
        }

        public override void Cancel()
        {
            // Restores only when something changed, so base.Cancel is skipped otherwise.
            if (HasChanges)
            {
                base.Cancel();
                var config = Configuration as IWiperCalibrationConfiguration;
                if (config != null)
                {
                    WiperCalibrationStage = config.WiperCalibrationStage;
                    Value = config.Value;
                }
            }
        }

        public override IOperationConfiguration CreateConfiguration(int id = 1, int nextId = -1)
        {
            // The stored result becomes what HasChanges and Cancel compare against; id defaults to
            // 1 and nextId to -1.
            Configuration = OperationConfigurationFactory.CreateWiperCalibrationConfiguration(Alias, id, nextId, WiperCalibrationStage, Value);
            return Configuration;
        }
    }
}
