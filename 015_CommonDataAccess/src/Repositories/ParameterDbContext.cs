/*
 * Defines the Entity Framework Core context for the SQLite parameter database, with one DbSet per
 * table, and a subclass that points it at the default database folder. The connection string is
 * fixed at construction and applied in OnConfiguring together with lazy-loading proxies.
 */
using Common.DataAccess.Entities;
using Common.DataAccess.Interfaces;
using Microsoft.EntityFrameworkCore;
using System.IO;

namespace Common.DataAccess.Repositories
{
    /// <summary>
    /// Same schema as ParameterDbContext but opens parameter.sqlite under DefaultDatabaseFolder
    /// rather than DataFolderPath; DefaultParameterRepository reads through this one.
    /// </summary>
    internal class DefaultParameterDbContext : ParameterDbContext
    {
        public DefaultParameterDbContext() : base(Path.Combine(PlatformSettings.DefaultDatabaseFolder, "parameter.sqlite"))
        {
        }
    }

    internal class ParameterDbContext : DbContext, IParameterDbContext
    {
        private string _connectionString;

        public ParameterDbContext(string path)
        {
            _connectionString = @"Data Source=" + path;
        }

        /// <summary>
        /// The parameterless form opens parameter.sqlite under DataFolderPath.
        /// </summary>
        public ParameterDbContext()
        {
            var path = Path.Combine(PlatformSettings.DataFolderPath, "parameter.sqlite");
            _connectionString = @"Data Source=" + path;
        }

        /// <summary>
        /// Lazy-loading proxies load navigation properties on first access, which in EF Core needs
        /// them to be virtual and the context to still be undisposed when they are read.
        /// </summary>
        protected override void OnConfiguring(DbContextOptionsBuilder options)
            => options.UseSqlite(_connectionString)
                .UseLazyLoadingProxies();

        /// <summary>
        /// The null! initializers only silence nullable warnings; DbContext assigns these sets
        /// itself when it is constructed.
        /// </summary>
        public DbSet<Parameter> Parameters { get; set; } = null!;
        public DbSet<ArbelConfigurations> ArbelConfigurations { get; set; } = null!;
        public DbSet<SolvatoConfigurations> SolvatoConfigurations { get; set; } = null!;
        public DbSet<Solvato4KGConfigurations> Solvato4KGConfigurations { get; set; } = null!;
        public DbSet<Calibration> Calibrations { get; set; } = null!;
        public DbSet<Material> Materials { get; set; } = null!;
        public DbSet<ModeMaterial> ModeMaterials { get; set; } = null!;
        public DbSet<CounterMaterial> CounterMaterials { get; set; } = null!;
        public DbSet<PrintMode> PrintModes { get; set; } = null!;
        public DbSet<RuleParameter> RuleParameters { get; set; } = null!;
        public DbSet<Rule> Rules { get; set; } = null!;
        public DbSet<Waveform> Waveforms { get; set; } = null!;
        public DbSet<MaterialReplacements> MaterialReplacement { get; set; } = null!;
        public DbSet<AlertActions> AlertActions { get; set; } = null!;
        public DbSet<Counter> Counters { get; set; } = null!;
        public DbSet<PositionCompensation> PositionCompensations { get; set; } = null!;
        public DbSet<MaintenanceDataEntity> MaintenanceDataEntities { get; set; } = null!;
        public DbSet<ParametersHistory> ParametersHistories { get; set; } = null!;
        public DbSet<ErrorInStateRecovery> ErrorInStateRecoveries { get; set; } = null!;
        public DbSet<Precondition> Preconditions { get; set; } = null!;
        public DbSet<ParameterCache> ParametersCache { get; set; } = null!;
        public DbSet<CalibrationCache> CalibrationsCache { get; set; } = null!;
        public DbSet<VirtualChannelsDefinition> VirtualChannelsDefinitions { get; set; } = null!;

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            base.OnModelCreating(modelBuilder);

            // EF Core names tables after DbSet properties by default; these lines pin three names,
            // and the third changes the result, since its DbSet is called MaterialReplacement
            // while the table is MaterialReplacements.
            modelBuilder.Entity<ParameterCache>().ToTable("ParametersCache");
            modelBuilder.Entity<CalibrationCache>().ToTable("CalibrationsCache");
            modelBuilder.Entity<MaterialReplacements>().ToTable("MaterialReplacements");
        }
    }
}
