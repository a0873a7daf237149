/*
 * Stores and reads two kinds of parameter-database rows: maintenance records, and a per-error
 * table that names one recovery sequence for each application state. Every database method takes
 * DbReadWriteLock, opens a new ParameterDbContext for just that call, and passes any exception to
 * HandleDatabaseException. If that handler returns, the method falls through to its default
 * result. IsErrorRecoveryTableValid loads the table through GetTheErrorRecoveries and checks it
 * against the error table and known recovery names. GetRecoverySequence and SetRecoverySequence
 * map an ApplicationState to the matching column, and SetErrorRecovery inserts or overwrites a
 * whole row keyed by Code.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Common.DataAccess.Entities;
using Common.DataAccess.Interfaces;
using Common.DataAccess.Values;
using Common.Services;
using Common.Services.Errors;
using Common.Services.Interfaces;
using Jaldetia.Common.Utilities.Logging;

namespace Common.DataAccess.Repositories
{
    public partial class ParameterRepository : RepositoryBase, IParameterRepository, IValueRepository, IDisposable, IParameterDomination, IParameterDominationAccess, IPositionCompensation, IMaintenanceDataRepository
    {
        #region Private Method

        /// <summary>
        /// Maps a stored maintenance row back to an IMaintenanceData, the reverse of
        /// SaveBulkMaintenanceData. Action and Status go through their string form into the
        /// MaintenanceDbAction and MaintenanceDbStatus enums. If either parse fails, it logs the
        /// raw value, calls RaiseDatabaseError and returns null, so callers must handle a null
        /// record.
        /// </summary>
        private IMaintenanceData CreateRecord(MaintenanceDataEntity maintenanceDataEntity)
        {
            if (!Enum.TryParse(maintenanceDataEntity.Action.ToString(), out MaintenanceDbAction maintenanceDbAction))
            {
                Logger.Log(Jaldetia.Common.Utilities.Logging.LogLevel.Error, $"Unable to parse MaintenanceDbAction: {maintenanceDataEntity.Action}");
                RaiseDatabaseError();
                return null;
            }

            if (!Enum.TryParse(maintenanceDataEntity.Status.ToString(), out MaintenanceDbStatus maintenanceDbStatus))
            {
                Logger.Log(Jaldetia.Common.Utilities.Logging.LogLevel.Error, $"Unable to parse MaintenanceDbStatus: {maintenanceDataEntity.Status}");
                RaiseDatabaseError();
                return null;
            }

            // Alert is cast to uint here, matching the uint that SaveBulkMaintenanceData writes
            // into the entity.
            return new MaintenanceData
            {
                Id = maintenanceDataEntity.Id,
                Action = maintenanceDbAction,
                StartDateTime = maintenanceDataEntity.StartDateTime,
                EndDateTime = maintenanceDataEntity.EndDateTime,
                Status = maintenanceDbStatus,
                Alert = (uint)maintenanceDataEntity.Alert,
                JsonType = maintenanceDataEntity.JsonType,
                JsonData = maintenanceDataEntity.JsonData
            };
        }

        #endregion

        #region Maintenance Data
        /// <summary>
        /// Writes every record in the array as a new maintenance row. Enums are stored as their int
        /// values and the source Id is not copied. All rows share one context and one SaveChanges
        /// call, made after the loop. A null array saves nothing and raises no error.
        /// </summary>
        public void SaveBulkMaintenanceData(IMaintenanceData[] maintenanceDataArray)
        {
            try
            {
                // The lock stays held for the whole context lifetime, so saving cannot interleave
                // with other methods that take DbReadWriteLock.
                lock (DbReadWriteLock)
                {
                    using (ParameterDbContext parameterDbContext = new ParameterDbContext())
                    {
                        if (maintenanceDataArray != null)
                        {
                            foreach (IMaintenanceData maintenanceData in maintenanceDataArray)
                            {
                                MaintenanceDataEntity maintenanceDataEntity = new MaintenanceDataEntity
                                {
                                    Action = (int)maintenanceData.Action,
                                    StartDateTime = maintenanceData.StartDateTime,
                                    EndDateTime = maintenanceData.EndDateTime,
                                    Status = (int)maintenanceData.Status,
                                    Alert = maintenanceData.Alert,
                                    JsonType = maintenanceData.JsonType,
                                    JsonData = maintenanceData.JsonData
                                };

                                parameterDbContext.MaintenanceDataEntities.Add(maintenanceDataEntity);
                            }

                            // This runs once after all rows are added, so the whole batch goes
                            // through one SaveChanges call instead of one call per record.
                            SaveChanges(parameterDbContext);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Failures anywhere in building or saving the batch, including SaveChanges, end up
                // here. The method returns nothing, so callers get no result to check.
                HandleDatabaseException(e);
            }
        }
        #endregion
        
        #region Error Recovery
        /// <summary>
        /// Returns the error-recovery row with the highest Id, or null if HandleDatabaseException
        /// handles a failure and returns.
        /// </summary>
        private ErrorInStateRecovery GetTheLastErrorRecovery()
        {
            IQueryable<ErrorInStateRecovery> lastErrorRecoverySet = null;
            ErrorInStateRecovery errorRecovery = null; 
            try
            {
                lock (DbReadWriteLock)
                {
                    using (ParameterDbContext parameterDbContext = new ParameterDbContext())
                    {
                        // Sorting by Id descending and taking one row makes the query fetch only
                        // the newest row by Id, not the whole table.
                        lastErrorRecoverySet = parameterDbContext.ErrorInStateRecoveries.OrderByDescending(i => i.Id).Take(1);
                        if (lastErrorRecoverySet != null)
                            errorRecovery = lastErrorRecoverySet.First();
                    }
                }
            }
            catch (Exception e)
            {
                HandleDatabaseException(e);
            }

            return errorRecovery;
        }


        /// <summary>
        /// Returns the error-recovery rows whose Priority is not "Note", "Warning" or "Action",
        /// sorted by Description. The array stays null if a database failure is handled, and
        /// IsErrorRecoveryTableValid builds its list straight from this result.
        /// </summary>
        public ErrorInStateRecovery[] GetTheErrorRecoveries()
        {
            ErrorInStateRecovery[] errorRecoveries = null;
            try
            {
                lock (DbReadWriteLock)
                {
                    using (ParameterDbContext parameterDbContext = new ParameterDbContext())
                    {
                        // ToArray runs the query before the context is disposed, so the returned
                        // entities are already loaded.
                        errorRecoveries = parameterDbContext.ErrorInStateRecoveries.Where(i => i.Priority != "Note" && i.Priority != "Warning" && i.Priority != "Action").OrderBy(i=> i.Description).ToArray();
                    }
                }
            }
            catch (Exception e)
            {
                HandleDatabaseException(e);
            }

            return errorRecoveries;
        }

        /// <summary>
        /// Looks up one row by error code across the whole table, with no priority filter. Returns
        /// the first match, or null if there is no match or a failure is handled.
        /// </summary>
        public ErrorInStateRecovery GetErrorRecovery(long errorCode)
        {
            ErrorInStateRecovery errorRecovery = null; 
            try
            {
                lock (DbReadWriteLock)
                {
                    using (ParameterDbContext parameterDbContext = new ParameterDbContext())
                    {
                        errorRecovery = parameterDbContext.ErrorInStateRecoveries.FirstOrDefault(i => i.Code == errorCode);
                    }
                }
            }
            catch (Exception e)
            {
                HandleDatabaseException(e);
            }

            return errorRecovery;
        }

        /// <summary>
        /// Checks the error-recovery table in three stages and returns false on any warning. First,
        /// the entity must have a field for every ApplicationState except None. Second, every error
        /// in errorTable with a nonzero code must have a row, and missing rows are added. Third,
        /// each matched row must have all 19 state columns filled, with names found in
        /// recoveryNames. Missing rows and rows with blank columns are only counted during the
        /// loop. After all errors are checked and logged, any nonzero count throws
        /// InvalidOperationException instead of returning.
        /// </summary>
        public bool IsErrorRecoveryTableValid(IDictionary<uint, Error> errorTable, IList<string> recoveryNames, bool outputToLog)
        {
            bool returnCode = true;
            ErrorInStateRecovery errObj = new ErrorInStateRecovery();
            // Reads the entity's instance fields by reflection. Auto-properties show up as
            // compiler-named backing fields such as "<PowerUp>k__BackingField".
            List<string> dbFields = errObj.GetType().GetRuntimeFields().Select(f => f.Name).ToList();
            List<string> cleanDbFields = new List<string>();
            foreach (var dbField in dbFields)
            {
                // Removes the backing-field wrapper so that, for example,
                // "<PowerUp>k__BackingField" becomes "PowerUp", which can be compared with enum
                // member names.
                cleanDbFields.Add( dbField.Replace(">k__BackingField", "").Replace("<", ""));
            }
            // Every ApplicationState name except None must match a column name exactly. A new enum
            // member without a matching entity property makes the method return false, and
            // GetRecoverySequence would log it as missing.
            List<string> appStates = Enum.GetNames(typeof(ApplicationState)).ToList();
            foreach (var appState in appStates)
            {
                if (!cleanDbFields.Contains(appState) && appState != ApplicationState.None.ToString())
                {
                    if(outputToLog) Logger.Log(Jaldetia.Common.Utilities.Logging.LogLevel.Warn, "ApplicationState " + appState + " is missing on ErrorRecoveries table");
                    returnCode = false;
                }
            }

            // Only rows that pass the priority filter of GetTheErrorRecoveries are used. An error
            // whose only row has priority Note, Warning or Action therefore counts as missing
            // below.
            List<ErrorInStateRecovery> recoveries =  GetTheErrorRecoveries().ToList();
            int numErrsUpdated = 0;

            // Keys are entity instances, so each loaded row gets its own entry even when two rows
            // share a code. Each entry starts as false and is set to true when an error in
            // errorTable matches that row.
            var codeChecked = recoveries.ToDictionary(x => x, x => false);

            
            foreach (KeyValuePair<uint, Error> err in errorTable)
            {
                // Matches on Code only. If several rows share a code, only the first is checked.
                ErrorInStateRecovery match = recoveries.FirstOrDefault(i => i.Code == err.Key);
                // Code 0 is never added or checked. Any other code with no row gets a new row
                // carrying only Code, Description, Priority and Source. All of its state columns
                // stay unset, and the row counts toward the throw below.
                if (match == null && err.Key !=0)
                {
                    if (outputToLog) Logger.Log(Jaldetia.Common.Utilities.Logging.LogLevel.Warn, "Error '" + err.Value + "' is missing on ErrorRecoveries table (Added on runtime)");
                    ErrorInStateRecovery er = new ErrorInStateRecovery()
                    {
                        Code = err.Key,
                        Description = err.Value.Description,
                        Priority = err.Value.Priority.ToString(),
                        Source = err.Value.Source
                    };
                    
                    // The new row goes into the database but not into the in-memory recoveries
                    // list. Only a later call sees it, and there it would be flagged for its empty
                    // state columns.
                    AddUpdateErrorRecovery(new [] {er});
                    numErrsUpdated++;
                    returnCode = false;
                    continue;

                }
                else if(match == null)
                {
                    // Code 0 with no row is skipped quietly.
                    continue;
                }
                // Marks this row as used so the report at the end leaves it out of the unchecked
                // list.
                codeChecked[match] = true;


                // Builds a space-separated list of filled state columns whose values are not in
                // recoveryNames. For example, PowerUp "Reset" and Idle "Home", with only "Home"
                // known, gives "Reset ". Blank columns are left to the next check.
                string invalidRecoveryNames = "";
                if (!string.IsNullOrWhiteSpace(match.PowerUp) && !recoveryNames.Contains(match.PowerUp)) invalidRecoveryNames += match.PowerUp +" ";
                if (!string.IsNullOrWhiteSpace(match.Idle) && !recoveryNames.Contains(match.Idle)) invalidRecoveryNames += match.Idle + " ";
                if (!string.IsNullOrWhiteSpace(match.Maintenance) && !recoveryNames.Contains(match.Maintenance)) invalidRecoveryNames += match.Maintenance + " ";
                if (!string.IsNullOrWhiteSpace(match.PrePrint) && !recoveryNames.Contains(match.PrePrint)) invalidRecoveryNames += match.PrePrint + " ";
                if (!string.IsNullOrWhiteSpace(match.Printing) && !recoveryNames.Contains(match.Printing)) invalidRecoveryNames += match.Printing + " ";
                if (!string.IsNullOrWhiteSpace(match.InJobMaintenance) && !recoveryNames.Contains(match.InJobMaintenance)) invalidRecoveryNames += match.InJobMaintenance + " ";
                if (!string.IsNullOrWhiteSpace(match.Pausing) && !recoveryNames.Contains(match.Pausing)) invalidRecoveryNames += match.Pausing + " ";
                if (!string.IsNullOrWhiteSpace(match.Paused) && !recoveryNames.Contains(match.Paused)) invalidRecoveryNames += match.Paused + " ";
                if (!string.IsNullOrWhiteSpace(match.Resuming) && !recoveryNames.Contains(match.Resuming)) invalidRecoveryNames += match.Resuming + " ";
                if (!string.IsNullOrWhiteSpace(match.PostPrint) && !recoveryNames.Contains(match.PostPrint)) invalidRecoveryNames += match.PostPrint + " ";
                if (!string.IsNullOrWhiteSpace(match.FirmwareUpdate) && !recoveryNames.Contains(match.FirmwareUpdate)) invalidRecoveryNames += match.FirmwareUpdate + " ";
                if (!string.IsNullOrWhiteSpace(match.Shutdown) && !recoveryNames.Contains(match.Shutdown)) invalidRecoveryNames += match.Shutdown + " ";
                if (!string.IsNullOrWhiteSpace(match.Alert) && !recoveryNames.Contains(match.Alert)) invalidRecoveryNames += match.Alert + " ";
                if (!string.IsNullOrWhiteSpace(match.Error) && !recoveryNames.Contains(match.Error)) invalidRecoveryNames += match.Error + " ";
                if (!string.IsNullOrWhiteSpace(match.ErrorHandler) && !recoveryNames.Contains(match.ErrorHandler)) invalidRecoveryNames += match.ErrorHandler + " ";
                if (!string.IsNullOrWhiteSpace(match.Transitioning) && !recoveryNames.Contains(match.Transitioning)) invalidRecoveryNames += match.Transitioning + " ";
                if (!string.IsNullOrWhiteSpace(match.PrepareForReady) && !recoveryNames.Contains(match.PrepareForReady)) invalidRecoveryNames += match.PrepareForReady + " ";
                if (!string.IsNullOrWhiteSpace(match.ReadyToPrint) && !recoveryNames.Contains(match.ReadyToPrint)) invalidRecoveryNames += match.ReadyToPrint + " ";
                if (!string.IsNullOrWhiteSpace(match.Service) && !recoveryNames.Contains(match.Service)) invalidRecoveryNames += match.Service + " ";

                // Unknown names only make the result false. Unlike blank columns, they do not add
                // to numErrsUpdated, so they never cause the throw.
                if (invalidRecoveryNames != "")
                {
                    if (outputToLog) Logger.Log(Jaldetia.Common.Utilities.Logging.LogLevel.Warn, "Error '" + err.Value + "' contains unknown recovery in ErrorRecoveries table:" + invalidRecoveryNames);
                    returnCode = false;
                }

                // A row with any of the 19 state columns null, empty or whitespace counts as
                // needing initialization. SetErrorRecovery fills null columns with "" for most
                // states, so such rows land here.
                if (string.IsNullOrWhiteSpace(match.PowerUp) ||
                    string.IsNullOrWhiteSpace(match.Idle) ||
                    string.IsNullOrWhiteSpace(match.Maintenance) ||
                    string.IsNullOrWhiteSpace(match.PrePrint) ||
                    string.IsNullOrWhiteSpace(match.Printing) ||
                    string.IsNullOrWhiteSpace(match.InJobMaintenance) ||
                    string.IsNullOrWhiteSpace(match.Pausing) ||
                    string.IsNullOrWhiteSpace(match.Paused) ||
                    string.IsNullOrWhiteSpace(match.Resuming) ||
                    string.IsNullOrWhiteSpace(match.PostPrint) ||
                    string.IsNullOrWhiteSpace(match.FirmwareUpdate) ||
                    string.IsNullOrWhiteSpace(match.PrepareForReady) ||
                    string.IsNullOrWhiteSpace(match.ReadyToPrint) ||
                    string.IsNullOrWhiteSpace(match.Shutdown) ||
                    string.IsNullOrWhiteSpace(match.Alert) ||
                    string.IsNullOrWhiteSpace(match.Error) ||
                    string.IsNullOrWhiteSpace(match.ErrorHandler) ||
                    string.IsNullOrWhiteSpace(match.Service) ||
                    string.IsNullOrWhiteSpace(match.Transitioning)
                   )
                {
                    // This count also includes rows added above. For example, two added rows plus
                    // one row with a blank column gives 3, and the throw message reports 3.
                    numErrsUpdated++;
                    if (outputToLog) Logger.Log(Jaldetia.Common.Utilities.Logging.LogLevel.Warn, "Error '" + err.Value + "' contains empty recovery in ErrorRecoveries table");
                    returnCode = false;
                }
            }

            // The throw happens only after every error has been looked at, so all warnings are
            // logged before the exception.
            if (numErrsUpdated > 0)
            {
                Logger.Log(Jaldetia.Common.Utilities.Logging.LogLevel.Error, $"{numErrsUpdated} errors contains empty recovery in ErrorRecoveries table. Please set relevant sequence");
                // When this throws, the summary and unchecked-row logging below is skipped, and
                // the caller gets an exception instead of false.
                throw new InvalidOperationException($"Error recovery table: {numErrsUpdated} errors requires initialization.");
            }

            // The totals compare rows loaded after the priority filter with entries in errorTable,
            // so the two counts can differ even when every error has a row.
            if (outputToLog)
            {
                Logger.Log(Jaldetia.Common.Utilities.Logging.LogLevel.Warn, $"Total recovery records from DB: {recoveries.Count}, Total errors checked: {errorTable.Count}");

                // Lists loaded rows that no error in errorTable matched.
                foreach (var item in codeChecked.Where(p => !p.Value))
                    Logger.Log(Jaldetia.Common.Utilities.Logging.LogLevel.Info, $"{item.Key.Description} / {item.Key.Code} in ErrorRecoveries table was not checked");
            }

            return returnCode;
        }

        /// <summary>
        /// Returns the sequence name stored for the error code in the column that matches the
        /// state. Returns null when there is no row, when the state is None, or when the state has
        /// no case here. A filled column returns its stored text, including "Not Relevant" where
        /// SetErrorRecovery used that default.
        /// </summary>
        public string GetRecoverySequence(long errorCode, ApplicationState state)
        {
            ErrorInStateRecovery errorRecovery = GetErrorRecovery(errorCode);
            // GetErrorRecovery has no priority filter, so rows that IsErrorRecoveryTableValid
            // skips can still be read here.
            if (errorRecovery == null) return null;

            switch (state)
            {
                case ApplicationState.PowerUp: return errorRecovery.PowerUp; 
                case ApplicationState.Idle: return errorRecovery.Idle;       
                case ApplicationState.Maintenance: return errorRecovery.Maintenance; 
                case ApplicationState.PrePrint: return errorRecovery.PrePrint; 
                case ApplicationState.Printing: return errorRecovery.Printing; 
                case ApplicationState.InJobMaintenance: return errorRecovery.InJobMaintenance; 
                case ApplicationState.Pausing: return errorRecovery.Pausing; 
                case ApplicationState.Paused: return errorRecovery.Paused; 
                case ApplicationState.Resuming: return errorRecovery.Resuming; 
                case ApplicationState.PostPrint: return errorRecovery.PostPrint; 
                case ApplicationState.FirmwareUpdate: return errorRecovery.FirmwareUpdate; 
                case ApplicationState.Shutdown: return errorRecovery.Shutdown; 
                case ApplicationState.Alert: return errorRecovery.Alert; 
                case ApplicationState.Error: return errorRecovery.Error;
                case ApplicationState.ErrorHandler: return errorRecovery.ErrorHandler;
                case ApplicationState.Transitioning: return errorRecovery.Transitioning;
                case ApplicationState.PrepareForReady: return errorRecovery.PrepareForReady;
                case ApplicationState.ReadyToPrint: return errorRecovery.ReadyToPrint;
                case ApplicationState.Service: return errorRecovery.Service;
                // None has no column, so it returns null without logging.
                case ApplicationState.None: break;
                // Reached only by a state value with no case above. It logs the same message as
                // the field check in IsErrorRecoveryTableValid.
                default:
                    Logger.Log(Jaldetia.Common.Utilities.Logging.LogLevel.Error, $"ApplicationState {state} is missing on ErrorRecoveries table");
                    break;
            }

            return null;
        }

        /// <summary>
        /// Stores one state's sequence name for an existing error row. Null or empty sequences and
        /// unknown codes return ParameterNotCorrect without saving. The name is not checked against
        /// any list of recovery names.
        /// </summary>
        public ResponseCode SetRecoverySequence(long errorCode, ApplicationState state, string sequence)
        {
            // Rejecting empty input here keeps this method from writing the blank values that
            // IsErrorRecoveryTableValid counts as needing initialization.
            if (String.IsNullOrEmpty(sequence)) return ResponseCode.ParameterNotCorrect;
            try
            {
                lock (DbReadWriteLock)
                {
                    using (ParameterDbContext parameterDbContext = new ParameterDbContext())
                    {
                        // This returns from inside the using and lock blocks, so the context is
                        // disposed and the lock released before ParameterNotCorrect reaches the
                        // caller.
                        ErrorInStateRecovery errorRecovery = parameterDbContext.ErrorInStateRecoveries.FirstOrDefault(i => i.Code == errorCode);
                        if (errorRecovery == null)
                            return ResponseCode.ParameterNotCorrect;

                        switch (state)
                        {
                            case ApplicationState.PowerUp: errorRecovery.PowerUp = sequence; break;
                            case ApplicationState.Idle: errorRecovery.Idle = sequence; break;
                            case ApplicationState.Maintenance: errorRecovery.Maintenance = sequence; break;
                            case ApplicationState.PrePrint: errorRecovery.PrePrint = sequence; break;
                            case ApplicationState.Printing: errorRecovery.Printing = sequence; break;
                            case ApplicationState.InJobMaintenance: errorRecovery.InJobMaintenance = sequence; break;
                            case ApplicationState.Pausing: errorRecovery.Pausing = sequence; break;
                            case ApplicationState.Paused: errorRecovery.Paused = sequence; break;
                            case ApplicationState.Resuming: errorRecovery.Resuming = sequence; break;
                            case ApplicationState.PostPrint: errorRecovery.PostPrint = sequence; break;
                            case ApplicationState.FirmwareUpdate: errorRecovery.FirmwareUpdate = sequence; break;
                            case ApplicationState.Shutdown: errorRecovery.Shutdown = sequence; break;
                            case ApplicationState.Alert: errorRecovery.Alert = sequence; break;
                            case ApplicationState.Error: errorRecovery.Error = sequence; break;
                            case ApplicationState.ErrorHandler: errorRecovery.ErrorHandler = sequence; break;
                            case ApplicationState.Transitioning: errorRecovery.Transitioning = sequence; break;
                            case ApplicationState.PrepareForReady: errorRecovery.PrepareForReady = sequence; break;
                            case ApplicationState.ReadyToPrint: errorRecovery.ReadyToPrint = sequence; break;
                            case ApplicationState.Service: errorRecovery.Service = sequence; break;
                            // For None or an unlisted state, no column changes, but the row is
                            // still marked modified and saved, and the method reports Success.
                            case ApplicationState.None: break;
                            default:
                                Logger.Log(Jaldetia.Common.Utilities.Logging.LogLevel.Error, $"ApplicationState {state} is missing on ErrorRecoveries table");
                                break;
                        }
                        // Marking the whole entry Modified makes the update write every column,
                        // not just the one that was assigned.
                        parameterDbContext.Entry(errorRecovery).State = Microsoft.EntityFrameworkCore.EntityState.Modified;
                        SaveChanges(parameterDbContext);
                    }
                }
            }
            catch (Exception e)
            {
                HandleDatabaseException(e);
            }

            // Success is also returned after HandleDatabaseException handles a failed save, if
            // that handler returns.
            return ResponseCode.Success;
        }

        /// <summary>
        /// Upserts a full error-recovery row keyed by Code. Null fields in the input are replaced
        /// with defaults: "Not Relevant" for Alert, Error, ErrorHandler, Shutdown, Service and
        /// Transitioning, and "" for everything else. A null argument returns ParameterIsNull.
        /// </summary>
        public ResponseCode SetErrorRecovery(ErrorInStateRecovery er)
        {
            if (er == null) return ResponseCode.ParameterIsNull;
            try
            {
                lock (DbReadWriteLock)
                {
                    using (ParameterDbContext parameterDbContext = new ParameterDbContext())
                    {
                        // Only the first row with this code is updated. Other rows sharing the
                        // code are left as they are.
                        ErrorInStateRecovery recovery = parameterDbContext.ErrorInStateRecoveries.FirstOrDefault(i => i.Code == er.Code);
                        if (recovery == null)
                        {
                            // Columns defaulted to "" count as blank in IsErrorRecoveryTableValid.
                            // "Not Relevant" passes the blank check but is reported as unknown
                            // unless recoveryNames contains it.
                            recovery = new ErrorInStateRecovery()
                            {
                                Description = er.Description ?? "",
                                Code = er.Code,
                                Priority = er.Priority ?? "",
                                PowerUp = er.PowerUp ?? "",
                                Alert = er.Alert ?? "Not Relevant",
                                Error = er.Error ?? "Not Relevant",
                                ErrorHandler = er.ErrorHandler ?? "Not Relevant",
                                FirmwareUpdate = er.FirmwareUpdate ?? "",
                                Idle = er.Idle ?? "",
                                InJobMaintenance = er.InJobMaintenance ?? "",
                                Maintenance = er.Maintenance ?? "",
                                Paused = er.Paused ?? "",
                                Pausing = er.Pausing ?? "",
                                PrePrint = er.PrePrint ?? "",
                                Printing = er.Printing ?? "",
                                PostPrint = er.PostPrint ?? "",
                                PrepareForReady = er.PrepareForReady ?? "",
                                ReadyToPrint = er.ReadyToPrint ?? "",
                                Resuming = er.Resuming ?? "",
                                Shutdown = er.Shutdown ?? "Not Relevant",
                                Service = er.Service ?? "Not Relevant",
                                Source = er.Source ?? "",
                                Transitioning = er.Transitioning ?? "Not Relevant",
                            };
                            // The insert is saved at once so the lookup below can query for the
                            // new row.
                            parameterDbContext.ErrorInStateRecoveries.Add(recovery);
                            SaveChanges(parameterDbContext);
                            // Reads the row back by code after saving, and returns
                            // ParameterNotCorrect if it cannot be found.
                            var errorRecoveries =
                                parameterDbContext.ErrorInStateRecoveries.FirstOrDefault(i => i.Code == er.Code);
                            if (errorRecoveries == null)
                                return ResponseCode.ParameterNotCorrect;

                        }
                        else
                        {
                            // Every column is overwritten, so a null field in the input resets an
                            // existing value to its default instead of keeping it. Code is
                            // assigned the value the row was just found by.
                            recovery.Description = er.Description ?? "";
                            recovery.Code = er.Code;
                            recovery.Priority = er.Priority ?? "";
                            recovery.PowerUp = er.PowerUp ?? "";
                            recovery.Alert = er.Alert ?? "Not Relevant";
                            recovery.Error = er.Error ?? "Not Relevant";
                            recovery.ErrorHandler = er.ErrorHandler ?? "Not Relevant";
                            recovery.FirmwareUpdate = er.FirmwareUpdate ?? "";
                            recovery.Idle = er.Idle ?? "";
                            recovery.InJobMaintenance = er.InJobMaintenance ?? "";
                            recovery.Maintenance = er.Maintenance ?? "";
                            recovery.Paused = er.Paused ?? "";
                            recovery.Pausing = er.Pausing ?? "";
                            recovery.PrePrint = er.PrePrint ?? "";
                            recovery.Printing = er.Printing ?? "";
                            recovery.PostPrint = er.PostPrint ?? "";
                            recovery.PrepareForReady = er.PrepareForReady ?? "";
                            recovery.ReadyToPrint = er.ReadyToPrint ?? "";
                            recovery.Resuming = er.Resuming ?? "";
                            recovery.Shutdown = er.Shutdown ?? "Not Relevant";
                            recovery.Source = er.Source ?? "";
                            recovery.Transitioning = er.Transitioning ?? "Not Relevant";
                            recovery.Service = er.Service ?? "Not Relevant";

                            // As in SetRecoverySequence, the whole row is marked Modified so all
                            // columns are written.
                            parameterDbContext.Entry(recovery).State = Microsoft.EntityFrameworkCore.EntityState.Modified;
                            SaveChanges(parameterDbContext);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                HandleDatabaseException(e);
            }

            // Both the insert and the update paths reach here, as does any failure that
            // HandleDatabaseException handles and returns from.
            return ResponseCode.Success;
        }
        #endregion
    }
}
