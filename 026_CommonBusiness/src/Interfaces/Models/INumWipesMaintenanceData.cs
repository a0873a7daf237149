/*
 * Read-only maintenance data that exposes a wipe count as an unsigned integer.
 */
namespace Common.Business.Interfaces.Models
{
    public interface INumWipesMaintenanceData
    {
        uint NumWipes { get; }
    }
}
