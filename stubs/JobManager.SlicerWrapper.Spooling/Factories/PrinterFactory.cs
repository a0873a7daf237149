// Stands in for JobManager.SlicerWrapper's PrinterFactory (builds the connected printer's model): builds nothing.
namespace JobManager.SlicerWrapper.Factories
{
    /// <summary>
    /// Builds the connected printer's model.
    /// </summary>
    public interface IPrinterFactory
    {
    }

    /// <summary>
    /// Registered by the job manager host (025); no member is called yet.
    /// </summary>
    public class PrinterFactory : IPrinterFactory
    {
    }
}
