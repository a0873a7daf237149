/*
 * Keeps error-in-state recovery rows, precondition values and machine configuration parameters in
 * the parameter database, and copies parameter and calibration rows to and from their "Cache" twin
 * tables. Each database method takes DbReadWriteLock, opens a fresh ParameterDbContext for that
 * one call and disposes it before returning, so tracked entities never outlive a call. Failures go
 * to HandleDatabaseException, after which the method returns null, ResponseCode.Error or nothing.
 * GetMachineConfigurationValue is the exception: it ends in a throw unless a matching typed value
 * is found. Cache work runs as raw SQLite statements: ValidCache fills or prunes the twin,
 * CommitCache copies it back, and ClearCache empties it.
 */
using System;
using System.IO;
using Common.Services;
using Jaldetia.Common.Utilities.Logging;
using Microsoft.EntityFrameworkCore;
using System.Collections.Generic;
using Jaldetia.Common.Utilities;
using System.Linq;
using System.ComponentModel;
using Common.DataAccess.Interfaces;
using Common.Services.Models;
using Common.DataAccess.Entities;
using Common.Services.Interfaces;
using System.Text;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using ValueType = Common.Services.ValueType;

namespace Common.DataAccess.Repositories
{
    /// <summary>
    /// Responsible for accessing the database in order to read and save parameters.
    /// </summary>
    public partial class ParameterRepository : RepositoryBase, IParameterRepository, IValueRepository, IDisposable, IParameterDomination, IParameterDominationAccess, IPositionCompensation, IMaintenanceDataRepository
    {
        #region Error status
        /// <summary>
        /// addUpdateErrorRecovery an array of ErrorInStateRecoveryDB into the database
        /// </summary>
        /// <param name="errorRecoveryDataArray"></param>
        public int[] AddUpdateErrorRecovery(ErrorInStateRecovery[] errorRecoveryDataArray)
        {
            // A null array is rejected before the lock is taken, so nothing is read or written.
            if (errorRecoveryDataArray == null)
                throw new ArgumentNullException(nameof(errorRecoveryDataArray));

            // Every element is checked before any database work, so one null element stops the
            // whole batch instead of saving part of it.
            if (errorRecoveryDataArray.Any(data => data == null))
                throw new ArgumentNullException("element inside errorRecoveryDataArray");

            // Holds one entry per input element, in input order, so the returned Id array lines up
            // index by index with errorRecoveryDataArray.
            List<ErrorInStateRecovery> results = new();

            try
            {
                // Serializes this batch with the other repository methods that take the same lock,
                // so the read-then-insert-or-update below cannot interleave with another writer
                // using this class.
                lock (DbReadWriteLock)
                {
                    using (var db = new ParameterDbContext())
                    {
                        // Get all errorCodes from the errorRecoveryDataArray
                        List<long> errorCodesList = errorRecoveryDataArray.Select(errorRecoveryData => errorRecoveryData.Code).ToList();

                        // Get all errorRecoveryDB from the database with the matching errorCodes
                        List<ErrorInStateRecovery> errorRecoveryDBList = db.ErrorInStateRecoveries.Where(row => errorCodesList.Contains(row.Code)).ToList();

                        // Matches are looked up in the preloaded list rather than by one query per
                        // element. A code repeated within the array is inserted on its first
                        // occurrence and updated on later ones, because the new entity is appended
                        // to errorRecoveryDBList.
                        foreach (var errorRecoveryData in errorRecoveryDataArray)
                        {
                            if (errorRecoveryData.Code == 0) //Code 0 is used for the SyncApp errors (TCP Error , Camera engine fault)
                            {
                                // A Code 0 entry is never stored. This detached placeholder keeps
                                // the element's position, so the caller gets -1 at that index.
                                results.Add(new ErrorInStateRecovery() { Id = -1, Code = 0 });
                            }
                            else
                            {
                                // The first stored row with this code is reused. It is either a
                                // row loaded by the query above or an entity added earlier in this
                                // same loop.
                                ErrorInStateRecovery data = errorRecoveryDBList.FirstOrDefault(i => i.Code == errorRecoveryData.Code);
                                if (data == null)
                                {
                                    // Null text becomes an empty string, except Shutdown, Alert,
                                    // Error, ErrorHandler, Transitioning and Service. Those become
                                    // "Not Relevant" when null, empty or whitespace. For example,
                                    // Alert "  " is stored as "Not Relevant", while PowerUp null
                                    // is stored as "".
                                    data = new ErrorInStateRecovery
                                    {
                                        Description = errorRecoveryData.Description ?? string.Empty,
                                        Code = errorRecoveryData.Code,
                                        Priority = errorRecoveryData.Priority ?? string.Empty,
                                        Source = errorRecoveryData.Source ?? string.Empty,

                                        PowerUp = errorRecoveryData.PowerUp ?? string.Empty,
                                        Idle = errorRecoveryData.Idle ?? string.Empty,
                                        Maintenance = errorRecoveryData.Maintenance ?? string.Empty,
                                        PrePrint = errorRecoveryData.PrePrint ?? string.Empty,
                                        Printing = errorRecoveryData.Printing ?? string.Empty,
                                        InJobMaintenance = errorRecoveryData.InJobMaintenance ?? string.Empty,
                                        Pausing = errorRecoveryData.Pausing ?? string.Empty,
                                        Paused = errorRecoveryData.Paused ?? string.Empty,
                                        Resuming = errorRecoveryData.Resuming ?? string.Empty,
                                        PostPrint = errorRecoveryData.PostPrint ?? string.Empty,
                                        FirmwareUpdate = errorRecoveryData.FirmwareUpdate ?? string.Empty,
                                        
                                        Shutdown = string.IsNullOrWhiteSpace(errorRecoveryData.Shutdown) ? "Not Relevant" : errorRecoveryData.Shutdown,
                                        Alert = string.IsNullOrWhiteSpace(errorRecoveryData.Alert) ? "Not Relevant" : errorRecoveryData.Alert,
                                        Error = string.IsNullOrWhiteSpace(errorRecoveryData.Error) ? "Not Relevant" : errorRecoveryData.Error,
                                        ErrorHandler = string.IsNullOrWhiteSpace(errorRecoveryData.ErrorHandler) ? "Not Relevant" : errorRecoveryData.ErrorHandler,
                                        Transitioning = string.IsNullOrWhiteSpace(errorRecoveryData.Transitioning) ? "Not Relevant" : errorRecoveryData.Transitioning,

                                        PrepareForReady = errorRecoveryData.PrepareForReady ?? string.Empty,
                                        ReadyToPrint = errorRecoveryData.ReadyToPrint ?? string.Empty,
                                        Service = string.IsNullOrWhiteSpace(errorRecoveryData.Service) ? "Not Relevant" : errorRecoveryData.Service,
                                    };
                                    // The entity is only marked Added here. Its Id is read from
                                    // this same object at the end, after SaveChanges has run.
                                    db.ErrorInStateRecoveries.Add(data);
                                    // Appending the new entity makes a later duplicate of this
                                    // code in the input take the update branch instead of adding a
                                    // second row.
                                    errorRecoveryDBList.Add(data);
                                    results.Add(data);
                                }
                                else // we need to update the data
                                {
                                    // Every field is overwritten with the same defaults as an
                                    // insert. Fields left null in the input therefore clear the
                                    // stored text to "" or "Not Relevant"; they do not keep their
                                    // old values.
                                    data.Description = errorRecoveryData.Description ?? string.Empty;
                                    data.Code = errorRecoveryData.Code;
                                    data.Priority = errorRecoveryData.Priority ?? string.Empty;
                                    data.Source = errorRecoveryData.Source ?? string.Empty;
                                    data.PowerUp = errorRecoveryData.PowerUp ?? string.Empty;
                                    data.Idle = errorRecoveryData.Idle ?? string.Empty;
                                    data.Maintenance = errorRecoveryData.Maintenance ?? string.Empty;
                                    data.PrePrint = errorRecoveryData.PrePrint ?? string.Empty;
                                    data.Printing = errorRecoveryData.Printing ?? string.Empty;
                                    data.InJobMaintenance = errorRecoveryData.InJobMaintenance ?? string.Empty;
                                    data.Pausing = errorRecoveryData.Pausing ?? string.Empty;
                                    data.Paused = errorRecoveryData.Paused ?? string.Empty;
                                    data.Resuming = errorRecoveryData.Resuming ?? string.Empty;
                                    data.PostPrint = errorRecoveryData.PostPrint ?? string.Empty;
                                    data.FirmwareUpdate = errorRecoveryData.FirmwareUpdate ?? string.Empty;
                                    data.Shutdown = string.IsNullOrWhiteSpace(errorRecoveryData.Shutdown) ? "Not Relevant" : errorRecoveryData.Shutdown;
                                    data.Alert = string.IsNullOrWhiteSpace(errorRecoveryData.Alert) ? "Not Relevant" : errorRecoveryData.Alert;
                                    data.Error = string.IsNullOrWhiteSpace(errorRecoveryData.Error) ? "Not Relevant" : errorRecoveryData.Error;
                                    data.ErrorHandler = string.IsNullOrWhiteSpace(errorRecoveryData.ErrorHandler) ? "Not Relevant" : errorRecoveryData.ErrorHandler;
                                    data.Transitioning = string.IsNullOrWhiteSpace(errorRecoveryData.Transitioning) ? "Not Relevant" : errorRecoveryData.Transitioning;
                                    data.PrepareForReady = errorRecoveryData.PrepareForReady ?? string.Empty;
                                    data.ReadyToPrint = errorRecoveryData.ReadyToPrint ?? string.Empty;
                                    data.Service = string.IsNullOrWhiteSpace(errorRecoveryData.Service) ? "Not Relevant" : errorRecoveryData.Service;

                                    // An entity inserted earlier in this call is still in the
                                    // Added state. Marking it Modified would turn the pending
                                    // insert into an update of a row that does not exist yet.
                                    EntityEntry<ErrorInStateRecovery> entity = db.Entry(data);
                                    if (entity.State != EntityState.Added)
                                    {
                                        // Setting Modified flags every property for writing, not
                                        // only the ones whose values differ.
                                        entity.State = EntityState.Modified;
                                    }

                                    // entity.Entity is the same object as data, so its Id is
                                    // filled in by the save below.
                                    results.Add(entity.Entity);
                                }
                            }
                        }

                        // A single save after the loop sends all inserts and updates of this call
                        // together, so the Ids read afterwards are the saved ones.
                        SaveChanges(db);//save uncommitted changes
                    }
                }
            }
            catch (Exception e)
            {
                HandleDatabaseException(e);
                // After a failure the caller receives null instead of a partial Id array.
                results = null;
            }

            // Each Id is narrowed from long to int. A null entry would map to -1, the same value
            // that marks a Code 0 element.
            int[] returnData = results != null ? results.Select(entity => entity==null? -1 : (int)entity.Id).ToArray() : null;
            return returnData;
        }

        /// <summary>
        /// Removes specified error in state recovery if it exists.
        /// </summary>
        /// <param name="code">Error code to delete if it exists</param>
        public void DeleteErrorRecovery(long code)
        {
            try
            {
                lock (DbReadWriteLock)
                {
                    using (var db = new ParameterDbContext())
                    {
                        // At most one row is removed, the first whose Code matches. When no row
                        // matches, nothing is saved and the call is a silent no-op.
                        ErrorInStateRecovery data = db.ErrorInStateRecoveries.FirstOrDefault(i => i.Code == code);
                        if (data != null)
                        {
                            db.ErrorInStateRecoveries.Remove(data);
                            // Saves only when something was removed, so a missing code causes no
                            // database write.
                            SaveChanges(db);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                HandleDatabaseException(e);
            }
        }
        #endregion

        #region Preconditions
        /// <summary>
        /// Returns the preconditions for a sequence, as a Precondition object array
        /// </summary>
        /// <param name="sequenceName">Sequence name</param>
        public Precondition[] GetPreconditions(string sequenceName)
        {
            // Stays null if the query throws. A query that runs but matches nothing yields an
            // empty array, which lets the caller tell a failure from an empty result.
            Precondition[] preconditions = null;
            try
            {
                lock (DbReadWriteLock)
                {
                    using (var db = new ParameterDbContext())
                    {
                        // The sequence name must match exactly. Every precondition row of that
                        // sequence is returned, in whatever order the query yields.
                        preconditions = db.Preconditions
                                      .Where(i => i.Sequence == sequenceName)
                                      .ToArray();
                    }
                }
            }
            catch (Exception e)
            {
                HandleDatabaseException(e);
            }
            return preconditions;
        }

        /// <summary>
        /// Retrieves a precondition value by sequence and condition.
        /// </summary>
        /// <param name="sequenceName">Sequence name</param>
        /// <param name="condition">Condition name</param>
        /// <returns>The IPreconditionValue read from the database</returns>
        public IPreconditionValue GetPreconditionValue(string sequenceName, string condition)
        {
            // Stays null when the lookup throws, including a FormatException raised by a parse
            // inside the private overload.
            IPreconditionValue precondition = null;
            try
            {
                lock (DbReadWriteLock)
                {
                    using (var db = new ParameterDbContext())
                    {
                        precondition = GetPreconditionValue(sequenceName, condition, db);
                    }
                }
            }
            catch (Exception e)
            {
                HandleDatabaseException(e);
            }
            return precondition;
        }

        /// <summary>
        /// Converts the stored text into a typed precondition value. A row with a null Value
        /// returns null without raising a database error. A missing row, or a Type outside the four
        /// listed cases, raises the error and then returns null.
        /// </summary>
        private IPreconditionValue GetPreconditionValue(string sequenceName, string condition, ParameterDbContext db)
        {
            Precondition dbPrecondition = db.Preconditions.FirstOrDefault(i => i.Sequence == sequenceName && i.Condition == condition);
            if (dbPrecondition != null)
            {
                // If value cannot be read, don't even attempt to do conversion below.
                if (dbPrecondition.Value == null) return null;

                switch (dbPrecondition.Type)
                {
                    // float.Parse and int.Parse use the current culture and throw on malformed
                    // text. That exception is caught by the public wrapper, which then returns
                    // null.
                    case (int)ValueType.TYPE_FLOAT: return new FloatPreconditionValue(sequenceName, condition, float.Parse(dbPrecondition.Value));
                    case (int)ValueType.TYPE_INTEGER: return new IntegerPreconditionValue(sequenceName, condition, int.Parse(dbPrecondition.Value));
                    // Only "1", "True" and "true" give true. Any other text, such as "TRUE", "yes"
                    // or "0", gives false rather than an error.
                    case (int)ValueType.TYPE_BOOLEAN: return new BooleanPreconditionValue(sequenceName, condition, dbPrecondition.Value == "1" || dbPrecondition.Value == "True" || dbPrecondition.Value == "true");
                    case (int)ValueType.TYPE_STRING: return new StringPreconditionValue(sequenceName, condition, dbPrecondition.Value);
                }
            }

            // Reached when no row matches the sequence and condition, or when the stored Type is
            // not handled by the switch.
            RaiseDatabaseError();
            return null;
        }
        #endregion

        #region Caching
        /// <summary>
        /// Only Parameters and Calibrations have cache tables. The enum name is used as the
        /// SQL table name, so renaming a member renames the table that is queried.
        /// </summary>
        private CacheQuery GenerateCacheQuery(CacheTable table, IList<CacheColumn> columns = null, IList<string> values = null)
        {
            // Enum members become column name strings. When columns is null, Columns stays null
            // and ValidCache then builds no WHERE clause, so it acts on the whole table.
            IList<string> columnNames = columns?.Select(a => a.ToString()).ToList();
            // Any other table throws InvalidEnumArgumentException. Because the public CommitCache
            // and ClearCache overloads call this outside their try block, that exception reaches
            // their caller instead of being turned into ResponseCode.Error.
            return table switch
            {
                CacheTable.Parameters or CacheTable.Calibrations => new CacheQuery(table.ToString(), columnNames, values),
                _ => throw new InvalidEnumArgumentException(nameof(table)),
            };
        }
        /// <summary>
        /// Has three modes. With updateCache false, missing rows are copied into the cache and
        /// existing cached rows are left alone. With updateCache true, matching cached rows are
        /// overwritten from the main table. With updateCache and delete both true, matching cached
        /// rows are deleted. delete has no effect when updateCache is false.
        /// </summary>
        private void ValidCache(ParameterDbContext db, CacheQuery parameters, bool updateCache = false, bool delete = false)
        {
            StringBuilder whereClauseBuilder = new StringBuilder();
            List<object> whereValues = new List<object>();

            // Columns and Values are read as parallel lists. Values needs at least as many entries
            // as Columns, or the indexing below throws.
            if (parameters.Columns != null)
            {
                whereClauseBuilder.Append(" WHERE ");
                for (int i = 0; i < parameters.Columns.Count; i++)
                {
                    // "{{{i}}}" emits a literal placeholder such as {0}. With Columns [Id, Name]
                    // and Values ["5", "x"], the clause becomes " WHERE Id = {0} AND Name = {1} "
                    // and ExecuteSqlRaw passes "5" and "x" as parameters.
                    whereClauseBuilder.Append($"{parameters.Columns[i]} = {{{i}}} ");
                    whereValues.Add(parameters.Values[i]);
                    // AND is placed only between conditions, never after the last one.
                    if (i < parameters.Columns.Count - 1) whereClauseBuilder.Append("AND ");
                }
            }

            if (updateCache)
            {
                if (!delete)
                {
                    // SELECT * copies whole rows by position, so the Cache table must have the
                    // same columns in the same order as its main table. INSERT OR REPLACE
                    // overwrites any cached row with the same key.
                    StringBuilder updateQuery = new StringBuilder($"INSERT OR REPLACE INTO {parameters.TableName}Cache SELECT * FROM {parameters.TableName}");
                    updateQuery.Append(whereClauseBuilder);
                    string updateQueryString = updateQuery.ToString();
                    int updatedRows = db.Database.ExecuteSqlRaw(updateQueryString, whereValues);
                    Logger.Log(LogLevel.Debug, $"records affected by ValidCache (updateQuery): {updatedRows}");
                }
                else
                {
                    // Removes only the cached rows matched by the WHERE clause, or every cached
                    // row when no columns were given. The main table is not touched.
                    StringBuilder deleteQuery = new StringBuilder($"DELETE FROM {parameters.TableName}Cache");
                    deleteQuery.Append(whereClauseBuilder);
                    string deleteQueryString = deleteQuery.ToString();
                    int deletedRows = db.Database.ExecuteSqlRaw(deleteQueryString, whereValues);
                    Logger.Log(LogLevel.Debug, $"records affected by ValidCache (deleteQuery): {deletedRows}");
                }
            }
            else
            {
                // INSERT OR IGNORE skips rows whose key is already cached. Edits already waiting
                // in the cache therefore survive this refresh.
                StringBuilder insertQuery = new StringBuilder($"INSERT OR IGNORE INTO {parameters.TableName}Cache SELECT * FROM {parameters.TableName}");
                insertQuery.Append(whereClauseBuilder);
                string insertQueryString = insertQuery.ToString();
                int insertedRows = db.Database.ExecuteSqlRaw(insertQueryString, whereValues);
                if (insertedRows != 0) Logger.Log(LogLevel.Debug, $"records affected by ValidCache (insertQuery): {insertedRows}"); // only log it when something really changes (not an empty query)
            }
        }

        /// <summary>
        /// Commits changes from cache into database
        /// </summary>
        /// <param name="table">The table to commit the changes for</param>
        /// <returns>ResponseCode.OK if successful, something else otherwise.</returns>
        public ResponseCode CommitCache(CacheTable table)
        {
            return CommitCache(GenerateCacheQuery(table));
        }
        private ResponseCode CommitCache(CacheQuery parameters)
        {
            // Starts as Error, so any exception caught below makes the method report failure.
            ResponseCode responseCode = ResponseCode.Error;
            try
            {
                lock (DbReadWriteLock)
                {
                    using (var db = new ParameterDbContext())
                    {
                        // Copies every cached row back over the main table by key. Rows removed
                        // from the cache are not removed from the main table, and the cache is not
                        // emptied here; ClearCache is a separate call.
                        string query = $"INSERT OR REPLACE INTO {parameters.TableName} SELECT * FROM {parameters.TableName}Cache";
                        int updatedRows = db.Database.ExecuteSqlRaw(query);
                        Logger.Log(LogLevel.Debug, $"records affected by CommitCache: {updatedRows}");
                        // OK is set only after the statement has run without throwing.
                        responseCode = ResponseCode.OK;
                    }
                }
            }
            catch (Exception e)
            {
                HandleDatabaseException(e);
            }

            return responseCode;
        }

        /// <summary>
        /// Clears all cached changes without committing to memory.
        /// </summary>
        /// <param name="table">The table to clear the cache for</param>
        /// <returns>ResponseCode.OK if successful, something else otherwise.</returns>
        public ResponseCode ClearCache(CacheTable table)
        {
            return ClearCache(GenerateCacheQuery(table));
        }
        private ResponseCode ClearCache(CacheQuery parameters)
        {
            ResponseCode responseCode = ResponseCode.Error;
            try
            {
                lock (DbReadWriteLock)
                {
                    using (var db = new ParameterDbContext())
                    {
                        // Empties the whole cache table with no filter and leaves the main table
                        // as it is, so every pending cached change is lost.
                        string query = "DELETE from " + parameters.TableName + "Cache";
                        int updatedRows = db.Database.ExecuteSqlRaw(query);
                        Logger.Log(LogLevel.Debug, $"records affected by ClearCache: {updatedRows}");
                        responseCode = ResponseCode.OK;
                    }
                }
            }
            catch (Exception e)
            {
                HandleDatabaseException(e);
            }

            return responseCode;
        }

        // For backing up the database
        public void CreateDbBackup(string from, string to)
        {
            try
            {
                lock (DbReadWriteLock)
                {
                    using (var db = new ParameterDbContext())
                    {
                        // File.Copy without the overwrite flag throws when the target file already
                        // exists. That exception is passed to HandleDatabaseException. The copy
                        // runs while the lock is held, so other repository calls that take the
                        // lock wait until it finishes.
                        File.Copy(from, to);
                        Logger.Log(LogLevel.Info, "Copied DB from " + from + " to " + to);
                    }
                }
            }
            catch (Exception e)
            {
                HandleDatabaseException(e);
            }
        }
        #endregion

        /// <summary>
        /// Supplies the machine type for non-migration reads in GetMachineConfigurationParameter,
        /// so it has to be set before such a call.
        /// </summary>
        public IMachineConfiguration MachineConfiguration { get; set; }

        public IList<MachineConfigurationIDs> GetMachineConfigurationParametersToCopy(MachineType machineType)
        {
            var machineConfigurationIdsList = new List<MachineConfigurationIDs>();
            // Collects every defined MachineConfigurationIDs value, in ascending numeric order as
            // returned by Enum.GetValues.
            foreach (MachineConfigurationIDs machineConfigurationId in Enum.GetValues(typeof(MachineConfigurationIDs)))
            {
                machineConfigurationIdsList.Add(machineConfigurationId);
            }

            return machineConfigurationIdsList.ToArray();
        }

        /// <summary>
        /// The enum value of parameterType is used as the row Id in the table chosen by
        /// machineType. T must match the stored Type exactly. For example, T float with TYPE_FLOAT
        /// and Value "2.5" returns 2.5f, while T int on that same row sets a mismatch message
        /// instead.
        /// </summary>
        public T GetMachineConfigurationValue<T>(MachineConfigurationIDs parameterType, MachineType machineType)
        {
            string error = string.Empty;
            try
            {
                lock (DbReadWriteLock)
                {
                    using (var db = new ParameterDbContext())
                    {
                        ParameterBase data;
                        switch (machineType)
                        {
                            case MachineType.Arbel:
                                // The enum is cast to long so it can be compared with the Id key
                                // column.
                                data = db.ArbelConfigurations.FirstOrDefault(i => i.Id == (long)parameterType);
                                break;
                            case MachineType.Solvato:
                                data = db.SolvatoConfigurations.FirstOrDefault(i => i.Id == (long)parameterType);
                                break;
                            case MachineType.Solvato4KG:
                            // Any unlisted machine type reads from the Solvato 4KG table.
                            default:
                                data = db.Solvato4KGConfigurations.FirstOrDefault(i => i.Id == (long)parameterType);
                                break;
                        }

                        if (data != null)
                        {
                            if (typeof(T) == typeof(float) && data.Type == (int)ValueType.TYPE_FLOAT)
                            {
                                // float.Parse uses the current culture, so the decimal separator
                                // in Value has to match it or a FormatException is caught below.
                                float dbValueFloat = float.Parse(data.Value);
                                return (T)Convert.ChangeType(dbValueFloat, typeof(float));
                            }
                            else if (typeof(T) == typeof(int) && data.Type == (int)ValueType.TYPE_INTEGER)
                            {
                                int dbValueInt = Convert.ToInt32(data.Value);
                                return (T)Convert.ChangeType(dbValueInt, typeof(int));
                            }
                            else if (typeof(T) == typeof(bool) && data.Type == (int)ValueType.TYPE_BOOLEAN)
                            {
                                // Booleans are stored as integer text: "0" gives false and any
                                // other integer gives true. Text such as "true" throws a
                                // FormatException.
                                bool dbValueBool = Convert.ToBoolean(Convert.ToInt32(data.Value));
                                return (T)Convert.ChangeType(dbValueBool, typeof(bool));
                            }
                            else if (typeof(T) == typeof(string) && data.Type == (int)ValueType.TYPE_STRING)
                            {
                                return (T)Convert.ChangeType(data.Value, typeof(string));
                            }
                            else
                            {
                                // Builds the message for the final throw. A missing row leaves
                                // error empty.
                                error = Enum.TryParse(data.Type.ToString(), out ValueType type)
                                    ? $"Requested type is {typeof(T).Name} but parameter is type {type}"
                                    : $"Could not parse parameter type {data.Type}";
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                HandleDatabaseException(e);
            }

            // Reached for a missing row, a type mismatch, or after a caught exception. The
            // parameter name given to ArgumentOutOfRangeException is the enum member's name.
            throw new ArgumentOutOfRangeException(parameterType.ToString(), error);
        }

        /// <summary>
        /// Returns null when the lookup throws, when no row exists, or when one of the row's enum
        /// fields fails to parse.
        /// </summary>
        public IParameter GetMachineConfigurationParameter(MachineConfigurationIDs parameterType, bool isMigration = false, MachineType machineType = MachineType.Solvato)
        {
            IParameter parameter = null;
            try
            {
                lock (DbReadWriteLock)
                {
                    using (var db = new ParameterDbContext())
                    {
                        parameter = GetMachineConfigurationParameter(parameterType, db, isMigration, machineType);
                    }
                }
            }
            catch (Exception e)
            {
                HandleDatabaseException(e);
            }
            return parameter;
        }

        private IParameter GetMachineConfigurationParameter(MachineConfigurationIDs parameterType, ParameterDbContext db, bool isMigration = false, MachineType machineType = MachineType.Solvato)
        {
            ParameterBase dbParameter = null;
            // Outside migration the configured MachineConfiguration.MachineType picks the table
            // and the machineType argument is ignored. During migration the argument, Solvato by
            // default, is used.
            switch (!isMigration ? MachineConfiguration.MachineType : machineType)
            {
                case MachineType.Arbel:
                    dbParameter = db.ArbelConfigurations.FirstOrDefault(i => i.Id == (long)parameterType);
                    break;
                case MachineType.Solvato:
                    dbParameter = db.SolvatoConfigurations.FirstOrDefault(i => i.Id == (long)parameterType);
                    break;
                case MachineType.Solvato4KG:
                default:
                    dbParameter = db.Solvato4KGConfigurations.FirstOrDefault(i => i.Id == (long)parameterType);
                    break;
            }

            // Category, SubCategory, Type, Units and AccessRights are each checked in turn. The
            // first one that fails to parse is logged, raises the database error and makes the
            // method return null.
            if (dbParameter != null)
            {
                // Convert fields, so we don't have to expose the database models in the IParameter interface
                if (!Enum.TryParse(dbParameter.Category.ToString(), out Category category))
                {
                    Logger.Log(LogLevel.Error, $"Unable to parse Category: {dbParameter.Category} for parameter {dbParameter.Name}");
                    RaiseDatabaseError();
                    return null;
                }

                if (!Enum.TryParse(dbParameter.SubCategory.ToString(), out SubCategory subCategory))
                {
                    Logger.Log(LogLevel.Error, $"Unable to parse SubCategory: {dbParameter.SubCategory} for parameter {dbParameter.Name}");
                    RaiseDatabaseError();
                    return null;
                }

                if (!Enum.TryParse(dbParameter.Type.ToString(), out ValueType type))
                {
                    Logger.Log(LogLevel.Error, $"Unable to parse ValueType: {dbParameter.Type} for parameter {dbParameter.Name}");
                    RaiseDatabaseError();
                    return null;
                }

                if (!Enum.TryParse(dbParameter.Units.ToString(), out Units units))
                {
                    Logger.Log(LogLevel.Error, $"Unable to parse Units: {dbParameter.Units} for parameter {dbParameter.Name}");
                    RaiseDatabaseError();
                    return null;
                }

                if (!Enum.TryParse(dbParameter.AccessRights.ToString(), out AccessRights access))
                {
                    Logger.Log(LogLevel.Error, $"Unable to parse AccessRights: {dbParameter.AccessRights} for parameter {dbParameter.Name}");
                    RaiseDatabaseError();
                    return null;
                }

                // Conversion happens only after all five fields have parsed.
                return dbParameter.ConvertToIParameter();
            }

            // Reached when the chosen table has no row with this Id.
            RaiseDatabaseError();
            return null;
        }
    }
}
