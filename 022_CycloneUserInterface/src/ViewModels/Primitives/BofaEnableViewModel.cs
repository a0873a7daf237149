/*
 * Edits a step that holds one flag, IsBofaEnable. The constructor takes the flag from the passed
 * configuration or from the factory's configuration for this primitive; when neither matches, it
 * stays false. HasChanges compares the flag with Configuration, and Cancel copies it back.
 * CreateConfiguration builds a new configuration from the flag and stores it as the new baseline.
 */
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
    public class BofaEnableViewModel : PrimitiveViewModel, IBofaEnable
    {
        private bool _isBofaEnable;

        public BofaEnableViewModel(CancellationTokenSource tokenSource,
            IOperationConfigurationFactory operationConfigurationFactory, IOperationConfiguration opConfiguration,
            IDragCanvas dragCanvas = null)
            : base(OperationPrimitive.BofaEnable, tokenSource, operationConfigurationFactory, opConfiguration,
                dragCanvas)
        {
            var configuration = (opConfiguration == null
                ? operationConfigurationFactory.GetConfiguration(OperationPrimitive.BofaEnable) as IBofaEnableConfiguration
                : opConfiguration as IBofaEnableConfiguration);
            if (configuration != null)
            {
                _isBofaEnable = configuration.IsBofaEnable;
            }
        }

        [DisplayName("Is Bofa Enable")]
        public bool IsBofaEnable
        {
            get => _isBofaEnable;
            set
            {
                _isBofaEnable = value;
                // An empty property name is the INotifyPropertyChanged way of saying that every
                // property may have changed, so all bindings refresh.
                NotifyPropertyChanged(string.Empty);
            }
        }

        public override bool HasChanges
        {
            get
            {
                // This starts false, so with no matching Configuration only base.HasChanges
                // decides.
                var hasChanged = false;
                if (Configuration is IBofaEnableConfiguration configuration)
                {
                    if (!hasChanged && (_isBofaEnable != configuration.IsBofaEnable))
                        hasChanged = true;
                }
                // The non-short-circuit | still evaluates base.HasChanges when the flag differs,
                // but the result is the same as with ||.
                return base.HasChanges | hasChanged;
            }
        }

        public override void Cancel()
        {
            base.Cancel();
            if (Configuration is IBofaEnableConfiguration configuration)
            {
                // The field is written and the notification is raised here, which has the same
                // effect as going through the setter.
                _isBofaEnable = configuration.IsBofaEnable;
                NotifyPropertyChanged(string.Empty);
            }
        }

        public override IOperationConfiguration CreateConfiguration(int id = 1, int nextId = -1)
        {
            Configuration = OperationConfigurationFactory.CreateBofaEnableConfiguration(
                Alias, id, nextId, _isBofaEnable);
            return Configuration;
        }
    }
}
