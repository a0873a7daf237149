/*
 * Inserts or updates material, waveform and calibration rows in the parameter database, and
 * deletes materials and waveforms by name. Each method opens its own ParameterDbContext while
 * holding DbReadWriteLock. The add/update methods read all rows matching the incoming names in one
 * query, overwrite or create each item, save once, and return row Ids in input order, or null once
 * HandleDatabaseException has handled a failure. AddUpdateWaveform first stores every waveform's
 * calibration through AddUpdateCalibration and links the returned Ids by position. Calibrations go
 * either to the Calibrations table or to CalibrationsCache, chosen by bypassCache, with ValidCache
 * called before reading and, when bypassing, after saving.
 */
using Common.DataAccess.Entities;
using Common.DataAccess.Interfaces;
using Common.Services.Interfaces;
using Microsoft.EntityFrameworkCore;
using Jaldetia.Common.Utilities.Logging;
using System;
using System.Collections.Generic;
using System.Linq;

using Common.Services;

namespace Common.DataAccess.Repositories
{
    public partial class ParameterRepository : RepositoryBase, IParameterRepository, IParameterDomination, IPositionCompensation, IMaintenanceDataRepository
    {
        /// <summary>
        /// Upserts materials keyed by UserFriendlyName, which is stored in the Name column. It
        /// returns one Id per input element in input order. It returns null on any exception,
        /// including a null array, because every step runs inside the try block.
        /// </summary>
        public int[] AddUpdateMaterial(Services.Interfaces.IMaterialData[] materialDataArray)
        {
            // Collects one entity per input element, whether it was created or updated, so the
            // returned Ids line up with materialDataArray by index.
            List<Material> returnList = new();

            try
            {
                // The same lock guards every read-modify-save in these methods, so two calls
                // cannot interleave their lookups and writes.
                lock (DbReadWriteLock)
                {
                    using (var dbContext = new ParameterDbContext())
                    {
                        // Fetches every possibly matching row in a single query instead of
                        // querying once per element. Later matching is done in memory against this
                        // list.
                        List<string> userFriendlyNamesList = materialDataArray.Select(material => material.UserFriendlyName).ToList();
                        var matchingMaterialsCandidates = dbContext.Materials.Where(row => userFriendlyNamesList.Contains(row.Name)).ToList();

                        foreach (var materialData in materialDataArray)
                        {
                            // A null result means no stored row and no earlier element of this
                            // batch has this name, so a new row is created.
                            Material matchingMaterial = matchingMaterialsCandidates.FirstOrDefault(i => i.Name == materialData.UserFriendlyName);
                            if (matchingMaterial == null)
                            {
                                // Every field from the input is copied. Id is not set here; it is
                                // read only after SaveChanges.
                                matchingMaterial = new Material()
                                {
                                    Name = materialData.UserFriendlyName,
                                    LicenseName = materialData.LicenseName,
                                    MaterialId = materialData.MaterialId,
                                    SupportGridPriority = materialData.SupportGridPriority,
                                    Family = materialData.Family,
                                    CureFactor = materialData.CureFactor,
                                    IsSupport = materialData.IsSupport,
                                    IsWssCarpet = materialData.IsWssCarpet,
                                    Density = materialData.Density,
                                    WetHowDensity = materialData.WetHowDensity,
                                    SchemaVersion = materialData.SchemaVersion,
                                    CartridgeLevelSenseMaterialSlope = materialData.CartridgeLevelSenseMaterialSlope,
                                    CartridgeLevelSenseMaterialOffset = materialData.CartridgeLevelSenseMaterialOffset,
                                    CartridgeEmptyThreshold = materialData.CartridgeEmptyThreshold,
                                    IsFlexMaterial = materialData.IsFlexMaterial,
                                    IsToughMaterial = materialData.IsToughMaterial,
                                    IsBioCompatible = materialData.IsBioCompatible,
                                    FilterCounterFactor = materialData.FilterCounterFactor,
                                    VppOffset = materialData.VppOffset,
                                    GelMatrixMRWMixRank = materialData.GelMatrixMRWMixRank,
                                    UsageGroup = materialData.UsageGroup,
                                    PartialMrwWeightGrIfHowNeeded = materialData.PartialMrwWeightGrIfHowNeeded
                                };
                                dbContext.Materials.Add(matchingMaterial);
                                // Adding the new entity to the candidates means a later element
                                // with the same name updates this entity instead of inserting a
                                // second row. Both elements then report the same Id.
                                matchingMaterialsCandidates.Add(matchingMaterial);
                                returnList.Add(matchingMaterial);
                            }
                            else
                            {
                                // Overwrites every column with the incoming values, including
                                // Name, which already equals UserFriendlyName because that is how
                                // the row was matched.
                                matchingMaterial.Name = materialData.UserFriendlyName;
                                matchingMaterial.LicenseName = materialData.LicenseName;
                                matchingMaterial.MaterialId = materialData.MaterialId;
                                matchingMaterial.SupportGridPriority = materialData.SupportGridPriority;
                                matchingMaterial.Family = materialData.Family;
                                matchingMaterial.CureFactor = materialData.CureFactor;
                                matchingMaterial.IsSupport = materialData.IsSupport;
                                matchingMaterial.IsWssCarpet = materialData.IsWssCarpet;
                                matchingMaterial.Density = materialData.Density;
                                matchingMaterial.WetHowDensity = materialData.WetHowDensity;
                                matchingMaterial.SchemaVersion = materialData.SchemaVersion;
                                matchingMaterial.CartridgeLevelSenseMaterialSlope = materialData.CartridgeLevelSenseMaterialSlope;
                                matchingMaterial.CartridgeLevelSenseMaterialOffset = materialData.CartridgeLevelSenseMaterialOffset;
                                matchingMaterial.CartridgeEmptyThreshold = materialData.CartridgeEmptyThreshold;
                                matchingMaterial.IsFlexMaterial = materialData.IsFlexMaterial;
                                matchingMaterial.IsToughMaterial = materialData.IsToughMaterial;
                                matchingMaterial.IsBioCompatible = materialData.IsBioCompatible;
                                matchingMaterial.FilterCounterFactor = materialData.FilterCounterFactor;
                                matchingMaterial.VppOffset = materialData.VppOffset;
                                matchingMaterial.GelMatrixMRWMixRank = materialData.GelMatrixMRWMixRank;
                                matchingMaterial.UsageGroup = materialData.UsageGroup;
                                matchingMaterial.PartialMrwWeightGrIfHowNeeded = materialData.PartialMrwWeightGrIfHowNeeded;
                                // An entity created earlier in this batch for a duplicate name is
                                // still in the Added state. It must stay Added, because switching
                                // it to Modified would make EF Core issue an UPDATE for a row that
                                // has not been inserted. Loaded rows are forced to Modified so
                                // that every column is written.
                                var entry = dbContext.Entry(matchingMaterial);
                                if (entry.State != EntityState.Added)
                                {
                                    entry.State = EntityState.Modified;
                                }
                                returnList.Add(entry.Entity);
                            }
                        }
                        // Saves all inserts and updates of the batch in one call after the loop,
                        // so the Ids of new rows are read only after it has run.
                        SaveChanges(dbContext);
                    };
                }
            }
            catch (Exception er)
            {
                HandleDatabaseException(er);
                // A null list makes the method return null instead of a partial Id array.
                returnList = null;
            }
            finally
            {
                // Runs on both success and failure, so the mode/material cache is cleared even
                // after a failed save.
                ClearModeMaterialCache();
            }

            // Maps each tracked entity to its Id. A null entry would become -1, the marker that
            // AddUpdateWaveform rejects.
            int[] materialIdsArr = returnList?.Select(entity => entity == null ? -1 : (int)entity.Id).ToArray();
            return materialIdsArr;
        }

        /// <summary>
        /// Removes the first material whose Name equals materialName. An unknown name does nothing,
        /// and errors are passed to HandleDatabaseException without being reported to the caller.
        /// </summary>
        public void DeleteMaterial(string materialName)
        {
            try
            {
                lock (DbReadWriteLock)
                {
                    using (var dbContext = new ParameterDbContext())
                    {
                        var lClause = dbContext.Materials.FirstOrDefault(i => i.Name == materialName);
                        // SaveChanges is called only when a row was found, so an unknown name
                        // leaves the database untouched.
                        if (lClause != null)
                        {
                            dbContext.Materials.Remove(lClause);
                            SaveChanges(dbContext);
                        }
                    };
                }
            }
            catch (Exception er)
            {
                HandleDatabaseException(er);
            }
        }

        /// <summary>
        /// Upserts waveforms keyed by Name after storing their calibrations. The bypassCache flag
        /// is passed straight to AddUpdateCalibration and selects the table that receives the
        /// calibrations.
        /// </summary>
        public int[] AddUpdateWaveform(IWaveformData[] waveformDataArray, bool bypassCache = false)
        {
            // These checks sit outside the try block, so their exceptions reach the caller instead
            // of HandleDatabaseException.
            if (waveformDataArray == null)
                throw new ArgumentNullException(nameof(waveformDataArray));

            if (waveformDataArray.Any(data => data == null))
                throw new ArgumentNullException("element inside waveformDataArray");

            // Each waveform needs a calibration, because the calibration Id is required for the
            // CalibrationId column.
            if (waveformDataArray.Any(data => data.CalibrationData == null))
                throw new ArgumentNullException("CalibrationData");

            // The calibrations are saved in their own context before this method opens one. A
            // later failure in this method leaves them stored.
            int[] calibrationIdsArr = AddUpdateCalibration(waveformDataArray.Select(data => data.CalibrationData).ToArray(), bypassCache);
            // Requires exactly one valid Id per waveform. For example, two waveforms must get back
            // two Ids such as [7, 9], where neither is -1, before any waveform is written.
            if (calibrationIdsArr == null || calibrationIdsArr.Length != waveformDataArray.Length || calibrationIdsArr.Any(id => id == -1))
                return null;

            List<Waveform> returnList = new();

            try
            {
                lock (DbReadWriteLock)
                {
                    using (var dbContext = new ParameterDbContext())
                    {
                        List<string> namesList = waveformDataArray.Select(waveform => waveform.Name).ToList();
                        var matchingWaveformsCandidates = dbContext.Waveforms.Where(row => namesList.Contains(row.Name)).ToList();

                        // Index into calibrationIdsArr. It holds because AddUpdateCalibration
                        // returns Ids in the order of its input, which matches waveformDataArray.
                        // With Ids [7, 9], the first waveform gets CalibrationId 7 and the second
                        // gets 9.
                        int calibrationCounter = 0;
                        foreach (var waveformData in waveformDataArray)
                        {
                            // Matches on Name. Newly created waveforms are added to the
                            // candidates, so a duplicate name later in the array updates the same
                            // entity.
                            Waveform matchingWaveform = matchingWaveformsCandidates.FirstOrDefault(i => i.Name == waveformData.Name);
                            if (matchingWaveform == null)
                            {
                                matchingWaveform = new Waveform()
                                {
                                    Name = waveformData.Name,
                                    Delay1TenNs = waveformData.Delay1TenNs,
                                    Dwell1TenNs = waveformData.Dwell1TenNs,
                                    Fall1TenNs = waveformData.Fall1TenNs,
                                    Hin2TenNs = waveformData.Hin2TenNs,
                                    Min2TenNs = waveformData.Min2TenNs,
                                    NumPulses = waveformData.NumPulses,
                                    StatesDelayTenNs = waveformData.StatesDelayTenNs,
                                    Width2TenNs = waveformData.Width2TenNs,
                                    DropWeight = waveformData.DropWeight,
                                    CalibrationId = calibrationIdsArr[calibrationCounter],
                                };
                                dbContext.Waveforms.Add(matchingWaveform);
                                matchingWaveformsCandidates.Add(matchingWaveform);
                                returnList.Add(matchingWaveform);
                            }
                            else
                            {
                                matchingWaveform.Name = waveformData.Name;
                                matchingWaveform.Delay1TenNs = waveformData.Delay1TenNs;
                                matchingWaveform.Dwell1TenNs = waveformData.Dwell1TenNs;
                                matchingWaveform.Fall1TenNs = waveformData.Fall1TenNs;
                                matchingWaveform.Hin2TenNs = waveformData.Hin2TenNs;
                                matchingWaveform.Min2TenNs = waveformData.Min2TenNs;
                                matchingWaveform.NumPulses = waveformData.NumPulses;
                                matchingWaveform.StatesDelayTenNs = waveformData.StatesDelayTenNs;
                                matchingWaveform.Width2TenNs = waveformData.Width2TenNs;
                                matchingWaveform.DropWeight = waveformData.DropWeight;
                                // The calibration link is reassigned on update too, so an existing
                                // waveform always points at the calibration Id returned for this
                                // call.
                                matchingWaveform.CalibrationId = calibrationIdsArr[calibrationCounter];
                                var entry = dbContext.Entry(matchingWaveform);
                                // Keeps waveforms created earlier in this batch in the Added state
                                // so that they are inserted. Loaded rows are marked Modified so
                                // that all columns are written.
                                if (entry.State != EntityState.Added)
                                {
                                    entry.State = EntityState.Modified;
                                }
                                returnList.Add(entry.Entity);
                            }
                            // Advances for every element, whether it was added or updated, which
                            // keeps the index aligned with the input position.
                            calibrationCounter++;
                        }
                        SaveChanges(dbContext);
                    }
                }
            }
            catch (Exception er)
            {
                HandleDatabaseException(er);
                // On failure the method returns null, even though the calibrations saved earlier
                // remain in the database.
                returnList = null;
            }
            finally
            {
                // Runs whether the save succeeded or failed.
                ClearModeMaterialCache();
            }

            int[] waveformIdsArr = returnList?.Select(entity => entity == null ? -1 : (int)entity.Id).ToArray();
            return waveformIdsArr;
        }

        /// <summary>
        /// Removes the first waveform whose Name equals waveformName. It does nothing when there is
        /// no match, and errors are only passed to HandleDatabaseException.
        /// </summary>
        public void DeleteWaveform(string waveformName)
        {
            try
            {
                lock (DbReadWriteLock)
                {
                    using (var dbContext = new ParameterDbContext())
                    {
                        var lClause = dbContext.Waveforms.FirstOrDefault(i => i.Name == waveformName);
                        if (lClause != null)
                        {
                            dbContext.Waveforms.Remove(lClause);
                            SaveChanges(dbContext);
                        }
                    };
                }
            }
            catch (Exception er)
            {
                HandleDatabaseException(er);
            }
        }

        /// <summary>
        /// Upserts calibrations by Name into Calibrations when bypassCache is true, or into
        /// CalibrationsCache otherwise. It returns one Id per input in input order, or null on any
        /// exception, including a null array or VPP or drop-weight arrays with fewer than four
        /// entries.
        /// </summary>
        public int[] AddUpdateCalibration(ICalibrationData[] calibrationDataArray, bool bypassCache = false)
        {
            List<CalibrationBase> returnList = new();

            try
            {
                lock (DbReadWriteLock)
                {
                    using (var dbContext = new ParameterDbContext())
                    {
                        // Calls ValidCache for each name, with both updateCache and delete false,
                        // before the candidates are read, so whatever it does to the cache happens
                        // before the lookup below.
                        foreach (ICalibrationData calibrationData in calibrationDataArray)
                        {
                            // The query filters on a single column, given as a one-element
                            // CacheColumn array left at its default value, with the calibration
                            // name as its value.
                            var query = GenerateCacheQuery(CacheTable.Calibrations, new CacheColumn[1], new string[] { calibrationData.Name });
                            ValidCache(dbContext, query, updateCache: false, delete: false);
                        }
                        List<string> namesList = calibrationDataArray.Select(calibrationData => calibrationData.Name).ToList();
                        // Reads from the table chosen by bypassCache and casts both entity types
                        // to CalibrationBase, so the matching and update code below treats both
                        // tables the same way.
                        var matchingCalibrationsCandidates = bypassCache ?
                            dbContext.Calibrations.Where(row => namesList.Contains(row.Name)).ToList().ConvertAll(calibrationData => (CalibrationBase)calibrationData) :
                            dbContext.CalibrationsCache.Where(row => namesList.Contains(row.Name)).ToList().ConvertAll(calibrationData => (CalibrationBase)calibrationData);

                        foreach (Services.Interfaces.ICalibrationData calibrationData in calibrationDataArray)
                        {
                            CalibrationBase matchingCalibration = matchingCalibrationsCandidates.FirstOrDefault(i => i.Name == calibrationData.Name);
                            // No stored row and no earlier element has this name, so a new entity
                            // of the chosen table's type is created.
                            if (matchingCalibration == null)
                            {
                                Logger.Log(LogLevel.Debug, $"Adding {calibrationData.Name} to db.");
                                if (bypassCache)
                                {
                                    // Channels 0 to 3 are always read from the arrays. Channels 4
                                    // and 5 are read only when an array's length equals
                                    // MachineConfiguration.MaxChannelsNum; otherwise they get the
                                    // defaults. For example, a four-entry VPP array sets
                                    // PrintheadVppCh4 and PrintheadVppCh5 to DefaultPrintHeadVpp.
                                    matchingCalibration = new Calibration()
                                    {
                                        Name = calibrationData.Name,
                                        PrintheadVppCh0 = calibrationData.PrintHeadVppArr[0],
                                        PrintheadVppCh1 = calibrationData.PrintHeadVppArr[1],
                                        PrintheadVppCh2 = calibrationData.PrintHeadVppArr[2],
                                        PrintheadVppCh3 = calibrationData.PrintHeadVppArr[3],
                                        PrintheadVppCh4 = calibrationData.PrintHeadVppArr.Length == MachineConfiguration.MaxChannelsNum ? calibrationData.PrintHeadVppArr[4] : MachineConfiguration.DefaultPrintHeadVpp,
                                        PrintheadVppCh5 = calibrationData.PrintHeadVppArr.Length == MachineConfiguration.MaxChannelsNum ? calibrationData.PrintHeadVppArr[5] : MachineConfiguration.DefaultPrintHeadVpp,
                                        PrintheadDropWeightCh0 = calibrationData.PrintheadDropWeightArr[0],
                                        PrintheadDropWeightCh1 = calibrationData.PrintheadDropWeightArr[1],
                                        PrintheadDropWeightCh2 = calibrationData.PrintheadDropWeightArr[2],
                                        PrintheadDropWeightCh3 = calibrationData.PrintheadDropWeightArr[3],
                                        PrintheadDropWeightCh4 = calibrationData.PrintheadDropWeightArr.Length == MachineConfiguration.MaxChannelsNum ? calibrationData.PrintheadDropWeightArr[4] : MachineConfiguration.DefaultDropWeight,
                                        PrintheadDropWeightCh5 = calibrationData.PrintheadDropWeightArr.Length == MachineConfiguration.MaxChannelsNum ? calibrationData.PrintheadDropWeightArr[5] : MachineConfiguration.DefaultDropWeight,
                                    };
                                }
                                else
                                {
                                    matchingCalibration = new CalibrationCache()
                                    {
                                        Name = calibrationData.Name,
                                        PrintheadVppCh0 = calibrationData.PrintHeadVppArr[0],
                                        PrintheadVppCh1 = calibrationData.PrintHeadVppArr[1],
                                        PrintheadVppCh2 = calibrationData.PrintHeadVppArr[2],
                                        PrintheadVppCh3 = calibrationData.PrintHeadVppArr[3],
                                        PrintheadVppCh4 = calibrationData.PrintHeadVppArr.Length == MachineConfiguration.MaxChannelsNum ? calibrationData.PrintHeadVppArr[4] : MachineConfiguration.DefaultPrintHeadVpp,
                                        PrintheadVppCh5 = calibrationData.PrintHeadVppArr.Length == MachineConfiguration.MaxChannelsNum ? calibrationData.PrintHeadVppArr[5] : MachineConfiguration.DefaultPrintHeadVpp,
                                        PrintheadDropWeightCh0 = calibrationData.PrintheadDropWeightArr[0],
                                        PrintheadDropWeightCh1 = calibrationData.PrintheadDropWeightArr[1],
                                        PrintheadDropWeightCh2 = calibrationData.PrintheadDropWeightArr[2],
                                        PrintheadDropWeightCh3 = calibrationData.PrintheadDropWeightArr[3],
                                        PrintheadDropWeightCh4 = calibrationData.PrintheadDropWeightArr.Length == MachineConfiguration.MaxChannelsNum ? calibrationData.PrintheadDropWeightArr[4] : MachineConfiguration.DefaultDropWeight,
                                        PrintheadDropWeightCh5 = calibrationData.PrintheadDropWeightArr.Length == MachineConfiguration.MaxChannelsNum ? calibrationData.PrintheadDropWeightArr[5] : MachineConfiguration.DefaultDropWeight,
                                    };
                                }
                                // The cast cannot fail, because the entity was created as
                                // Calibration or CalibrationCache under the same bypassCache test.
                                if (bypassCache)
                                {
                                    dbContext.Calibrations.Add((Calibration)matchingCalibration);
                                    // Lets a later duplicate name in the same array update this
                                    // entity instead of inserting it twice.
                                    matchingCalibrationsCandidates.Add(matchingCalibration);
                                    returnList.Add(matchingCalibration);
                                }
                                else
                                {
                                    dbContext.CalibrationsCache.Add((CalibrationCache)matchingCalibration);
                                    matchingCalibrationsCandidates.Add(matchingCalibration);
                                    returnList.Add(matchingCalibration);
                                }
                                
                            }
                            else
                            {
                                // Updates the entity taken from the chosen table, applying the
                                // same channel rules as the insert path. The VPP and drop-weight
                                // arrays are checked separately, so they may have different
                                // lengths.
                                Logger.Log(LogLevel.Debug, $"Updating {calibrationData.Name}.");
                                matchingCalibration.Name = calibrationData.Name;
                                matchingCalibration.PrintheadVppCh0 = calibrationData.PrintHeadVppArr[0];
                                matchingCalibration.PrintheadVppCh1 = calibrationData.PrintHeadVppArr[1];
                                matchingCalibration.PrintheadVppCh2 = calibrationData.PrintHeadVppArr[2];
                                matchingCalibration.PrintheadVppCh3 = calibrationData.PrintHeadVppArr[3];
                                matchingCalibration.PrintheadVppCh4 = calibrationData.PrintHeadVppArr.Length == MachineConfiguration.MaxChannelsNum ? calibrationData.PrintHeadVppArr[4] : MachineConfiguration.DefaultPrintHeadVpp;
                                matchingCalibration.PrintheadVppCh5 = calibrationData.PrintHeadVppArr.Length == MachineConfiguration.MaxChannelsNum ? calibrationData.PrintHeadVppArr[5] : MachineConfiguration.DefaultPrintHeadVpp;
                                matchingCalibration.PrintheadDropWeightCh0 = calibrationData.PrintheadDropWeightArr[0];
                                matchingCalibration.PrintheadDropWeightCh1 = calibrationData.PrintheadDropWeightArr[1];
                                matchingCalibration.PrintheadDropWeightCh2 = calibrationData.PrintheadDropWeightArr[2];
                                matchingCalibration.PrintheadDropWeightCh3 = calibrationData.PrintheadDropWeightArr[3];
                                matchingCalibration.PrintheadDropWeightCh4 = calibrationData.PrintheadDropWeightArr.Length == MachineConfiguration.MaxChannelsNum ? calibrationData.PrintheadDropWeightArr[4] : MachineConfiguration.DefaultDropWeight;
                                matchingCalibration.PrintheadDropWeightCh5 = calibrationData.PrintheadDropWeightArr.Length == MachineConfiguration.MaxChannelsNum ? calibrationData.PrintheadDropWeightArr[5] : MachineConfiguration.DefaultDropWeight;
                                // Keeps entities created earlier in this batch in the Added state,
                                // and marks loaded rows Modified so that every column is written.
                                var entry = dbContext.Entry(matchingCalibration);
                                if (entry.State != EntityState.Added)
                                {
                                    entry.State = EntityState.Modified;
                                }
                                returnList.Add(entry.Entity);
                            }
                        }
                        // Saves the whole batch once, before ValidCache is called with
                        // updateCache, so any refresh it performs sees the saved rows.
                        SaveChanges(dbContext);
                        // The loop visits every name, but calls ValidCache only when bypassCache
                        // is true, because then the Calibrations table was written directly.
                        foreach (ICalibrationData calibrationData in calibrationDataArray)
                        {
                            if (bypassCache)
                            {
                                var query = GenerateCacheQuery(CacheTable.Calibrations, new CacheColumn[1], new string[] { calibrationData.Name });
                                ValidCache(dbContext, query, updateCache: true, delete: false);
                            }
                        }
                    };
                }
            }
            catch (Exception er)
            {
                HandleDatabaseException(er);
                // A null list turns into a null return value, which AddUpdateWaveform treats as a
                // failure.
                returnList = null;
            }
            finally
            {
                ClearModeMaterialCache();
            }

            // Yields the Ids in input order, with a duplicate name repeating the Id of its first
            // occurrence.
            int[] calibrationIdsArr = returnList?.Select(entity => entity == null ? -1 : (int)entity.Id).ToArray();
            return calibrationIdsArr;
        }

        /// <summary>
        /// Overwrites only the six VPP channels of an existing calibration and leaves the drop
        /// weights unchanged. It returns ParameterRepositoryFailure for bad input or an unknown
        /// name, DatabaseFailure when an exception is caught, and Success otherwise.
        /// </summary>
        public ResponseCode UpdatePrintHeadVppValues(string name, float[] printHeadVppArr, bool bypassCache = false)
        {
            // Input problems are reported with a response code and a log entry instead of an
            // exception, and they do not touch the database.
            if (printHeadVppArr == null)
            {
                Logger.Log(LogLevel.Error, $"Recieved printHeadVppArr = 'null'.");
                return ResponseCode.ParameterRepositoryFailure;
            }
            // At least four values are needed for channels 0 to 3. A longer array whose length is
            // not MaxChannelsNum still leaves channels 4 and 5 at the default.
            if (printHeadVppArr.Length < 4)
            {
                Logger.Log(LogLevel.Error, $"Recieved printHeadVppArr with wrong size: {printHeadVppArr.Length}");
                return ResponseCode.ParameterRepositoryFailure;
            }
            try
            {
                lock (DbReadWriteLock)
                {
                    using (var dbContext = new ParameterDbContext())
                    {
                        // Calls ValidCache for this name, with updateCache and delete false,
                        // before the row is looked up, as AddUpdateCalibration does.
                        var query = GenerateCacheQuery(CacheTable.Calibrations, new CacheColumn[1], new string[] { name });
                        ValidCache(dbContext, query, updateCache: false, delete: false);
                        // Looks in CalibrationsCache by default and in Calibrations when
                        // bypassCache is true. Both results are handled through CalibrationBase.
                        CalibrationBase entity = !bypassCache ? dbContext.CalibrationsCache.FirstOrDefault(i => i.Name == name) : (CalibrationBase)dbContext.Calibrations.FirstOrDefault(i => i.Name == name);
                        if (entity == null)
                        {
                            Logger.Log(LogLevel.Error, $"No \"{name}\" Name found in {(bypassCache ? "Calibrations" : "CalibrationsCache")} Table of db.");
                            // Returning here also leaves the using block and the lock, so the
                            // context is disposed without saving.
                            return ResponseCode.ParameterRepositoryFailure;
                        }
                        Logger.Log(LogLevel.Debug, $"Updating VPP values for {entity.Name}.");
                        entity.PrintheadVppCh0 = printHeadVppArr[0];
                        entity.PrintheadVppCh1 = printHeadVppArr[1];
                        entity.PrintheadVppCh2 = printHeadVppArr[2];
                        entity.PrintheadVppCh3 = printHeadVppArr[3];
                        // Channels 4 and 5 are taken from the array only when its length equals
                        // MaxChannelsNum; otherwise they are reset to DefaultPrintHeadVpp.
                        entity.PrintheadVppCh4 = printHeadVppArr.Length == MachineConfiguration.MaxChannelsNum ? printHeadVppArr[4] : MachineConfiguration.DefaultPrintHeadVpp;
                        entity.PrintheadVppCh5 = printHeadVppArr.Length == MachineConfiguration.MaxChannelsNum ? printHeadVppArr[5] : MachineConfiguration.DefaultPrintHeadVpp;
                        var entry = dbContext.Entry(entity);
                        // The entity was loaded and tracked, so forcing Modified makes every
                        // column part of the update, not just the channels that changed value.
                        entry.State = EntityState.Modified;
                        SaveChanges(dbContext);
                        // As in AddUpdateCalibration, ValidCache with updateCache true follows
                        // only a direct write to the Calibrations table.
                        if (bypassCache)
                        {
                            query = GenerateCacheQuery(CacheTable.Calibrations, new CacheColumn[1], new string[] { name });
                            ValidCache(dbContext, query, updateCache: true, delete: false);
                        }
                    };
                }
            }
            catch (Exception er)
            {
                // Exceptions, including failures inside SaveChanges, produce DatabaseFailure,
                // which keeps them distinct from the input and lookup failures above.
                HandleDatabaseException(er);
                return ResponseCode.DatabaseFailure;
            }
            return ResponseCode.Success;
        }
    }
}
