/*
 * Reads waveform and calibration records, maps domination rules between their stored names and
 * ids, keeps the R-axis and Z-axis position compensation tables as serialized strings in one
 * shared row, and stores, queries, updates and deletes maintenance records. Each query here opens
 * its own ParameterDbContext inside a lock on DbReadWriteLock, so entities leave the method
 * detached and only their copied values are used afterwards. Exceptions are passed to
 * HandleDatabaseException and not rethrown, so callers see null, -1, an empty string or an error
 * code instead. Creating, updating or closing a maintenance record raises MaintenanceDataUpdate
 * after the lock is released.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;

using Common.DataAccess.Entities;
using Common.DataAccess.Interfaces;
using Common.GlobalContext;
using Common.Services;
using Common.Services.Interfaces;
using Common.Services.Models;

using Microsoft.EntityFrameworkCore;


using Jaldetia.Common.Utilities.Events;
using Jaldetia.Common.Utilities.Logging;

namespace Common.DataAccess.Repositories
{
    public partial class ParameterRepository : RepositoryBase, IParameterRepository, IValueRepository, IDisposable, IParameterDomination, IParameterDominationAccess, IPositionCompensation, IMaintenanceDataRepository
    {
        #region overrides

        /// <summary>
        /// Gets the immutable waveform data
        /// If there is a calibration record attached to the waveform, that it too will be returned as immutable
        /// </summary>
        /// <param name="waveformId">The unique ID for this waveform</param>
        /// <param name="bypassCache">Ignore the cached record (CalibrationCache vs. Calibration)</param>
        /// <returns>Immutable form of WaveformData (or null if it doesn't exist)</returns>
        private IWaveformData GetWaveform(int waveformId, bool bypassCache = false)
        {
            // Stays null when the waveform row is missing, when its calibration cannot be loaded,
            // or when the query throws.
            WaveformData waveformData = null;

            try
            {
                Waveform waveform;

                // The lock covers only the waveform read; GetCalibration takes the lock again on
                // its own, so the two reads are separate lock holds and the rows could change
                // between them.
                lock (DbReadWriteLock)
                {
                    using (var db = new ParameterDbContext())
                    {
                        // Only scalar properties of this entity are read after the context is
                        // disposed, so no lazy navigation is needed.
                        waveform = db.Waveforms.FirstOrDefault(i => i.Id == waveformId);
                    }
                }

                if (waveform != null)
                {
                    // bypassCache is passed through so the calibration is read from the same
                    // choice of table (cached or not) that the caller asked for.
                    var calibData = GetCalibration(waveform.CalibrationId, bypassCache);

                    // A waveform whose calibration is missing yields null for the whole waveform,
                    // so a caller cannot tell a missing waveform from a missing calibration.
                    if (calibData == null)
                    {
                        return null;
                    }

                    // Timing fields are copied unchanged, keeping the units carried by their
                    // names; the calibration is attached as the immutable form built by
                    // GetCalibration.
                    waveformData = new WaveformData
                    {
                        Name = waveform.Name,
                        Delay1TenNs = waveform.Delay1TenNs,
                        Dwell1TenNs = waveform.Dwell1TenNs,
                        Fall1TenNs = waveform.Fall1TenNs,
                        Hin2TenNs = waveform.Hin2TenNs,
                        Min2TenNs = waveform.Min2TenNs,
                        NumPulses = waveform.NumPulses,
                        StatesDelayTenNs = waveform.StatesDelayTenNs,
                        Width2TenNs = waveform.Width2TenNs,
                        DropWeight = waveform.DropWeight,
                        CalibrationData = calibData
                    };
                }
            }
            catch (Exception er)
            {
                // After handling, the method falls through and returns whatever was built, which
                // is null if the exception came before the object was created.
                HandleDatabaseException(er);
            }

            return waveformData;
        }

        /// <summary>
        /// Gets the immutable calibration data
        /// </summary>
        /// <param name="calibrationId">The unique ID for this calibration</param>
        /// <param name="bypassCache">Ignore the cached record (CalibrationCache vs. Calibration)</param>
        /// <returns>Immutable form of CalibrationData (or null if it doesn't exist)</returns>
        private ICalibrationData GetCalibration(int calibrationId, bool bypassCache = false)
        {
            // Remains null when no calibration row matches or the database throws.
            CalibrationData calibration = null;

            // The Vpp limits are fetched before taking the lock; if a parameter is missing or is
            // not an IFloatParameter, the "as" cast gives null and the limit later becomes 0.
            var vppMin = GetParameter(ParameterIDs.PRINTHEAD_VPP_MIN, bypassCache) as IFloatParameter;
            var vppMax = GetParameter(ParameterIDs.PRINTHEAD_VPP_MAX, bypassCache) as IFloatParameter;

            try
            {
                lock (DbReadWriteLock)
                {
                    using (var db = new ParameterDbContext())
                    {
                        // The cache check for this calibration id runs before either table is
                        // read, even when bypassCache is true and the cache table is not used.
                        ValidCache(db, GenerateCacheQuery(CacheTable.Calibrations, new[] { CacheColumn.Id }, new[] { calibrationId.ToString() }), false, false);
                        // bypassCache true reads the Calibrations table and false reads
                        // CalibrationsCache; the cast gives both branches of the conditional the
                        // common CalibrationBase type.
                        var calibrationBase = bypassCache ? (CalibrationBase)db.Calibrations.FirstOrDefault(i => i.Id == calibrationId) : db.CalibrationsCache.FirstOrDefault(i => i.Id == calibrationId);
                        if (calibrationBase != null)
                        {
                            // The per-channel arrays are sized by the configured channel count,
                            // and the loop below fills only indexes below that count.
                            calibration = new CalibrationData(MachineConfiguration.NumberOfChannels)
                            {
                                Name = calibrationBase.Name,
                                MinPrintHeadVppValue = vppMin?.Value ?? 0,
                                MaxPrintHeadVppValue = vppMax?.Value ?? 0
                            };
                            // The switch maps each loop index to its own pair of database columns;
                            // only channels 0 to 5 have columns, so any index of 6 or more matches
                            // no case and keeps whatever value the constructor gave it.
                            for (var channel = 0; channel < MachineConfiguration.NumberOfChannels; channel++)
                            {
                                switch (channel)
                                {
                                    case 0:
                                        {
                                            calibration.PrintHeadVppArr[0] = calibrationBase.PrintheadVppCh0;
                                            calibration.PrintheadDropWeightArr[0] = calibrationBase.PrintheadDropWeightCh0;
                                            break;
                                        }
                                    case 1:
                                        {
                                            calibration.PrintHeadVppArr[1] = calibrationBase.PrintheadVppCh1;
                                            calibration.PrintheadDropWeightArr[1] = calibrationBase.PrintheadDropWeightCh1;
                                            break;
                                        }
                                    case 2:
                                        {
                                            calibration.PrintHeadVppArr[2] = calibrationBase.PrintheadVppCh2;
                                            calibration.PrintheadDropWeightArr[2] = calibrationBase.PrintheadDropWeightCh2;
                                            break;
                                        }
                                    case 3:
                                        {
                                            calibration.PrintHeadVppArr[3] = calibrationBase.PrintheadVppCh3;
                                            calibration.PrintheadDropWeightArr[3] = calibrationBase.PrintheadDropWeightCh3;
                                            break;
                                        }
                                    case 4:
                                        {
                                            calibration.PrintHeadVppArr[4] = calibrationBase.PrintheadVppCh4;
                                            calibration.PrintheadDropWeightArr[4] = calibrationBase.PrintheadDropWeightCh4;
                                            break;
                                        }
                                    case 5:
                                        {
                                            calibration.PrintHeadVppArr[5] = calibrationBase.PrintheadVppCh5;
                                            calibration.PrintheadDropWeightArr[5] = calibrationBase.PrintheadDropWeightCh5;
                                            break;
                                        }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception er)
            {
                // A throw after the object was created still returns that partly filled
                // calibration, because the variable is not reset here.
                HandleDatabaseException(er);
            }

            return calibration;
        }

        /// <summary>
        /// Gets the domination rule for a given rule ID
        /// </summary>
        /// <param name="ruleId">The rule ID</param>
        /// <returns>Nothing, Rise or Fall if successful, Error if rule doesn't exist in the database</returns>
        private DominationRule GetRule(int ruleId)
        {
            // Error is the result when no row has this id or the query throws.
            DominationRule rule = DominationRule.Error;

            try
            {
                Rule dbRule;

                lock (DbReadWriteLock)
                {
                    using (var db = new ParameterDbContext())
                    {
                        dbRule = db.Rules.FirstOrDefault(i => i.Id == ruleId);
                        if (dbRule != null)
                        {
                            // The return value of TryParse is ignored; on a name that is not a
                            // DominationRule member, TryParse writes default(DominationRule) into
                            // rule, which replaces the Error preset with the enum's zero value.
                            Enum.TryParse(dbRule.Name, out rule);
                        }
                    }
                }
            }
            catch (Exception er)
            {
                HandleDatabaseException(er);
            }

            return rule;
        }

        /// <summary>
        /// Gets the rule ID for a given rule
        /// </summary>
        /// <param name="rule">The rule</param>
        /// <returns>The rule ID, or -1 if the rule doesn't exist in the database</returns>
        private int GetRuleId(DominationRule rule)
        {
            // -1 is returned when no row has the rule's name or the query throws.
            var id = -1;
            try
            {
                Rule dbRule;

                lock (DbReadWriteLock)
                {
                    using (var db = new ParameterDbContext())
                    {
                        // The enum member's name is compared exactly with the stored Name column;
                        // if several rows share the name, FirstOrDefault takes one of them.
                        dbRule = db.Rules.FirstOrDefault(i => i.Name == rule.ToString());
                        if (dbRule != null)
                            id = (int)dbRule.Id;
                    }
                }
            }
            catch (Exception er)
            {
                HandleDatabaseException(er);
            }

            return id;
        }

        #endregion overrides

        #region private 
        /// <summary>
        /// Clear out the ModeMaterialFile cache
        /// </summary>
        private void ClearModeMaterialCache()
        {
            // Takes _modeMaterialCacheLock rather than DbReadWriteLock, so clearing the
            // mode/material cache does not wait on database work.
            lock (_modeMaterialCacheLock)
            {
                Logger.Log(LogLevel.INFO, $"Clearing ModeMaterialCache.");
                _modeMaterialCache = null;
            }
        }
        #endregion private

        #region IPositionCompensation
        /// <summary>
        /// Gets the R-axis compensation tables
        /// </summary>
        /// <returns>Serialized tables</returns>
        public string GetRAxisTables()
        {
            // An empty string is returned for no row, a null RAxis column, or a database
            // exception, so the three cases look the same to the caller.
            var tables = string.Empty;
            try
            {
                lock (DbReadWriteLock)
                {
                    using (var db = new ParameterDbContext())
                    {
                        // Only the first PositionCompensations row is used; the R-axis and Z-axis
                        // tables are two columns of that same row.
                        var table = db.PositionCompensations.FirstOrDefault();
                        if (table != null)
                        {
                            tables = table.RAxis ?? string.Empty;
                        }
                    }
                }
            }
            catch (Exception er)
            {
                HandleDatabaseException(er);
            }

            return tables;
        }

        /// <summary>
        /// Sets the R-axis compensation tables
        /// </summary>
        /// <param name="json">Serialized tables</param>
        /// <returns>Success or Error</returns>
        public ResponseCode SetRAxisTables(string json)
        {
            // Starts as a database error so an early throw reports Error_DatabaseError.
            ResponseCode responseCode = ResponseCode.Error_DatabaseError;
            try
            {
                lock (DbReadWriteLock)
                {
                    using (var db = new ParameterDbContext())
                    {
                        var table = db.PositionCompensations.FirstOrDefault();
                        // With no row yet, a new row is inserted holding only RAxis, leaving ZAxis
                        // unset until SetZAxisTables writes it.
                        if (table == null)
                        {
                            var positionCompensation = new PositionCompensation { RAxis = json};
                            db.PositionCompensations.Add(positionCompensation);
                            SaveChanges(db);

                            // verify save completed
                            var confirmTable = db.PositionCompensations.FirstOrDefault();
                            // The read-back runs in the same context that added the row;
                            // Error_FailedToSetParameter is reported when RAxis reads back null,
                            // which includes a call with a null json.
                            if (confirmTable?.RAxis == null)
                            {
                                responseCode = ResponseCode.Error_FailedToSetParameter;
                            }
                            else
                            {
                                responseCode = ResponseCode.Success;
                            }
                        }
                        else
                        {
                            // With a row present, only RAxis is overwritten and ZAxis keeps its
                            // stored value; Success is set without a read-back once SaveChanges
                            // returns.
                            table.RAxis = json;
                            // Marking the whole entity Modified makes the update write every
                            // column of the row, not only RAxis.
                            db.Entry(table).State = EntityState.Modified;
                            SaveChanges(db);

                            responseCode = ResponseCode.Success;
                        }
                    }
                }
            }
            catch (Exception er)
            {
                HandleDatabaseException(er);
                // Set again here so a throw from any step reports a database error whatever
                // responseCode held before.
                responseCode = ResponseCode.Error_DatabaseError;
            }

            return responseCode;
        }

        /// <summary>
        /// Gets the Z-axis compensation tables
        /// </summary>
        /// <returns>Serialized tables</returns>
        public string GetZAxisTables()
        {
            // Mirrors GetRAxisTables for the ZAxis column of the same row, returning an empty
            // string when there is no row, no value or an error.
            var tables = string.Empty;
            try
            {
                lock (DbReadWriteLock)
                {
                    using (var db = new ParameterDbContext())
                    {
                        var table = db.PositionCompensations.FirstOrDefault();
                        if (table != null)
                        {
                            tables = table.ZAxis ?? string.Empty;
                        }
                    }
                }
            }
            catch (Exception er)
            {
                HandleDatabaseException(er);
            }

            return tables;
        }

        /// <summary>
        /// Sets the Z-axis compensation tables
        /// </summary>
        /// <param name="json">Serialized tables</param>
        /// <returns>Success or Error</returns>
        public ResponseCode SetZAxisTables(string json)
        {
            // Starts as a database error so an early throw reports Error_DatabaseError.
            ResponseCode responseCode = ResponseCode.Error_DatabaseError;
            try
            {
                lock (DbReadWriteLock)
                {
                    using (var db = new ParameterDbContext())
                    {
                        var table = db.PositionCompensations.FirstOrDefault();
                        // With no row yet, a new row is inserted holding only ZAxis, leaving RAxis
                        // unset until SetRAxisTables writes it.
                        if (table == null)
                        {
                            var positionCompensation = new PositionCompensation { ZAxis = json};
                            db.PositionCompensations.Add(positionCompensation);
                            SaveChanges(db);

                            // verify save completed
                            var confirmTable = db.PositionCompensations.FirstOrDefault();
                            // As on the R-axis path, a null ZAxis on read-back, including a null
                            // json, reports Error_FailedToSetParameter.
                            if (confirmTable?.ZAxis == null)
                            {
                                responseCode = ResponseCode.Error_FailedToSetParameter;
                            }
                            else
                            {
                                responseCode = ResponseCode.Success;
                            }
                        }
                        else
                        {
                            // With a row present, only ZAxis is overwritten and RAxis keeps its
                            // stored value; Success follows once SaveChanges returns.
                            table.ZAxis = json;
                            db.Entry(table).State = EntityState.Modified;
                            SaveChanges(db);

                            responseCode = ResponseCode.Success;
                        }
                    }
                }
            }
            catch (Exception er)
            {
                HandleDatabaseException(er);
                // Set again so any throw reports a database error.
                responseCode = ResponseCode.Error_DatabaseError;
            }

            return responseCode;
        }

        /// <summary>
        /// Clear the position compensation tables
        /// </summary>
        /// <returns>Success or Error</returns>
        public ResponseCode ClearPositionCompensation()
        {
            ResponseCode responseCode = ResponseCode.Error_DatabaseError;
            try
            {
                lock (DbReadWriteLock)
                {
                    using (var db = new ParameterDbContext())
                    {
                        // Raw SQL removes every row, clearing the R-axis and Z-axis tables
                        // together without change tracking; the affected-row count is ignored, so
                        // an already empty table still reports Success.
                        db.Database.ExecuteSqlRaw($"delete from PositionCompensations");
                        responseCode = ResponseCode.Success;
                    }
                }
            }
            catch (Exception er)
            {
                HandleDatabaseException(er);
            }

            return responseCode;
        }
        #endregion IPositionCompensation

        #region IMaintenanceDataRepository
        /// <summary>
        /// An event to handle Maintenance Data Updating
        /// </summary>
        public event EventHandler<MaintenanceDataEventArgs> MaintenanceDataUpdate;

        /// <summary>
        /// Returns the record with the highest Id, or null when the table is empty or the query
        /// throws.
        /// </summary>
        public IMaintenanceData GetMaintenanceData()
        {
            MaintenanceDataEntity dbData = null;

            try
            {
                lock (DbReadWriteLock)
                {
                    using (var db = new ParameterDbContext())
                    {
                        // Ordered by Id, so "last" is the most recently inserted record.
                        dbData = db.MaintenanceDataEntities.OrderByDescending(x => x.Id).FirstOrDefault();
                    }
                }
            }
            catch (Exception er)
            {
                HandleDatabaseException(er);
            }

            IMaintenanceData data = null;

            if (dbData != null)
            {
                // CreateRecord runs after the lock is released and the context disposed, working
                // on the detached entity's copied values.
                data = CreateRecord(dbData);
            }

            return data;
        }

        /// <summary>
        /// Looks up a single record by its Id; null when no row matches or the query throws.
        /// </summary>
        public IMaintenanceData GetMaintenanceData(long id)
        {
            MaintenanceDataEntity dbData = null;
            IMaintenanceData data = null;
            try
            {
                lock (DbReadWriteLock)
                {
                    using (var db = new ParameterDbContext())
                    {
                        dbData = db.MaintenanceDataEntities.FirstOrDefault(i => i.Id == id);
                    }
                }
            }
            catch (Exception er)
            {
                HandleDatabaseException(er);
            }

            if (dbData != null)
            {
                data = CreateRecord(dbData);
            }

            return data;
        }

        /// <summary>
        /// Returns the newest record, by highest Id, with both the given alert code and status, or
        /// null when none match.
        /// </summary>
        public IMaintenanceData GetMaintenanceData(uint alert, MaintenanceDbStatus status)
        {
            IMaintenanceData data = null;

            try
            {
                lock (DbReadWriteLock)
                {
                    using (var db = new ParameterDbContext())
                    {
                        // Status is stored as an int, so the enum is cast for the comparison; the
                        // filter, ordering and single-row pick all run in one query.
                        var dbData = db.MaintenanceDataEntities.Where(x => x.Alert == alert && x.Status == (int)status).OrderByDescending(x => x.Id).FirstOrDefault();

                        if (dbData != null)
                        {
                            data = CreateRecord(dbData);
                        }
                    }
                }
            }
            catch (Exception er)
            {
                HandleDatabaseException(er);
            }

            return data;
        }

        /// <summary>
        /// Returns the newest record for the action; MaintenanceDbStatus.NoAction means "any
        /// status" here, not a status to match.
        /// </summary>
        public IMaintenanceData GetLastMaintenanceData(MaintenanceDbAction action, MaintenanceDbStatus status)
        {
            IMaintenanceData data = null;

            try
            {
                lock (DbReadWriteLock)
                {
                    using (var db = new ParameterDbContext())
                    {
                        var queryable = db.MaintenanceDataEntities.Where(x => x.Action == (int)action);

                        // The status filter is added only for a real status, so NoAction leaves
                        // the query filtered by action alone.
                        if (status != MaintenanceDbStatus.NoAction)
                        {
                            queryable = queryable.Where(x => x.Status == (int)status);
                        }

                        // Highest Id first, so FirstOrDefault picks the most recently inserted
                        // matching row.
                        var dbData = queryable.OrderByDescending(x => x.Id).FirstOrDefault();

                        if (dbData != null)
                        {
                            data = CreateRecord(dbData);
                        }
                    }
                }
            }
            catch (Exception er)
            {
                HandleDatabaseException(er);
            }

            return data;
        }

        /// <summary>
        /// Passing NoAction turns the status filter off, giving the newest record for the action
        /// whatever its status.
        /// </summary>
        public IMaintenanceData GetLastMaintenanceData(MaintenanceDbAction action)
        {
            return GetLastMaintenanceData(action, MaintenanceDbStatus.NoAction);
        }

        /// <summary>
        /// Both ends of the range are inclusive and the match is on EndDateTime only; the result is
        /// an array that is empty, never null, when nothing matches or the query fails.
        /// </summary>
        public IMaintenanceData[] GetMaintenanceData(DateTime start, DateTime end)
       {
            var dataItems = new List<IMaintenanceData>();

            try
            {
                lock (DbReadWriteLock)
                {
                    using (var db = new ParameterDbContext())
                    {
                        // No ordering is applied, so the order of the returned records is the
                        // order the database gives.
                        var dbList = db.MaintenanceDataEntities.Where(x => x.EndDateTime >= start && x.EndDateTime <= end).ToList();
                        foreach (var dbData in dbList)
                        {
                            // Mapping runs inside the try, so a throw from CreateRecord midway
                            // returns the records mapped up to that point.
                            var data = CreateRecord(dbData);
                            dataItems.Add(data);
                        }
                    }
                }
            }
            catch (Exception er)
            {
                HandleDatabaseException(er);
            }

            return dataItems.ToArray();
        }

        /// <summary>
        /// Unlike the date-range overload, this returns null rather than an empty list when nothing
        /// matches or the query throws.
        /// </summary>
        public IList<IMaintenanceData> GetMaintenanceData(MaintenanceDbAction searchAction, MaintenanceDbStatus searchStatus)
        {
            IList<IMaintenanceData> dataItems = null;
            IList<MaintenanceDataEntity> dbList = null;
            try
            {
                lock (DbReadWriteLock)
                {
                    using (var db = new ParameterDbContext())
                    {
                        // NoAction acts as a wildcard, so only the action filter applies; any
                        // other status narrows the list to rows with that status.
                        if (searchStatus == MaintenanceDbStatus.NoAction)
                            dbList = db.MaintenanceDataEntities.Where(i => i.Action == (int)searchAction).ToList();
                        else
                            dbList = db.MaintenanceDataEntities.Where(i => i.Action == (int)searchAction && i.Status == (int)searchStatus).ToList();
                    }
                }
            }
            catch (Exception er)
            {
                HandleDatabaseException(er);
            }

            // The list is built only when rows came back, keeping null as the result for no
            // matches.
            if (dbList != null && dbList.Any())
            {
                dataItems = new List<IMaintenanceData>();
                foreach (var db in dbList)
                {
                    var data = CreateRecord(db);
                    dataItems.Add(data);
                }
            }

            return dataItems;
        }

        /// <summary>
        /// Same as the action/status overload with the alert code added to both query branches;
        /// null when nothing matches.
        /// </summary>
        public IList<IMaintenanceData> GetMaintenanceData(MaintenanceDbAction searchAction, MaintenanceDbStatus searchStatus, uint alertCode)
        {
            IList<IMaintenanceData> dataItems = null;
            IList<MaintenanceDataEntity> dbList = null;
            try
            {
                lock (DbReadWriteLock)
                {
                    using (var db = new ParameterDbContext())
                    {
                        // NoAction again skips the status filter; action and alert code are
                        // compared in both branches.
                        if (searchStatus == MaintenanceDbStatus.NoAction)
                            dbList = db.MaintenanceDataEntities.Where(i => i.Action == (int)searchAction && i.Alert == alertCode).ToList();
                        else
                            dbList = db.MaintenanceDataEntities.Where(i => i.Action == (int)searchAction && i.Status == (int)searchStatus && i.Alert == alertCode).ToList();
                    }
                }
            }
            catch (Exception er)
            {
                HandleDatabaseException(er);
            }

            if (dbList != null && dbList.Any())
            {
                dataItems = new List<IMaintenanceData>();
                foreach (var db in dbList)
                {
                    var data = CreateRecord(db);
                    dataItems.Add(data);
                }
            }

            return dataItems;
        }

        /// <summary>
        /// Inserts a new record and returns its database Id, or -1 when maintenanceData is null or
        /// the insert throws.
        /// </summary>
        public long SaveMaintenanceData(IMaintenanceData maintenanceData)
        {
            MaintenanceDataEntity newData = null;

            var id = (long)-1;
            try
            {
                lock (DbReadWriteLock)
                {
                    using (var db = new ParameterDbContext())
                    {
                        if (maintenanceData != null)
                        {
                            // EndDateTime is set from StartDateTime on insert, so a new record
                            // starts with both times equal until UpdateMaintenanceData or
                            // CloseRecord stamps the end.
                            newData = new MaintenanceDataEntity
                            {
                                Action = (int)maintenanceData.Action,
                                StartDateTime = maintenanceData.StartDateTime,
                                EndDateTime = maintenanceData.StartDateTime,
                                Status = (int)maintenanceData.Status,
                                Alert = maintenanceData.Alert,
                                JsonType = maintenanceData.JsonType,
                                JsonData = maintenanceData.JsonData
                            };

                            db.MaintenanceDataEntities.Add(newData);
                            SaveChanges(db);
                            // The Id the database generated is written back into the caller's
                            // object, which lets a later UpdateMaintenanceData find this row.
                            maintenanceData.Id = newData.Id;
                        }
                    }
                }
            }
            catch (Exception er)
            {
                HandleDatabaseException(er);
            }

            // Raised after the lock is released and whether or not the insert succeeded, carrying
            // the caller's object, which is null when null was passed in.
            MaintenanceDataUpdate.RaiseEvent(this, new MaintenanceDataEventArgs(maintenanceData));

            // newData is set before SaveChanges runs, so if SaveChanges throws, its Id is still
            // returned here, and that is not an Id the database assigned.
            if (newData != null)
                id = newData.Id;

            return id;
        }

        /// <summary>
        /// Finds the row by the caller's Id and overwrites its end time, status and JSON fields;
        /// Action, Alert and StartDateTime are left as stored.
        /// </summary>
        public void UpdateMaintenanceData(IMaintenanceData maintenanceData)
        {
            IMaintenanceData data = null;

            try
            {
                lock (DbReadWriteLock)
                {
                    using (var db = new ParameterDbContext())
                    {
                        if (maintenanceData != null)
                        {
                            var dbData = db.MaintenanceDataEntities.FirstOrDefault(i => i.Id == maintenanceData.Id);
                            if (dbData != null)
                            {
                                // The end time is the local clock at update time, not a value from
                                // the caller.
                                dbData.EndDateTime = DateTime.Now;
                                dbData.Status = (int)maintenanceData.Status;
                                dbData.JsonType = maintenanceData.JsonType;
                                dbData.JsonData = maintenanceData.JsonData;

                                db.Entry(dbData).State = EntityState.Modified;
                                SaveChanges(db);

                                // The event gets a fresh copy built from the saved entity, not the
                                // caller's object.
                                data = CreateRecord(dbData);
                            }
                        }
                    }
                }
            }
            catch (Exception er)
            {
                HandleDatabaseException(er);
            }

            // Raised even when nothing was updated, in which case the event arguments carry null.
            MaintenanceDataUpdate.RaiseEvent(this, new MaintenanceDataEventArgs(data));
        }

        /// <summary>
        /// Closing a record stamps its end time and sets the given status, leaving its JSON data
        /// and other fields unchanged.
        /// </summary>
        public void CloseRecord(long id, MaintenanceDbStatus status)
        {
            IMaintenanceData data = null;


            try
            {
                lock (DbReadWriteLock)
                {
                    using (var db = new ParameterDbContext())
                    {
                        var dbData = db.MaintenanceDataEntities.FirstOrDefault(i => i.Id == id);
                        if (dbData != null)
                        {
                            // Uses the local clock, the same as UpdateMaintenanceData.
                            dbData.EndDateTime = DateTime.Now;
                            dbData.Status = (int)status;
                            db.Entry(dbData).State = EntityState.Modified;
                            SaveChanges(db);

                            data = CreateRecord(dbData);
                        }
                    }
                }
            }
            catch (Exception er)
            {
                HandleDatabaseException(er);
            }

            // Raised whether or not a row with this id existed; a missing id yields event
            // arguments holding null.
            MaintenanceDataUpdate.RaiseEvent(this, new MaintenanceDataEventArgs(data));
        }

        /// <summary>
        /// Clear the Maintenance data in the database
        /// </summary>
        /// <returns>Success or Error</returns>
        public ResponseCode ClearMaintenanceData()
        {
            ResponseCode responseCode = ResponseCode.Error_DatabaseError;
            try
            {
                lock (DbReadWriteLock)
                {
                    using (var db = new ParameterDbContext())
                    {
                        // Raw SQL removes every maintenance record without change tracking and
                        // raises no MaintenanceDataUpdate event; the row count is ignored, so an
                        // already empty table reports Success.
                        db.Database.ExecuteSqlRaw($"delete from MaintenanceDataEntities");
                        responseCode = ResponseCode.Success;
                    }
                }
            }
            catch (Exception er)
            {
                HandleDatabaseException(er);
            }

            return responseCode;
        }

        /// <summary>
        /// Removes one record by Id; a missing Id does nothing, and unlike save, update and close,
        /// no MaintenanceDataUpdate event is raised.
        /// </summary>
        public void DeleteMaintenanceData(long id)
        {
            try
            {
                lock (DbReadWriteLock)
                {
                    using (var db = new ParameterDbContext())
                    {
                        var dbData = db.MaintenanceDataEntities.FirstOrDefault(i => i.Id == id);
                        if (dbData != null)
                        {
                            // The entity is loaded first so the context can track and remove it
                            // through SaveChanges.
                            db.MaintenanceDataEntities.Remove(dbData);
                            SaveChanges(db);
                        }
                    }
                }
            }
            catch (Exception er)
            {
                HandleDatabaseException(er);
            }
        }
        #endregion IMaintenanceDataRepository
    }
}
