/*
 * View model for a conditional step that tests whether a USB drive is available, with an editable
 * title and prompt. The constructor loads them from the given configuration or, when none is
 * given, from the factory's stored one for this primitive. HasChanges compares them with
 * Configuration, Cancel restores them from it, and CreateConfiguration builds a new one with the
 * true and false branch indices.
 */
using System.Threading;
using System.Windows.Automation.Peers;
using Common.Business;
using Common.Business.Configuration.Logical;
using Common.Business.Interfaces.Configuration.Logical;
using Common.Business.Interfaces.Factories;
using Common.Business.Interfaces.Configuration.Operation;
using Common.Business.Interfaces.Operations;
using Common.Business.Operations;

namespace Cyclone.UserInterface.ViewModels.Logical
{
    public class UsbDriveAvailableViewModel : ConditionalViewModel, IUsbDriveAvailable
    {
        public UsbDriveAvailableViewModel(IOperationConfigurationFactory operationConfigurationFactory, IOperationConfiguration opConfiguration = null)
            : base(OperationPrimitive.UsbDriveAvailable, new CancellationTokenSource(), operationConfigurationFactory, opConfiguration, null)
        {
            // If the configuration is not a USB-drive configuration, Title and Prompt keep their
            // defaults.
            var configuration = (opConfiguration == null ? operationConfigurationFactory.GetConfiguration(OperationPrimitive.UsbDriveAvailable) :
                opConfiguration) as IUsbDriveAvailableConfiguration;

            if (configuration != null)
            {
                Prompt = configuration.Prompt;
                Title = configuration.Title;
            }
        }

        public override bool HasChanges
        {
            get
            {
                var isDirty = false;

                var usbDriveAvailable = Configuration as IUsbDriveAvailableConfiguration;
                if (usbDriveAvailable != null)
                {
                    if (Prompt != usbDriveAvailable.Prompt)
                        isDirty = true;
                    // Title is compared only when Prompt matched; a difference in either makes the
                    // step dirty.
                    if (isDirty != true && Title != usbDriveAvailable.Title)
                        isDirty = true;
                }

                // The non-short-circuit OR always evaluates base.HasChanges.
                return base.HasChanges | isDirty;
            }
        }

        public override void Cancel()
        {
            // The base state is restored first, then the title and prompt are reloaded from the
            // saved configuration.
            base.Cancel();
            IUsbDriveAvailableConfiguration msgBox = Configuration as IUsbDriveAvailableConfiguration;

            if (msgBox != null)
            {
                Prompt = msgBox.Prompt;
                Title = msgBox.Title;
            }
        }

        public override IOperationConfiguration CreateConfiguration(int id, int trueIndex, int falseIndex)
        {
            // Replacing Configuration makes this new configuration the baseline for later
            // HasChanges and Cancel calls.
            Configuration = OperationConfigurationFactory.CreateUsbDriveAvailableConfiguration(Alias, id, trueIndex, falseIndex,
                    Title, Prompt);
            return Configuration;
        }
    }
}
