/*
 * A workflow step editor holds three boolean outcomes of a message step. They are loaded only from
 * a configuration whose IsValid is true, and otherwise only IsSendMrwHowSuccessful starts out
 * true. HasChanges and Cancel likewise ignore a Configuration that is not valid, leaving the
 * decision to the base class. CreateConfiguration passes all three flags to the factory and keeps
 * the result as Configuration.
 */
using System.Threading;

using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Interfaces.Factories;
using Common.Business.Operations;
using Cyclone.UserInterface.Interfaces;

namespace Cyclone.UserInterface.ViewModels.Primitives
{
    /// <summary>
    /// Three flags, each raising a change when set, so bound controls follow Cancel.
    /// </summary>
    public class SendMrwMessageViewModel : PrimitiveViewModel, Common.Business.Interfaces.Operations.ISendMrwMessage
    {
        private bool _isSendCleansersMrwSuccessful;
        private bool _isSendMrwHowSuccessful;
        private bool _isSendMrwPurgeStarted;

        public bool IsSendCleansersMrwSuccessful { get => _isSendCleansersMrwSuccessful; set { _isSendCleansersMrwSuccessful = value; NotifyPropertyChanged(); } }

        public bool IsSendMrwHowSuccessful { get => _isSendMrwHowSuccessful; set { _isSendMrwHowSuccessful = value; NotifyPropertyChanged(); } }

        public bool IsSendMrwPurgeStarted { get => _isSendMrwPurgeStarted; set { _isSendMrwPurgeStarted = value; NotifyPropertyChanged(); } }

        public SendMrwMessageViewModel(
            CancellationTokenSource tokenSource,
            IOperationConfigurationFactory operationConfigurationFactory,
            Common.Business.Interfaces.Configuration.Operation.IOperationConfiguration opConfiguration,
            IDragCanvas dragCanvas = null) :
            base(OperationPrimitive.SendMrwMessage, tokenSource, operationConfigurationFactory, opConfiguration, dragCanvas)
        {
            var config = 
                opConfiguration == null 
                    ? operationConfigurationFactory.GetConfiguration(OperationPrimitive.SendMrwMessage) as ISendMrwMessageConfiguration
                    : opConfiguration as ISendMrwMessageConfiguration;
            // A null configuration, a configuration of another type, and one that reports IsValid
            // false all take the else branch.
            if (config?.IsValid == true)
            {
                IsSendCleansersMrwSuccessful = config.IsSendCleansersMrwSuccessful;
                IsSendMrwHowSuccessful = config.IsSendMrwHowSuccessful;
                IsSendMrwPurgeStarted = config.IsSendMrwPurgeStarted;
            }
            else
            {
                // Without a usable configuration the defaults are false, true and false, in
                // declaration order.
                IsSendMrwHowSuccessful = true;
            }
        }

        public override bool HasChanges
        {
            get
            {
                var hasChanges = false;

                // An invalid configuration is never compared, so only base.HasChanges can then
                // report a change.
                if (Configuration is ISendMrwMessageConfiguration config && config.IsValid)
                {
                    hasChanges = (IsSendCleansersMrwSuccessful != config.IsSendCleansersMrwSuccessful ||
                                  IsSendMrwHowSuccessful != config.IsSendMrwHowSuccessful) ||
                                  IsSendMrwPurgeStarted != config.IsSendMrwPurgeStarted;
                }
                // The non-short-circuit | evaluates both sides, so base.HasChanges is always read
                // even when a flag already differs.
                return base.HasChanges | hasChanges;
            }
        }

        public override void Cancel()
        {
            base.Cancel();
            // If the stored configuration is not valid, the flags keep their edited values after
            // the base cancel.
            if (Configuration is ISendMrwMessageConfiguration config && config.IsValid)
            {
                IsSendCleansersMrwSuccessful = config.IsSendCleansersMrwSuccessful;
                IsSendMrwHowSuccessful = config.IsSendMrwHowSuccessful;
                IsSendMrwPurgeStarted = config.IsSendMrwPurgeStarted;
            }
        }

        public override Common.Business.Interfaces.Configuration.Operation.IOperationConfiguration CreateConfiguration(int id = 1, int nextId = -1)
        {
            // The flags are written as currently shown, whether they were loaded, defaulted or
            // edited.
            Configuration = OperationConfigurationFactory.CreateSendMrwMessageConfiguration(Alias, id, nextId, IsSendCleansersMrwSuccessful, IsSendMrwHowSuccessful, IsSendMrwPurgeStarted);
            return Configuration;
        }
    }
}
