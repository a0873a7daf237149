using Common.Utilities.Interfaces;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;

namespace Common.Utilities;

/// <summary>
/// SystemShutdown
/// Class that interacts with the Operating System to power off or restart the machine via a call to the OS shell.
/// </summary>
[ExcludeFromCodeCoverage]
public class SystemShutdown : ISystemShutdown
{
    /// <summary>
    /// Shutdown the system.
    /// This allows for the application to shutdown the OS if needed.
    /// </summary>
    public void Shutdown()
    {
        // -t 0 powers off at once with no delay; the process is not awaited.
        Process.Start("shutdown.exe", "-s -t 0");
    }

    /// <summary>
    /// Reboot the system.
    /// </summary>
    public void Reboot()
    {
        Process.Start("shutdown.exe", "-r -t 0");
    }
}
