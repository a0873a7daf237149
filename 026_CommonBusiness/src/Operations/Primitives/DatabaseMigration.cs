/*
 * Runs a two-pass handoff as one step of a primitive sequence: it records a database file path,
 * then a second path, and starts a parameter migration once both are known. Initialize stores the
 * sequence name. DoWork combines that name with SourceSequencePrimitive to read the flags and
 * paths published by the source step, updates them from InputPath and File.Exists, and publishes
 * the result under this step's own Alias key for later steps. When both input flags end up set,
 * Migration merges parameters into parameter.sqlite under the data directory on a background task
 * that DoWork does not await.
 */
using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Common.Business.Interfaces;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Interfaces.DataSharing;
using Common.Business.Interfaces.Managers;
using Common.Business.Interfaces.Operations;
using Common.Business.Operations.DataSharing;
using Jaldetia.Common.Utilities.Logging;
using Common.DataAccess;
using Common.Services.Interfaces.Errors;


namespace Common.Business.Operations.Primitives
{
    /// <summary>
    /// Performs the file migration at boot
    /// </summary>
    public class DatabaseMigration : Primitive, IDatabaseMigration
    {


        /// <summary>
        /// Shared store keyed by sequence name and primitive name; DoWork reads the source step's
        /// record from it and writes this step's record back to it.
        /// </summary>
        private readonly ISharedOperationData _sharedOperationData;
        /// <summary>
        /// Set by Initialize and needed by DoWork to build both keys, so Initialize must run before
        /// DoWork.
        /// </summary>
        private string _sequenceName;
        /// <summary>
        /// The single working record for this instance; DoWork overwrites its four members on every
        /// run, either from the source record or with false and empty values, so state carries
        /// between runs only through the shared store.
        /// </summary>
        private readonly IDatabaseMigrationSharedData _databaseMigrationSharedData;
        private IErrorHandler _errorHandler;
        private IParameterManager _parameterManager;
        /// <summary>
        /// Directory that holds parameter.sqlite, the file the migration writes into.
        /// </summary>
        private string _dataDirectory;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="configuration"></param>
        /// <param name="printManager"></param>
        /// <param name="errorHandler"></param>
        /// <param name="parameterManager"></param>
        public DatabaseMigration(IDatabaseMigrationConfiguration configuration, IPrintManager printManager, IErrorHandler errorHandler,
            IParameterManager parameterManager, ISharedOperationData sharedOperationData, string dataDirectory)
            : base(OperationPrimitive.DatabaseMigration, configuration, printManager.Printer, errorHandler, parameterManager)
        {
            // Rejects null dependencies that DoWork and Migration later use without further
            // checks.
            if (parameterManager == null) throw new ArgumentNullException(nameof(parameterManager));
            if (configuration == null) throw new ArgumentNullException(nameof(configuration));
            if (sharedOperationData == null) throw new ArgumentNullException(nameof(sharedOperationData));
            if (errorHandler == null) throw new ArgumentNullException(nameof(errorHandler));
            _parameterManager = parameterManager;
            _sharedOperationData = sharedOperationData;
            _databaseMigrationSharedData = new DatabaseMigrationSharedData();
            InputPath = string.Empty; //We don't want "null" on the db, as long as it is empty then logic should consider the path as invalid
            _errorHandler = errorHandler;
            _dataDirectory = dataDirectory;

            // Copies the configured values into the public properties, where the sequence can read
            // or change them after construction.
            Write = configuration.Write;
            SourceSequencePrimitive = configuration.SourceSequencePrimitive;
            ReadType = configuration.ReadType;
            WriteType = configuration.WriteType;
        }

        /// <summary>
        /// This method run on PrimitiveSequence Initializer Method the operation is being created
        /// </summary>
        /// <param name="sequenceName">The name of the sequence the operation is part of.</param>
        /// <param name="guid"></param>
        /// <param name="cancellationToken">CancellationToken</param>
        /// <param name="maintenanceOperationData">The maintenance operation data</param>
        /// <param name="errorStatus">The error status that caused the operation to fail</param>
        public override void Initialize(string sequenceName, Guid guid, CancellationToken cancellationToken, IMaintenanceOperationData maintenanceOperationData, IErrorStatus errorStatus = null)
        {
            // errorStatus is not forwarded; the base always receives null here.
            base.Initialize(sequenceName, guid, cancellationToken, maintenanceOperationData, null);
            _sequenceName = sequenceName;
        }

        /// <summary>
        /// Reads the data shared by the source primitive and migrates the parameters once both paths are valid
        /// </summary>
        /// <returns>True if success</returns>
        protected override async Task<bool> DoWork(CancellationToken cancellationToken)
        {
            try
            {
                Logger.Log(LogLevel.Info, $"Running operation {DisplayName}");

                await Task.Run(() =>
                {
                    // Exposes the working record through the public property, so readers of
                    // DatabaseMigrationSharedData see the updates made below.
                    DatabaseMigrationSharedData = _databaseMigrationSharedData;
                    bool InputDNCPathValid = false;
                    bool InputDBPathValid = false;
                    bool DBPathValid = false;
                    string DBPath = "";
                    string DNCPath = "";

                    // Key of the step named by SourceSequencePrimitive in the same sequence, whose
                    // published record supplies the starting state.
                    string key = _sharedOperationData.GenerateKey(_sequenceName, SourceSequencePrimitive);
                    // The as cast gives null when the stored data is not a
                    // DatabaseMigrationSharedData, which leads to the reset branch.
                    DatabaseMigrationSharedData data = _sharedOperationData.TryGet(key).Data as DatabaseMigrationSharedData;
                    if (data != null)
                    {
                        _databaseMigrationSharedData.InputDBPathValid = data.InputDBPathValid;
                        _databaseMigrationSharedData.InputDNCPathValid = data.InputDNCPathValid;
                        _databaseMigrationSharedData.DBPathValid = data.DBPathValid;
                        _databaseMigrationSharedData.DNCPathValid = data.DNCPathValid;
                    }
                    else
                    {
                        // With no source record the run starts clean: both flags false and both
                        // paths empty.
                        _databaseMigrationSharedData.InputDBPathValid = false;
                        _databaseMigrationSharedData.InputDNCPathValid = false;
                        _databaseMigrationSharedData.DBPathValid = "";
                        _databaseMigrationSharedData.DNCPathValid = "";
                    }

                    // Nothing is published when no DB path is recorded yet and InputPath names no
                    // existing file; the constructor's empty InputPath always lands here because
                    // File.Exists returns false for an empty string.
                    if (!_databaseMigrationSharedData.InputDBPathValid && !File.Exists(InputPath))
                    {
                        InputDBPathValid = false;
                    }
                    else
                    {
                        // First pass: the existing file at InputPath becomes the DB path.
                        if (!_databaseMigrationSharedData.InputDBPathValid)
                        {
                            InputDBPathValid = true;
                            _databaseMigrationSharedData.InputDBPathValid = InputDBPathValid;
                            DBPath = InputPath;
                            DNCPath = "";
                        }
                        // Records the DB path only if none is recorded and no second path is set;
                        // the local DBPathValid then blocks the second-path branch below, so one
                        // run never fills both paths from the same InputPath.
                        if (_databaseMigrationSharedData.InputDBPathValid && !_databaseMigrationSharedData.InputDNCPathValid && _databaseMigrationSharedData.DBPathValid == "")
                        {
                            _databaseMigrationSharedData.DBPathValid = DBPath;
                            DBPathValid = true;
                        }

                        // Second pass: with a DB path already recorded by the source and an
                        // existing file at InputPath, that file becomes the second path. Example:
                        // a run with InputPath=a.db records DBPathValid=a.db; a later run reading
                        // that record with InputPath=b.db sets InputDNCPathValid and
                        // DNCPathValid=b.db.
                        if (!File.Exists(InputPath) || DBPathValid)
                        {
                            _databaseMigrationSharedData.InputDNCPathValid = false;
                        }
                        else
                        {
                            InputDNCPathValid = true;
                            DNCPath = InputPath;
                            
                            InputDBPathValid = true;
                        }
                        // These always overwrite the record, so a run that found no second path
                        // clears any second path it copied from the source.
                        _databaseMigrationSharedData.InputDNCPathValid = InputDNCPathValid;
                        _databaseMigrationSharedData.DNCPathValid = DNCPath;

                        // Both flags are set only through the second-pass route above, so a run
                        // starts at most one migration.
                        if (_databaseMigrationSharedData.InputDNCPathValid && _databaseMigrationSharedData.InputDBPathValid)
                        {
                            Migration(_databaseMigrationSharedData.DBPathValid, _databaseMigrationSharedData.DNCPathValid);
                            DBPathValid = false;
                        }
                        // Published under this step's own Alias, so a later step that names this
                        // one as its source picks up the record.
                        key = _sharedOperationData.GenerateKey(_sequenceName, Alias);
                        _sharedOperationData.TrySet(key, new SharedData(_databaseMigrationSharedData));
                        Logger.Log(LogLevel.Info, $"Database Migration - Shared data with primitives that selects Database migration as input.");
                    }
                }, cancellationToken);
            }
            catch (Exception ex)
            {
                Logger.Log(LogLevel.Critical, $"Exception thrown starting {DisplayName}");
                Logger.Log(ex);
                return false;
            }
            // True means the record was processed; it is returned even when no migration ran, and
            // before a started migration has finished.
            return true;
        }

        /// <summary>
        /// Calls the ParameterMigrationHelper migration method
        /// </summary>
        private void Migration(string InputPath, string dncPath)
        {
            // The migration runs on a separate task that is not awaited, so DoWork does not wait
            // for it and its exceptions are only logged by the OnlyOnFaulted continuation.
            Task.Run(() =>
            {
                string dataFile = Path.Combine(_dataDirectory, "parameter.sqlite");

                // The InputPath parameter hides the property here, so the helper receives the
                // recorded DB path passed in by DoWork; the machine type comes from the parameter
                // manager's machine configuration.
                ParameterMigrationHelper.MigrateParameters(dataFile, InputPath, _parameterManager.MachineConfiguration.MachineType, _errorHandler, false);

            }).ContinueWith(t => { Logger.Log(t.Exception); }, TaskContinuationOptions.OnlyOnFaulted);
        }

        #region Properties

        public IDatabaseMigrationSharedData DatabaseMigrationSharedData { get; set; }
        /// <summary>
        /// File path tested with File.Exists in DoWork; the constructor sets it to empty.
        /// </summary>
        public string InputPath { get; set; }
        public bool Write { get; set; }
        /// <summary>
        /// Name of the sequence step whose published record DoWork reads.
        /// </summary>
        public string SourceSequencePrimitive { get; set; }
        public Type ReadType { get; set; }
        public Type WriteType { get; set; }
        public bool MustGetData { get; set; }
        #endregion
    }
}
