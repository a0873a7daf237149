/*
 * Single-column row holding the current maintenance operation data as a string.
 */
using Common.DataAccess.Entities;

namespace Common.DataAccess.Entities
{
    public class MaintenanceOperationData : Entity
    {
        public string CurrentOperationData { get; set; }
    }
}
