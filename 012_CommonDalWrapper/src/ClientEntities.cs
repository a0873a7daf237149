/*
 * Entity Framework context exposing one DbSet per entity class of this data layer, with its model
 * expected to come from mapping metadata rather than be built by Code First. A static constructor
 * runs once, before the first instance is created. It points the AppDomain's DataDirectory at a
 * folder from DatabasesPathHelper, so any connection string using |DataDirectory| resolves there
 * when the context opens its connection.
 */
using System;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;

using Common.Shared;

namespace Common.DalWrapper
{
    public partial class ClientEntities : DbContext
    {
        public ClientEntities()
            : base("name=ClientEntities")
        {
        }

        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            // Reached only if EF tries Code First, such as with a plain connection string that
            // lacks model metadata.
            throw new UnintentionalCodeFirstException();
        }

        public virtual DbSet<OnlineMachine> OnlineMachines { get; set; }
        public virtual DbSet<CustomPalette> CustomPalettes { get; set; }
        public virtual DbSet<CustomPalettesMaterial> CustomPalettesMaterials { get; set; }
        public virtual DbSet<EnumsOrder> EnumsOrders { get; set; }
        public virtual DbSet<OfflineMachine> OfflineMachines { get; set; }
        public virtual DbSet<User> Users { get; set; }
        public virtual DbSet<GroupMaterial> GroupMaterials { get; set; }
        public virtual DbSet<MissingTerm> MissingTerms { get; set; }
        public virtual DbSet<Preference> Preferences { get; set; }
        public virtual DbSet<RecentTray> RecentTrays { get; set; }
        public virtual DbSet<Setting> Settings { get; set; }
        public virtual DbSet<Term> Terms { get; set; }
        public virtual DbSet<View> Views { get; set; }

        static ClientEntities()
        {
            var databasesPathHelper = new DatabasesPathHelper();
            AppDomain.CurrentDomain.SetData("DataDirectory", databasesPathHelper.GetPolyJetServiceDataPath("StudioDataFolder"));
        }
    }
}
