/*
 * Edits the cartridge calibration step, which has a Timeout and a choice between calibrating level
 * sensors or needles. Both choices rest on one bool, and CalibrateNeedles is its negation, so
 * exactly one of the two reads true. The constructor starts with level sensors selected, then
 * takes timeout and choice from the passed configuration or the factory's configuration for this
 * primitive. HasChanges compares both fields with Configuration. Cancel restores them through the
 * setters, but only when something changed. CreateConfiguration builds a new configuration from
 * the fields and makes it the baseline.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Threading;
using Common.Business.Interfaces.Configuration.Operation;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Interfaces.Factories;
using Common.Business.Interfaces.Operations;
using Common.Business.Operations;
using Cyclone.UserInterface.Interfaces;

namespace Cyclone.UserInterface.ViewModels.Primitives
{
    public class CalibrateCartridgeViewModel : PrimitiveViewModel, IAsyncPrimitive
    {
        private TimeSpan _timeout;
        /// <summary>
        /// When this is true, level sensors are calibrated; when it is false, needles are, through
        /// the CalibrateNeedles property.
        /// </summary>
        private bool _calibrateLevelSensors;

        public CalibrateCartridgeViewModel(CancellationTokenSource tokenSource,
            IOperationConfigurationFactory operationConfigurationFactory,
            IOperationConfiguration opConfiguration = null,
            IDragCanvas dragCanvas = null)
            : base(OperationPrimitive.CalibrateCartridge, tokenSource, operationConfigurationFactory, opConfiguration, dragCanvas)
        {
            var configuration = (opConfiguration == null
                ? operationConfigurationFactory.GetConfiguration(OperationPrimitive.CalibrateCartridge) as ICalibrateCartridgeConfiguration
                : opConfiguration as ICalibrateCartridgeConfiguration);

            //by default set the value to true.
            _calibrateLevelSensors = true;
            if (configuration != null)
            {
                // Without a matching configuration, the timeout stays at TimeSpan's default of
                // zero.
                Timeout = configuration.Timeout;
                CalibrateLevelSensors = configuration.CalibrateLevelSensors;
            }
        }

        [DisplayName("Timeout")]
        public TimeSpan Timeout
        {
            get => _timeout;
            set
            {
                // An unchanged value returns early, so no notification is raised.
                if (value == _timeout) return;
                _timeout = value;
                NotifyPropertyChanged(string.Empty);
            }
        }

        public bool CalibrateLevelSensors
        {
            get => _calibrateLevelSensors;
            set
            {
                _calibrateLevelSensors = value;
                // An all-properties notification is raised first, then the paired CalibrateNeedles
                // property is named explicitly, since its value flips with this one.
                NotifyPropertyChanged(string.Empty);
                NotifyPropertyChanged("CalibrateNeedles", "CalibrateLevelSensors");
            }
        }

        public bool CalibrateNeedles
        {
            get => !_calibrateLevelSensors;
            set
            {
                // The stored value is the negation. For example, setting CalibrateNeedles to true
                // stores false, so CalibrateLevelSensors then reads false.
                _calibrateLevelSensors = !value;
                NotifyPropertyChanged(string.Empty);
                NotifyPropertyChanged("CalibrateLevelSensors", "CalibrateNeedles");
            }
        }

        public override IOperationConfiguration CreateConfiguration(int id = 1, int nextId = -1)
        {
            // Assigning Configuration makes these values the baseline that HasChanges and Cancel
            // compare against.
            Configuration = OperationConfigurationFactory.CreateCalibrateCartridgeConfiguration(Alias,
                id, nextId, _timeout,_calibrateLevelSensors);
            return Configuration;
        }

        public override bool HasChanges
        {
            get
            {
                var configuration = Configuration as ICalibrateCartridgeConfiguration;

                return base.HasChanges
                       || (_timeout != configuration?.Timeout || 
                       _calibrateLevelSensors != configuration.CalibrateLevelSensors);
            }
        }

        public override void Cancel()
        {
            // When nothing differs from Configuration, Cancel returns without calling base.Cancel.
            if (HasChanges)
            {
                base.Cancel();
                var configuration = Configuration as ICalibrateCartridgeConfiguration;
                if (configuration != null)
                {
                    // Properties are written so that change notifications are raised for the
                    // restored values.
                    Timeout = configuration.Timeout;
                    CalibrateLevelSensors = configuration.CalibrateLevelSensors;
                }
            }
        }
    }
}
