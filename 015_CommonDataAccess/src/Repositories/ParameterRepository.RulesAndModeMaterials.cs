/*
 * Reads and writes calibrations, rule-parameter links, rules, mode materials and materials in the
 * parameter database through a new ParameterDbContext on each call, with database work done under
 * the shared DbReadWriteLock. Calibration reads and writes go to either the cache set or the real
 * table, chosen by bypassCache, and both calibration methods call ClearModeMaterialCache on every
 * path. GetModeMaterial(long) builds a full mode material by chaining GetPrintMode, GetMaterial
 * and GetWaveform, and keeps complete results in _modeMaterialCache under _modeMaterialCacheLock,
 * which it takes before DbReadWriteLock. The name-based and list lookups read every row and filter
 * in memory. Most methods pass exceptions to HandleDatabaseException and return a fallback: -1,
 * null, an empty or partial array, or UnknownError.
 */
using System.Linq.Expressions;
using Common.DataAccess.Entities;
using Common.DataAccess.Interfaces;
using Common.Services;
using Common.Services.Interfaces;
using Common.Services.Models;
using Microsoft.EntityFrameworkCore;
using Jaldetia.Common.Utilities.Logging;

namespace Common.DataAccess.Repositories
{
    /// <summary>
    /// Performs parameter operations.
    /// </summary>
    public partial class ParameterRepository : RepositoryBase, IParameterRepository
    {
        /// <inheritdoc />
        public int UpdateCalibration(ICalibrationData calibrationData, bool bypassCache = false)
        {
            // Stays -1 when no calibration matches the name or the update throws; only a completed
            // save sets it to 1.
            int result = -1;
            CalibrationBase? current = null;

            try
            {
                // The shared lock serializes this read-modify-save against other calls that take
                // DbReadWriteLock; the context lives only inside it.
                lock (DbReadWriteLock)
                {
                    using var context = new ParameterDbContext();
                    {
                        // ValidCache is called with a query built for this calibration name before
                        // either set is read.
                        ValidCache(context, GenerateCacheQuery(CacheTable.Calibrations, new CacheColumn[1], new[] { calibrationData.Name }));
                        // By default the row comes from CalibrationsCache; with bypassCache it is
                        // read from Calibrations, and the change is saved to whichever set it came
                        // from.
                        if (!bypassCache)
                        {
                            current = context.CalibrationsCache.FirstOrDefault(i => i.Name == calibrationData.Name);
                        }
                        else
                        {
                            current = context.Calibrations.FirstOrDefault(i => i.Name == calibrationData.Name);
                        }

                        if (current == null)
                        {
                            result = -1;
                        }

                        // Logged before it is known whether a row matched, so the message also
                        // appears for names that are then left unchanged.
                        Logger.Log(LogLevel.Info, $"Updating {calibrationData.Name}.");

                        if (current != null)
                        {
                            // The value written back is the name that was just matched, so this
                            // never renames the row.
                            current.Name = calibrationData.Name;
                            // Channels 0 to 3 are indexed without checks, so both arrays need at
                            // least four entries; a shorter array throws IndexOutOfRangeException,
                            // which the catch passes to HandleDatabaseException with result still
                            // -1.
                            current.PrintheadVppCh0 = calibrationData.PrintHeadVppArr[0];
                            current.PrintheadVppCh1 = calibrationData.PrintHeadVppArr[1];
                            current.PrintheadVppCh2 = calibrationData.PrintHeadVppArr[2];
                            current.PrintheadVppCh3 = calibrationData.PrintHeadVppArr[3];
                            // Channels 4 and 5 come from the array only when its length equals
                            // MachineConfiguration.MaxChannelsNum; at any other length the array's
                            // first four values are used and both of these channels get
                            // DefaultPrintHeadVpp.
                            current.PrintheadVppCh4 = calibrationData.PrintHeadVppArr.Length == MachineConfiguration.MaxChannelsNum ? calibrationData.PrintHeadVppArr[4] : MachineConfiguration.DefaultPrintHeadVpp;
                            current.PrintheadVppCh5 = calibrationData.PrintHeadVppArr.Length == MachineConfiguration.MaxChannelsNum ? calibrationData.PrintHeadVppArr[5] : MachineConfiguration.DefaultPrintHeadVpp;
                            current.PrintheadDropWeightCh0 = calibrationData.PrintheadDropWeightArr[0];
                            current.PrintheadDropWeightCh1 = calibrationData.PrintheadDropWeightArr[1];
                            current.PrintheadDropWeightCh2 = calibrationData.PrintheadDropWeightArr[2];
                            current.PrintheadDropWeightCh3 = calibrationData.PrintheadDropWeightArr[3];
                            // The drop-weight array is checked on its own, so it can take
                            // DefaultDropWeight for channels 4 and 5 while the Vpp array does not,
                            // or the reverse.
                            current.PrintheadDropWeightCh4 = calibrationData.PrintheadDropWeightArr.Length == MachineConfiguration.MaxChannelsNum ? calibrationData.PrintheadDropWeightArr[4] : MachineConfiguration.DefaultDropWeight;
                            current.PrintheadDropWeightCh5 = calibrationData.PrintheadDropWeightArr.Length == MachineConfiguration.MaxChannelsNum ? calibrationData.PrintheadDropWeightArr[5] : MachineConfiguration.DefaultDropWeight;

                            // Marking the entry Modified makes the save write every mapped column
                            // of the row, not only the values that differ.
                            context.Entry(current).State = EntityState.Modified;
                            SaveChanges(context);
                            result = 1;
                        }

                        // After a direct-table update, ValidCache is called again with a third
                        // argument of true, in the same context and still under the lock.
                        if (bypassCache)
                        {
                            ValidCache(context, GenerateCacheQuery(CacheTable.Calibrations, new CacheColumn[1], new[] { calibrationData.Name }), true);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                HandleDatabaseException(ex);
            }
            finally
            {
                // Runs whether the update saved, matched nothing or threw.
                ClearModeMaterialCache();
            }

            return result;
        }

        /// <inheritdoc />
        public void DeleteCalibration(string calibrationName, bool bypassCache = false)
        {
            // There is no catch here: an exception from the lookup, removal or save reaches the
            // caller after the finally block has run.
            try
            {
                lock (DbReadWriteLock)
                {
                    using var context = new ParameterDbContext();
                    {
                        // Same ValidCache call as in UpdateCalibration, made before the row is
                        // chosen.
                        ValidCache(context, GenerateCacheQuery(CacheTable.Calibrations, new CacheColumn[1], new[] { calibrationName }));
                        CalibrationBase? calibration;
                        if (!bypassCache)
                        {
                            calibration = context.CalibrationsCache.FirstOrDefault(i => i.Name == calibrationName);
                        } else
                        {
                            calibration = context.Calibrations.FirstOrDefault(i => i.Name == calibrationName);
                        }

                        // An unknown name is not an error: nothing is removed or saved, but the
                        // follow-up ValidCache and the cache clearing still run.
                        if (calibration != null)
                        {
                            // The row is removed from the set it was read from, cast to that set's
                            // entity type: Calibration for the table, CalibrationCache for the
                            // cache.
                            if (bypassCache)
                            {
                                context.Calibrations.Remove((Calibration)calibration);
                            } else
                            {
                                context.CalibrationsCache.Remove((CalibrationCache)calibration);
                            }
                            SaveChanges(context);
                        }

                        if (bypassCache)
                        {
                            // After a direct-table delete, ValidCache gets two extra true
                            // arguments, where the update path passes one.
                            ValidCache(context, GenerateCacheQuery(CacheTable.Calibrations, new CacheColumn[1], new[] { calibrationName }), true, true);
                        }
                    }
                }
            }
            finally
            {
                // Runs on every path, including when an exception propagates.
                ClearModeMaterialCache();
            }
        }

        /// <inheritdoc />
        public int[] AddUpdateRuleParameter(IRuleParameterData[] ruleParameterDataArray)
        {
            // A null array or any null element is rejected before the lock is taken, so invalid
            // input reads and writes nothing.
            if (ruleParameterDataArray == null)
            {
                throw new ArgumentNullException(nameof(ruleParameterDataArray));
            } else if (ruleParameterDataArray.Any(data => data == null))

            {
                throw new ArgumentNullException($"element inside {nameof(ruleParameterDataArray)}");
            }

            // Holds one entity per input element, in input order, so each returned id lines up
            // with its input position.
            var result = new List<RuleParameter>();
            try
            {
                lock (DbReadWriteLock)
                {
                    using var context = new ParameterDbContext();
                    {
                        // The names are gathered so that existing RuleParameters and Rules are
                        // each fetched in one query instead of one query per element.
                        var parameterNamesList = ruleParameterDataArray.Select(ruleParameterData => ruleParameterData.ParameterName).ToList();
                        // Rules are matched by the ToString name of the enum value against the
                        // Name column of Rules.
                        var rulesList = ruleParameterDataArray.Select(ruleParameterData => ruleParameterData.Rule.ToString()).ToList();

                        var dbRuleParameters = context.RuleParameters.Where(row => parameterNamesList.Contains(row.ParameterName)).ToList();
                        var dbRules = context.Rules.Where(row => rulesList.Contains(row.Name)).ToList();
                        //add  rule Parameters
                        foreach (var ruleParameterData in ruleParameterDataArray)
                        {
                            var dBRuleId = -1;
                            var dbRule = dbRules.FirstOrDefault(i => i.Name == ruleParameterData.Rule.ToString());
                            if (dbRule != null)
                            {
                                dBRuleId = (int)dbRule.Id;
                            }
                            else
                            {
                                // A rule with no Rules row gets a placeholder with Id -1 and
                                // writes nothing, so that position returns -1; for example, [p1
                                // with a known rule, p2 with an unknown one] returns [p1's id,
                                // -1].
                                result.Add(new RuleParameter { Id = -1, ParameterName = ruleParameterData.ParameterName, RuleId = -1 });
                                Logger.Log(LogLevel.Warn, $"For parameterName = {ruleParameterData.ParameterName}: no RuleId found in Rules table (DB) for rule: {ruleParameterData.Rule}.");
                                continue;
                            }

                            // Matching is by ParameterName only, so an existing row is moved to
                            // the new rule rather than a second row being added.
                            var dbRuleParameter = dbRuleParameters.FirstOrDefault(i => i.ParameterName == ruleParameterData.ParameterName);
                            if (dbRuleParameter == null)
                            {
                                //insert new RuleParameter
                                dbRuleParameter = new RuleParameter { ParameterName = ruleParameterData.ParameterName, RuleId = dBRuleId };
                                context.RuleParameters.Add(dbRuleParameter);
                                // Adding the new entity to the in-memory list lets a later element
                                // with the same ParameterName update it; two elements for "p" with
                                // rules A then B insert one row with B's RuleId, and both
                                // positions return that row's id.
                                dbRuleParameters.Add(dbRuleParameter);
                                result.Add(dbRuleParameter);
                            }
                            else
                            {
                                dbRuleParameter.RuleId = dBRuleId;
                                var entityEntry = context.Entry(dbRuleParameter);
                                // An entity inserted earlier in this batch stays Added; setting it
                                // to Modified would make the save update a row that is not yet
                                // stored.
                                if (entityEntry.State != EntityState.Added)
                                {
                                    entityEntry.State = EntityState.Modified;
                                }

                                result.Add(entityEntry.Entity);
                            }
                        }

                        // One SaveChanges after the loop commits all inserts and updates of the
                        // batch together.
                        SaveChanges(context);
                    }
                }
            }
            catch (Exception ex)
            {
                HandleDatabaseException(ex);
                // If HandleDatabaseException returns, the caller gets null instead of a partial id
                // array.
                result = null;
            }

            // Ids are read after SaveChanges, so inserted rows report the keys the save assigned,
            // and placeholders report -1.
            return result != null ? result.Select(entity => entity == null ? -1 : (int)entity.Id).ToArray() : null;
        }

        /// <inheritdoc />
        public void DeleteRuleParameter(string parameterName)
        {
            try
            {
                lock (DbReadWriteLock)
                {
                    using var context = new ParameterDbContext();
                    {
                        // Only the first row with this ParameterName is removed; an unknown name
                        // does nothing and skips the save.
                        var dbRuleParameter = context.RuleParameters.FirstOrDefault(i => i.ParameterName == parameterName);
                        if (dbRuleParameter != null)
                        {
                            context.RuleParameters.Remove(dbRuleParameter);
                            SaveChanges(context);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                HandleDatabaseException(ex);
            }
        }

        /// <inheritdoc />
        public ResponseCode AddRules()
        {
            var result = ResponseCode.UnknownError;
            try
            {
                lock (DbReadWriteLock)
                {
                    using var context = new ParameterDbContext();
                    {
                        // Raw SQL empties Rules outside change tracking, so the loop below refills
                        // it from the current DominationRule enum names on every call.
                        context.Database.ExecuteSqlRaw("delete from Rules");
                        // Enum.GetNames returns each name once, so each name adds at most one row.
                        var rules = Enum.GetNames(typeof(DominationRule));
                        foreach (var rule in rules)
                        {
                            var dbRule = context.Rules.FirstOrDefault(i => i.Name == rule);
                            if (dbRule == null)
                            {
                                dbRule = new Rule { Name = rule };
                                context.Rules.Add(dbRule);
                                // Each rule is saved on its own, and the read-back that follows
                                // checks that the row can be found by name in the database.
                                SaveChanges(context);
                                var dbRuleValidation = context.Rules.FirstOrDefault(i => i.Name == dbRule.Name);
                                if (dbRuleValidation == null)
                                {
                                    result = ResponseCode.InternalError;
                                }
                            }
                        }

                        // Ok is set once the loop completes; if an exception reaches the catch and
                        // HandleDatabaseException returns, the result stays UnknownError.
                        result = ResponseCode.Ok;
                    }
                }
            }
            catch (Exception ex)
            {
                HandleDatabaseException(ex);
            }

            return result;
        }

        /// <inheritdoc />
        public IModeMaterialData? GetModeMaterial(long id, bool bypassCache = false)
        {
            ModeMaterialData? result = null;
            // _modeMaterialCacheLock is taken first and DbReadWriteLock inside it, so the cache
            // check, database read and cache insert are one step for concurrent callers; any code
            // that takes both locks needs this same order.
            lock (_modeMaterialCacheLock)
            {
                try
                {
                    ModeMaterial? modeMaterial;
                    // The cache list is created on first use.
                    _modeMaterialCache ??= new List<IModeMaterialData>();

                    var cachedModeMaterial = _modeMaterialCache.FirstOrDefault(i => i.Id == id);
                    // A cache hit is returned before any database read, whatever bypassCache says;
                    // on a miss the flag is used only by GetWaveform.
                    if (cachedModeMaterial != null)
                    {
                        return cachedModeMaterial;
                    }

                    lock (DbReadWriteLock)
                    {
                        using var context = new ParameterDbContext();
                        {
                            // Only the row itself is read here; its print mode, material and
                            // waveform come from separate calls after the context is disposed.
                            modeMaterial = context.ModeMaterials.FirstOrDefault(i => i.Id == id);
                        }
                    }

                    // Each related lookup runs only if the one before it produced a value, so a
                    // missing print mode, material or waveform leaves result null and nothing is
                    // cached.
                    IPrintModeData? printModeData = null;
                    if (modeMaterial != null)
                    {
                        printModeData = GetPrintMode(modeMaterial.PrintModeId);
                    }

                    IMaterialData? materialData = null;
                    if (printModeData != null)
                    {
                        // modeMaterial cannot be null here, because printModeData is only set when
                        // a row was found.
                        materialData = GetMaterial(modeMaterial!.MaterialId);
                    }

                    IWaveformData? waveformData = null;
                    if (materialData != null)
                    {
                        waveformData = GetWaveform(modeMaterial!.WaveformId, bypassCache);
                    }

                    if (waveformData != null)
                    {
                        // Built only when all three related records exist; the stored
                        // MaintSequenceInterval is a count of seconds, so 90 becomes a TimeSpan of
                        // 00:01:30.
                        result = new ModeMaterialData
                        {
                            Id = modeMaterial!.Id,
                            VppScaleFactor = modeMaterial.VppScaleFactor,
                            TargetDropWeightForHow = modeMaterial.TargetDropWeightForHow,
                            TargetDropWeightForWetHow = modeMaterial.TargetDropWeightForWetHow,
                            MaintSequenceName = modeMaterial.MaintSequenceName,
                            MaintSequenceInterval = TimeSpan.FromSeconds(modeMaterial.MaintSequenceInterval),
                            RollerSpeed = modeMaterial.RollerSpeed,
                            UvIntensityFactor = modeMaterial.UvIntensityFactor,
                            ModelCoolingFanDutyCycleFactor = modeMaterial.ModelCoolingFanDutyCycleFactor,
                            BuildChamberFanDutyCycleFactor = modeMaterial.BuildChamberFanDutyCycleFactor,
                            PrintblockMillidegC = modeMaterial.PrintblockMillidegC,
                            PrintheadChannelMillidegC = modeMaterial.PrintheadChannelMillidegC,
                            ModelFanDuty1Swath = modeMaterial.ModelFanDuty1Swath,
                            ModelFanDuty2Swath = modeMaterial.ModelFanDuty2Swath,
                            ModelFanDuty3Swath = modeMaterial.ModelFanDuty3Swath,
                            BuildMinFanDuty = modeMaterial.BuildMinFanDuty,
                            PWMCh0 = modeMaterial.PWMCh0,
                            PWMCh1 = modeMaterial.PWMCh1,
                            PWMCh2 = modeMaterial.PWMCh2,
                            PWMCh3 = modeMaterial.PWMCh3,
                            PWMCh4 = modeMaterial.PWMCh4,
                            PWMCh5 = modeMaterial.PWMCh5,
                            PrintModeData = printModeData,
                            MaterialData = materialData,
                            WaveformData = waveformData,
                        };

                        // The Id check keeps at most one cache entry per mode material.
                        if (_modeMaterialCache.FirstOrDefault(i => i.Id == modeMaterial.Id) == null)
                        {
                            _modeMaterialCache.Add(result);
                        }
                    }
                } catch (Exception ex)
                {
                    // Errors are handled while the cache lock is still held; result stays null
                    // when the failure came before it was built.
                    HandleDatabaseException(ex);
                }
            }
            return result;
        }

        /// <inheritdoc />
        public IModeMaterialData? GetModeMaterial(string modeName, string materialName, bool bypassCache = false)
        {
            // Every mode material is fully built, through the cache, and then filtered in memory;
            // materialName is compared with the material's LicenseName, not its Name, and the
            // first match wins.
            var modeMaterials = this.GetModeMaterials(bypassCache);
            return modeMaterials.FirstOrDefault(i => i.MaterialData.LicenseName == materialName && i.PrintModeData.Name == modeName);
        }

        /// <inheritdoc />
        public IModeMaterialDataOnly? GetModeMaterialOnly(int printModeId, int materialId)
        {
            // The same in-memory search, over plain rows with no related records and no cache.
            var modeMaterials = GetModeMaterialsOnly();
            return modeMaterials.FirstOrDefault(i => i.MaterialId == materialId && i.PrintModeId == printModeId);
        }

        /// <inheritdoc />
        public IModeMaterialData[] GetModeMaterials(bool bypassCache = false)
        {
            var result = new List<IModeMaterialData>();
            try
            {
                List<ModeMaterial> modeMaterials;
                // The row list is read under DbReadWriteLock, and the lock is released before the
                // loop; each GetModeMaterial call then takes its own locks.
                lock (DbReadWriteLock)
                {
                    using var context = new ParameterDbContext();
                    {
                        modeMaterials = context.ModeMaterials.ToList();
                    }
                }

                foreach (var modeMaterial in modeMaterials)
                {
                    // A row whose related records cannot all be resolved yields null and is left
                    // out, so the array can be shorter than the table.
                    var modeMaterialData = this.GetModeMaterial(modeMaterial.Id, bypassCache);
                    if (modeMaterialData != null) result.Add(modeMaterialData);
                }
            }
            catch(Exception ex)
            {
                // If the loop fails partway and HandleDatabaseException returns, the entries
                // gathered before the failure are still returned.
                HandleDatabaseException(ex);
            }

            return result.ToArray();
        }
        
        /// <inheritdoc />
        public IModeMaterialDataOnly[] GetModeMaterialsOnly()
        {
            var result = new List<IModeMaterialDataOnly>();
            try
            {
                List<ModeMaterial> modeMaterials;
                lock (DbReadWriteLock)
                {
                    using var context = new ParameterDbContext();
                    {
                        modeMaterials = context.ModeMaterials.ToList();
                    }
                }

                foreach (var modeMaterial in modeMaterials)
                {
                    if (modeMaterial != null)
                    {
                        // Copies the row's own columns, including PrintModeId and MaterialId,
                        // without resolving related records; the interval is converted from
                        // seconds as in GetModeMaterial.
                        var modeMaterialData = new ModeMaterialDataOnly
                        {
                            Id = modeMaterial.Id,
                            PrintModeId = modeMaterial.PrintModeId,
                            MaterialId = modeMaterial.MaterialId,
                            VppScaleFactor = modeMaterial.VppScaleFactor,
                            TargetDropWeightForHow = modeMaterial.TargetDropWeightForHow,
                            TargetDropWeightForWetHow = modeMaterial.TargetDropWeightForWetHow,
                            MaintSequenceName = modeMaterial.MaintSequenceName,
                            MaintSequenceInterval = TimeSpan.FromSeconds(modeMaterial.MaintSequenceInterval),
                            RollerSpeed = modeMaterial.RollerSpeed,
                            UvIntensityFactor = modeMaterial.UvIntensityFactor,
                            ModelCoolingFanDutyCycleFactor = modeMaterial.ModelCoolingFanDutyCycleFactor,
                            BuildChamberFanDutyCycleFactor = modeMaterial.BuildChamberFanDutyCycleFactor,
                            PrintblockMillidegC = modeMaterial.PrintblockMillidegC,
                            PrintheadChannelMillidegC = modeMaterial.PrintheadChannelMillidegC,
                            ModelFanDuty1Swath = modeMaterial.ModelFanDuty1Swath,
                            ModelFanDuty2Swath = modeMaterial.ModelFanDuty2Swath,
                            ModelFanDuty3Swath = modeMaterial.ModelFanDuty3Swath,
                            BuildMinFanDuty = modeMaterial.BuildMinFanDuty,
                            PWMCh0 = modeMaterial.PWMCh0,
                            PWMCh1 = modeMaterial.PWMCh1,
                            PWMCh2 = modeMaterial.PWMCh2,
                            PWMCh3 = modeMaterial.PWMCh3,
                            PWMCh4 = modeMaterial.PWMCh4,
                            PWMCh5 = modeMaterial.PWMCh5
                        };

                        result.Add(modeMaterialData);
                    }
                }
            }
            catch(Exception ex)
            {
                HandleDatabaseException(ex);
            }

            return result.ToArray();
        }

        /// <inheritdoc />
        public IMaterialData? GetMaterialById(int id)
        {
            IMaterialData? result = null;
            try
            {
                Material? material;
                lock (DbReadWriteLock)
                {
                    using var context = new ParameterDbContext();
                    {
                        // Matched on the MaterialId column, which is distinct from the row key Id
                        // that GetIdByMaterialId returns.
                        material = context.Materials.FirstOrDefault(i => i.MaterialId == id);
                        if (material != null)
                        {
                            // UserFriendlyName is filled from the Name column, the same column
                            // GetMaterialByName searches.
                            result = new MaterialData
                            {
                                UserFriendlyName = material.Name,
                                LicenseName = material.LicenseName,
                                MaterialId = material.MaterialId,
                                SupportGridPriority = material.SupportGridPriority,
                                Family = material.Family,
                                CureFactor = material.CureFactor,
                                IsSupport = material.IsSupport,
                                IsWssCarpet = material.IsWssCarpet,
                                Density = material.Density,
                                WetHowDensity = material.WetHowDensity,
                                SchemaVersion = material.SchemaVersion,
                                CartridgeLevelSenseMaterialSlope  = material.CartridgeLevelSenseMaterialSlope,
                                CartridgeLevelSenseMaterialOffset = material.CartridgeLevelSenseMaterialOffset,
                                CartridgeEmptyThreshold = material.CartridgeEmptyThreshold,
                                IsFlexMaterial = material.IsFlexMaterial,
                                IsToughMaterial = material.IsToughMaterial,
                                IsBioCompatible = material.IsBioCompatible,
                                FilterCounterFactor = material.FilterCounterFactor,
                                VppOffset = material.VppOffset,
                                GelMatrixMRWMixRank = material.GelMatrixMRWMixRank,
                                UsageGroup = material.UsageGroup,
                                PartialMrwWeightGrIfHowNeeded = material.PartialMrwWeightGrIfHowNeeded
                            };
                        }
                        else if (id != -1)
                        {
                            // An unknown id falls back once to the material whose MaterialId is
                            // -1, and the id != -1 test stops the recursion there; id 12 missing
                            // gives the -1 row's data, or null if that row is missing too. The
                            // nested call re-enters DbReadWriteLock on the same thread, which lock
                            // allows, and opens a second context.
                            result = GetMaterialById(-1);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                HandleDatabaseException(ex);
            }

            return result;
        }

        /// <inheritdoc />
        public int GetIdByMaterialId(int materialId)
        {
            // Converts a MaterialId into the row's key Id; stays -1 when no row matches or an
            // error is handled.
            var result = -1;
            try
            {
                Material? material;
                lock (DbReadWriteLock)
                {
                    using var db = new ParameterDbContext();
                    {
                        material = db.Materials.FirstOrDefault(i => i.MaterialId == materialId);
                        if (material != null)
                            result = (int)material.Id;
                    }
                }
            }
            catch (Exception ex)
            {
                HandleDatabaseException(ex);
            }

            return result;
        }

        /// <inheritdoc />
        public IMaterialData? GetMaterialByName(string materialName)
        {
            // A null or empty name returns null without touching the database.
            if (string.IsNullOrEmpty(materialName)) return null;

            MaterialData? result = null;
            try
            {
                Material? material;
                lock (DbReadWriteLock)
                {
                    using var context = new ParameterDbContext();
                    {
                        // Searches Name, unlike GetModeMaterial(modeName, materialName), which
                        // matches LicenseName; an unknown name has no -1 fallback as in
                        // GetMaterialById.
                        material = context.Materials.FirstOrDefault(i => i.Name == materialName);
                    }
                }

                if (material == null) return null;

                // Built after the context is disposed, using only the already loaded scalar
                // columns.
                result = new MaterialData
                {
                    UserFriendlyName = material.Name,
                    LicenseName = material.LicenseName,
                    MaterialId = material.MaterialId,
                    SupportGridPriority = material.SupportGridPriority,
                    Family = material.Family,
                    CureFactor = material.CureFactor,
                    IsSupport = material.IsSupport,
                    IsWssCarpet = material.IsWssCarpet,
                    Density = material.Density,
                    WetHowDensity = material.WetHowDensity,
                    SchemaVersion = material.SchemaVersion,
                    CartridgeLevelSenseMaterialSlope = material.CartridgeLevelSenseMaterialSlope,
                    CartridgeLevelSenseMaterialOffset = material.CartridgeLevelSenseMaterialOffset,
                    CartridgeEmptyThreshold = material.CartridgeEmptyThreshold,
                    IsFlexMaterial = material.IsFlexMaterial,
                    IsToughMaterial = material.IsToughMaterial,
                    IsBioCompatible = material.IsBioCompatible,
                    FilterCounterFactor = material.FilterCounterFactor,
                    VppOffset = material.VppOffset,
                    GelMatrixMRWMixRank = material.GelMatrixMRWMixRank,
                    UsageGroup = material.UsageGroup,
                    PartialMrwWeightGrIfHowNeeded = material.PartialMrwWeightGrIfHowNeeded
                };
            }
            catch (Exception ex)
            {
                HandleDatabaseException(ex);
            }

            return result;
        }
    }
}
