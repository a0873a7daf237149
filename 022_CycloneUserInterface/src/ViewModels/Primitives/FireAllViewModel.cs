using System;
using System.ComponentModel;
using System.Threading;
using Common.Business.Interfaces.Configuration.Operation;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Interfaces.Factories;
using Common.Business.Interfaces.Operations;
using Common.Business.Operations;
using Cyclone.UserInterface.Interfaces;

namespace Cyclone.UserInterface.ViewModels.Primitives
{
    /// <summary>
    /// Provies operations to both odd or even channels, or both simultaniously, based on options defined by the user.
    /// </summary>
    public class FireAllViewModel : PrimitiveViewModel, IFireAll
    {
        /// <summary> Backing field for OddChannels. </summary>
        private bool _oddChannels;

        /// <summary> Backing field for EvenChannels. </summary>
        private bool _evenChannels;

        /// <summary> Backing field for FrequencyHz. </summary>
        private int _frequencyHz;

        /// <summary> Backing field for NumFires. </summary>
        private int _numFires;

        /// <summary> Backing field for Duration. </summary>
        private TimeSpan _duration;

        /// <summary> Backing field for UseErrorModuleId. </summary>
        private bool _useErrorModuleId;

        /// <summary> Backing field for Timeout. </summary>
        private TimeSpan _timeout;

        /// <summary>
        /// Initializes a new instance of the <see cref="FireAllViewModel"/> class.
        /// </summary>
        /// <param name="tokenSource">A <see cref="CancellationTokenSource"/> to pass on.</param>
        /// <param name="operationConfigurationFactory">An <see cref="IOperationConfigurationFactory"/> to be used to create, modify and save <see cref="IOperationConfiguration"/>s</param>
        /// <param name="opConfiguration">A base <see cref="IOperationConfiguration"/></param>
        /// <param name="dragCanvas">An <see cref="IDragCanvas"/> to be used for drag and drop</param>
        public FireAllViewModel(CancellationTokenSource tokenSource,
            IOperationConfigurationFactory operationConfigurationFactory,
            IOperationConfiguration? opConfiguration = null,
            IDragCanvas? dragCanvas = null)
            : base(OperationPrimitive.FireAll,
                tokenSource,
                operationConfigurationFactory,
                opConfiguration,
                dragCanvas)
        {
            // The values go through the property setters, so each changed value raises its own
            // notification during construction.
            if ((opConfiguration ??
                operationConfigurationFactory.GetConfiguration(OperationPrimitive.FireAll)) is
                IFireAllConfiguration configuration)
            {
                OddChannels = configuration.OddChannels;
                EvenChannels = configuration.EvenChannels;
                FrequencyHz = configuration.FrequencyHz;
                NumFires = configuration.NumFires;
                Duration = configuration.Duration;
                UseErrorModuleId = configuration.UseErrorModuleId;
                Timeout = configuration.Timeout;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether odd channels should fire.
        /// </summary>
        /// <value>
        /// <c>true</c> if odd channels should fire; otherwise, <c>false</c>.
        /// </value>
        [DisplayName("Odd Channels")]
        public bool OddChannels
        {
            get { return _oddChannels; }
            set
            {
                // Equal values return early, so no notification is raised for them.
                if (value == _oddChannels)
                    return;
                _oddChannels = value;
                NotifyPropertyChanged("", "OddChannels");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether even channels should fire.
        /// </summary>
        /// <value>
        /// <c>true</c> if even channels should fire; otherwise, <c>false</c>.
        /// </value>
        [DisplayName("Even Channels")]
        public bool EvenChannels
        {
            get { return _evenChannels; }
            set
            {
                if (value == _evenChannels)
                    return;
                _evenChannels = value;
                NotifyPropertyChanged("", "EvenChannels");
            }
        }

        /// <summary>
        /// Gets or sets the fire frequency in Hertz.
        /// </summary>
        /// <value>
        /// The fire frequency in Hertz.
        /// </value>
        [DisplayName("Frequency (Hz)")]
        public int FrequencyHz
        {
            get { return _frequencyHz; }
            set
            {
                if (value == _frequencyHz)
                    return;
                _frequencyHz = value;
                NotifyPropertyChanged("", "FrequencyHz");
            }
        }

        /// <summary>
        /// Gets or sets the number of times the channel will fire.
        /// </summary>
        /// <value>
        /// The number of fires.
        /// </value>
        [DisplayName("Number of Fires")]
        public int NumFires
        {
            get { return _numFires; }
            set
            {
                if (value == _numFires)
                    return;
                _numFires = value;
                NotifyPropertyChanged("", "NumFires");
            }
        }

        /// <summary>
        /// Gets or sets the length of time that the channel should be fired.
        /// </summary>
        /// <value>
        /// The duration.
        /// </value>
        [DisplayName("Duration")]
        public TimeSpan Duration
        {
            get { return _duration; }
            set
            {
                if (value == _duration)
                    return;
                _duration = value;
                NotifyPropertyChanged("", "Duration");
            }
        }

        /// <summary>
        /// Gets or sets the timeout.
        /// </summary>
        /// <value>
        /// The timeout.
        /// </value>
        [DisplayName("Timeout")]
        public TimeSpan Timeout
        {
            get { return _timeout; }
            set
            {
                if (value == _timeout)
                    return;
                _timeout = value;
                NotifyPropertyChanged("", "Timeout");
            }
        }

        /// <summary>
        /// A value indicating whether to use the module id associated with the error.
        /// </summary>
        /// <remarks>If this value is True, it indicates that the module id associated with the
        /// error should be used.  If this value is False, it indicates that the error source
        /// id (piston, transport, etc.) should be used.</remarks>
        public bool UseErrorModuleId
        {
            get { return _useErrorModuleId; }
            set
            {
                // Unlike the other setters in this class, this one raises a notification even when
                // the value is unchanged.
                _useErrorModuleId = value;
                NotifyPropertyChanged("", "UseErrorModuleId");
            }
        }

        /// <summary>
        /// Creates a new <see cref="IFireAllConfiguration"/>.
        /// </summary>
        public override IOperationConfiguration CreateConfiguration(int id = 1, int nextId = -1)
        {
            Configuration = OperationConfigurationFactory.CreateFireAllConfiguration(Alias,
                id,
                nextId,
                OddChannels,
                EvenChannels,
                FrequencyHz,
                NumFires,
                Duration,
                _useErrorModuleId,
                Timeout);
            return Configuration;
        }

        /// <summary>
        /// A value indicating if any changes have been made.
        /// </summary>
        public override bool HasChanges
        {
            get
            {
                var configuration = Configuration as IFireAllConfiguration;
                // The first four comparisons use ?. and return true when the configuration is
                // missing. The last three dereference it directly, so if Configuration is not a
                // fire-all configuration they throw a NullReferenceException instead of returning
                // true.
                return base.HasChanges
                       || _frequencyHz != configuration?.FrequencyHz
                       || _numFires != configuration?.NumFires
                       || _duration != configuration?.Duration
                       || _timeout != configuration?.Timeout
                       || _useErrorModuleId != configuration.UseErrorModuleId
                       || _oddChannels != configuration.OddChannels
                       || _evenChannels != configuration.EvenChannels;
            }
        }

        /// <summary>
        /// Restore all values to those of the current <see cref="IFireAllConfiguration"/>.
        /// </summary>
        public override void Cancel()
        {
            // If there are no changes, neither base.Cancel nor the field restore runs.
            if (HasChanges)
            {
                base.Cancel();

                if (Configuration is IFireAllConfiguration configuration)
                {
                    // The values are restored through the setters, which raise change
                    // notifications.
                    FrequencyHz = configuration.FrequencyHz;
                    NumFires = configuration.NumFires;
                    Duration = configuration.Duration;
                    Timeout = configuration.Timeout;
                    UseErrorModuleId = configuration.UseErrorModuleId;
                    OddChannels = configuration.OddChannels;
                    EvenChannels = configuration.EvenChannels;
                }
            }
        }
    }
}
