using System.ServiceModel;
using Common.Data.Messages;

namespace JobManager.Logic.Interfaces
{
    /// <summary>
    /// The printer's job queue.
    /// </summary>
    [ServiceContract]
    public interface IPrinterQueue : IPrinterService
    {
        [OperationContract]
        GetJobsListResult GetJobList(GetJobsListParameters parameters);
    }
}
