/*
 * Wizard result holding a collect-service-data status and a zip file size.
 */
using Common.Services;

namespace Common.Business.Interfaces.Models
{
    public interface ICollectServiceDataWizardResult
    {
        CollectServiceDataStatus Status { get; set; }

        double ZipFileSizeMb { get; set; }
    }
}
