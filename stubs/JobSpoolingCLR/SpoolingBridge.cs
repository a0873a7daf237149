// Stands in for JobSpoolingCLR's SpoolingBridge (C++/CLI bridge to the native job spooler): spools nothing.
namespace JobSpoolingCLR
{
    /// <summary>
    /// Bridge to the native job spooler.
    /// </summary>
    public interface ISpoolingBridge
    {
    }

    /// <summary>
    /// Registered by the job manager host (025); no member is called yet.
    /// </summary>
    public class SpoolingBridge : ISpoolingBridge
    {
    }
}
