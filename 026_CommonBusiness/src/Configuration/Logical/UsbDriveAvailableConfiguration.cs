/*
 * Configures a conditional USB-drive-available step. It passes its primitive, alias, indexes,
 * title and prompt to the conditional base and adds no fields, validity rule or migrations of its
 * own.
 */
using System;
using Common.Business.Interfaces.Configuration.Logical;
using Common.Business.Operations;
using static Common.Hardware.Configuration.VersionedConfiguration;

namespace Common.Business.Configuration.Logical
{
    public sealed class UsbDriveAvailableConfiguration : ConditionalConfigurationBase,
        IUsbDriveAvailableConfiguration
    {
        private static readonly Version Version = new Version(1, 0);

        /// <summary>
        /// Sets a fixed title and prompt. The other constructor passes its title and prompt, which
        /// may be null, unchanged to the base.
        /// </summary>
        public UsbDriveAvailableConfiguration()
            : base(Version, OperationPrimitive.UsbDriveAvailable)
        {
            this.Title = "UsbDriveAvailable";
            this.Prompt = "UsbDriveAvailable?";
        }

        public UsbDriveAvailableConfiguration(
            string alias,
            int index = 1,
            int trueIndex = -1,
            int falseIndex = -1,
            string title = null,
            string prompt = null)
            : base(Version, OperationPrimitive.UsbDriveAvailable, alias, index, trueIndex, falseIndex, title, prompt)
        {
        }
    }
}
