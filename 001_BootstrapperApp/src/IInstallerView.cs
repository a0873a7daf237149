using System;
using System.Windows;
using System.Windows.Controls;

namespace BootstrapperApp
{
    /// <summary>
    /// A window that the installer state table drives.
    /// </summary>
    public interface IInstallerView : IButtonPresses
    {
        Window View { get; }

        event EventHandler<TextChangedEventArgs> IpTextChanged;

        void SetLicenseText(string licenseText);
    }
}
