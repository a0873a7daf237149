/*
 * Represents the DatabaseMigration primitive. The values it sends to the factory all come from
 * members inherited from PrimitiveViewModel. CreateConfiguration hands the inherited Write,
 * SourceSequencePrimitive, WriteType, ReadType and MustGetData values to the factory and stores
 * the result in Configuration. HasChanges and Cancel add nothing to the base behavior beyond
 * Cancel's guard on HasChanges.
 */
namespace Cyclone.UserInterface.ViewModels.Primitives
{
    #region using statements

    using System.ComponentModel;
    using Common.Business;
    using Common.Business.Interfaces.Configuration.Operation;
    using Common.Business.Interfaces.Configuration.Primitives;
    using Common.Business.Interfaces.Factories;
    using Common.Business.Interfaces.Operations;
    using Common.Business.Operations;
    using Common.DataAccess.Core.ConfigurationCatalogService;
    using Common.DataAccess.Interfaces;
    using Common.DataAccess.RepositoryService.Primitives;
    using Cyclone.UserInterface.Interfaces.Primitives;
    using System.IO;
    using System.Windows;
    using Common.Services;
    using Common.Services.ExportStatuses;    
    using System.Threading;

    #endregion //using statements

   
    public class DatabaseMigrationViewModel : PrimitiveViewModel, IDatabaseMigrationViewModel, IDatabaseMigration
    {
        #region fields

        #endregion //fields

        #region constructors

        public DatabaseMigrationViewModel(
            CancellationTokenSource tokenSource,
            IOperationConfigurationFactory operationConfigurationFactory,
            IOperationConfiguration opConfiguration = null,
            Interfaces.IDragCanvas dragCanvas = null)
            : base(
                OperationPrimitive.DatabaseMigration,
                tokenSource,
                operationConfigurationFactory,
                opConfiguration,
                dragCanvas)
        {
            IDatabaseMigrationConfiguration configuration = opConfiguration == null
                ? operationConfigurationFactory.GetConfiguration(OperationPrimitive.DatabaseMigration) as IDatabaseMigrationConfiguration
                : opConfiguration as IDatabaseMigrationConfiguration;
        }
        #endregion //constructors

        #region properties          
        #endregion properties

        #region methods

        #region public

        public override IOperationConfiguration CreateConfiguration(int id = 1, int nextId = -1)
        {
            // None of these values is declared in this class; they are read as they stand on the
            // base at call time, and the stored result replaces Configuration.
            Configuration = OperationConfigurationFactory.CreateDatabaseMigrationConfiguration(Alias, id, nextId, Write, SourceSequencePrimitive, WriteType, ReadType, MustGetData);
            return Configuration;
        }

        public override void Cancel()
        {
            // base.Cancel runs only when HasChanges reports a change, which here means only when
            // the base reports one.
            if (HasChanges)
            {
                base.Cancel();
            }
        }

        public override bool HasChanges
        {
            get
            {
                bool result = false;
                IDatabaseMigrationConfiguration config = Configuration as IDatabaseMigrationConfiguration;
                // result stays false, so this is base.HasChanges unchanged.
                return base.HasChanges
                            || result;
            }
        }

        /// <summary>
        /// A plain auto-property: assigning it raises no change notification.
        /// </summary>
        [DisplayName("Input Path")]
        public string InputPath { get; set; }
        #endregion //public
        #endregion //methods
    }
}
