/*
 * Edits the cancel-on-theta-encoder-error step, whose one setting is the maximum number of theta
 * encoder errors allowed per job. The constructor takes that count from the passed configuration
 * or, when none is passed, from the factory's configuration for this primitive; otherwise it stays
 * 0. HasChanges compares the count with Configuration. Cancel restores it only when something
 * differs. CreateConfiguration builds a new configuration from the count and makes it the baseline
 * for later comparisons.
 */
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
    public class CancelOnThetaEncoderErrorViewModel : PrimitiveViewModel, ICancelOnThetaEncoderError
    {
        private int _maxThetaEncoderErrors;

        public CancelOnThetaEncoderErrorViewModel(CancellationTokenSource tokenSource,
            IOperationConfigurationFactory operationConfigurationFactory,
            IOperationConfiguration opConfiguration = null, IDragCanvas dragCanvas = null)
            : base(OperationPrimitive.CancelOnThetaEncoderError, tokenSource, operationConfigurationFactory, opConfiguration,
                dragCanvas)
        {
            // If a configuration of another type is passed, the cast gives null, the factory is
            // not asked, and the count stays 0.
            var configuration = (opConfiguration == null
                ? operationConfigurationFactory.GetConfiguration(OperationPrimitive.CancelOnThetaEncoderError) as ICancelOnThetaEncoderErrorConfiguration
                : opConfiguration as ICancelOnThetaEncoderErrorConfiguration);
            if (configuration != null)
            {
                MaxThetaEncoderErrors = configuration.MaxThetaEncoderErrors;
            }
        }

        [DisplayName("Max # theta EncoderErrors (per job)")]
        public int MaxThetaEncoderErrors
        {
            get => _maxThetaEncoderErrors;
            set
            {
                _maxThetaEncoderErrors = value;
                // An empty property name tells bindings that all properties may have changed.
                NotifyPropertyChanged(string.Empty);
            }
        }

        public override IOperationConfiguration CreateConfiguration(int id = 1, int nextId = -1)
        {
            // Assigning Configuration makes the current count the new baseline for HasChanges and
            // Cancel.
            Configuration = OperationConfigurationFactory.CreateCancelOnThetaEncoderErrorConfiguration(Alias, id, nextId,
                MaxThetaEncoderErrors);
            return Configuration;
        }

        public override bool HasChanges
        {
            get
            {
                // This starts true, so without a matching Configuration the step reports changes.
                // For example, 2 errors with no stored configuration gives true.
                var hasChanged = true;
                if (Configuration is ICancelOnThetaEncoderErrorConfiguration configuration)
                {
                    hasChanged = (MaxThetaEncoderErrors != configuration.MaxThetaEncoderErrors);
                }
                return base.HasChanges | hasChanged;
            }
        }

        public override void Cancel()
        {
            // When HasChanges is false, Cancel returns without touching base state or the count.
            if (HasChanges)
            {
                base.Cancel();
                var configuration = Configuration as ICancelOnThetaEncoderErrorConfiguration;
                if (configuration != null)
                {
                    // The count is restored through the setter so that bindings get a change
                    // notification.
                    MaxThetaEncoderErrors = configuration.MaxThetaEncoderErrors;
                }
            }
        }
    }
}
