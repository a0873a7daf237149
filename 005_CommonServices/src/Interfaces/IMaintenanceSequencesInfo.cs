/*
 * Read-only array of maintenance sequence names.
 */
using System;

namespace Common.Services.Interfaces
{
    public interface IMaintenanceSequencesInfo
    {
        String[] MaintenanceSequences { get; }
    }
}
