namespace Common.Business.Interfaces.Operations;

/// <summary>
/// Identifies the LaunchInstallerCommand step.
/// </summary>
public interface ILaunchInstallerCommand
{
}
