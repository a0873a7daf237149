/*
 * Lists the tables that a parameter database context exposes as Entity Framework Core sets:
 * parameters, three machine configuration tables, calibrations, materials, print modes,
 * mode-material links, rules and rule parameters, waveforms, counters, position compensation,
 * maintenance data and virtual channel definitions. The interface is internal, so only this
 * assembly sees it.
 */
using Common.DataAccess.Entities;
using Microsoft.EntityFrameworkCore;

namespace Common.DataAccess.Interfaces
{
    /// <summary>
    /// Tables of a parameter database that the migration reads from the previous database.
    /// </summary>
    internal interface IParameterDbContext
    {
        /// <summary>
        /// Every set is get-only, so a caller queries and changes rows through it but cannot
        /// replace the set itself.
        /// </summary>
        DbSet<Parameter> Parameters { get; }
        DbSet<ArbelConfigurations> ArbelConfigurations { get; }
        DbSet<SolvatoConfigurations> SolvatoConfigurations { get; }
        DbSet<Solvato4KGConfigurations> Solvato4KGConfigurations { get; }
        DbSet<Calibration> Calibrations { get; }
        DbSet<Material> Materials { get; }
        DbSet<ModeMaterial> ModeMaterials { get; }
        DbSet<PrintMode> PrintModes { get; }
        DbSet<RuleParameter> RuleParameters { get; }
        DbSet<Rule> Rules { get; }
        DbSet<Waveform> Waveforms { get; }
        DbSet<Counter> Counters { get; }
        DbSet<PositionCompensation> PositionCompensations { get; }
        DbSet<MaintenanceDataEntity> MaintenanceDataEntities { get; }
        DbSet<VirtualChannelsDefinition> VirtualChannelsDefinitions { get; }
    }
}
