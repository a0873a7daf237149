/*
 * Service contract that inherits the IPrinterService operations and adds reads of printer data:
 * custom values, embedded parameters for a job type, licence info and history.
 */
using System.ServiceModel;
using Common.Data.Messages;

namespace JobManager.Logic.Interfaces
{
    /// <summary>
    /// Printer data: custom values, embedded parameters, licence and history.
    /// </summary>
    [ServiceContract]
    public interface IPrinterData : IPrinterService
    {
        [OperationContract]
        GetPrinterCustomValuesResult GetPrinterCustomValues();

        [OperationContract]
        ReadEmbeddedParametersResult ReadEmbeddedParameters(ReadEmbeddedParametersParameters parameters);

        [OperationContract]
        ReadLicenseInfoResult ReadLicenseInfo(ReadLicenseInfoParameters parameters);

        /// <summary>
        /// The request gives a WaterMark and a limit, and the answer returns the history along with
        /// a WaterMark string.
        /// </summary>
        [OperationContract]
        ReadPrinterHistoryResult ReadPrinterHistoryData(ReadPrinterHistoryParameters parameters);
    }
}
