/*
 * A workflow step editor holds two flags for an error popup step: whether the error pops up, and
 * whether a cartridge error's popup is turned off when its channel is already usable. Both flags
 * are seeded from the supplied configuration or the factory default. HasChanges compares them with
 * Configuration, Cancel restores them through the notifying setters, and CreateConfiguration sends
 * both to the factory and keeps the result as Configuration.
 */
using System.ComponentModel;
using System.Threading;

using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Interfaces.Factories;
using Common.Business.Operations;
using Cyclone.UserInterface.Interfaces;

namespace Cyclone.UserInterface.ViewModels.Primitives
{
    public class SetErrorPopupableViewModel : PrimitiveViewModel, Common.Business.Interfaces.Operations.ISetErrorPopupable
    {
        /// <summary>
        /// These fields are the state compared in HasChanges and sent by CreateConfiguration. The
        /// matching properties only wrap them with notifications.
        /// </summary>
        private bool _isErrorIsPopupable;
        private bool _turnOffPopupForEnabledChannel;

        public SetErrorPopupableViewModel(
            CancellationTokenSource tokenSource,
            IOperationConfigurationFactory operationConfigurationFactory,
            Common.Business.Interfaces.Configuration.Operation.IOperationConfiguration opCconfiguration,
            IDragCanvas dragCanvas = null) :
            base(OperationPrimitive.SetErrorPopupable, tokenSource, operationConfigurationFactory, opCconfiguration, dragCanvas)
        {
            // The supplied configuration takes precedence over the factory default. Any other
            // configuration type is ignored after the cast.
            var config =
                opCconfiguration == null
                    ? operationConfigurationFactory.GetConfiguration(OperationPrimitive.SetErrorPopupable) as ISetErrorPopupableConfiguration
                    : opCconfiguration as ISetErrorPopupableConfiguration;
            if (config != null)
            {
                IsErrorPopupable = config.IsErrorPopupable;
                TurnOffPopupForEnabledChannel = config.TurnOffPopupForEnabledChannel;
            }
        }

        [DisplayName("true if error is popupable.")]
        public bool IsErrorPopupable
        {
            get => _isErrorIsPopupable;
            set
            {
                _isErrorIsPopupable = value;
                NotifyPropertyChanged();
            }
        }

        [DisplayName("true if need to turn off any \"cartridge\" error's popup if its channel is already usable.")]
        public bool TurnOffPopupForEnabledChannel
        {
            get => _turnOffPopupForEnabledChannel;
            set
            {
                _turnOffPopupForEnabledChannel = value;
                NotifyPropertyChanged();
            }
        }

        public override bool HasChanges
        {
            get
            {
                var hasChanges = false;
                if (Configuration is ISetErrorPopupableConfiguration current)
                {
                    // If either flag differs from the stored one, the step reports a change. If
                    // there is no matching Configuration, only base.HasChanges counts.
                    if (_isErrorIsPopupable != current.IsErrorPopupable || _turnOffPopupForEnabledChannel != current.TurnOffPopupForEnabledChannel)
                        hasChanges = true;
                }
                return base.HasChanges || hasChanges;
            }
        }

        public override void Cancel()
        {
            base.Cancel();

            // Restoring through the setters notifies bound controls. A mismatched or null
            // Configuration leaves the flags as edited.
            if (Configuration is ISetErrorPopupableConfiguration current)
            {
                IsErrorPopupable = current.IsErrorPopupable;
                TurnOffPopupForEnabledChannel = current.TurnOffPopupForEnabledChannel;
            }
        }

        public override Common.Business.Interfaces.Configuration.Operation.IOperationConfiguration CreateConfiguration(int id = 1, int nextId = -1)
        {
            // The fields are passed in the order popupable, then turn-off-for-enabled-channel, and
            // the result becomes the new baseline.
            Configuration = OperationConfigurationFactory.CreateSetErrorPopupableConfiguration(Alias, id, nextId, _isErrorIsPopupable, _turnOffPopupForEnabledChannel);
            return Configuration;
        }
    }
}
