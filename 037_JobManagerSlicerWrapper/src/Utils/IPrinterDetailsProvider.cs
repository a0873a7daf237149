namespace JobManager.SlicerWrapper.Utils
{
    /// <summary>
    /// Details of the connected printer.
    /// </summary>
    public interface IPrinterDetailsProvider
    {
        int GetPrinterTypeId();
    }
}
