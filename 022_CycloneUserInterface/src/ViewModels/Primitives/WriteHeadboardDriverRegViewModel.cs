/*
 * Edits the WriteHeadboardDriverReg operation primitive, whose settings are an Address and a
 * Value. The constructor seeds both from a given or default configuration. HasChanges extends the
 * base check by comparing both with Configuration, CreateConfiguration builds and stores a new
 * configuration from them, and Cancel restores them from Configuration.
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
    public class WriteHeadboardDriverRegViewModel : PrimitiveViewModel, IWriteHeadboardDriverReg
    {
        private uint _address;
        private uint _value;

        public WriteHeadboardDriverRegViewModel(
            CancellationTokenSource tokenSource,
            IOperationConfigurationFactory operationConfigurationFactory,
            IOperationConfiguration opConfiguration = null,
            IDragCanvas dragCanvas = null)
            : base(OperationPrimitive.WriteHeadboardDriverReg, tokenSource, operationConfigurationFactory, opConfiguration, dragCanvas)
        {
            // With no configuration passed, the factory's configuration for this primitive is
            // used. The as casts give null for a configuration of another type, leaving Address
            // and Value at 0.
            IWriteHeadboardDriverRegConfiguration config = opConfiguration == null ? 
                operationConfigurationFactory.GetConfiguration(OperationPrimitive.WriteHeadboardDriverReg) as IWriteHeadboardDriverRegConfiguration : 
                opConfiguration as IWriteHeadboardDriverRegConfiguration;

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
                IWriteHeadboardDriverRegConfiguration config = Configuration as IWriteHeadboardDriverRegConfiguration;

                // config?.Address is a nullable uint, so when Configuration is not of this type
                // each comparison is against null and is true. For example, Address 5 then makes
                // HasChanges true.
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
                // No equality guard: every assignment raises a notification, even with an
                // unchanged value.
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
            // The new configuration replaces Configuration, so right after this call Address and
            // Value match it and add nothing to HasChanges. The id 1 and nextId -1 defaults pass
            // straight through to the factory.
            Configuration = OperationConfigurationFactory.CreateWriteHeadboardDriverRegConfiguration(
                Alias, id, nextId, Address, Value);

            return Configuration;
        }

        public override void Cancel()
        {
            // Does nothing without changes. Otherwise base.Cancel runs first, and both fields are
            // then reloaded from Configuration as it stands afterwards.
            if (HasChanges)
            {
                base.Cancel();
                IWriteHeadboardDriverRegConfiguration config = Configuration as IWriteHeadboardDriverRegConfiguration;

                if (config != null)
                {
                    Address = config.Address;
                    Value = config.Value;
                }
            }
        }
    }
}
