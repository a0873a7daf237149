/*
 * Edits the timeout of a headboard Vpp setting step. The constructor loads the timeout from the
 * given configuration or the factory's one, HasChanges and Cancel compare with or restore from the
 * stored Configuration, and CreateConfiguration builds a new configuration from Alias, the ids and
 * the timeout.
 */
using System;
using System.ComponentModel;
using Cyclone.UserInterface.Interfaces;
using Common.Business.Interfaces.Configuration.Operation;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Interfaces.Factories;
using Common.Business.Interfaces.Operations;
using Common.Business.Operations;

namespace Cyclone.UserInterface.ViewModels.Primitives
{
    public class WetHOWSetHeadboardVppViewModel: PrimitiveViewModel, IWetHOWSetHeadboardVpp
    {
        private TimeSpan _timeout;
        public WetHOWSetHeadboardVppViewModel(System.Threading.CancellationTokenSource tokenSource, IOperationConfigurationFactory operationConfigurationFactory, IOperationConfiguration opConfiguration,
            IDragCanvas dragCanvas = null)
            : base(OperationPrimitive.WetHOWSetHeadboardVpp, tokenSource, operationConfigurationFactory, opConfiguration, dragCanvas)
        {
            // A configuration of another type becomes null, leaving Timeout at TimeSpan.Zero.
            IWetHOWSetHeadboardVppConfiguration config = opConfiguration == null
                   ? operationConfigurationFactory.GetConfiguration(OperationPrimitive.WetHOWSetHeadboardVpp) as IWetHOWSetHeadboardVppConfiguration
                   : opConfiguration as IWetHOWSetHeadboardVppConfiguration;

            if (config != null)
            {
                Timeout = config.Timeout;
            }
        }

        public override bool HasChanges
        {
            get
            {
                var hasChanges = false;
                var config = Configuration as IWetHOWSetHeadboardVppConfiguration;
                if (config != null)
                {
                    // Only the timeout is compared; when Configuration is not this type,
                    // base.HasChanges alone decides.
                    hasChanges = Timeout != config.Timeout;
                }
                return base.HasChanges || hasChanges;
            }
        }
        [DisplayName("Timeout")]
        public TimeSpan Timeout
        {
            get
            {
                return _timeout;
            }
            set
            {
                // Writing the current value raises no notification.
                if (_timeout == value) return;
                _timeout = value;
                NotifyPropertyChanged();
            }
        }

        public override void Cancel()
        {
            // The base state is reset before the timeout is restored from the configuration, which
            // is skipped when it is not of this type.
            base.Cancel();
            var config = Configuration as IWetHOWSetHeadboardVppConfiguration;
            if (config != null)
            {
                Timeout = config.Timeout;
            }
        }

        public override IOperationConfiguration CreateConfiguration(int id = 1, int nextId = -1)
        {
            // The result is kept in Configuration, so later HasChanges and Cancel work against it;
            // id defaults to 1 and nextId to -1.
            Configuration = OperationConfigurationFactory.CreateWetHOWSetHeadboardVppConfiguration(Alias, id, nextId, Timeout);
            return Configuration;
        }
    }
}
