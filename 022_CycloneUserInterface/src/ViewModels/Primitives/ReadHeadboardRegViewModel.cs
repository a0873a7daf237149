/*
 * Edits a read-headboard-register operation whose only setting is an integer Address. The value
 * comes from the supplied configuration or the factory's default for this primitive, and
 * CreateConfiguration stores it back through the factory. HasChanges and Cancel compare against
 * and restore from Configuration.
 */
using System.ComponentModel;
using System.Threading;
using Common.Business.Interfaces.Configuration.Operation;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Interfaces.Factories;
using Common.Business.Interfaces.Operations;
using Common.Business.Operations;
using Common.CommandClient.Interfaces;
using Common.Utilities;
using Cyclone.UserInterface.Interfaces;

namespace Cyclone.UserInterface.ViewModels.Primitives
{
    public class ReadHeadboardRegViewModel : PrimitiveViewModel, IReadHeadboardReg
    {
        #region fields
        private int _address;
       #endregion
        #region constructor

        public ReadHeadboardRegViewModel(CancellationTokenSource tokenSource,
                                         IOperationConfigurationFactory operationConfigurationFactory,                                         
                                         IOperationConfiguration opConfiguration = null,
                                         IDragCanvas dragCanvas = null)
            : base(OperationPrimitive.ReadHeadboardReg, tokenSource, operationConfigurationFactory, opConfiguration, dragCanvas)
        {
            // With no configuration passed in, the factory's default for ReadHeadboardReg is used.
            // If neither is an IReadHeadboardRegConfiguration, Address stays 0.
            var configuration = (opConfiguration == null ? operationConfigurationFactory.GetConfiguration(OperationPrimitive.ReadHeadboardReg) : opConfiguration) as IReadHeadboardRegConfiguration;
            if (configuration != null)
            {
                Address = configuration.Address;
            }
        }
        #endregion

        #region properties

        public override bool HasChanges
        {
            get
            {
                var configuration = Configuration as IReadHeadboardRegConfiguration;
                // configuration?.Address is a nullable int. When Configuration is not a register
                // configuration, an int compared with null is unequal, so a change is always
                // reported.
                return base.HasChanges || Address != configuration?.Address;
            }
        }
        [DisplayName("Address")]
        public int Address
        {
            get => _address;
            set
            {
                _address = value;
                // Notifies on every assignment, including an unchanged value.
                NotifyPropertyChanged();
            }
        }
        #endregion

        #region Overrides of PrimitiveViewModel

        public override IOperationConfiguration CreateConfiguration(int id = 1, int nextId = -1)
        {
            Configuration = OperationConfigurationFactory.CreateReadHeadboardRegConfiguration( Alias, id, nextId, Address);
            return Configuration;
        }

        public override void Cancel()
        {
            // Address is restored only when there are changes, after the base class has reverted
            // its own state.
            if (HasChanges)
            {
                base.Cancel();
                var configuration = Configuration as IReadHeadboardRegConfiguration;
                if (configuration != null)
                {
                    Address = configuration.Address;
                }
            }
        }
        #endregion
    }
}
