using JobManager.SlicerWrapper.Utils.Interfaces;

namespace JobManager.SlicerWrapper.Utils
{
    /// <summary>
    /// The installed printer driver's details. Registered by the job manager host (025); no member is called yet.
    /// </summary>
    public class DriverInfo : IDriverInfo
    {
    }
}
