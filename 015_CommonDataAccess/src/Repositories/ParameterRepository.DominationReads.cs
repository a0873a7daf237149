/*
 * Reads the parameter database's materials, material replacements, alert actions, print modes,
 * waveforms, calibrations and rule parameters into service-layer data objects, and can also empty
 * a set of these tables in one call. Each method takes DbReadWriteLock, opens its own
 * ParameterDbContext, copies entity columns into a data object and sends any exception to
 * HandleDatabaseException. If that handler returns, the method returns whatever it had built by
 * then: null, a default object or a partly filled array. The list methods enumerate rows and fetch
 * each item again through the single-item getter by name, so that getter's lock is re-entered on
 * the same thread, which a C# lock allows. GetWaveforms and GetCalibrations copy their rows into a
 * list and release the lock before fetching each item, while the other list methods make their
 * per-item calls inside the outer lock and open context.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.DataAccess.Entities;
using Common.DataAccess.Interfaces;
using Common.Services;
using Common.Services.Interfaces;
using Common.Services.Models;
using Microsoft.EntityFrameworkCore;
using Jaldetia.Common.Utilities.Logging;
using IMaterialData = Common.Services.Interfaces.IMaterialData;
using IMrwData = Common.Services.Interfaces.IMrwData;

namespace Common.DataAccess.Repositories
{
    public partial class ParameterRepository : RepositoryBase, IParameterRepository
    {
        #region Materials

        /// <summary>
        /// Returns null for a null or empty name, when no row has this license name, or when the
        /// query throws and HandleDatabaseException returns, because materialData is still null at
        /// that point.
        /// </summary>
        public IMaterialData GetMaterialByLicenseName(string materialLicenseName)
        {
            // Returning here means no context is opened and no lock is taken for an empty name.
            if (string.IsNullOrEmpty(materialLicenseName))
                return null;

            MaterialData materialData = null;
            try
            {
                Material dbMaterial;
                // The lock covers only the query. The mapping below reads the entity that was
                // already loaded, after the context has been disposed.
                lock (DbReadWriteLock)
                {
                    using (var db = new ParameterDbContext())
                    {
                        // If several rows share the license name, only the first one the query
                        // returns is used.
                        dbMaterial = db.Materials.FirstOrDefault(i => i.LicenseName == materialLicenseName);
                    }
                }

                if (dbMaterial == null)
                    return null;

                // This mapping also copies the three cartridge level-sense and threshold columns,
                // which GetMaterial(int) below does not set.
                materialData = new MaterialData
                {
                    UserFriendlyName = dbMaterial.Name,
                    LicenseName = dbMaterial.LicenseName,
                    MaterialId = dbMaterial.MaterialId,
                    SupportGridPriority = dbMaterial.SupportGridPriority,
                    Family = dbMaterial.Family,
                    CureFactor = dbMaterial.CureFactor,
                    IsSupport = dbMaterial.IsSupport,
                    IsWssCarpet = dbMaterial.IsWssCarpet,
                    Density = dbMaterial.Density,
                    WetHowDensity = dbMaterial.WetHowDensity,
                    SchemaVersion = dbMaterial.SchemaVersion,
                    CartridgeLevelSenseMaterialSlope = dbMaterial.CartridgeLevelSenseMaterialSlope,
                    CartridgeLevelSenseMaterialOffset = dbMaterial.CartridgeLevelSenseMaterialOffset,
                    CartridgeEmptyThreshold = dbMaterial.CartridgeEmptyThreshold,
                    IsFlexMaterial = dbMaterial.IsFlexMaterial,
                    IsToughMaterial = dbMaterial.IsToughMaterial,
                    IsBioCompatible = dbMaterial.IsBioCompatible,
                    FilterCounterFactor = dbMaterial.FilterCounterFactor,
                    VppOffset = dbMaterial.VppOffset,
                    GelMatrixMRWMixRank = dbMaterial.GelMatrixMRWMixRank,
                    UsageGroup = dbMaterial.UsageGroup,
                    PartialMrwWeightGrIfHowNeeded = dbMaterial.PartialMrwWeightGrIfHowNeeded
                };
            }

            catch (Exception e)
            {
                HandleDatabaseException(e);
            }

            return materialData;
        }

        /// <summary>
        /// Builds one entry per Materials row by re-reading the row through GetMaterialByName with
        /// its Name, and skips null results. An exception stops the loop, so the array then holds
        /// only the materials added before the failure.
        /// </summary>
        public IMaterialData[] GetMaterials()
        {
            var materials = new List<IMaterialData>();
            try
            {
                lock (DbReadWriteLock)
                {
                    using (var db = new ParameterDbContext())
                    {
                        // Enumerating the DbSet runs the query while this context is open and the
                        // lock is held. GetMaterialByName is therefore called in the middle of
                        // that enumeration.
                        var materialRecords = db.Materials;
                        foreach (var dbMaterial in materialRecords)
                        {
                            var material = GetMaterialByName(dbMaterial.Name);
                            if (material != null)
                                materials.Add(material);
                        }
                    }
                }
            }

            catch (Exception e)
            {
                HandleDatabaseException(e);
            }

            return materials.ToArray();
        }

        #endregion

        #region MrwData

        /// <summary>
        /// Returns one MrwData per MaterialReplacement row, in the order the query yields them.
        /// TravelCount comes from GetTravelCountByMachineType for each row, and a failure partway
        /// returns the rows collected before it.
        /// </summary>
        public IMrwData[] GetMrwData()
        {
            var materials = new List<IMrwData>();
            try
            {
                lock (DbReadWriteLock)
                {
                    using (var db = new ParameterDbContext())
                    {
                        var records = db.MaterialReplacement;
                        foreach (var materialReplacement in records)
                        {
                            var mrw = new MrwData
                            {
                                MaterialToId = materialReplacement.MaterialToId,
                                MaterialFromId = materialReplacement.MaterialFromId,
                                TravelCount = GetTravelCountByMachineType(materialReplacement),
                                CanShareHead = materialReplacement.CanShareHead,
                                IsHowNeeded = materialReplacement.IsHowNeeded
                            };

                            materials.Add(mrw);
                        }
                    }
                }
            }

            catch (Exception e)
            {
                HandleDatabaseException(e);
            }

            return materials.ToArray();
        }

        /// <summary>
        /// Returns the largest travel count among all replacements into materialToId, using the
        /// column for the configured machine type. Returns -1 when no row targets that material,
        /// when the machine type has no column, or when the query fails. For example, Solvato counts
        /// of 3 and 7 give 7.
        /// </summary>
        public int GetMrwMaxTravels(int materialToId)
        {
            int res = -1;
            try
            {
                lock (DbReadWriteLock)
                {
                    using (var db = new ParameterDbContext())
                    {
                        // This only composes the query. Any() below and the chosen Max() each send
                        // their own query to the database.
                        var dbMrws = db.MaterialReplacement.Where(i => i.MaterialToId == materialToId);
                        // Max over no rows would throw, so the guard leaves res at -1 when no
                        // replacement targets materialToId.
                        if (dbMrws.Any())
                        {
                            // MachineConfiguration.MachineType is read on every call, so a change
                            // to the configured type affects the next call.
                            switch (MachineConfiguration.MachineType)
                            {
                                case MachineType.Solvato:
                                    res = dbMrws.Select(i => i.TravelCountSolvato).Max();
                                    break;
                                case MachineType.Arbel:
                                    res = dbMrws.Select(i => i.TravelCountArbel).Max();
                                    break;
                                case MachineType.Solvato4KG:
                                    res = dbMrws.Select(i => i.TravelCountSolvato4KG).Max();
                                    break;
                                // Only Solvato, Arbel and Solvato4KG have travel-count columns. Any
                                // other type is logged and reported as -1 rather than thrown.
                                default:
                                    Logger.Log(LogLevel.Error,
                                        $"Machine type = '{MachineConfiguration.MachineType}' is not valid");
                                    res = -1;
                                    break;
                            }
                        }
                    }
                }
            }

            catch (Exception e)
            {
                HandleDatabaseException(e);
            }

            return res;
        }

        #endregion

        #region AlertActions

        /// <summary>
        /// Maps every AlertActions row, and the stored GUI type passes through
        /// UpdateAlertActionGuiType. An exception returns only the actions collected before it.
        /// </summary>
        public IAlertActionData[] GetAlertActions()
        {
            var alertActonsList = new List<IAlertActionData>();
            try
            {
                lock (DbReadWriteLock)
                {
                    using (var db = new ParameterDbContext())
                    {
                        var records = db.AlertActions;
                        foreach (var alertActions in records)
                        {
                            var alertActionData = new AlertActionData
                            {
                                Code = alertActions.Code,
                                AlertDescription = alertActions.AlertDescription,
                                AlertActionGuiType = UpdateAlertActionGuiType(alertActions.AlertActionGuiType),
                                AlertActionGuiName = alertActions.AlertActionGuiName
                            };

                            alertActonsList.Add(alertActionData);
                        }
                    }
                }
            }

            catch (Exception e)
            {
                HandleDatabaseException(e);
            }

            return alertActonsList.ToArray();
        }

        /// <summary>
        /// Never returns null: a missing code, or a query failure that HandleDatabaseException
        /// returns from, gives a default with Code 0, empty strings and NoGui. For example, asking
        /// for code 42 when no row has it returns an object whose Code is 0, not 42.
        /// </summary>
        public IAlertActionData GetAlertActionsAccordingCode(long code)
        {
            IAlertActionData res = null;
            AlertActions dbAlertActionData = null;
            try
            {
                lock (DbReadWriteLock)
                {
                    using (var db = new ParameterDbContext())
                    {
                        dbAlertActionData = db.AlertActions.FirstOrDefault(i => i.Code == code);
                    }
                }
            }

            catch (Exception e)
            {
                HandleDatabaseException(e);
            }

            // The default is built on every call, even when a row was found and it is then
            // discarded.
            var defaultData = new AlertActionData
            {
                Code = 0,
                AlertDescription = string.Empty,
                AlertActionGuiType = AlertActionGuiType.NoGui,
                AlertActionGuiName = string.Empty
            };

            if (dbAlertActionData == null)
                return defaultData;

            {
                // The found row goes through the same GUI-type conversion as GetAlertActions, so
                // both methods report the same type for a code.
                res = new AlertActionData
                {
                    Code = dbAlertActionData.Code,
                    AlertDescription = dbAlertActionData.AlertDescription,
                    AlertActionGuiType = UpdateAlertActionGuiType(dbAlertActionData.AlertActionGuiType),
                    AlertActionGuiName = dbAlertActionData.AlertActionGuiName
                };
            }

            return res;
        }

        /// <summary>
        /// Converts the stored integer to AlertActionGuiType. On a Solvato machine the
        /// SolvatoWarmUpPriorWarmUpPromptAfterOk type is turned into NoGui, so that prompt is never
        /// shown there. Any other integer is cast as is, including values with no named enum
        /// member.
        /// </summary>
        private AlertActionGuiType UpdateAlertActionGuiType(int alertActionGuiType)
        {
            if (alertActionGuiType == (int)AlertActionGuiType.SolvatoWarmUpPriorWarmUpPromptAfterOk
                && MachineConfiguration.MachineType == MachineType.Solvato)
            {
                return AlertActionGuiType.NoGui;
            }

            return (AlertActionGuiType)alertActionGuiType;
        }

        #endregion

        #region Mrw

        /// <summary>
        /// Looks up the replacement in one direction only: the row must match materialToId as its
        /// target and materialFromId as its source. A row stored for (3, 5) does not answer a
        /// request for (5, 3).
        /// </summary>
        public IMrwData GetMrwAccordingIds(int materialToId, int materialFromId)
        {
            IMrwData res = null;
            MaterialReplacements dbMaterialReplacement = null;
            try
            {
                lock (DbReadWriteLock)
                {
                    using (var db = new ParameterDbContext())
                    {
                        dbMaterialReplacement = db.MaterialReplacement
                            .FirstOrDefault(i => i.MaterialToId == materialToId && i.MaterialFromId == materialFromId);
                    }
                }
            }

            catch (Exception e)
            {
                HandleDatabaseException(e);
            }

            // When no row matches, the caller still gets the ids it asked for, together with
            // TravelCount -1, CanShareHead false and IsHowNeeded true. For example, (5, 3) with no
            // row gives To 5, From 3 and TravelCount -1.
            var defaultData = new MrwData
            {
                MaterialToId = materialToId,
                MaterialFromId = materialFromId,
                TravelCount = -1,
                CanShareHead = false,
                IsHowNeeded = true
            };
            
            if (dbMaterialReplacement == null)
                return defaultData;

            {
                res = new MrwData
                {
                    MaterialToId = dbMaterialReplacement.MaterialToId,
                    MaterialFromId = dbMaterialReplacement.MaterialFromId,
                    TravelCount = GetTravelCountByMachineType(dbMaterialReplacement),
                    CanShareHead = dbMaterialReplacement.CanShareHead,
                    IsHowNeeded = dbMaterialReplacement.IsHowNeeded
                };
            }

            return res;
        }

        #endregion

        #region PrintModes

        /// <summary>
        /// Finds the print mode by Name and resolves the parent and standard ids to names with Find
        /// on the same context. A null id gives a null name, and so does an id whose row is
        /// missing, through the ?. operator.
        /// </summary>
        public IPrintModeData GetPrintMode(string printModeName)
        {
            PrintModeData printModeData = null;
            try
            {
                lock (DbReadWriteLock)
                {
                    using (var db = new ParameterDbContext())
                    {
                        var dbPrintMode = db.PrintModes.FirstOrDefault(i => i.Name == printModeName);
                        // Returning here leaves both the using block and the lock, so the context
                        // is disposed and the lock is released before null is returned.
                        if (dbPrintMode == null)
                            return null;

                        // This mapping sets RollerWastePercent. The id-based GetPrintMode below
                        // leaves it at PrintModeData's default.
                        printModeData = new PrintModeData
                        {
                            Name = dbPrintMode.Name,
                            LayerHeight = dbPrintMode.LayerHeight,
                            RadialDPI = dbPrintMode.RadialDPI,
                            TangentialDPI = dbPrintMode.TangentialDPI,
                            TravelsPerSwath = dbPrintMode.TravelsPerSwath,
                            NumberOfNozzlesForScattering = dbPrintMode.NumberOfNozzlesForScattering,
                            RollerWastePercent = dbPrintMode.RollerWastePercent,
                            FireFrequency = dbPrintMode.FireFrequency,
                            InterlaceVector0 = dbPrintMode.InterlaceVector0,
                            InterlaceVector1 = dbPrintMode.InterlaceVector1,
                            InterlaceVector2 = dbPrintMode.InterlaceVector2,
                            InterlaceVector3 = dbPrintMode.InterlaceVector3,
                            InterlaceVector4 = dbPrintMode.InterlaceVector4,
                            InterlaceVector5 = dbPrintMode.InterlaceVector5,
                            InterlaceVector6 = dbPrintMode.InterlaceVector6,
                            InterlaceVector7 = dbPrintMode.InterlaceVector7,
                            ParentPrintMode = dbPrintMode.ParentPrintModeId.HasValue
                                ? db.PrintModes.Find(dbPrintMode.ParentPrintModeId)?.Name
                                : null,
                            StandardPrintMode = dbPrintMode.StandardPrintModeId.HasValue
                                ? db.PrintModes.Find(dbPrintMode.StandardPrintModeId)?.Name
                                : null,
                            VisibleToGui = dbPrintMode.VisibleToGui
                        };
                    }
                }
            }

            catch (Exception e)
            {
                HandleDatabaseException(e);
            }

            return printModeData;
        }
        /// <summary>
        /// Re-reads each PrintModes row through GetPrintMode by name while the outer query is still
        /// enumerating, so each name opens a second context inside the held lock. Modes that come
        /// back null are skipped.
        /// </summary>
        public IPrintModeData[] GetPrintModes()
        {
            var printModeList = new List<IPrintModeData>();
            try
            {
                lock (DbReadWriteLock)
                {
                    using (var db = new ParameterDbContext())
                    {
                        var dbPrintModeList = db.PrintModes;
                        // Throwing sends a null set to the catch below, and the method then
                        // returns an empty array.
                        if (dbPrintModeList == null)
                            throw new NullReferenceException("printModes");

                        foreach (var printMode in dbPrintModeList)
                        {
                            var dbPrintMode = GetPrintMode(printMode.Name);
                            
                            if (dbPrintMode != null)
                                printModeList.Add(dbPrintMode);
                        }
                    }
                }
            }

            catch (Exception e)
            {
                HandleDatabaseException(e);
            }

            return printModeList.ToArray();
        }

        /// <summary>
        /// Same mapping as the name-based overload, but the lookup is by the row Id and the parent
        /// and standard rows are loaded with FirstOrDefault. RollerWastePercent is not copied, and
        /// null is returned when no row has printModeId.
        /// </summary>
        private IPrintModeData GetPrintMode(int printModeId)
        {
            PrintModeData printModeData = null;

            try
            {
                lock (DbReadWriteLock)
                {
                    using (var db = new ParameterDbContext())
                    {
                        var dbPrintMode = db.PrintModes.FirstOrDefault(i => i.Id == printModeId);
                        if (dbPrintMode == null)
                            return null;

                        PrintMode dbParentPrintMode = null;
                        if (dbPrintMode.ParentPrintModeId.HasValue)
                        {
                            dbParentPrintMode = db.PrintModes.FirstOrDefault(i => i.Id == dbPrintMode.ParentPrintModeId);
                        }

                        PrintMode dbStandardPrintMode = null;
                        if (dbPrintMode.StandardPrintModeId.HasValue)
                        {
                            dbStandardPrintMode =
                                db.PrintModes.FirstOrDefault(i => i.Id == dbPrintMode.StandardPrintModeId);
                        }

                        printModeData = new PrintModeData
                        {
                            Name = dbPrintMode.Name,
                            LayerHeight = dbPrintMode.LayerHeight,
                            RadialDPI = dbPrintMode.RadialDPI,
                            TangentialDPI = dbPrintMode.TangentialDPI,
                            TravelsPerSwath = dbPrintMode.TravelsPerSwath,
                            NumberOfNozzlesForScattering = dbPrintMode.NumberOfNozzlesForScattering,
                            FireFrequency = dbPrintMode.FireFrequency,
                            InterlaceVector0 = dbPrintMode.InterlaceVector0,
                            InterlaceVector1 = dbPrintMode.InterlaceVector1,
                            InterlaceVector2 = dbPrintMode.InterlaceVector2,
                            InterlaceVector3 = dbPrintMode.InterlaceVector3,
                            InterlaceVector4 = dbPrintMode.InterlaceVector4,
                            InterlaceVector5 = dbPrintMode.InterlaceVector5,
                            InterlaceVector6 = dbPrintMode.InterlaceVector6,
                            InterlaceVector7 = dbPrintMode.InterlaceVector7,
                            ParentPrintMode = dbParentPrintMode?.Name,
                            StandardPrintMode = dbStandardPrintMode?.Name,
                            VisibleToGui = dbPrintMode.VisibleToGui
                        };
                    }
                }
            }

            catch (Exception e)
            {
                HandleDatabaseException(e);
            }

            return printModeData;
        }
        #endregion

        #region Waveforms

        /// <summary>
        /// A missing name throws NullReferenceException inside the try. If HandleDatabaseException
        /// returns, the method returns null, the same as when the calibration cannot be found.
        /// </summary>
        public IWaveformData GetWaveform(string waveformName, bool bypassCache = false)
        {
            WaveformData waveformData = null;
            Waveform dbWaveform;
            try
            {
                lock (DbReadWriteLock)
                {
                    using (var db = new ParameterDbContext())
                    {
                        dbWaveform = db.Waveforms.FirstOrDefault(i => i.Name == waveformName);
                        if (dbWaveform == null)
                            throw new NullReferenceException(nameof(waveformName));
                    }
                }

                // The calibration is fetched after this method's context is disposed, and
                // bypassCache is passed on, so the waveform and its calibration are read from the
                // same source choice.
                var calibration = GetCalibration(dbWaveform.CalibrationId, bypassCache);
                // A waveform whose calibration cannot be loaded is not returned at all, rather
                // than being returned with no calibration.
                if (calibration == null)
                    return null;

                waveformData = new WaveformData
                {
                    Name = dbWaveform.Name,
                    Delay1TenNs = dbWaveform.Delay1TenNs,
                    Dwell1TenNs = dbWaveform.Dwell1TenNs,
                    Fall1TenNs = dbWaveform.Fall1TenNs,
                    Hin2TenNs = dbWaveform.Hin2TenNs,
                    Min2TenNs = dbWaveform.Min2TenNs,
                    NumPulses = dbWaveform.NumPulses,
                    StatesDelayTenNs = dbWaveform.StatesDelayTenNs,
                    Width2TenNs = dbWaveform.Width2TenNs,
                    DropWeight = dbWaveform.DropWeight,
                    CalibrationData = calibration
                };
            }

            catch (Exception e)
            {
                HandleDatabaseException(e);
            }

            return waveformData;
        }

        /// <summary>
        /// The ToList copies all rows while the lock is held. The per-waveform lookups then run
        /// outside it, and each one re-reads its row by name and loads its calibration.
        /// </summary>
        public IWaveformData[] GetWaveforms(bool bypassCache = false)
        {
            var waveforms = new List<IWaveformData>();
            try
            {
                List<Waveform> dbWaveforms;
                lock (DbReadWriteLock)
                {
                    using (var db = new ParameterDbContext())
                    {
                        dbWaveforms = db.Waveforms.ToList();
                    }
                }

                foreach (var waveform in dbWaveforms)
                {
                    // If two rows share a name, each lookup returns the first match, so the array
                    // would hold that waveform twice.
                    var waveformData = GetWaveform(waveform.Name, bypassCache);
                    if (waveformData != null)
                        waveforms.Add(waveformData);
                }
            }

            catch (Exception e)
            {
                HandleDatabaseException(e);
            }

            return waveforms.ToArray();
        }

        #endregion

        #region Calibrations

        /// <summary>
        /// The VPP range is read from two parameters before the lock is taken. If a parameter is
        /// missing or is not a float parameter or core value, the ?. and ?? chain stores the
        /// default of Value's type in place of a number.
        /// </summary>
        public ICalibrationData GetCalibration(string calibrationName, bool bypassCache = false)
        {
            var minVppFallbackValue = GetParameter(ParameterIDs.PrintManager_InitRecipe_MinPrintHeadVpp, bypassCache) as IFloatParameter;
            var maxVppFallbackValue = GetParameter(ParameterIDs.PrintManager_InitRecipe_MaxPrintHeadVpp, bypassCache) as IFloatParameter;

            CalibrationData calibrationData = null;
            try
            {
                lock (DbReadWriteLock)
                {
                    using (var db = new ParameterDbContext())
                    {
                        // ValidCache is given a query for just this calibration name, with
                        // updateCache and delete both false, before either table is read.
                        ValidCache(db, GenerateCacheQuery(CacheTable.Calibrations, new CacheColumn[1], new[] { calibrationName }), updateCache: false, delete: false);

                        // bypassCache chooses the table: true reads Calibrations and false reads
                        // CalibrationsCache. Both are handled as CalibrationBase, so the mapping
                        // below is the same for either.
                        CalibrationBase dbCalibration = bypassCache
                            ? db.Calibrations.FirstOrDefault(i => i.Name == calibrationName)
                            : db.CalibrationsCache.FirstOrDefault(i => i.Name == calibrationName);

                    // A missing calibration throws inside the try. If HandleDatabaseException
                    // returns, the method returns null, and GetWaveform then drops the waveform.
                    if (dbCalibration == null)
                        throw new NullReferenceException(nameof(dbCalibration));

                    calibrationData = new CalibrationData(MachineConfiguration.NumberOfChannels)
                    {
                        Name = dbCalibration.Name,
                        MinPrintHeadVppValue = (minVppFallbackValue as IFloatCoreValue)?.Value ?? default,
                        MaxPrintHeadVppValue = (maxVppFallbackValue as IFloatCoreValue)?.Value ?? default,
                    };

                    // Each channel index is mapped by hand to the fixed columns Ch0 to Ch5. For
                    // example, with NumberOfChannels = 4, only Ch0 to Ch3 are copied. An index of
                    // 6 or more matches no case, so that array slot keeps the value the
                    // CalibrationData constructor gave it.
                    for (var i = 0; i < MachineConfiguration.NumberOfChannels; i++)
                    {
                        switch (i)
                        {
                            case 0:
                                calibrationData.PrintHeadVppArr[0] = dbCalibration.PrintheadVppCh0;
                                calibrationData.PrintheadDropWeightArr[0] = dbCalibration.PrintheadDropWeightCh0;
                                break;
                            case 1:
                                calibrationData.PrintHeadVppArr[1] = dbCalibration.PrintheadVppCh1;
                                calibrationData.PrintheadDropWeightArr[1] = dbCalibration.PrintheadDropWeightCh1;
                                break;
                            case 2:
                                calibrationData.PrintHeadVppArr[2] = dbCalibration.PrintheadVppCh2;
                                calibrationData.PrintheadDropWeightArr[2] = dbCalibration.PrintheadDropWeightCh2;
                                break;
                            case 3:
                                calibrationData.PrintHeadVppArr[3] = dbCalibration.PrintheadVppCh3;
                                calibrationData.PrintheadDropWeightArr[3] = dbCalibration.PrintheadDropWeightCh3;
                                break;
                            case 4:
                                calibrationData.PrintHeadVppArr[4] = dbCalibration.PrintheadVppCh4;
                                calibrationData.PrintheadDropWeightArr[4] = dbCalibration.PrintheadDropWeightCh4;
                                break;
                            case 5:
                                calibrationData.PrintHeadVppArr[5] = dbCalibration.PrintheadVppCh5;
                                calibrationData.PrintheadDropWeightArr[5] = dbCalibration.PrintheadDropWeightCh5;
                                break;
                        }
                    }
                }
                  }
            }

            catch (Exception e)
            {
                HandleDatabaseException(e);
            }

            return calibrationData;
        }

        /// <summary>
        /// Lists all calibrations from the table that bypassCache selects, then rebuilds each one
        /// through GetCalibration by name. Each of those calls runs its own ValidCache check and
        /// reads the two VPP parameters again.
        /// </summary>
        public ICalibrationData[] GetCalibrations(bool bypassCache = false)
        {
            var calibrationFiles = new List<ICalibrationData>();
            try
            {
                List<CalibrationBase> dbCalibrations;
                lock (DbReadWriteLock)
                {
                    using (var db = new ParameterDbContext())
                    {
                        // The null column and value arguments make the cache query cover the whole
                        // Calibrations table rather than a single name.
                        ValidCache(db, GenerateCacheQuery(CacheTable.Calibrations, null, null), updateCache: false, delete: false);
                        dbCalibrations = bypassCache
                            ? new List<CalibrationBase>(db.Calibrations.ToList())
                            : new List<CalibrationBase>(db.CalibrationsCache.ToList());
                    }
                }

                // This loop runs after the lock is released, and a calibration that comes back
                // null is left out of the result.
                foreach (var calibration in dbCalibrations)
                {
                    var calibrationData = GetCalibration(calibration.Name, bypassCache);
                    if (calibrationData != null)
                        calibrationFiles.Add(calibrationData);
                }
            }

            catch (Exception e)
            {
                HandleDatabaseException(e);
            }

            return calibrationFiles.ToArray();
        }
        #endregion

        #region Rule Parameters

        /// <summary>
        /// A missing name logs a warning and then throws inside the try. If HandleDatabaseException
        /// returns, the method returns null, and GetRuleParameters then skips that entry.
        /// </summary>
        public IRuleParameterData GetRuleParameter(string ruleParameterName)
        {
            RuleParameterData ruleParameterData = null;
            RuleParameter ruleParameter;
            try
            {
                lock (DbReadWriteLock)
                {
                    using (var db = new ParameterDbContext())
                    {
                        ruleParameter = db.RuleParameters.FirstOrDefault(i => i.ParameterName == ruleParameterName);
                        if (ruleParameter == null)
                        {
                            Logger.Log(LogLevel.Warning, "Failed to find rule for parameter " + ruleParameterName + ".");
                            throw new NullReferenceException(nameof(ruleParameterName));
                        }

                        // GetRule is called while this lock is held and this context is still
                        // open.
                        DominationRule dominationRule = GetRule(ruleParameter.RuleId);
                        ruleParameterData = new RuleParameterData(ruleParameter.ParameterName, dominationRule);
                    }
                }
            }

            catch (Exception e)
            {
                HandleDatabaseException(e);
            }

            return ruleParameterData;
        
        }
        /// <summary>
        /// Re-reads each RuleParameters row by name through GetRuleParameter during the outer
        /// enumeration, under the held lock. Entries that come back null are skipped.
        /// </summary>
        public IRuleParameterData[] GetRuleParameters()
        {
            var ruleParameters = new List<IRuleParameterData>();
            try
            {
                lock (DbReadWriteLock)
                {
                    using (var db = new ParameterDbContext())
                    {
                        var ruleParametersDb = db.RuleParameters;

                        // A null set becomes an exception for the catch below, so the method
                        // returns an empty array.
                        if (ruleParametersDb == null)
                            throw new NullReferenceException("ruleParameters");

                        foreach (var ruleParameter in ruleParametersDb)
                        {
                            var ruleParameterData = GetRuleParameter(ruleParameter.ParameterName);
                            if (ruleParameterData != null)
                                ruleParameters.Add(ruleParameterData);
                        }
                    }
                }
            }

            catch (Exception e)
            {
                HandleDatabaseException(e);
            }

            return ruleParameters.ToArray();
        }
        #endregion

        /// <summary>
        /// Returns Success only after all eight deletes have run. Any failure leaves Fail, and no
        /// transaction is opened here, so tables already emptied before the failure stay empty.
        /// MaterialReplacement and AlertActions are not cleared.
        /// </summary>
        public ResponseCode ClearDominationTables()
        {
            var responseCode = ResponseCode.Fail;
            try
            {
                lock (DbReadWriteLock)
                {
                    using (var db = new ParameterDbContext())
                    {
                        // ModeMaterials is emptied before PrintModes and Materials, and
                        // RuleParameters before Rules, whose rows they point to by RuleId. Keep
                        // referencing tables ahead of the tables they refer to when adding a
                        // delete.
                        db.Database.ExecuteSqlRaw("delete from ModeMaterials");
                        db.Database.ExecuteSqlRaw("delete from PrintModes");
                        db.Database.ExecuteSqlRaw("delete from Materials");
                        db.Database.ExecuteSqlRaw("delete from Waveforms");
                        db.Database.ExecuteSqlRaw("delete from Calibrations");
                        db.Database.ExecuteSqlRaw("delete from CalibrationsCache");
                        db.Database.ExecuteSqlRaw("delete from RuleParameters");
                        db.Database.ExecuteSqlRaw("delete from Rules");
                        // This is reached only if no ExecuteSqlRaw call threw.
                        responseCode = ResponseCode.Success;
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
        /// Looks the material up by its row Id, not by MaterialId, and returns null when no row
        /// matches. The three cartridge fields that GetMaterialByLicenseName copies are not set
        /// here, so they keep MaterialData's defaults.
        /// </summary>
        private Common.Services.Interfaces.IMaterialData GetMaterial(int materialId)
        {
            MaterialData materialData = null;
            try
            {
                lock (DbReadWriteLock)
                {
                    using (var db = new ParameterDbContext())
                    {
                        var dbMaterial = db.Materials.FirstOrDefault(i => i.Id == materialId);
                        if (dbMaterial != null)
                        {
                            materialData = new MaterialData
                            {
                                UserFriendlyName = dbMaterial.Name,
                                LicenseName = dbMaterial.LicenseName,
                                MaterialId = dbMaterial.MaterialId,
                                SupportGridPriority = dbMaterial.SupportGridPriority,
                                Family = dbMaterial.Family,
                                CureFactor = dbMaterial.CureFactor,
                                IsSupport = dbMaterial.IsSupport,
                                IsWssCarpet = dbMaterial.IsWssCarpet,
                                Density = dbMaterial.Density,
                                WetHowDensity = dbMaterial.WetHowDensity,
                                SchemaVersion = dbMaterial.SchemaVersion,
                                IsFlexMaterial = dbMaterial.IsFlexMaterial,
                                IsToughMaterial = dbMaterial.IsToughMaterial,
                                IsBioCompatible = dbMaterial.IsBioCompatible,
                                FilterCounterFactor = dbMaterial.FilterCounterFactor,
                                VppOffset = dbMaterial.VppOffset,
                                GelMatrixMRWMixRank = dbMaterial.GelMatrixMRWMixRank,
                                UsageGroup = dbMaterial.UsageGroup,
                                PartialMrwWeightGrIfHowNeeded = dbMaterial.PartialMrwWeightGrIfHowNeeded
                            };
                        }
                    }
                }
            }

            catch (Exception e)
            {
                HandleDatabaseException(e);
            }

            return materialData;
        }
    }
}
