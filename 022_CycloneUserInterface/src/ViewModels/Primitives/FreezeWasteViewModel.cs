using System;
using System.ComponentModel;
using System.Threading;
using Common.Business.Operations;
using Cyclone.UserInterface.Interfaces;
using Common.Business.Interfaces.Operations;
using Common.Business.Interfaces.Factories;
using Common.Business.Interfaces.Configuration.Operation;
using Common.Business.Interfaces.Configuration.Primitives;

namespace Cyclone.UserInterface.ViewModels.Primitives
{
    /// <summary>
    /// Configuration options for a freeze waste operation.
    /// </summary>
    public class FreezeWasteViewModel : PrimitiveViewModel, ILed
    {
        /// <summary> Backing field for DutyCycle. </summary>
        private int _dutyCycle;

        /// <summary> Backing field for Duration. </summary>
        private TimeSpan _duration;

        /// <summary>
        /// Initializes a new instance of the <see cref="FreezeWasteViewModel"/> class
        /// </summary>
        /// <param name="tokenSource">An <see cref="CancellationTokenSource"/> that may be used to cancel the operation.</param>
        /// <param name="operationConfigurationFactory">An <see cref="IOperationConfigurationFactory"/> used to create, modify and save <see cref="IOperationConfiguration"/>s</param>
        /// <param name="opConfiguration">A base <see cref="IOperationConfiguration"/></param>
        /// <param name="dragCanvas">An <see cref="IDragCanvas"/> to be used for drag and drop functionalities</param>
        public FreezeWasteViewModel(CancellationTokenSource tokenSource,
            IOperationConfigurationFactory operationConfigurationFactory,
            IOperationConfiguration? opConfiguration = null,
            IDragCanvas? dragCanvas = null)
            : base(OperationPrimitive.FreezeWaste,
                tokenSource,
                operationConfigurationFactory,
                opConfiguration,
                dragCanvas)
        {
            // The saved configuration is read through ILedConfiguration, the same shape that
            // HasChanges and Cancel use.
            if ((opConfiguration ??
                operationConfigurationFactory.GetConfiguration(OperationPrimitive.FreezeWaste)) is
                ILedConfiguration configuration)
            {
                // The values go through the setters, which return early when a value equals the
                // current field.
                DutyCycle = configuration.DutyCycle;
                Duration = configuration.Duration;
            }
            // Name is assigned after loading, so any name set by the base constructor is
            // overwritten.
            Name = "Freeze Waste";
        }

        /// <summary>
        /// Percent time the LED should be on.
        /// </summary>
        [DisplayName("Dury Cycle")]
        public int DutyCycle
        {
            get { return _dutyCycle; }
            set
            {
                // DutyCycle is documented as a percentage, but the setter stores any int without
                // range checking.
                if (value == _dutyCycle)
                    return;
                _dutyCycle = value;
                NotifyPropertyChanged("", "DutyCycle");
            }
        }

        /// <summary>
        /// The duration of the LED state.
        /// </summary>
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
        /// Creates a new <see cref="ILedConfiguration"/>.
        /// </summary>
        public override IOperationConfiguration CreateConfiguration(int id = 1, int nextId = -1)
        {
            Configuration = OperationConfigurationFactory.CreateFreezeWasteConfiguration(Alias,id,nextId,DutyCycle,Duration);
            return Configuration;
        }

        /// <summary>
        /// A value indicating if any chages have been made.
        /// </summary>
        public override bool HasChanges
        {
            get
            {
                var configuration = Configuration as ILedConfiguration;
                // If Configuration is not an ILedConfiguration, both comparisons against null
                // return true.
                return base.HasChanges ||
                       _duration != configuration?.Duration ||
                       _dutyCycle != configuration?.DutyCycle;
            }
        }

        /// <summary>
        /// Restore all values to those of the current <see cref="ILedConfiguration"/>.
        /// </summary>
        public override void Cancel()
        {
            if (HasChanges)
            {
                // base.Cancel and the field restore run only when HasChanges reports something.
                // The restore goes through the setters, which raise notifications.
                base.Cancel();

                if (Configuration is ILedConfiguration configuration)
                {
                    Duration = configuration.Duration;
                    DutyCycle = configuration.DutyCycle;
                }
            }
        }
    }
}
