using Common.DataAccess.Entities;

namespace Common.DataAccess.Interfaces
{
    /// <summary>
    /// Print job records of the back end database.
    /// </summary>
    public interface IPrintJobRepository
    {
        PrintJob AddPrintJob(PrintJob printJob);
        void UpdatePrintJob(PrintJob updatedPrintJob);
    }
}
