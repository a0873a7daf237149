/*
 * Edits the WriteHeadboardReg operation primitive, an Address plus a Value, in the same way as the
 * driver-register view model. Its fields are seeded from a given or default configuration,
 * compared with Configuration in HasChanges, turned into a new configuration by
 * CreateConfiguration and restored by Cancel.
 */
using System.Threading;
using Cyclone.UserInterface.Interfaces;
using Common.Business;
using Common.Business.Interfaces.Factories;
using Common.Business.Interfaces.Operations;
using Common.Business.Operations;
using Common.Business.Interfaces.Configuration.Operation;
using Common.Business.Interfaces.Configuration.Primitives;
using System.ComponentModel;

namespace Cyclone.UserInterface.ViewModels.Primitives
{
    public class WriteHeadboardRegViewModel : PrimitiveViewModel, IWriteHeadboardReg
    {
        private uint _address;
        private uint _value;

        public WriteHeadboardRegViewModel(
            CancellationTokenSource tokenSource,
            IOperationConfigurationFactory operationConfigurationFactory,
            IOperationConfiguration opConfiguration = null,
            IDragCanvas dragCanvas = null)
            : base(OperationPrimitive.WriteHeadboardReg, tokenSource, operationConfigurationFactory, opConfiguration, dragCanvas)
        {
            // A passed configuration takes precedence over the factory's, and a configuration of
            // another type casts to null, so the fields stay 0.
            IWriteHeadboardRegConfiguration config = opConfiguration == null ?
                operationConfigurationFactory.GetConfiguration(OperationPrimitive.WriteHeadboardReg) as IWriteHeadboardRegConfiguration :
                opConfiguration as IWriteHeadboardRegConfiguration;

            if (config != null)
            {
                Address = config.Address;
                Value = config.Value;
            }
        }

        public override bool HasChanges
        {
            get
            {
                IWriteHeadboardRegConfiguration config = Configuration as IWriteHeadboardRegConfiguration;

                // The null-conditional reads give uint?, so a missing or mismatched Configuration
                // makes both comparisons true, for example Value 0 against null.
                return base.HasChanges ||
                    Address != config?.Address ||
                    Value != config?.Value;
            }
        }

        [DisplayName("Address")]
        public uint Address
        {
            get { return _address; }
            set
            {
                // Assigned and announced on every set, without checking for an equal value.
                _address = value;
                NotifyPropertyChanged("", "Address");
            }
        }

        [DisplayName("Value")]
        public uint Value
        {
            get { return _value; }
            set
            {
                _value = value;
                NotifyPropertyChanged("", "Value");
            }
        }

        public override IOperationConfiguration CreateConfiguration(int id = 1, int nextId = -1)
        {
            // The result becomes Configuration, so the fields match it immediately afterwards.
            Configuration = OperationConfigurationFactory.CreateWriteHeadboardRegConfiguration(
                Alias, id, nextId, Address, Value);

            return Configuration;
        }

        public override void Cancel()
        {
            // Skipped entirely when nothing changed; base.Cancel runs before the fields are read
            // back from Configuration.
            if (HasChanges)
            {
                base.Cancel();
                IWriteHeadboardRegConfiguration config = Configuration as IWriteHeadboardRegConfiguration;

                if (config != null)
                {
                    Address = config.Address;
                    Value = config.Value;
                }
            }
        }
    }
}
