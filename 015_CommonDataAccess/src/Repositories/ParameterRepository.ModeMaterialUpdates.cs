/*
 * Creates, updates and deletes printer parameter rows through Entity Framework: mode-material
 * records, the print modes they point to, and material-replacement records keyed by a to/from
 * material pair. AddUpdateModeMaterial first saves its child print modes, materials and waveforms
 * through their own add-update methods, then links the ids those return into the mode-material
 * rows. Every write takes DbReadWriteLock and works in a fresh ParameterDbContext that is disposed
 * when the method ends. Add-update methods return ids in input order, or null after a failure.
 * Most paths clear the mode-material cache afterwards, so later reads go back to the database.
 */
namespace Common.DataAccess.Repositories
{
    using System;

    using Common.Services;
    using Common.Services.Interfaces;
    using Microsoft.EntityFrameworkCore;
    using System.Collections.Generic;
    using System.Linq;
    using Common.DataAccess.Interfaces;
    using Common.DataAccess.Entities;

    public partial class ParameterRepository : RepositoryBase, IParameterRepository
    {
        #region Mode-Material sets methods

        /// <summary>
        /// Add-update a set of mode-material values.
        /// </summary>
        /// <param name="modeMaterialDataArray">Array of data values</param>
        /// <returns>Array of mode-material ids</returns>
        public int[] AddUpdateModeMaterial(IModeMaterialData[] modeMaterialDataArray, bool bypassCache = false)
        {
            // All inputs are checked before anything is written, so a null item anywhere in the
            // array throws before any child record is saved.
            if (modeMaterialDataArray == null)
            {
                throw new ArgumentNullException("modeMaterialDataArray");
            }

            // An empty array passes this loop and yields an empty id array, provided the child
            // add-updates also return empty arrays.
            foreach (var modeMaterialData in modeMaterialDataArray)
            {
                if (modeMaterialData == null)
                {
                    throw new ArgumentNullException("modeMaterialData");
                }

                if (modeMaterialData.PrintModeData == null)
                {
                    throw new ArgumentNullException("PrintModeData");
                }

                if (modeMaterialData.MaterialData == null)
                {
                    throw new ArgumentNullException("MaterialData");
                }

                if (modeMaterialData.WaveformData == null)
                {
                    throw new ArgumentNullException("WaveformData");
                }
            }
            // The child add-updates run in order, and each takes the lock and saves on its own.
            // Their rows stay saved even if the mode-material write below fails or returns null.
            var printModeIdArray = this.AddUpdatePrintMode(modeMaterialDataArray.Select(data => data.PrintModeData).ToArray());
            var materialIdArray = this.AddUpdateMaterial(modeMaterialDataArray.Select(data => data.MaterialData).ToArray());
            // bypassCache reaches only the waveform add-update; print modes and materials ignore
            // it.
            var waveformIdArray = this.AddUpdateWaveform(modeMaterialDataArray.Select(data => data.WaveformData).ToArray(), bypassCache);

            List<ModeMaterial> resultModeMaterials = new List<ModeMaterial>();
            try
            {
                // The three id arrays must line up one-to-one with the input, because index i of
                // each is used as the foreign key for input item i. A -1 in any position is
                // treated as a failed child write.
                if (printModeIdArray == null
                    || materialIdArray == null
                    || waveformIdArray == null
                    || printModeIdArray.Length != modeMaterialDataArray.Length
                    || materialIdArray.Length != modeMaterialDataArray.Length
                    || waveformIdArray.Length != modeMaterialDataArray.Length
                    || printModeIdArray.Any(i => i == -1)
                    || materialIdArray.Any(i => i == -1)
                    || waveformIdArray.Any(i => i == -1))
                {
                    // This return is inside the try, so the finally block still clears the cache
                    // before null reaches the caller.
                    return null;
                }

                lock (DbReadWriteLock)
                {
                    using (var context = new ParameterDbContext())
                    {
                        // find all mode materials in db
                        var idsList = modeMaterialDataArray.Select(modeMaterialData => modeMaterialData.Id).ToList();
                        // One query loads every existing row whose Id appears in the batch. Items
                        // with Id 0 match only a stored row whose Id is 0.
                        var dbRows = context.ModeMaterials.Where(row => idsList.Contains(row.Id)).ToList();
                        int index = 0;
                        foreach (var modeMaterialData in modeMaterialDataArray)
                        {
                            // modify the values in the db
                            var dbModeMaterial = dbRows.FirstOrDefault(i => i.Id == modeMaterialData.Id);
                            // Matching is by Id, so a non-zero Id that is not in the table is
                            // inserted with that explicit Id rather than a generated one.
                            if (dbModeMaterial == null)
                            {
                                // new record
                                dbModeMaterial = new ModeMaterial
                                {
                                    Id = modeMaterialData.Id,
                                    VppScaleFactor = modeMaterialData.VppScaleFactor,
                                    TargetDropWeightForHow = modeMaterialData.TargetDropWeightForHow,
                                    TargetDropWeightForWetHow = modeMaterialData.TargetDropWeightForWetHow,
                                    MaintSequenceName = modeMaterialData.MaintSequenceName,
                                    MaintSequenceInterval = (int)modeMaterialData.MaintSequenceInterval.TotalSeconds,
                                    RollerSpeed = modeMaterialData.RollerSpeed,
                                    UvIntensityFactor = modeMaterialData.UvIntensityFactor,
                                    ModelCoolingFanDutyCycleFactor = modeMaterialData.ModelCoolingFanDutyCycleFactor,
                                    BuildChamberFanDutyCycleFactor = modeMaterialData.BuildChamberFanDutyCycleFactor,
                                    PrintblockMillidegC = modeMaterialData.PrintblockMillidegC,
                                    PrintheadChannelMillidegC = modeMaterialData.PrintheadChannelMillidegC,
                                    ModelFanDuty1Swath = modeMaterialData.ModelFanDuty1Swath,
                                    ModelFanDuty2Swath = modeMaterialData.ModelFanDuty2Swath,
                                    ModelFanDuty3Swath = modeMaterialData.ModelFanDuty3Swath,
                                    BuildMinFanDuty = modeMaterialData.BuildMinFanDuty,
                                    PWMCh0 = modeMaterialData.PWMCh0,
                                    PWMCh1 = modeMaterialData.PWMCh1,
                                    PWMCh2 = modeMaterialData.PWMCh2,
                                    PWMCh3 = modeMaterialData.PWMCh3,
                                    PWMCh4 = modeMaterialData.PWMCh4,
                                    PWMCh5 = modeMaterialData.PWMCh5,
                                    PrintModeId = printModeIdArray[index],
                                    MaterialId = materialIdArray[index],
                                    WaveformId = waveformIdArray[index],
                                };
                                // Until the save, the new row exists only in the context's change
                                // tracker; a later query in this context would not return it,
                                // which is why dbRows is used for lookups.
                                context.ModeMaterials.Add(dbModeMaterial);
                                // The new entity is added to dbRows so that a later entry with the
                                // same Id in this batch finds it and updates it. Without this, a
                                // second Add with that Id would be attempted. In that update path
                                // the entry state is Added, which is why the Modified switch is
                                // guarded. Entries with the default Id are each a separate insert,
                                // so they are not added.
                                if (modeMaterialData.Id != 0)
                                {
                                    dbRows.Add(dbModeMaterial);
                                }
                                // The entity is recorded now and its Id is read after the save, so
                                // an item with Id 0 reports the key assigned during the save.
                                resultModeMaterials.Add(dbModeMaterial);
                            }
                            else
                            {
                                // update
                                dbModeMaterial.Id = modeMaterialData.Id;
                                dbModeMaterial.VppScaleFactor = modeMaterialData.VppScaleFactor;
                                dbModeMaterial.TargetDropWeightForHow = modeMaterialData.TargetDropWeightForHow;
                                dbModeMaterial.TargetDropWeightForWetHow = modeMaterialData.TargetDropWeightForWetHow;
                                dbModeMaterial.MaintSequenceName = modeMaterialData.MaintSequenceName;
                                // TotalSeconds is truncated toward zero when cast, so an interval
                                // of 90.7 seconds is stored as 90 and sub-second parts are lost.
                                dbModeMaterial.MaintSequenceInterval = (int)modeMaterialData.MaintSequenceInterval.TotalSeconds;
                                dbModeMaterial.RollerSpeed = modeMaterialData.RollerSpeed;
                                dbModeMaterial.UvIntensityFactor = modeMaterialData.UvIntensityFactor;
                                dbModeMaterial.ModelCoolingFanDutyCycleFactor = modeMaterialData.ModelCoolingFanDutyCycleFactor;
                                dbModeMaterial.BuildChamberFanDutyCycleFactor = modeMaterialData.BuildChamberFanDutyCycleFactor;
                                dbModeMaterial.PrintblockMillidegC = modeMaterialData.PrintblockMillidegC;
                                dbModeMaterial.PrintheadChannelMillidegC = modeMaterialData.PrintheadChannelMillidegC;
                                dbModeMaterial.ModelFanDuty1Swath = modeMaterialData.ModelFanDuty1Swath;
                                dbModeMaterial.ModelFanDuty2Swath = modeMaterialData.ModelFanDuty2Swath;
                                dbModeMaterial.ModelFanDuty3Swath = modeMaterialData.ModelFanDuty3Swath;
                                dbModeMaterial.BuildMinFanDuty = modeMaterialData.BuildMinFanDuty;
                                dbModeMaterial.PWMCh0 = modeMaterialData.PWMCh0;
                                dbModeMaterial.PWMCh1 = modeMaterialData.PWMCh1;
                                dbModeMaterial.PWMCh2 = modeMaterialData.PWMCh2;
                                dbModeMaterial.PWMCh3 = modeMaterialData.PWMCh3;
                                dbModeMaterial.PWMCh4 = modeMaterialData.PWMCh4;
                                dbModeMaterial.PWMCh5 = modeMaterialData.PWMCh5;
                                dbModeMaterial.PrintModeId = printModeIdArray[index];
                                dbModeMaterial.MaterialId = materialIdArray[index];
                                dbModeMaterial.WaveformId = waveformIdArray[index];
                                // context.Entry gives the tracking entry, so the state check below
                                // can tell a row loaded from the database from one added earlier
                                // in this batch.
                                var entry = context.Entry(dbModeMaterial);

                                // Marking the entry Modified flags every mapped column for update,
                                // not only the ones whose values changed.
                                if (entry.State != EntityState.Added)
                                {
                                    entry.State = EntityState.Modified;
                                }

                                resultModeMaterials.Add(entry.Entity);
                            }

                            // index moves forward once per input item on both branches, keeping it
                            // aligned with the three id arrays.
                            index++;
                        }

                        // write the changes to the db
                        SaveChanges(context);
                    }
                }
            }
            catch (Exception e)
            {
                // Any failure in linking or saving lands here. If HandleDatabaseException returns,
                // the whole result becomes null rather than a partial id list.
                this.HandleDatabaseException(e);
                resultModeMaterials = null;
            }
            finally
            {
                // The cache is cleared on success, on the early null return and on failure alike,
                // since child rows may already have been saved.
                this.ClearModeMaterialCache();
            }

            // Results are mapped to ids in input order. For example, inputs with Ids 5 and 0 might
            // yield [5, 12], where 12 is the key assigned to the new row. A null entity would map
            // to -1, and each long Id is narrowed to int.
            return resultModeMaterials != null ? resultModeMaterials.Select(entity => entity == null ? -1 : (int)entity.Id).ToArray() : null;
        }

        /// <summary>
        /// Deletes the mode-material value from the database.
        /// </summary>
        public void DeleteModeMaterial(long id)
        {
            // No catch here: a database error goes straight to the caller, but the finally block
            // still clears the cache.
            try
            {
                lock (DbReadWriteLock)
                {
                    using (var context = new ParameterDbContext())
                    {
                        // A missing id is not an error; nothing is removed or saved, and the cache
                        // is still cleared.
                        var modeMaterial = context.ModeMaterials.FirstOrDefault(i => i.Id == id);
                        if (modeMaterial != null)
                        {
                            context.ModeMaterials.Remove(modeMaterial);
                            SaveChanges(context);
                        }
                    }
                }
            }
            finally
            {
                this.ClearModeMaterialCache();
            }
        }
        #endregion

        #region PrintMode methods

        /// <summary>
        /// Add-update a set of print mode values.
        /// </summary>
        /// <param name="printModeDataArray">Array of data values</param>
        /// <returns>Array of print mode ids</returns>
        public int[] AddUpdatePrintMode(IPrintModeData[] printModeDataArray)
        {
            // Print modes are matched by Name, not by Id. Name works as the natural key here.
            List<PrintMode> resultPrintModes = new List<PrintMode>();
            try
            {
                // A null array throws inside this try and is handled like a database error, so the
                // caller gets null back.
                lock (DbReadWriteLock)
                {
                    using (var context = new ParameterDbContext())
                    {
                        // One query loads all stored print modes whose name appears anywhere in
                        // the batch.
                        var printModeNamesList = printModeDataArray.Select(printModeData => printModeData.Name).ToList();
                        var dbRows = context.PrintModes.Where(row => printModeNamesList.Contains(row.Name)).ToList();
                        foreach (var printModeData in printModeDataArray)
                        {
                            // This lookup is in memory over dbRows, which also holds the rows
                            // added earlier in this call.
                            var dbPrintMode = dbRows.FirstOrDefault(i => i.Name == printModeData.Name);
                            if (dbPrintMode == null)
                            {
                                dbPrintMode = new PrintMode
                                {
                                    Name = printModeData.Name,
                                    LayerHeight = printModeData.LayerHeight,
                                    RadialDPI = printModeData.RadialDPI,
                                    TangentialDPI = printModeData.TangentialDPI,
                                    TravelsPerSwath = printModeData.TravelsPerSwath,
                                    NumberOfNozzlesForScattering = printModeData.NumberOfNozzlesForScattering,
                                    RollerWastePercent = printModeData.RollerWastePercent,
                                    FireFrequency = printModeData.FireFrequency,
                                    InterlaceVector0 = printModeData.InterlaceVector0,
                                    InterlaceVector1 = printModeData.InterlaceVector1,
                                    InterlaceVector2 = printModeData.InterlaceVector2,
                                    InterlaceVector3 = printModeData.InterlaceVector3,
                                    InterlaceVector4 = printModeData.InterlaceVector4,
                                    InterlaceVector5 = printModeData.InterlaceVector5,
                                    InterlaceVector6 = printModeData.InterlaceVector6,
                                    InterlaceVector7 = printModeData.InterlaceVector7,
                                    VisibleToGui = printModeData.VisibleToGui,
                                };
                                context.PrintModes.Add(dbPrintMode);
                                // Unlike mode-materials, every new print mode joins dbRows. For
                                // example, the batch ["A", "A"] with no stored "A" produces one
                                // insert that carries the second item's values, and both result
                                // positions share one id.
                                dbRows.Add(dbPrintMode);

                                // update return value
                                resultPrintModes.Add(dbPrintMode);
                            }
                            else
                            {
                                dbPrintMode.Name = printModeData.Name;
                                dbPrintMode.LayerHeight = printModeData.LayerHeight;
                                dbPrintMode.RadialDPI = printModeData.RadialDPI;
                                dbPrintMode.TangentialDPI = printModeData.TangentialDPI;
                                dbPrintMode.TravelsPerSwath = printModeData.TravelsPerSwath;
                                dbPrintMode.NumberOfNozzlesForScattering = printModeData.NumberOfNozzlesForScattering;
                                dbPrintMode.RollerWastePercent = printModeData.RollerWastePercent;
                                dbPrintMode.FireFrequency = printModeData.FireFrequency;
                                dbPrintMode.InterlaceVector0 = printModeData.InterlaceVector0;
                                dbPrintMode.InterlaceVector1 = printModeData.InterlaceVector1;
                                dbPrintMode.InterlaceVector2 = printModeData.InterlaceVector2;
                                dbPrintMode.InterlaceVector3 = printModeData.InterlaceVector3;
                                dbPrintMode.InterlaceVector4 = printModeData.InterlaceVector4;
                                dbPrintMode.InterlaceVector5 = printModeData.InterlaceVector5;
                                dbPrintMode.InterlaceVector6 = printModeData.InterlaceVector6;
                                dbPrintMode.InterlaceVector7 = printModeData.InterlaceVector7;
                                dbPrintMode.VisibleToGui = printModeData.VisibleToGui;

                                var entry = context.Entry(dbPrintMode);

                                // A row added earlier in this batch must stay Added; switching it
                                // to Modified would issue an update for a row that does not exist
                                // yet.
                                if (entry.State != EntityState.Added)
                                {
                                    entry.State = EntityState.Modified;
                                }

                                // Each input gets a result slot even when two inputs resolve to
                                // the same entity, so the returned array always matches the input
                                // length.
                                resultPrintModes.Add(entry.Entity);
                            }
                        }

                        // write the changes to the db
                        SaveChanges(context);
                    }
                }
            }
            catch (Exception ex)
            {
                // As with mode-materials, a failure throws away all ids for the batch; print modes
                // already changed in this context are not saved.
                this.HandleDatabaseException(ex);
                resultPrintModes = null;
            }
            finally
            {
                this.ClearModeMaterialCache();
            }

            // Ids are read after the save step, so new print modes report the keys they received
            // during it.
            return resultPrintModes != null ? resultPrintModes.Select(entity => entity == null ? -1 : (int)entity.Id).ToArray() : null;
        }

        /// <summary>
        /// Deletes the print mode value from the database.
        /// </summary>
        public void DeletePrintMode(string printModeName)
        {
            // Deleting by name removes at most the first matching row. This method has no finally,
            // so the mode-material cache is not cleared here.
            try
            {
                lock (DbReadWriteLock)
                {
                    using (var context = new ParameterDbContext())
                    {
                        var printMode = context.PrintModes.FirstOrDefault(i => i.Name == printModeName);
                        if (printMode != null)
                        {
                            context.PrintModes.Remove(printMode);
                            SaveChanges(context);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Errors go to HandleDatabaseException and are not passed on through a return
                // value; the caller cannot tell a failed delete from a missing name.
                this.HandleDatabaseException(e);
            }
        }
        #endregion

        #region MaterialReplacements methods

        /// <summary>
        /// Add-update a set of MRW values.
        /// </summary>
        /// <param name="mrwDataArray">Array of data values</param>
        /// <returns>Array of mrw ids</returns>
        public int[] AddUpdateMrw(IMrwData[] mrwDataArray)
        {
            // Material-replacement rows are keyed by the pair (MaterialToId, MaterialFromId), in
            // that direction; swapping the two ids refers to a different row.
            List<MaterialReplacements> resultMrws = new List<MaterialReplacements>();
            try
            {
                lock (DbReadWriteLock)
                {
                    using (var context = new ParameterDbContext())
                    {
                        foreach (var mrwData in mrwDataArray)
                        {
                            // Each item runs its own database query, which sees only rows already
                            // saved and not ones added earlier in this call, so a pair repeated
                            // within one batch is added twice.
                            var dbMrw = context.MaterialReplacement.FirstOrDefault(i => i.MaterialToId == mrwData.MaterialToId && i.MaterialFromId == mrwData.MaterialFromId);
                            if (dbMrw == null)
                            {
                                // insert new record into DB
                                dbMrw = new MaterialReplacements
                                {
                                    MaterialToId = mrwData.MaterialToId,
                                    MaterialFromId = mrwData.MaterialFromId,
                                    TravelCountSolvato = mrwData.TravelCount,
                                    TravelCountArbel = mrwData.TravelCount,
                                    TravelCountSolvato4KG = mrwData.TravelCount,
                                    CanShareHead = mrwData.CanShareHead,
                                    IsHowNeeded = mrwData.IsHowNeeded,
                                };
                                context.MaterialReplacement.Add(dbMrw);

                                resultMrws.Add(dbMrw);
                            }
                            else
                            {
                                dbMrw.MaterialToId = mrwData.MaterialToId;
                                dbMrw.MaterialFromId = mrwData.MaterialFromId;
                                // The one incoming TravelCount is written to all three
                                // machine-type columns, so after this write
                                // GetTravelCountByMachineType returns the same value whatever the
                                // machine type.
                                dbMrw.TravelCountSolvato = mrwData.TravelCount;
                                dbMrw.TravelCountArbel = mrwData.TravelCount;
                                dbMrw.TravelCountSolvato4KG = mrwData.TravelCount;
                                dbMrw.CanShareHead = mrwData.CanShareHead;
                                dbMrw.IsHowNeeded = mrwData.IsHowNeeded;

                                // For a row just loaded by the query, the entry is tracked and not
                                // Added, so the guard below marks it Modified.
                                var entry = context.Entry(dbMrw);

                                if (entry.State != EntityState.Added)
                                {
                                    entry.State = EntityState.Modified;
                                }

                                resultMrws.Add(entry.Entity);
                            }
                        }

                        // write the changes to the db
                        SaveChanges(context);
                    }
                }
            }
            catch (Exception ex)
            {
                // On failure none of the batch is saved and the caller gets null; the cache is
                // still cleared in finally.
                this.HandleDatabaseException(ex);
                resultMrws = null;
            }
            finally
            {
                this.ClearModeMaterialCache();
            }

            // Results follow input order. An inserted pair gets the key assigned during the save,
            // and an updated pair keeps its stored Id.
            return resultMrws != null ? resultMrws.Select(entity => entity == null ? -1 : (int)entity.Id).ToArray() : null;
        }

        /// <summary>
        /// Picks the travel-count column that matches the configured machine type. An unrecognised
        /// type is logged as an error and gives -1, so callers must treat -1 as "no value", not as
        /// a count.
        /// </summary>
        private int GetTravelCountByMachineType(MaterialReplacements dbData)
        {
            switch (this.MachineConfiguration.MachineType)
            {
                case MachineType.Solvato:
                    return dbData.TravelCountSolvato;

                case MachineType.Arbel:
                    return dbData.TravelCountArbel;

                case MachineType.Solvato4KG:
                    return dbData.TravelCountSolvato4KG;

                default:
                    // The message holds the machine-type value that fell through the switch.
                    Jaldetia.Common.Utilities.Logging.Logger.Log(Jaldetia.Common.Utilities.Logging.LogLevel.Error, $"Machine type = '{this.MachineConfiguration.MachineType}' is not valid");
                    return -1;
            }
        }

        /// <summary>
        /// Reads the weight from the target material alone; no replacement row is consulted, so
        /// this works even when no to/from pair exists.
        /// </summary>
        public int GetPartialMrwWeightGrIfHowNeeded(int materialToId)
        {
            var materialTo = this.GetMaterialById(materialToId);
            if (materialTo == null)
            {
                return -1;
            }

            // -1 above means the material was not found; any other value is passed through from
            // the material record unchanged.
            return materialTo.PartialMrwWeightGrIfHowNeeded;
        }

        /// <summary>
        /// Removes the single replacement row for this exact to/from pair. A missing pair is a
        /// no-op and does not save.
        /// </summary>
        public void DeleteMrw(int materialToId, int materialFromId)
        {
            try
            {
                lock (DbReadWriteLock)
                {
                    using (var context = new ParameterDbContext())
                    {
                        var mrw = context.MaterialReplacement.FirstOrDefault(i => i.MaterialToId == materialToId && i.MaterialFromId == materialFromId);
                        if (mrw != null)
                        {
                            context.MaterialReplacement.Remove(mrw);
                            SaveChanges(context);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Like DeletePrintMode, errors are handled here instead of being rethrown, and the
                // mode-material cache is not cleared after this delete.
                this.HandleDatabaseException(e);
            }
        }
        #endregion
    }
}
