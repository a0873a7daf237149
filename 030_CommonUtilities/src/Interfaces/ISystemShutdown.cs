namespace Common.Utilities.Interfaces;

/// <summary>
/// The interface that defines the SystemShutdown operation.
/// </summary>
public interface ISystemShutdown
{
    /// <summary>
    /// Shutdown the system.
    /// </summary>
    void Shutdown();

    /// <summary>
    /// Restart the system.
    /// </summary>
    void Reboot();
}
