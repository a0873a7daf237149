namespace Common.Business.Interfaces.Configuration.Primitives
{
    /// <summary>
    /// Settings of the launch installer command primitive.
    /// </summary>
    public interface ILaunchInstallerCommandConfiguration : IPrimitiveConfiguration
    {
    }
}
