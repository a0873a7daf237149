/*
 * Edits the pump number, step count and timeout of one PumpMove primitive. The constructor copies
 * these values from the passed configuration or, when none is passed, from the factory's PumpMove
 * configuration. HasChanges compares them with the current Configuration, and Cancel restores them
 * from the configuration that the base cancel restores. CreateConfiguration turns them into a new
 * configuration, which becomes the new Configuration baseline.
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
    public class PumpMoveViewModel : PrimitiveViewModel , IPumpMove
    {
        private int _pump;
        private int _steps;
        private TimeSpan _timeout;

        #region Constructors
        public PumpMoveViewModel(CancellationTokenSource tokenSource, IOperationConfigurationFactory opFactory, IOperationConfiguration opConfiguration = null, IDragCanvas dragCanvas = null) : base(OperationPrimitive.PumpMove, tokenSource, opFactory, opConfiguration, dragCanvas)
        {
            // A configuration of another type casts to null and leaves pump and steps at 0 and the
            // timeout at TimeSpan.Zero.
            var tmpOpConfiguration = opConfiguration == null ? opFactory.GetConfiguration(OperationPrimitive.PumpMove) as IPumpMoveConfiguration : opConfiguration as IPumpMoveConfiguration;
            if (tmpOpConfiguration != null)
            {
                // Assigned through the properties, so change notifications also fire during
                // construction.
                Pump = tmpOpConfiguration.Pump;
                Steps = tmpOpConfiguration.Steps;
                Timeout = tmpOpConfiguration.Timeout;
            }
        }
        #endregion Constructors

        #region Properties

        [DisplayName("Pump")]
        public int Pump
        {
            get { return _pump; }
            set
            {
                // Notifies only on a real change; Timeout below notifies on every write.
                if (_pump == value) return;
                _pump = value;
                NotifyPropertyChanged(string.Empty, nameof(Pump));
            }
        }

        [DisplayName("Steps")]
        public int Steps
        {
            get { return _steps; }
            set
            {
                if (_steps == value) return;

                _steps = value;
                NotifyPropertyChanged(string.Empty, nameof(Steps));
            }
        }

        [DisplayName("Timeout")]
        public TimeSpan Timeout
        {
            get { return _timeout; }
            set
            {
                _timeout = value;
                NotifyPropertyChanged(string.Empty, nameof(Timeout));
            }
        }
        #endregion Properties

        #region Public Methods

        public override IOperationConfiguration CreateConfiguration(int id = 1, int nextId = -1)
        {
            // Builds the configuration from the current property values, with the alias taken from
            // the base.
            Configuration = OperationConfigurationFactory.CreatePumpMoveConfiguration(Alias, id, nextId, Pump, Steps, Timeout);
            return Configuration;
        }

        public override bool HasChanges
        {
            get
            {
                var configuration = Configuration as IPumpMoveConfiguration;
                // With no PumpMove configuration, the null-conditional values are null and compare
                // unequal, so the result is true. Example: with the configuration at Pump 2 and
                // Steps 100, changing Steps to 150 returns true.
                return base.HasChanges || configuration?.Pump != Pump || configuration?.Steps != Steps || configuration?.Timeout != Timeout;
            }
        }

        public override void Cancel()
        {
            // The base cancel is skipped entirely when nothing differs, so an unchanged view model
            // is left as it is.
            if (HasChanges)
            {
                base.Cancel();  //The base cancel set Configuration to the original value, so now we need to set all the line below

                var cancelOpConfig = Configuration as IPumpMoveConfiguration;

                if (cancelOpConfig != null)
                {
                    // Written through the properties so the bindings show the restored values.
                    Pump = cancelOpConfig.Pump;
                    Steps = cancelOpConfig.Steps;
                    Timeout = cancelOpConfig.Timeout;
                }
            }
        }

        #endregion Public Methods
    }
}
