/*
 * A step editor stores an LED mode and exposes it as the radio-style booleans Off and On. The mode
 * is read from the supplied configuration or the factory default, compared with Configuration in
 * HasChanges, restored from it in Cancel, and passed to the factory in CreateConfiguration, whose
 * result becomes the new Configuration.
 */
using System.Threading;

using Common.Business;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Interfaces.Factories;
using Common.Business.Operations;
using Cyclone.UserInterface.Interfaces;

namespace Cyclone.UserInterface.ViewModels.Primitives
{
    public class ServiceStationLedViewModel : PrimitiveViewModel, Common.Business.Interfaces.Operations.IServiceStationLed
    {
        /// <summary>
        /// This is the single field behind ServiceStationLedMode, Off and On.
        /// </summary>
        private ServiceStationLedMode _selectedLedMode;

        public ServiceStationLedViewModel(
            CancellationTokenSource tokenSource,
            IOperationConfigurationFactory operationConfigurationFactory,
            Common.Business.Interfaces.Configuration.Operation.IOperationConfiguration opConfiguration,
            IDragCanvas dragCanvas = null) :
            base(OperationPrimitive.ServiceStationLed, tokenSource, operationConfigurationFactory, opConfiguration, dragCanvas)
        {
            var config =
                opConfiguration == null
                    ? operationConfigurationFactory.GetConfiguration(OperationPrimitive.ServiceStationLed) as IServiceStationLedConfiguration
                    : opConfiguration as IServiceStationLedConfiguration;
            if (config != null)
            {
                // Setting the value through the property raises a notification named after the
                // loaded mode.
                ServiceStationLedMode = config.ServiceStationLedMode;
            }
        }

        public ServiceStationLedMode ServiceStationLedMode
        {
            get { return _selectedLedMode; }
            set
            {
                _selectedLedMode = value;
                // The notified name is the new enum value's name, not this property's. For
                // example, writing On raises a change for "On" only, and nothing is raised for
                // "Off".
                NotifyPropertyChanged(ServiceStationLedMode.ToString());
            }
        }

        public bool Off
        {
            get { return _selectedLedMode == ServiceStationLedMode.Off; }
            // Like On, this setter only selects its mode when true is written, so an
            // uncheck from a radio binding is a no-op.
            set
            {
                if (!value) return;
                _selectedLedMode = ServiceStationLedMode.Off;
                NotifyModeChanged();
            }
        }

        public bool On
        {
            get { return _selectedLedMode == ServiceStationLedMode.On; }
            set
            {
                if (!value) return;
                _selectedLedMode = ServiceStationLedMode.On;
                NotifyModeChanged();
            }
        }

        /// <summary>
        /// Both radio properties are notified on either choice, so the one that was deselected also
        /// refreshes.
        /// </summary>
        private void NotifyModeChanged()
        {
            NotifyPropertyChanged(nameof(Off));
            NotifyPropertyChanged(nameof(On));
        }

        public override bool HasChanges
        {
            get
            {
                var hasChanges = false;
                if (Configuration is IServiceStationLedConfiguration current)
                {
                    // With no matching Configuration, hasChanges stays false and only the base
                    // result counts.
                    hasChanges = _selectedLedMode != current.ServiceStationLedMode;
                }
                // The non-short-circuit | still evaluates base.HasChanges when the mode already
                // differs.
                return base.HasChanges | hasChanges;
            }
        }

        public override void Cancel()
        {
            base.Cancel();

            if (Configuration is IServiceStationLedConfiguration current)
            {
                // The restore goes through the ServiceStationLedMode setter, so it raises only the
                // change named after the restored mode.
                ServiceStationLedMode = current.ServiceStationLedMode;
            }
        }

        public override Common.Business.Interfaces.Configuration.Operation.IOperationConfiguration CreateConfiguration(int id = 1, int nextId = -1)
        {
            Configuration = OperationConfigurationFactory.CreateServiceStationLedConfiguration(Alias, id, nextId, ServiceStationLedMode);
            return Configuration;
        }
    }
}
