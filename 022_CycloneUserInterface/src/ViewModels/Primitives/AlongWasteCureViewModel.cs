/*
 * Edits the duty cycle and duration of the along-waste cure step, which is handled through the LED
 * operation interface and the LED configuration type. The constructor seeds both values from the
 * given configuration or the factory default. CreateConfiguration stores a new configuration built
 * from them, and HasChanges and Cancel compare against and restore from that stored configuration.
 * Unlike the air blast view models, its setters raise a notice only when the value actually
 * changes.
 */
using Cyclone.UserInterface.Interfaces;
using Cyclone.UserInterface.Infrastructure;
using Common.Business.Interfaces.Operations;
using OperationConfigFactory = Common.Business.Interfaces.Factories.IOperationConfigurationFactory;
using OperationConfig = Common.Business.Interfaces.Configuration.Operation.IOperationConfiguration;
using LedOperationConfig = Common.Business.Interfaces.Configuration.Primitives.ILedConfiguration;
using System;
using System.Windows;
using Cyclone.Models.v2.Resources;
using Cyclone.UserInterface.Factories;
using System.Threading;
using Common.Business.Operations;

namespace Cyclone.UserInterface.ViewModels.Primitives
{

    public class AlongWasteCureViewModel : PrimitiveViewModel, ILed
    {
        private int _dutyCycle;
        private TimeSpan _duration;

        public AlongWasteCureViewModel(CancellationTokenSource tokenSource, OperationConfigFactory operationConfigurationFactory, OperationConfig opConfiguration = null, IDragCanvas dragCanvas = null) : base(OperationPrimitive.AlongWasteCure, tokenSource, operationConfigurationFactory, opConfiguration, dragCanvas)
        {
            // The cast is to the LED configuration type; any other configuration type leaves both
            // values at zero.
            var configuration = opConfiguration == null ? operationConfigurationFactory.GetConfiguration(OperationPrimitive.AlongWasteCure) as LedOperationConfig : opConfiguration as LedOperationConfig;
            if (configuration != null)
            {
                DutyCycle = configuration.DutyCycle;
                Duration = configuration.Duration;
            }
        }
        
        [System.ComponentModel.DisplayName("Duty Cycle")]
        public int DutyCycle { 
            get => _dutyCycle;
            set
            {
                // Returning early on an equal value keeps redundant change notices from being
                // raised.
                if (value == _dutyCycle) return;

                _dutyCycle = value;
                NotifyPropertyChanged("", "DutyCycle");
            }
        }

        [System.ComponentModel.DisplayName("Duration")]
        public TimeSpan Duration {
            get => _duration; 
            set
            {
                if (value == _duration) return;

                _duration = value;
                NotifyPropertyChanged("", "Duration");
            }
        }

        public override OperationConfig CreateConfiguration(int id = 1, int nextId = -1)
        {
            Configuration = OperationConfigurationFactory.CreateAlongWasteCureConfiguration(Alias, id, nextId, DutyCycle, Duration);
            return Configuration;
        }

        public override bool HasChanges
        {
            get
            {
                var config = Configuration as LedOperationConfig;
                // The comparison reads the backing fields directly; a null or foreign
                // Configuration makes config?.DutyCycle null, so the result is true.
                bool anyChanges = base.HasChanges ? true : (_dutyCycle != config?.DutyCycle || _duration != config?.Duration);
                return anyChanges; 
            }
        }

        public override void Cancel()
        {
            // Because the setters skip equal values, only the fields that actually differ from the
            // stored configuration raise a notice during the restore.
            if (HasChanges)
            {
                base.Cancel();
                var configuration = Configuration as LedOperationConfig;
                if(configuration != null)
                {
                    // These writes go through the setters, so a change notice is raised for the
                    // restored values.
                    DutyCycle = configuration.DutyCycle;
                    Duration = configuration.Duration;
                }
            }
        }
    }
}
