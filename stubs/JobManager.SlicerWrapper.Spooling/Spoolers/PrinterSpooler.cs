// Stands in for JobManager.SlicerWrapper's PrinterSpooler (feeds spooled jobs to the printer): feeds nothing.
namespace JobManager.SlicerWrapper.Spoolers
{
    /// <summary>
    /// Feeds spooled jobs to the printer.
    /// </summary>
    public interface IPrinterSpooler
    {
    }

    /// <summary>
    /// Registered by the job manager host (025); no member is called yet.
    /// </summary>
    public class PrinterSpooler : IPrinterSpooler
    {
    }
}
