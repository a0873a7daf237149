/*
 * Edits which heater the CaptureCurrentHeaterTemperature primitive reads and which capture logic
 * it applies, and tracks both against a stored configuration. The constructor copies the two enum
 * values from the configuration passed in. When that argument is null it uses the factory's
 * configuration for this primitive instead, even though the argument has no default. AllHeaters
 * and AllCaptureHeaterTemperatureLogics supply selection lists built from the two enums.
 * CreateConfiguration stores a new configuration holding the current pair in Configuration, the
 * baseline for HasChanges and the source that Cancel restores from.
 */
namespace Cyclone.UserInterface.ViewModels.Primitives
{
    #region using statements

    using Common.Business;
    using Common.Business.Interfaces.Configuration.Operation;
    using Common.Business.Interfaces.Configuration.Primitives;
    using Common.Business.Interfaces.Factories;
    using Common.Business.Interfaces.Operations;
    using Common.Business.Operations;
    using Common.Utilities;
    using Cyclone.UserInterface.Interfaces;
    using Cyclone.UserInterface.Interfaces.Operations;
    using Cyclone.UserInterface.Interfaces.Primitives;
    using System.Collections.Generic;
    using System.Threading;

    #endregion //using statements

    public class CaptureCurrentHeaterTemperatureViewModel : PrimitiveViewModel, ICaptureCurrentHeaterTemperature
    {
        #region fields

        #endregion //fields

        #region constructors

        public CaptureCurrentHeaterTemperatureViewModel(
            CancellationTokenSource tokenSource,
            IOperationConfigurationFactory operationConfigurationFactory,
            IOperationConfiguration opConfiguration,
            IDragCanvas dragCanvas = null)
            : base(
                OperationPrimitive.CaptureCurrentHeaterTemperature,
                tokenSource,
                operationConfigurationFactory,
                opConfiguration,
                dragCanvas)
        {
            // A configuration of another type becomes null here, and both selections keep their
            // enum defaults.
            ICaptureCurrentHeaterTemperatureConfiguration configuration = opConfiguration == null
                ? operationConfigurationFactory.GetConfiguration(OperationPrimitive.CaptureCurrentHeaterTemperature) as ICaptureCurrentHeaterTemperatureConfiguration
                : opConfiguration as ICaptureCurrentHeaterTemperatureConfiguration;
            if (configuration != null)
            {
                CurrentHeater = configuration.CurrentHeater;
                CaptureHeaterTemperatureLogic = configuration.CaptureHeaterTemperatureLogic;
            }
        }

        #endregion //constructors

        #region properties

        private Heaters _currentHeater;
        public Heaters CurrentHeater
        {
            get { return _currentHeater; }
            set
            {
                _currentHeater = value; 
                NotifyPropertyChanged("", "CurrentHeater");
            }
        }

        private CaptureHeaterTemperatureLogicTypes _captureHeaterTemperatureLogic;
        public CaptureHeaterTemperatureLogicTypes CaptureHeaterTemperatureLogic
        {
            get { return _captureHeaterTemperatureLogic; }
            set
            {
                _captureHeaterTemperatureLogic = value; 
                NotifyPropertyChanged("", "CaptureHeaterTemperatureLogic");
            }
        }

        public IEnumerable<ValueDescription> AllHeaters
        {
            // EnumHelper is called again on every read of this property.
            get { return EnumHelper.GetEnumBinding<Heaters>(); }
        }

        public IEnumerable<ValueDescription> AllCaptureHeaterTemperatureLogics
        {
            get { return EnumHelper.GetEnumBinding<CaptureHeaterTemperatureLogicTypes>(); }
        }

        #endregion properties



        #region methods

        #region public

        public override bool HasChanges
        {
            get
            {
                ICaptureCurrentHeaterTemperatureConfiguration captureConfig = Configuration as ICaptureCurrentHeaterTemperatureConfiguration;
                // When Configuration is missing or of another type, neither field is compared and
                // the result rests on base.HasChanges alone.
                if (captureConfig != null)
                {
                    // A difference in either field returns true at once, before base.HasChanges is
                    // consulted.
                    if (captureConfig.CurrentHeater != CurrentHeater) return true;
                    if (captureConfig.CaptureHeaterTemperatureLogic != CaptureHeaterTemperatureLogic) return true;
                }
                return base.HasChanges;
            }
        }

        public override void Cancel()
        {
            // Cancel does not check HasChanges first, so base.Cancel runs and both fields are
            // rewritten from Configuration on every call, raising their notifications even when
            // nothing changed.
            base.Cancel();
            ICaptureCurrentHeaterTemperatureConfiguration captureConfig = Configuration as ICaptureCurrentHeaterTemperatureConfiguration;
            if (captureConfig != null)
            {
                CurrentHeater = captureConfig.CurrentHeater;
                CaptureHeaterTemperatureLogic = captureConfig.CaptureHeaterTemperatureLogic;
            }
        }

        public override IOperationConfiguration CreateConfiguration(int id = 1, int nextId = -1)
        {
            // The heater and the logic both go to the factory along with the alias and ids, and
            // the stored result makes the current pair the new baseline.
            Configuration = OperationConfigurationFactory.CreateCaptureCurrentHeaterTemperatureConfiguration(Alias, id, nextId, CurrentHeater, CaptureHeaterTemperatureLogic);
            return Configuration;
        }

        #endregion //public

        #endregion //methods
    }
}
