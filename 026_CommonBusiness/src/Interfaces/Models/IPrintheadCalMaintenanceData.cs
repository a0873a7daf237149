/*
 * Displayable maintenance data that exposes an array of last printhead calibration entries.
 */
using Common.Business.Models;

namespace Common.Business.Interfaces.Models
{
    public interface IPrintheadCalMaintenanceData : IMaintenanceDataBase
    {
        PrintheadLastCalData[] PrintheadLastCalData { get; }
    }
}
