using System;

namespace BootstrapperApp
{
    /// <summary>
    /// The button presses that an installer view reports to the state table.
    /// </summary>
    public interface IButtonPresses
    {
        event EventHandler BackButtonPressed;
        event EventHandler NextButtonPressed;
        event EventHandler CloseButtonPressed;
        event EventHandler CancelButtonPressed;
        event EventHandler InstallButtonPressed;
        event EventHandler UninstallButtonPressed;
        event EventHandler OpenLogButtonPressed;
        event EventHandler RestartNowButtonPressed;
    }
}
