/*
 * View model for a vacuum calibration primitive whose one setting is Timeout. Timeout defaults to
 * 60 seconds when no vacuum calibration configuration is found. HasChanges adds a Timeout
 * comparison to the base check. Cancel acts only when HasChanges is true, and then restores
 * Timeout from Configuration. CreateConfiguration stores a new configuration built from Alias, the
 * chain ids and Timeout.
 */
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
    public class VacuumCalibrationViewModel : PrimitiveViewModel, IVacuumCalibration, IAsyncPrimitive
    {
        public VacuumCalibrationViewModel(CancellationTokenSource tokenSource, IOperationConfigurationFactory operationConfigurationFactory, IOperationConfiguration opConfiguration = null, IDragCanvas dragCanvas = null)
                    : base(OperationPrimitive.VacuumCalibration, tokenSource, operationConfigurationFactory, opConfiguration, dragCanvas)
        {
            var config = (opConfiguration ?? operationConfigurationFactory.GetConfiguration(OperationPrimitive.VacuumCalibration)) as IVacuumCalibrationConfiguration;
            // The default is set before the check, so a null or mismatched configuration still
            // leaves 60 s.
            Timeout = TimeSpan.FromSeconds(60);
            if (config != null)
            {
                Timeout = config.Timeout;
            }
        }

        public override IOperationConfiguration CreateConfiguration(int id = 1, int nextId = -1)
        {
            Configuration = OperationConfigurationFactory.CreateVacuumCalibrationConfiguration(Alias, id, nextId, Timeout);
            return Configuration;
        }

        /// <summary>
        /// The pattern match is false when Configuration is not a vacuum configuration, which
        /// leaves only base.HasChanges.
        /// </summary>
        public override bool HasChanges => base.HasChanges || (Configuration is IVacuumCalibrationConfiguration config && config.Timeout != Timeout);

        public override void Cancel()
        {
            // base.Cancel runs only when something differs. With no changes, Cancel does nothing
            // at all.
            if (HasChanges)
            {
                base.Cancel();

                var config = Configuration as IVacuumCalibrationConfiguration;
                if (config != null)
                {
                    Timeout = config.Timeout;
                }
            }
        }

        /// <summary>
        /// The setter notifies on every write, even an unchanged value, unlike the guarded setters
        /// in the sibling view models.
        /// </summary>
        private TimeSpan _timeout;
        [DisplayName("Timeout")]
        public TimeSpan Timeout { get => _timeout; set { _timeout = value; NotifyPropertyChanged(); } }
    }
}
