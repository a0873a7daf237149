/*
 * A workflow step editor holds three flags: odd channels, even channels and whether to use the
 * error module id. They are loaded from the supplied configuration or the factory default, and the
 * configuration parameter is optional here. HasChanges compares the flags with Configuration and
 * logs when there is none. Cancel runs only when HasChanges is true, then reverts through the
 * setters. CreateConfiguration passes all three flags to the factory and stores the result as
 * Configuration.
 */
using System.Threading;

using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Interfaces.Factories;
using Common.Business.Interfaces.Operations;
using Common.Business.Operations;
using Cyclone.UserInterface.Interfaces;

using Jaldetia.Common.Utilities.Logging;

namespace Cyclone.UserInterface.ViewModels.Primitives
{
    public class SetBlockAutofillViewModel : PrimitiveViewModel, ISetBlockAutofill
    {
        private bool _useErrorModuleId;
        private bool _oddChannels;
        public bool OddChannels
        {
            get => _oddChannels;
            set
            {
                _oddChannels = value;
                NotifyPropertyChanged();
            }
        }

        private bool _evenChannels;
        public bool EvenChannels
        {
            get => _evenChannels;
            set
            {
                _evenChannels = value;
                NotifyPropertyChanged();
            }
        }

        public bool UseErrorModuleId
        {
            get => _useErrorModuleId;
            set { _useErrorModuleId = value; NotifyPropertyChanged(); }
        }

        public SetBlockAutofillViewModel(
            CancellationTokenSource tokenSource,
            IOperationConfigurationFactory operationConfigurationFactory,
            Common.Business.Interfaces.Configuration.Operation.IOperationConfiguration opConfiguration = null,
            IDragCanvas dragCanvas = null) :
            base(OperationPrimitive.SetBlockAutofill, tokenSource, operationConfigurationFactory, opConfiguration, dragCanvas)
        {
            // A null or mismatched configuration leaves all three flags false.
            var config = 
                opConfiguration == null
                    ? operationConfigurationFactory.GetConfiguration(OperationPrimitive.SetBlockAutofill) as ISetBlockAutofillConfiguration
                    : opConfiguration as ISetBlockAutofillConfiguration;
            if (config != null)
            {
                OddChannels = config.OddChannels;
                EvenChannels = config.EvenChannels;
                UseErrorModuleId = config.UseErrorModuleId;
            }
        }

        public override Common.Business.Interfaces.Configuration.Operation.IOperationConfiguration CreateConfiguration(int id = 1, int nextId = -1)
        {
            // The created configuration becomes the baseline that HasChanges and Cancel read.
            Configuration = OperationConfigurationFactory.CreateSetBlockAutofillConfiguration(Alias, id, nextId, OddChannels, EvenChannels, _useErrorModuleId);
            return Configuration;
        }

        public override bool HasChanges
        {
            get
            {
                // When Configuration is missing or of another type, a System-level log entry is
                // written on every read of HasChanges.
                var config = Configuration as ISetBlockAutofillConfiguration;
                if (config == null)
                {
                    Logger.Log(LogLevel.System, "config is null");
                }
                // With config null, each bool compared with a null bool? is unequal, so the result
                // is true whenever there is no matching configuration.
                return base.HasChanges || this._oddChannels != config?.OddChannels || this._evenChannels != config?.EvenChannels || this._useErrorModuleId != config?.UseErrorModuleId;
            }
        }

        public override void Cancel()
        {
            // When nothing differs, base.Cancel is skipped entirely. When HasChanges is true only
            // because Configuration is null, the base cancel runs but the flags are left as they
            // are.
            if (HasChanges)
            {
                base.Cancel();
                if (Configuration is ISetBlockAutofillConfiguration config)
                {
                    OddChannels = config.OddChannels;
                    EvenChannels = config.EvenChannels;
                    UseErrorModuleId = config.UseErrorModuleId;
                }
            }
        }
    }
}
