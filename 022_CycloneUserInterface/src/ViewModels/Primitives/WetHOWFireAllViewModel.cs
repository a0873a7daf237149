/*
 * View model for the WetHOWFireAll primitive, which holds a frequency, a duration and a timeout.
 * The constructor requires an IParameterManagerAdapter from InterfaceRepository, then loads the
 * three settings from the supplied or factory configuration. NumFires is read from the adapter on
 * each access. It is neither tracked by HasChanges nor restored by Cancel. CreateConfiguration
 * reads it once and stores that value together with the three settings.
 */
using Common.Business;
using Common.Business.Interfaces.Configuration.Operation;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Interfaces.Factories;
using Common.Business.Interfaces.Operations;
using Common.Business.Operations;
using Common.CommandClient.Interfaces;
using Common.Services;
using Common.Utilities;
using Cyclone.UserInterface.Interfaces;
using System;
using System.ComponentModel;
using System.Threading;

namespace Cyclone.UserInterface.ViewModels.Primitives
{
    public class WetHOWFireAllViewModel : PrimitiveViewModel, IWetHOWFireAll
    {
        IParameterManagerAdapter _parameterManagerAdapter;
        private int _frequencyHz;
        private TimeSpan _duration;
        private TimeSpan _timeout;

        public WetHOWFireAllViewModel(CancellationTokenSource tokenSource, IOperationConfigurationFactory operationConfigurationFactory, IOperationConfiguration opConfiguration, IDragCanvas dragCanvas = null)
                    : base(OperationPrimitive.WetHOWFireAll, tokenSource, operationConfigurationFactory, opConfiguration, dragCanvas)
        {
            // The adapter is resolved before the configuration is read, so a missing registration
            // fails construction with NullReferenceException.
            _parameterManagerAdapter = InterfaceRepository.Get<IParameterManagerAdapter>() ?? throw new NullReferenceException(nameof(_parameterManagerAdapter));

            var config = (opConfiguration ?? operationConfigurationFactory.GetConfiguration(OperationPrimitive.WetHOWFireAll)) as IWetHOWFireAllConfiguration;

            if (config != null)
            {
                // The setters skip equal values, so a setting that matches its default raises no
                // notice.
                FrequencyHz = config.FrequencyHz;
                Duration = config.Duration;
                Timeout = config.Timeout;
            }
        }

        [DisplayName("Frequency (Hz)")]
        public int FrequencyHz
        {
            get => _frequencyHz;
            set
            {
                if (value == _frequencyHz) return;
                _frequencyHz = value;
                NotifyPropertyChanged();
            }
        }

        [DisplayName("Duration")]
        public TimeSpan Duration
        {
            get => _duration;
            set
            {
                if (value == _duration) return;
                _duration = value;
                NotifyPropertyChanged();
            }
        }

        [DisplayName("Timeout")]
        public TimeSpan Timeout
        {
            get => _timeout;
            set
            {
                if (value == _timeout) return;
                _timeout = value;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// The value is not cached here, so every access queries the adapter and two reads may
        /// return different counts.
        /// </summary>
        public int NumFires => _parameterManagerAdapter.GetIntegerValue(ParameterIDs.NUM_WET_HOW_BLOCKS_FIRED);

        public override bool HasChanges
        {
            get
            {
                var hasChanges = false;

                var config = Configuration as IWetHOWFireAllConfiguration;
                if (config != null)
                {
                    // Example: Configuration holds 10 Hz, 2 s and 30 s, and only FrequencyHz
                    // changes to 20, so the result is true. NumFires is not compared.
                    if (_frequencyHz != config.FrequencyHz
                        || _duration != config.Duration
                        || _timeout != config.Timeout)
                        hasChanges = true;
                }
                return base.HasChanges || hasChanges;
            }
        }

        public override void Cancel()
        {
            // The base cancel runs before the three settings are restored from Configuration.
            base.Cancel();

            var config = Configuration as IWetHOWFireAllConfiguration;
            if (config != null)
            {
                // Properties are set so bound views receive change notifications.
                FrequencyHz = config.FrequencyHz;
                Duration = config.Duration;
                Timeout = config.Timeout;
            }
        }

        public override IOperationConfiguration CreateConfiguration(int id = 1, int nextId = -1)
        {
            // NumFires is sampled at this moment, so the stored configuration keeps the count read
            // at save time.
            Configuration = OperationConfigurationFactory.CreateWetHOWFireAllConfiguration(Alias, id, nextId, FrequencyHz, NumFires, Duration, Timeout);
            return Configuration;
        }
    }
}
