using System.ServiceModel;
using Common.Data.Messages;

namespace JobManager.Logic.Interfaces
{
    /// <summary>
    /// Printer status and tanks.
    /// </summary>
    [ServiceContract]
    public interface IPrinterConnectivity : IPrinterService
    {
        [OperationContract]
        GetResinTankStatusResult GetResinTanksStatus(GetResinTankStatusParameters parameters);

        [OperationContract]
        PrinterStatusResult GetPrinterStatus();
    }
}
