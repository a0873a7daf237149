// Stands in for JobManager.Logic's TrayInfoReader (reads the printer's tray information): does nothing.
namespace JobManager.Logic
{
    /// <summary>
    /// Reads the printer's tray information.
    /// </summary>
    public interface ITrayInfoReader
    {
    }

    /// <summary>
    /// Registered by the job manager host (025); no member is called yet.
    /// </summary>
    public class TrayInfoReader : ITrayInfoReader
    {
    }
}
