using Common.DataAccess.Entities;
using Microsoft.EntityFrameworkCore;
using System.IO;

namespace Common.DataAccess.Repositories
{
    /// <summary>
    /// The back end database, cyclone.sqlite in the platform data folder: print jobs, users, waste volumes, shutdown states and the maintenance operation in progress.
    /// </summary>
    internal class CycloneDbContext : DbContext
    {
        private readonly string _connectionString = @"Data Source=" + Path.Combine(PlatformSettings.DataFolderPath, "cyclone.sqlite");

        protected override void OnConfiguring(DbContextOptionsBuilder options)
            => options.UseSqlite(_connectionString);

        public DbSet<PrintJob> PrintJobs { get; set; } = null!;
        public DbSet<UserAuthentication> UserAuthentications { get; set; } = null!;
        public DbSet<WasteVolume> WasteVolumes { get; set; } = null!;
        public DbSet<WasteChannelVolume> WasteChannelVolumes { get; set; } = null!;
        public DbSet<ShutdownState> ShutdownStates { get; set; } = null!;
        public DbSet<MaintenanceOperationData> MaintenanceOperationDatas { get; set; } = null!;

        /// <summary>
        /// A print job's Start and End are computed by the database: the time its row is written.
        /// </summary>
        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<PrintJob>().Property(job => job.Start).HasDefaultValueSql("CURRENT_TIMESTAMP");
            modelBuilder.Entity<PrintJob>().Property(job => job.End).HasDefaultValueSql("CURRENT_TIMESTAMP");
        }
    }
}
