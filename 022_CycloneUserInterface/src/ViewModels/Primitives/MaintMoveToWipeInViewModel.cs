/*
 * Edits a maintenance primitive whose only setting is Timeout. The constructor seeds it from the
 * given configuration, or from the factory default for MaintMoveToWipeIn, through
 * IAsyncPrimitiveConfiguration. HasChanges and Cancel compare against and restore from
 * Configuration as IMaintMoveToWipeInConfiguration. CreateConfiguration builds a new configuration
 * from Alias, the two ids and the timeout, and keeps it as Configuration.
 */
using Cyclone.UserInterface.Interfaces;
using Common.Business.Interfaces.Configuration.Operation;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Interfaces.Factories;
using Common.Business.Interfaces.Operations;
using Common.Business.Operations;
using System;
using System.ComponentModel;
using System.Threading;

namespace Cyclone.UserInterface.ViewModels.Primitives
{
    public class MaintMoveToWipeInViewModel : PrimitiveViewModel, IAsyncPrimitive
    {
        private TimeSpan _timeout;

        public MaintMoveToWipeInViewModel(CancellationTokenSource tokenSource, IOperationConfigurationFactory operationConfigurationFactory, IOperationConfiguration opConfiguration = null,
                                          IDragCanvas dragCanvas = null)
            : base(OperationPrimitive.MaintMoveToWipeIn, tokenSource, operationConfigurationFactory, opConfiguration, dragCanvas)
        {
           
            // A resolved object that does not implement IAsyncPrimitiveConfiguration leaves
            // Timeout at zero.
            IAsyncPrimitiveConfiguration configuration = ((opConfiguration == null) ? operationConfigurationFactory.GetConfiguration(OperationPrimitive.MaintMoveToWipeIn) : opConfiguration)
                   as IAsyncPrimitiveConfiguration;

            if (configuration != null)
            {
                Timeout = configuration.Timeout;
            }

        }      
        
        [DisplayName("Timeout")]
        public TimeSpan Timeout
        {
            get { return _timeout; }
            set
            {
                // An unchanged value returns early without a notification.
                if(value == _timeout)
                    return;

                _timeout = value;
                NotifyPropertyChanged();
            }
        }

        public override IOperationConfiguration CreateConfiguration(int id = 1, int nextId = -1)
        {
            Configuration = OperationConfigurationFactory.CreateMaintMoveToWipeInConfiguration(Alias, id, nextId, _timeout);
            return Configuration;
        }

        public override bool HasChanges
        {
            get
            {
                IMaintMoveToWipeInConfiguration configuration = Configuration as IMaintMoveToWipeInConfiguration;

                // If Configuration is not an IMaintMoveToWipeInConfiguration, the left side is
                // null and never equals _timeout, so the result is true.
                return (configuration?.Timeout != _timeout)
                    || base.HasChanges;
            }
        }

        public override void Cancel()
        {
            // Cancel only acts when HasChanges is true. It calls base.Cancel first, then takes the
            // timeout from Configuration.
            if (HasChanges)
            {
                base.Cancel();
                IMaintMoveToWipeInConfiguration configuration = Configuration as IMaintMoveToWipeInConfiguration;

                if (configuration != null)
                {
                    // Written through the property, so bound views get a Timeout change
                    // notification.
                    Timeout = configuration.Timeout;      
                }
            }
        }
    }
}
