using JobManager.SlicerWrapper.Utils.Interfaces;

namespace JobManager.SlicerWrapper.Utils
{
    /// <summary>
    /// Whether the graphics card suits slicing. Registered by the job manager host (025); no member is called yet.
    /// </summary>
    public class GpuCompatibility : IGpuCompatibility
    {
    }
}
