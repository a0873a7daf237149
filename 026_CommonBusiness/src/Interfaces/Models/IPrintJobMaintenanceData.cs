using Common.Services;
using Common.Services.Interfaces;

namespace Common.Business.Interfaces.Models
{
    /// <summary>
    /// Maintenance record of a print job: its name, the material types used and the data needed to
    /// resume it.
    /// </summary>
    public interface IPrintJobMaintenanceData
    {
        string Name { get; set; }

        string[] MaterialTypeUsed { get; set; }

        /// <summary>
        /// Contains all job parameters needed to resume the job from the point it was cancelled(due to error or to LafErrorRecovery sequence execution).
        /// </summary>
        IRecoverablePrintJob RecoverablePrintJob { get; set; }
    }
}
