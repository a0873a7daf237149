/*
 * Service contract that inherits every IPrinterService operation and adds resin tank status and
 * printer status, plus two file operations: UploadFromUSB, which takes an objzfPath, and
 * BuildTrayFromFile.
 */
using System.ServiceModel;
using Common.Data.Messages;

namespace JobManager.Logic.Interfaces
{
    /// <summary>
    /// Printer status and tanks; jobs loaded from a file.
    /// </summary>
    [ServiceContract]
    public interface IPrinterConnectivity : IPrinterService
    {
        [OperationContract]
        GetResinTankStatusResult GetResinTanksStatus(GetResinTankStatusParameters parameters);

        [OperationContract]
        PrinterStatusResult GetPrinterStatus();

        /// <summary>
        /// The result carries errorCode, fileToken and operationSucceeded.
        /// </summary>
        [OperationContract]
        UploadFileResult UploadFromUSB(UploadFromUSBParameters parameters);

        [OperationContract]
        BasicOperationResult BuildTrayFromFile(BuildTrayBasicParameters parameters);
    }
}
