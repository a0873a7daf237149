// Stands in for JobManager.Logic's PrinterDetailsProvider (reads the connected printer's details): no printer, so no type.
using JobManager.SlicerWrapper.Utils;

namespace JobManager.Logic
{
    /// <summary>
    /// Details of the connected printer; none is connected here.
    /// </summary>
    public class PrinterDetailsProvider : IPrinterDetailsProvider
    {
        public int GetPrinterTypeId()
        {
            return -1;
        }
    }
}
