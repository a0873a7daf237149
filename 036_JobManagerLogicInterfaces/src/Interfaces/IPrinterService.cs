/*
 * Base service contract inherited by IPrinterConnectivity, IPrinterData and IPrinterQueue, so each
 * of those endpoints also serves liveness, version, keep-alive and printer identity operations.
 */
using System.ServiceModel;
using Common.Data.Messages;

namespace JobManager.Logic.Interfaces
{
    /// <summary>
    /// Job manager operations that every endpoint serves.
    /// </summary>
    [ServiceContract]
    public interface IPrinterService
    {
        [OperationContract]
        bool IsAlive();

        [OperationContract]
        string GetApiVersion();

        [OperationContract]
        string GetServerInstalledVersion();

        /// <summary>
        /// KeepAlive is the only operation here that takes a request, and that request carries a
        /// macAddress.
        /// </summary>
        [OperationContract]
        KeepAliveResult KeepAlive(KeepAliveParameters parameters);

        [OperationContract]
        GetPrinterUniqueIdResult GetPrinterUniqueId();

        [OperationContract]
        GetPrinterTypeIdResult GetPrinterTypeId();

        [OperationContract]
        GetPrinterNameResult GetPrinterName();
    }
}
