/*
 * Copies settings from an older parameter database file into the current database during an
 * installation or upgrade. MigrateParameters is the entry point. It asks the current database
 * which parameters, counters and machine-configuration entries to copy, and opens the older file
 * through a second context. It then runs each table step in a fixed order, replaces unsupported
 * working modes, and rewrites the PWM and fan values from the mode materials. Lookups into the
 * older file share one static lock, and DbCommand reads two static path fields set by
 * MigrateParameters. Most steps log and raise a migration-failed alert rather than throwing, so
 * later steps still run.
 */
using System.IO;
using System.Text;
using Common.Services.Interfaces.Errors;
using Microsoft.EntityFrameworkCore;

namespace Common.DataAccess
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;

    using Entities;
    using Interfaces;
    using Repositories;
    using Services;
    using Services.Errors;
    using Services.Interfaces;
    using Services.Models;
    using Values;
    using Jaldetia.Common.Utilities.Logging;
    using ValueType = Common.Services.ValueType;

    /// <summary>
    /// Provides parameters migration
    /// </summary>
    public static class ParameterMigrationHelper
    {
        #region Fields

        /// <summary>
        /// Synchronization object for read/write access to DB
        /// </summary>
        private static readonly object _DBReadWriteMigrationLock = new object();

        /// <summary>
        /// Path of the older database file. MigrateParameters sets it only when that file exists,
        /// and DbCommand attaches this file, so DbCommand depends on MigrateParameters having set
        /// it first.
        /// </summary>
        private static string MigrationDBFilePath;
        /// <summary>
        /// Path of the current database. DbCommand opens a fresh context on this path for every SQL
        /// statement it runs.
        /// </summary>
        private static string DatabaseDBFilePath;


        /// <summary>
        /// Every helper raises the migration-failed alert through this handler. MigrateParameters
        /// assigns it on entry, so the internal getters report through whichever handler the most
        /// recent MigrateParameters call supplied.
        /// </summary>
        private static IErrorHandler _errorHandler;

        #endregion



        /// <summary>
        /// Migrates parameters from previous DB to the new DB file.
        /// </summary>
        /// <param name="databasePath"></param>
        /// <param name="migrationFilePath"></param>
        /// <param name="machineTypeUpgrade"></param>
        /// <param name="errorHandler"></param>
        /// <param name="isScratchInstallation">true if this is a scratch installation</param>
        /// <param name="isDifferentMachinesTypeUpgrade">true if this is an upgrade between different machine types</param>
        public static bool MigrateParameters(string databasePath, string migrationFilePath,
            MachineType machineTypeUpgrade,
            IErrorHandler errorHandler,
            bool isScratchInstallation = false,
            bool isDifferentMachinesTypeUpgrade = false)
        {
            // Stored first because the helpers called later take no handler argument and report
            // through this field.
            _errorHandler = errorHandler;
            var databaseExists = File.Exists(databasePath);

            if (databaseExists)
            {
                var fi = new FileInfo(databasePath);

                // A zero-length file counts as missing, so an empty placeholder database ends the
                // call with false before any repository is created.
                if (fi.Length == 0) //indicates an empty file
                {
                    databaseExists = false;
                }
            }

            // False is returned only here and from the catch below. Every other path returns true,
            // including the one where the older file is missing.
            if (!databaseExists) return false;   //no database or missing file 
            
            // One repository object serves the whole migration. It is also passed where the
            // domination, position-compensation and maintenance-data interfaces are expected, so
            // ParameterRepository implements those too. The lists of what to copy come from this
            // repository, that is from the current database, not from the older file.
            var parameterRepository = new ParameterRepository(errorHandler);
            var parametersToCopy = parameterRepository.GetParametersToCopy();

            // An empty parameter list ends the call with true, so counters and machine
            // configuration are not migrated in that case either.
            if (parametersToCopy == null || parametersToCopy.Count == 0)
            {
                Logger.Log(LogLevel.Debug, "No parameters to copy, returning");
                return true;    //log an info and return
            }

            var countersToCopy = parameterRepository.GetCountersToCopy();
            // Unlike the parameter list, an empty counter list only logs and execution continues.
            // MigrateCounters returns on an empty list by itself.
            if (countersToCopy == null || countersToCopy.Count == 0)
            {
                Logger.Log(LogLevel.Debug, "No counters to copy, returning");
            }

            var machineConfigurationParametersToCopy = parameterRepository.GetMachineConfigurationParametersToCopy(machineTypeUpgrade);
            // Execution continues here too. MigrateMachineConfigurationParameters logs an empty
            // list, and its loop then runs zero times.
            if (machineConfigurationParametersToCopy == null || machineConfigurationParametersToCopy.Count == 0)
            {
                Logger.Log(LogLevel.Debug, "No machineConfigurationParametersToCopy to copy, returning");
            }

            // Three cases follow. If the older file exists, everything is migrated. If it is
            // missing on a scratch installation, only machine configuration is applied. If it is
            // missing otherwise, the alert is raised but true is still returned.
            var fileExists = File.Exists(migrationFilePath);
            if (fileExists)
            {
                // Both paths must be set before any step that calls DbCommand, which is reached
                // through MigrateDominationTables.
                MigrationDBFilePath = migrationFilePath;
                DatabaseDBFilePath = databasePath;

                try
                {
                    // This context reads only the older file. The current database is reached
                    // through the repository, and through DbCommand for the calibration columns.
                    IParameterDbContext migrationDb = new ParameterDbContext(MigrationDBFilePath);

                    // Simple parameters run before machine configuration. For a parameter in both
                    // lists, the machine-configuration step writes last, so it fixes the final
                    // limits and default, and the value too when it copies one.
                    MigrateSimpleParameters(migrationDb, parameterRepository, parametersToCopy);

                    // Passing isScratchInstallation here means a scratch run with an existing
                    // older file also copies every configuration value, whatever its DoCopy flag.
                    MigrateMachineConfigurationParameters(parameterRepository, machineTypeUpgrade, isScratchInstallation, machineConfigurationParametersToCopy);
                    
                    // When a special migration divides a counter value, the bay count comes from
                    // the current database's machine configuration.
                    MigrateCounters(migrationDb, parameterRepository, countersToCopy, machineTypeUpgrade);

                    // Each of these three table steps checks parametersToCopy for its own marker
                    // entry and returns when the marker is absent.
                    MigrateDominationTables(migrationDb, parameterRepository, parametersToCopy);
                    MigrateCompensationTables(migrationDb, parameterRepository, parametersToCopy);
                    MigrateMaintenanceData(migrationDb, parameterRepository, parametersToCopy);
                    // Runs whatever parametersToCopy holds. The whole virtual-channel table is
                    // copied when the older file has one; otherwise it is rebuilt from association
                    // parameters.
                    MigrateVirtualChannelsDefinitionsTable(migrationDb, parameterRepository);

                    // The working mode must be replaced before UpdateParametersTable, which reads
                    // the WorkingMode parameter to choose mode materials. Swapping the two calls
                    // would look up materials for the replaced mode.
                    CheckUnsupportedWorkingModes(parameterRepository);
                    UpdateParametersTable(parameterRepository);

                    // Runs after all counter and parameter writes, on both the full path and the
                    // scratch path.
                    parameterRepository.UpdateCounterMaterialsData();

                    Logger.Log(LogLevel.Debug, "Parameter tables migration completed");
                }
                catch (Exception ex)
                {
                    // Only exceptions that escape the steps reach here. Most steps catch their own
                    // errors, raise the alert and let the remaining steps run, so a true result
                    // can follow failures that were reported.
                    Logger.Log(LogLevel.Error, "Failed during parameter migration." + ex);
                    errorHandler.OnError(null, new ErrorEventArgs(CycloneErrorsAlerts.DbMigrationFailed.Code));
                    return false;
                }
            }
            else if (isScratchInstallation)
            {
                // With no older file, only the current database's configuration is applied.
                // isScratchInstallation is true on this path, so every value is copied regardless
                // of DoCopy.
                Logger.Log(LogLevel.Debug,
                    $"Migration from scratch installation = {isScratchInstallation} of machine configuration parameters");

                MigrateMachineConfigurationParameters(parameterRepository, machineTypeUpgrade, isScratchInstallation,
                    machineConfigurationParametersToCopy);
                
                // Called on this path as well, so both the scratch path and the full path end with
                // it.
                parameterRepository.UpdateCounterMaterialsData();
            }
            else
            {
                Logger.Log(LogLevel.Error, "Migration database not found.");
                // The method still returns true after this report, so a caller that must know the
                // older file was absent has to rely on the handler.
                errorHandler.OnError(null, new ErrorEventArgs(CycloneErrorsAlerts.DbMigrationFailed.Code));
            }

            return true;
        }
        
        /// <summary>
        /// Applies the current database's machine-configuration entries for machineType onto the
        /// parameters of the same name. Default and limits always come from the configuration
        /// entry, while the value is taken only when DoCopy is set or on a scratch installation.
        /// Any exception stops the loop, keeps earlier writes and raises the alert. This includes a
        /// name with no ParameterIDs member and a parameter missing from the repository.
        /// </summary>
        private static void MigrateMachineConfigurationParameters(IParameterRepository repository,
            MachineType machineType, bool isScratchInstallation,
            IList<MachineConfigurationIDs> parametersToCopy)
        {
            try
            {
                // An empty list only logs. The loop then runs zero times and the count logged is
                // 0.
                if (!parametersToCopy.Any())
                {
                    Logger.Log(LogLevel.Debug, "No machine configuration parameters selected for migration");
                }

                // Counts only entries that reached SetParameter, for the summary log after the
                // loop.
                var parametersMigrated = 0;
                foreach (var parameterType in parametersToCopy)
                {
                    // Entries whose enum value is 0 are skipped and not counted.
                    if (parameterType == 0) continue;
                    Logger.Log(LogLevel.Debug, $"Migrating parameter {parameterType} for machine type {machineType}.");

                    // A fresh builder per entry collects the final values for this entry's log
                    // line only.
                    var stringBuilder = new StringBuilder();

                    // The source is the current database's configuration for the given machine
                    // type. The older-file configuration getters below are separate and are not
                    // called here.
                    var machineConfigurationParameter = repository.GetMachineConfigurationParameter(parameterType, true, machineType);
                    if (machineConfigurationParameter == null)
                    {
                        // A missing configuration entry is skipped without counting, and the
                        // matching parameter keeps what it has.
                        Logger.Log(LogLevel.Debug, "machineConfigurationParameter is null = false");
                        continue;
                    }

                    // The target parameter is found by the configuration ID's name, parsed
                    // case-insensitively into ParameterIDs. An ID spelled mcX maps to a
                    // ParameterIDs member spelled mcX in any casing. If no such member exists,
                    // Enum.Parse throws and the catch below ends the whole loop.
                    var currentParameterValue = repository.GetParameter((ParameterIDs)Enum.Parse(typeof(ParameterIDs), parameterType.ToString(), true), false);
                    // A null parameter makes the switch value null, so it falls to the default
                    // case and throws. Any ValueType outside the four handled does the same.
                    switch (currentParameterValue?.ValueType)
                    {
                        case ValueType.Float:
                            var floatParameter = (IFloatParameter) currentParameterValue;
                            // The value is copied only under DoCopy or a scratch installation, but
                            // default, maximum and minimum are always copied. A kept value is not
                            // compared with the copied limits.
                            if (machineConfigurationParameter.DoCopy || isScratchInstallation)
                                floatParameter.Value = ((IFloatParameter) machineConfigurationParameter).Value;
                            floatParameter.DefaultValue = ((IFloatParameter) machineConfigurationParameter).DefaultValue;
                            floatParameter.MaxValue = ((IFloatParameter) machineConfigurationParameter).MaxValue;
                            floatParameter.MinValue = ((IFloatParameter) machineConfigurationParameter).MinValue;

                            currentParameterValue = floatParameter;
                            // The log text is built after the copy, so it shows the values that
                            // will be stored.
                            stringBuilder.Append("Value = " + floatParameter.Value.ToString() + " , Default Value = " + floatParameter.DefaultValue.ToString() + " , Max  Value = " +
                                                 floatParameter.MaxValue.ToString() + " , Min  Value = " + floatParameter.MinValue.ToString());
                            break;
                        case ValueType.Integer:
                            var integerParameter = (IIntegerParameter) currentParameterValue;
                            if (machineConfigurationParameter.DoCopy || isScratchInstallation)
                                integerParameter.Value = ((IIntegerParameter) machineConfigurationParameter).Value;
                            integerParameter.DefaultValue = ((IIntegerParameter) machineConfigurationParameter).DefaultValue;
                            integerParameter.MaxValue = ((IIntegerParameter) machineConfigurationParameter).MaxValue;
                            integerParameter.MinValue = ((IIntegerParameter) machineConfigurationParameter).MinValue;

                            currentParameterValue = integerParameter;
                            stringBuilder.Append("Value = " + integerParameter.Value.ToString() + " , Default Value = " + integerParameter.DefaultValue.ToString() + " , Max  Value = " +
                                                 integerParameter.MaxValue.ToString() + " , Min  Value = " + integerParameter.MinValue.ToString());
                            break;
                        // Boolean and string parameters carry only value and default here; they
                        // have no limits to copy.
                        case ValueType.Bool:
                            if (machineConfigurationParameter.DoCopy || isScratchInstallation)
                                ((IBooleanParameter) currentParameterValue).Value = ((IBooleanParameter) machineConfigurationParameter).Value;
                            ((IBooleanParameter) currentParameterValue).DefaultValue =
                                ((IBooleanParameter) machineConfigurationParameter).DefaultValue;
                            stringBuilder.Append("Value = " + ((IBooleanParameter) currentParameterValue).Value.ToString() + " , Default Value = " +
                                                 ((IBooleanParameter) currentParameterValue).DefaultValue.ToString());
                            break;
                        case ValueType.String:
                            if (machineConfigurationParameter.DoCopy || isScratchInstallation)
                                ((IStringParameter) currentParameterValue).Value = ((IStringParameter) machineConfigurationParameter).Value;
                            ((IStringParameter) currentParameterValue).DefaultValue =
                                ((IStringParameter) machineConfigurationParameter).DefaultValue;
                            // String values go into the log as stored, without quoting.
                            stringBuilder.Append("Value = " + ((IStringParameter) currentParameterValue).Value + " , Default Value = " + ((IStringParameter) currentParameterValue).DefaultValue);
                            break;
                        default:
                            // Thrown inside the try, so it ends the loop for all remaining entries
                            // and raises the alert through the catch.
                            throw new ArgumentOutOfRangeException();
                    }

                    // Writes back the object GetParameter returned after changing its fields.
                    repository.SetParameter(currentParameterValue, true);

                    Logger.Log(LogLevel.Debug, $"Migrated parameter {parameterType} with {stringBuilder}");
                    parametersMigrated++;
                }

                // Not reached when an exception ends the loop, so a missing summary in the log
                // marks an interrupted run.
                Logger.Log(LogLevel.Debug, $"Migrated {parametersMigrated} parameters.");
            }
            catch (Exception e)
            {
                // Only the stack trace is logged, not the exception message.
                Logger.Log(LogLevel.Error, e.StackTrace);
                _errorHandler.OnError(null, new ErrorEventArgs(CycloneErrorsAlerts.DbMigrationFailed.Code));
            }
        }
        /// <summary>
        /// Gets a parameter by at requested run level.
        /// </summary>
        /// <param name="migrationDb"></param>
        /// <param name="parameterType">Type of the parameter</param>
        /// <returns>The requested parameter object</returns>
        internal static IParameter GetMigrationArbelMachineConfigurationParameter(IParameterDbContext migrationDb, MachineConfigurationIDs parameterType)
        {
            // Reads one row of this machine kind's configuration table from the older file and
            // converts it to a parameter. It returns null when the row is missing, a field fails
            // to parse, or an error occurs. The two getters below repeat the same steps on their
            // own tables.
            try
            {
                // The static lock serialises this read with every other older-file read in this
                // class, whatever thread calls it.
                lock (_DBReadWriteMigrationLock)
                {
                    ArbelConfigurations arbelConfigurations = null;

                    try
                    {
                        // The primary lookup matches the row Id to the enum's numeric value. An ID
                        // whose value is 12 reads the row with Id 12.
                        arbelConfigurations = migrationDb.ArbelConfigurations.FirstOrDefault(i => i.Id == (long) parameterType);
                    }
                    catch (Exception)
                    {
                        // Any exception from the full-entity query is handled as an older table
                        // shape. The fallback projects only the listed columns, so columns the
                        // entity maps but the older table lacks are never queried.
                        Logger.Log(LogLevel.Warn, $"Could not find parameter {parameterType} using current Entity. Try using previous Entity.");

                        // The projection contains everything needed to rebuild the entity except
                        // its Id and one flag.
                        var selection = migrationDb.ArbelConfigurations.Select(p => new
                        {
                            p.Name, 
                            p.Description, 
                            p.Category, 
                            p.SubCategory, 
                            p.Type, 
                            p.Units, 
                            p.FwName, 
                            p.StatusPath, 
                            p.AccessRights, 
                            p.FactoryUpdate,
                            p.Value, 
                            p.DefaultValue, 
                            p.MaxValue, 
                            p.MinValue, 
                            p.DoCopy

                        }).FirstOrDefault(i => i.Name == parameterType.ToString());

                        // The fallback matches by Name instead of Id. The rebuilt entity keeps the
                        // default Id, and the flag missing from the projection is set to false.
                        if (selection != null)
                            arbelConfigurations = new ArbelConfigurations()
                            {
                                Name = selection.Name,
                                Description = selection.Description,
                                Category = selection.Category,
                                SubCategory = selection.SubCategory,
                                Type = selection.Type,
                                Units = selection.Units,
                                FwName = selection.FwName,
                                StatusPath = selection.StatusPath,
                                AccessRights = selection.AccessRights,
                                FactoryUpdate = selection.FactoryUpdate,

                                DefaultValue = selection.DefaultValue,
                                Value = selection.Value,
                                MinValue = selection.MinValue,
                                MaxValue = selection.MaxValue,

                                DoCopy = selection.DoCopy,
                                BackupToHasp = false
                            };
                    }

                    // Both lookup paths meet here. A null entity falls to the final return null
                    // without raising the alert.
                    if (arbelConfigurations is not null)
                    {
                        // Each parse acts as a gate: text that names no member makes the getter
                        // log and return null. Enum.TryParse also accepts numeric text, so a
                        // number that is not a defined member still passes.
                        if (!Enum.TryParse(arbelConfigurations.Category.ToString(), out Category category))
                        {
                            Logger.Log(LogLevel.Error,
                                $"Unable to parse Category: {arbelConfigurations.Category} for parameter {arbelConfigurations.Name}");
                            // A parse failure only logs; it does not raise the alert, unlike an
                            // exception.
                            return null;
                        }

                        if (!Enum.TryParse(arbelConfigurations.SubCategory.ToString(), out SubCategory subCategory))
                        {
                            Logger.Log(LogLevel.Error,
                                $"Unable to parse SubCategory: {arbelConfigurations.SubCategory} for parameter {arbelConfigurations.Name}");
                            return null;
                        }

                        if (!Enum.TryParse(arbelConfigurations.Type.ToString(), out ValueType valueType))
                        {
                            Logger.Log(LogLevel.Error,
                                $"Unable to parse ValueType: {arbelConfigurations.Type} for parameter {arbelConfigurations.Name}");
                            return null;
                        }

                        if (!Enum.TryParse(arbelConfigurations.Units.ToString(), out Units units))
                        {
                            Logger.Log(LogLevel.Error,
                                $"Unable to parse Units: {arbelConfigurations.Units} for parameter {arbelConfigurations.Name}");
                            return null;
                        }

                        if (!Enum.TryParse(arbelConfigurations.AccessRights.ToString(), out AccessRights accessRights))
                        {
                            Logger.Log(LogLevel.Error,
                                $"Unable to parse AccessRights: {arbelConfigurations.AccessRights} for parameter {arbelConfigurations.Name}");
                            return null;
                        }

                        // ConvertToIParameter builds the result from the entity itself. The parses
                        // above only decide whether conversion happens at all.
                        var parameter = arbelConfigurations.ConvertToIParameter();
                        return parameter;
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors here, including a failure of the fallback query, are logged with message
                // and stack trace and reported, and the getter returns null.
                Logger.Log(LogLevel.Error, ex.Message);
                Logger.Log(LogLevel.Error, ex.StackTrace);
                _errorHandler.OnError(null, new ErrorEventArgs(CycloneErrorsAlerts.DbMigrationFailed.Code));
            }

            return null;
        }


        /// <summary>
        /// Gets a parameter by at requested run level.
        /// </summary>
        /// <param name="migrationDb"></param>
        /// <param name="parameterType">Type of the parameter</param>
        /// <returns>The requested parameter object</returns>
        internal static IParameter GetMigrationSolvatoMachineConfigurationParameter(IParameterDbContext migrationDb, MachineConfigurationIDs parameterType)
        {
            // Same steps as the getter above on this machine kind's table: lookup by Id, fallback
            // by Name on exception, five parse checks, then conversion.
            try
            {
                // Shares the one static lock with every other older-file read in the class.
                lock (_DBReadWriteMigrationLock)
                {
                    SolvatoConfigurations solvatoConfigurations = null;

                    try
                    {
                        // As above, the row Id must equal the enum's numeric value.
                        solvatoConfigurations = migrationDb.SolvatoConfigurations.FirstOrDefault(i => i.Id == (long)parameterType);
                    }
                    catch (Exception)
                    {
                        Logger.Log(LogLevel.Warn, $"Could not find parameter {parameterType} using current Entity. Try using previous Entity.");

                        // Projecting only these columns lets an older table with a different shape
                        // still be read.
                        var selection = migrationDb.SolvatoConfigurations.Select(p => new
                        {
                            p.Name,
                            p.Description,
                            p.Category,
                            p.SubCategory,
                            p.Type,
                            p.Units,
                            p.FwName,
                            p.StatusPath,
                            p.AccessRights,
                            p.FactoryUpdate,
                            p.Value,
                            p.DefaultValue,
                            p.MaxValue,
                            p.MinValue,
                            p.DoCopy

                        }).FirstOrDefault(i => i.Name == parameterType.ToString());

                        // Id stays at its default, and the flag that is not projected is set to
                        // false.
                        if (selection != null)
                            solvatoConfigurations = new SolvatoConfigurations()
                            {
                                Name = selection.Name,
                                Description = selection.Description,
                                Category = selection.Category,
                                SubCategory = selection.SubCategory,
                                Type = selection.Type,
                                Units = selection.Units,
                                FwName = selection.FwName,
                                StatusPath = selection.StatusPath,
                                AccessRights = selection.AccessRights,
                                FactoryUpdate = selection.FactoryUpdate,

                                DefaultValue = selection.DefaultValue,
                                Value = selection.Value,
                                MinValue = selection.MinValue,
                                MaxValue = selection.MaxValue,

                                DoCopy = selection.DoCopy,
                                BackupToHasp = false
                            };
                    }

                    // Any failed parse returns null; see the first getter for how Enum.TryParse
                    // treats numeric text.
                    if (solvatoConfigurations is not null)
                    {
                        if (!Enum.TryParse(solvatoConfigurations.Category.ToString(), out Category category))
                        {
                            Logger.Log(LogLevel.Error,
                                $"Unable to parse Category: {solvatoConfigurations.Category} for parameter {solvatoConfigurations.Name}");
                            return null;
                        }

                        if (!Enum.TryParse(solvatoConfigurations.SubCategory.ToString(), out SubCategory subCategory))
                        {
                            Logger.Log(LogLevel.Error,
                                $"Unable to parse SubCategory: {solvatoConfigurations.SubCategory} for parameter {solvatoConfigurations.Name}");
                            return null;
                        }

                        if (!Enum.TryParse(solvatoConfigurations.Type.ToString(), out ValueType valueType))
                        {
                            Logger.Log(LogLevel.Error,
                                $"Unable to parse ValueType: {solvatoConfigurations.Type} for parameter {solvatoConfigurations.Name}");
                            return null;
                        }

                        if (!Enum.TryParse(solvatoConfigurations.Units.ToString(), out Units units))
                        {
                            Logger.Log(LogLevel.Error,
                                $"Unable to parse Units: {solvatoConfigurations.Units} for parameter {solvatoConfigurations.Name}");
                            return null;
                        }

                        if (!Enum.TryParse(solvatoConfigurations.AccessRights.ToString(), out AccessRights accessRights))
                        {
                            Logger.Log(LogLevel.Error,
                                $"Unable to parse AccessRights: {solvatoConfigurations.AccessRights} for parameter {solvatoConfigurations.Name}");
                            return null;
                        }

                        // Conversion uses the entity; the parsed values only gate it.
                        var parameter = solvatoConfigurations.ConvertToIParameter();
                        return parameter;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception, including one in the fallback query, is reported and gives null.
                Logger.Log(LogLevel.Error, ex.Message);
                Logger.Log(LogLevel.Error, ex.StackTrace);
                _errorHandler.OnError(null, new ErrorEventArgs(CycloneErrorsAlerts.DbMigrationFailed.Code));
            }

            return null;
        }

        /// <summary>
        /// Gets a parameter by at requested run level.
        /// </summary>
        /// <param name="migrationDb"></param>
        /// <param name="parameterType">Type of the parameter</param>
        /// <returns>The requested parameter object</returns>
        internal static IParameter GetMigrationSolvato4KGMachineConfigurationParameter(IParameterDbContext migrationDb, MachineConfigurationIDs parameterType)
        {
            // The third version of the same lookup, for the remaining configuration table. Its
            // steps and null results match the two getters above.
            try
            {
                lock (_DBReadWriteMigrationLock)
                {
                    Solvato4KGConfigurations solvato4KGConfigurations = null;

                    try
                    {
                        // Lookup by Id, using the enum's numeric value.
                        solvato4KGConfigurations = migrationDb.Solvato4KGConfigurations.FirstOrDefault(i => i.Id == (long)parameterType);
                    }
                    catch (Exception)
                    {
                        Logger.Log(LogLevel.Warn, $"Could not find parameter {parameterType} using current Entity. Try using previous Entity.");

                        // The fallback projection avoids querying columns an older table may lack.
                        var selection = migrationDb.Solvato4KGConfigurations.Select(p => new
                        {
                            p.Name,
                            p.Description,
                            p.Category,
                            p.SubCategory,
                            p.Type,
                            p.Units,
                            p.FwName,
                            p.StatusPath,
                            p.AccessRights,
                            p.FactoryUpdate,
                            p.Value,
                            p.DefaultValue,
                            p.MaxValue,
                            p.MinValue,
                            p.DoCopy

                        }).FirstOrDefault(i => i.Name == parameterType.ToString());

                        // Matched by Name; Id keeps its default and the flag outside the
                        // projection is false.
                        if (selection != null)
                            solvato4KGConfigurations = new Solvato4KGConfigurations()
                            {
                                Name = selection.Name,
                                Description = selection.Description,
                                Category = selection.Category,
                                SubCategory = selection.SubCategory,
                                Type = selection.Type,
                                Units = selection.Units,
                                FwName = selection.FwName,
                                StatusPath = selection.StatusPath,
                                AccessRights = selection.AccessRights,
                                FactoryUpdate = selection.FactoryUpdate,

                                DefaultValue = selection.DefaultValue,
                                Value = selection.Value,
                                MinValue = selection.MinValue,
                                MaxValue = selection.MaxValue,

                                DoCopy = selection.DoCopy,
                                BackupToHasp = false
                            };
                    }

                    // A null entity returns null silently; only exceptions raise the alert.
                    if (solvato4KGConfigurations is not null)
                    {
                        if (!Enum.TryParse(solvato4KGConfigurations.Category.ToString(), out Category category))
                        {
                            Logger.Log(LogLevel.Error,
                                $"Unable to parse Category: {solvato4KGConfigurations.Category} for parameter {solvato4KGConfigurations.Name}");
                            return null;
                        }

                        if (!Enum.TryParse(solvato4KGConfigurations.SubCategory.ToString(), out SubCategory subCategory))
                        {
                            Logger.Log(LogLevel.Error,
                                $"Unable to parse SubCategory: {solvato4KGConfigurations.SubCategory} for parameter {solvato4KGConfigurations.Name}");
                            return null;
                        }

                        if (!Enum.TryParse(solvato4KGConfigurations.Type.ToString(), out ValueType valueType))
                        {
                            Logger.Log(LogLevel.Error,
                                $"Unable to parse ValueType: {solvato4KGConfigurations.Type} for parameter {solvato4KGConfigurations.Name}");
                            return null;
                        }

                        if (!Enum.TryParse(solvato4KGConfigurations.Units.ToString(), out Units units))
                        {
                            Logger.Log(LogLevel.Error,
                                $"Unable to parse Units: {solvato4KGConfigurations.Units} for parameter {solvato4KGConfigurations.Name}");
                            return null;
                        }

                        if (!Enum.TryParse(solvato4KGConfigurations.AccessRights.ToString(), out AccessRights accessRights))
                        {
                            Logger.Log(LogLevel.Error,
                                $"Unable to parse AccessRights: {solvato4KGConfigurations.AccessRights} for parameter {solvato4KGConfigurations.Name}");
                            return null;
                        }

                        // Conversion uses the entity itself after every gate has passed.
                        var parameter = solvato4KGConfigurations.ConvertToIParameter();
                        return parameter;
                    }
                }
            }
            catch (Exception ex)
            {
                // Logged with message and stack trace, reported, and null returned.
                Logger.Log(LogLevel.Error, ex.Message);
                Logger.Log(LogLevel.Error, ex.StackTrace);
                _errorHandler.OnError(null, new ErrorEventArgs(CycloneErrorsAlerts.DbMigrationFailed.Code));
            }

            return null;
        }

        /// <summary>
        /// Copies each listed counter from the older file into the current database. A counter
        /// found under its own name is copied field by field through MigrateCounter. A counter not
        /// found is looked up in CountersMigrateDict by its new name, read under the entry's old
        /// name, and its value transformed by the entry's delegate. A counter with neither a match
        /// nor an entry is logged and left as it is.
        /// </summary>
        private static void MigrateCounters(IParameterDbContext migrationDb,
            IParameterRepository repository,
            IList<CounterIDs> countersToCopy,
            MachineType machineType)
        {
            // An empty list returns before migrationDb is touched.
            if (!countersToCopy.Any())
            {
                Logger.Log(LogLevel.Debug, "No simple counters selected for migration");
                return;
            }

            if (migrationDb is null)
                return;

            foreach (var counter in countersToCopy)
            {
                // Entries equal to -1 are skipped.
                if ((int) counter == -1) continue;

                Logger.Log(LogLevel.Debug, $"Migrating counter {counter}");

                // One builder per counter; MigrateCounter appends the copied fields to it for the
                // log line.
                var stringBuilder = new StringBuilder();

                // Lookup is by counter name. GetMigrationCounter also returns null when a
                // category, type, unit or access right fails to parse, which sends that counter
                // down the special path too.
                var migrationCounter = GetMigrationCounter(migrationDb, counter.ToString());
                if (migrationCounter == null)
                {
                    // Only the key's newName is compared with the current counter's name. The
                    // key's oldName is then used to query the older file.
                    var specialMigrations = CountersMigrateDict.Where(m => m.Key.newName == counter.ToString());
                    if (specialMigrations.Count() > 0)
                    {
                        Logger.Log(LogLevel.Debug, $"Special Migrating counter {counter}");

                        // When several entries share a newName, only the first in dictionary
                        // enumeration order is used.
                        var specialMigration = specialMigrations.First();
                        migrationCounter = GetMigrationCounter(migrationDb, specialMigration.Key.oldName);
                        if (migrationCounter != null)
                        {
                            var newCounter = repository.GetCounter(counter);
                            // The fields are copied first, then the delegate replaces the value.
                            // With DivByNumOfBays, an old value of 1000 and two bays per tray
                            // stores 500.
                            var migratedCounter = MigrateCounter(newCounter, migrationCounter, ref stringBuilder);
                            migratedCounter.Value = specialMigration.Value(migratedCounter.Value, repository, machineType);
                            repository.SetCounter(migratedCounter);
                            Logger.Log(LogLevel.Debug,
                                $"Migrated counter {newCounter.CounterIDs} from {specialMigration.Key.oldName} with old parames :{stringBuilder}, new counter value is {migratedCounter.Value}");
                        }
                        else
                        {
                            // The counter in the current database stays untouched when the old
                            // name is not found.
                            Logger.Log(LogLevel.Debug,
                                $"Special Migrating counter {counter} failed, couldn't find {specialMigration.Key.oldName} in old db");
                        }
                    }
                    else
                    {
                        // A counter with no old row and no dictionary entry keeps the value it has
                        // in the current database.
                        Logger.Log(LogLevel.Warn,
                            $"Could not find parameter {counter} in old db. It will not be migrated to new db");
                    }
                }
                else
                {
                    // The current counter is loaded first so that its limits can be checked before
                    // the old values overwrite it.
                    var newCounter = repository.GetCounter(counter);
                    var migratedCounter = MigrateCounter(newCounter, migrationCounter, ref stringBuilder);
                    if (migratedCounter != null)
                    {
                        repository.SetCounter(migratedCounter);
                        Logger.Log(LogLevel.Debug, $"Migrated counter {counter} with {stringBuilder}");
                    }
                }
            }
        }

        /// <summary>
        /// Copies value, last system-on time, last print time and last updated time from the old
        /// counter onto the new one, and returns the new object. A counter that is not an integer
        /// counter throws. That exception leaves MigrateCounters, which has no catch, and reaches
        /// the catch in MigrateParameters, which returns false.
        /// </summary>
        private static IIntegerCounter MigrateCounter(ICounter newCounter, ICounter migrationCounter,
            ref StringBuilder stringBuilder)
        {
            if (newCounter == null || newCounter.ValueType != ValueType.Integer)
            {
                Logger.Log(LogLevel.Error, $"All counters should be integer. {newCounter.CounterIDs} is not.");
                throw new ArgumentOutOfRangeException();
            }

            // The cast is valid because the check above guarantees an integer value type.
            var integerCounter = (IIntegerCounter) newCounter;

            // The test uses the value already in the new counter, not the old one. With limits 0
            // to 100 and a current value of 40, the old value is copied. With a current value of
            // 150, the field is kept and an error logged.
            if (integerCounter.MinValue <= integerCounter.Value && integerCounter.MaxValue >= integerCounter.Value)
            {
                integerCounter.Value = ((IIntegerCounter) migrationCounter).Value;
                stringBuilder.Append("Value : " + integerCounter.Value.ToString());
            }
            else
            {
                Logger.Log(LogLevel.Error,
                    $"Counter {newCounter.CounterIDs} is not in range with {integerCounter.Value} parameter.");
            }

            // The time fields are tested against the same MinValue and MaxValue as the counter
            // value.
            if (integerCounter.MinValue <= integerCounter.LastSystemOnTime && integerCounter.MaxValue >= integerCounter.LastSystemOnTime)
            {
                integerCounter.LastSystemOnTime = ((IIntegerCounter) migrationCounter).LastSystemOnTime;
                stringBuilder.Append(", LastSystemOnTime : " + integerCounter.LastSystemOnTime.ToString());
            }
            else
            {
                Logger.Log(LogLevel.Error,
                    $"Counter {newCounter.CounterIDs} is not in range with {integerCounter.LastSystemOnTime} parameter.");
            }

            if (integerCounter.MinValue <= integerCounter.LastPrintTime && integerCounter.MaxValue >= integerCounter.LastPrintTime)
            {
                integerCounter.LastPrintTime = ((IIntegerCounter) migrationCounter).LastPrintTime;
                stringBuilder.Append(", LastPrintTime : " + integerCounter.LastPrintTime.ToString());
            }
            else
            {
                Logger.Log(LogLevel.Error,
                    $"Counter {newCounter.CounterIDs} is not in range with {integerCounter.LastPrintTime} parameter.");
            }

            // LastUpdatedTime is copied with no range test.
            integerCounter.LastUpdatedTime = ((IIntegerCounter) migrationCounter).LastUpdatedTime;
            stringBuilder.Append(", LastUpdatedTime : " + integerCounter.LastUpdatedTime.ToString());

            // The same object that came in as newCounter is returned after its fields were set.
            return integerCounter;
        }

        /// <summary>
        /// Gets a counter.
        /// </summary>
        /// <param name="migrationDb"></param>
        /// <param name="counterType">Name of the counter</param>
        /// <returns>The requested counter object</returns>
        internal static ICounter GetMigrationCounter(IParameterDbContext migrationDb, string counterType)
        {
            // Reads the counter row whose Name equals counterType from the older file under the
            // shared lock, checks that its five enum fields parse, and converts it. It returns
            // null for a missing row, a failed parse or an exception; only an exception raises the
            // alert.
            try
            {
                lock (_DBReadWriteMigrationLock)
                {
                    // Counters are matched by name only; there is no Id lookup and no projected
                    // fallback as for parameters.
                    var dbCounter = migrationDb.Counters.FirstOrDefault(i => i.Name == counterType);

                    if (dbCounter is not null)
                    {
                        // Counter categories parse into their own enums, unlike parameter
                        // categories.
                        if (!Enum.TryParse(dbCounter.Category.ToString(), out CountersCategory category))
                        {
                            Logger.Log(LogLevel.Error,
                                $"Unable to parse CountersCategory: {dbCounter.Category} for counter {dbCounter.Name}");
                            return null;
                        }

                        if (!Enum.TryParse(dbCounter.SubCategory.ToString(), out CountersSubCategory subCategory))
                        {
                            Logger.Log(LogLevel.Error,
                                $"Unable to parse CountersSubCategory: {dbCounter.SubCategory} for counter {dbCounter.Name}");
                            return null;
                        }

                        if (!Enum.TryParse(dbCounter.Type.ToString(), out ValueType valueType))
                        {
                            Logger.Log(LogLevel.Error,
                                $"Unable to parse ValueType: {dbCounter.Type} for counter {dbCounter.Name}");
                            return null;
                        }

                        if (!Enum.TryParse(dbCounter.Units.ToString(), out Units units))
                        {
                            Logger.Log(LogLevel.Error,
                                $"Unable to parse Units: {dbCounter.Units} for counter {dbCounter.Name}");
                            return null;
                        }

                        if (!Enum.TryParse(dbCounter.AccessRights.ToString(), out AccessRights accessRights))
                        {
                            Logger.Log(LogLevel.Error,
                                $"Unable to parse AccessRights: {dbCounter.AccessRights} for counter {dbCounter.Name}");
                            return null;
                        }

                        var counter = dbCounter.ConvertToICounter();
                        // ConvertToICounter builds the counter from the row; the parses above only
                        // gate it.
                        return counter;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Log(LogLevel.Error, ex.StackTrace);
                // Only the stack trace is logged before the alert, and null is returned.
                _errorHandler.OnError(null, new ErrorEventArgs(CycloneErrorsAlerts.DbMigrationFailed.Code));
            }

            return null;
        }

        /// <summary>   Dictionary with keys that signal a change to process and values of delegates to
        /// process the changes. </summary>
        public static Dictionary<MigrationArguments, UpgradeAction<int, IParameterRepository, MachineType>> CountersMigrateDict = new()
        {
            {
                new MigrationArguments("MaterialFilterWeightChannel0", "MaterialFilterWeightUpperBayChannel0"),
                DivByNumOfBays
            },
            {
                new MigrationArguments("MaterialFilterWeightChannel0", "MaterialFilterWeightLowerBayChannel0"),
                DivByNumOfBays
            },
            {
                new MigrationArguments("MaterialFilterWeightChannel1", "MaterialFilterWeightUpperBayChannel1"),
                DivByNumOfBays
            },
            {
                new MigrationArguments("MaterialFilterWeightChannel1", "MaterialFilterWeightLowerBayChannel1"),
                DivByNumOfBays
            },
            {
                new MigrationArguments("MaterialFilterWeightChannel2", "MaterialFilterWeightUpperBayChannel2"),
                DivByNumOfBays
            },
            {
                new MigrationArguments("MaterialFilterWeightChannel2", "MaterialFilterWeightLowerBayChannel2"),
                DivByNumOfBays
            },
            {
                new MigrationArguments("MaterialFilterWeightChannel3", "MaterialFilterWeightUpperBayChannel3"),
                DivByNumOfBays
            },
            {
                new MigrationArguments("MaterialFilterWeightChannel3", "MaterialFilterWeightLowerBayChannel3"),
                DivByNumOfBays
            },
            {
                new MigrationArguments("MaterialFilterWeightChannel4", "MaterialFilterWeightUpperBayChannel4"),
                DivByNumOfBays
            },
            {
                new MigrationArguments("MaterialFilterWeightChannel4", "MaterialFilterWeightLowerBayChannel4"),
                DivByNumOfBays
            },
            {
                new MigrationArguments("MaterialFilterWeightChannel5", "MaterialFilterWeightUpperBayChannel5"),
                DivByNumOfBays
            },
            {
                new MigrationArguments("MaterialFilterWeightChannel5", "MaterialFilterWeightLowerBayChannel5"),
                DivByNumOfBays
            },

            {
                new MigrationArguments("MaterialFilterOnTimeChannel0", "MaterialFilterOnTimeUpperBayChannel0"),
                DivByNumOfBays
            },
            {
                new MigrationArguments("MaterialFilterOnTimeChannel0", "MaterialFilterOnTimeLowerBayChannel0"),
                DivByNumOfBays
            },
            {
                new MigrationArguments("MaterialFilterOnTimeChannel1", "MaterialFilterOnTimeUpperBayChannel1"),
                DivByNumOfBays
            },
            {
                new MigrationArguments("MaterialFilterOnTimeChannel1", "MaterialFilterOnTimeLowerBayChannel1"),
                DivByNumOfBays
            },
            {
                new MigrationArguments("MaterialFilterOnTimeChannel2", "MaterialFilterOnTimeUpperBayChannel2"),
                DivByNumOfBays
            },
            {
                new MigrationArguments("MaterialFilterOnTimeChannel2", "MaterialFilterOnTimeLowerBayChannel2"),
                DivByNumOfBays
            },
            {
                new MigrationArguments("MaterialFilterOnTimeChannel3", "MaterialFilterOnTimeUpperBayChannel3"),
                DivByNumOfBays
            },
            {
                new MigrationArguments("MaterialFilterOnTimeChannel3", "MaterialFilterOnTimeLowerBayChannel3"),
                DivByNumOfBays
            },
            {
                new MigrationArguments("MaterialFilterOnTimeChannel4", "MaterialFilterOnTimeUpperBayChannel4"),
                DivByNumOfBays
            },
            {
                new MigrationArguments("MaterialFilterOnTimeChannel4", "MaterialFilterOnTimeLowerBayChannel4"),
                DivByNumOfBays
            },
            {
                new MigrationArguments("MaterialFilterOnTimeChannel5", "MaterialFilterOnTimeUpperBayChannel5"),
                DivByNumOfBays
            },
            {
                new MigrationArguments("MaterialFilterOnTimeChannel5", "MaterialFilterOnTimeLowerBayChannel5"),
                DivByNumOfBays
            }
        };

        /// <summary>   The upgrade action. </summary>
        ///
        /// <typeparam name="T">    Generic type parameter. </typeparam>
        /// <typeparam name="I">    Type of the interface. </typeparam>
        /// <typeparam name="M">    Generic type parameter. </typeparam>
        /// <param name="c">            The value to convert. </param>
        /// <param name="repository">   The repository. </param>
        /// <param name="machineType">  Type of the machine. </param>
        public delegate T UpgradeAction<T, I, M>(T c, IParameterRepository repository, MachineType machineType);

        /// <summary>   Counters migrate DIV by number of bays. </summary>
        ///
        /// <param name="counterValue"> The counter value. </param>
        /// <param name="repository">   The repository. </param>
        /// <param name="machineType">  Type of the machine. </param>
        public static int DivByNumOfBays(int counterValue, IParameterRepository repository, MachineType machineType)
        {
            // The bay count comes from the current database's machine configuration for
            // machineType, not from the older file.
            var numBaysParam =
                repository.GetMachineConfigurationParameter(MachineConfigurationIDs.mcNumberOfBaysPerTray, true, machineType);
            // The cast requires an integer parameter. Any other type throws, and the exception
            // escapes through MigrateCounters to MigrateParameters.
            var numBays = ((IIntegerParameter) numBaysParam).Value;
            // Integer division truncates: a count of 1001 over 2 bays gives 500.
            return counterValue /= numBays;
        }

        /// <summary>
        /// Copies listed parameters from the older file into the current database. Only the value
        /// is taken; the current metadata and limits stay. Float and integer values are accepted
        /// only within the current MinValue to MaxValue, while boolean and string values are taken
        /// unchecked. Any exception ends the loop, keeps earlier writes and raises the alert.
        /// </summary>
        private static void MigrateSimpleParameters(IParameterDbContext migrationDb,
            IParameterRepository repository,
            IList<ParameterIDs> parametersToCopy)
        {
            try
            {
                // An empty list returns before migrationDb is used.
                if (!parametersToCopy.Any())
                {
                    Logger.Log(LogLevel.Debug, "No simple parameters selected for migration");
                    return;
                }

                // With a null context the method does nothing and logs nothing.
                if (migrationDb is not null)
                {
                    foreach (ParameterIDs parameterType in parametersToCopy)
                    {
                        // Entries equal to -1 are skipped.
                        if (parameterType == (ParameterIDs) (-1)) continue;

                        var stringBuilder = new StringBuilder();

                        // GetMigrationParameter returns null for a missing row or a failed parse,
                        // and both are handled here as not found.
                        var simpleParam = GetMigrationParameter(migrationDb, parameterType);
                        if (simpleParam == null)
                        {
                            Logger.Log(LogLevel.Warn,
                                $"Could not find parameter {parameterType} in old db. It will not be migrated to new db");
                            continue;
                        }

                        // Parameters in the older file's Service category are never copied; the
                        // current value stays.
                        if (simpleParam.Category == Category.Service)
                        {
                            continue;
                        }

                        var currentParameterValue = repository.GetParameter(parameterType, false);
                        // A parameter missing from the current database gives null and falls to
                        // the default case, which throws and stops the loop through the catch.
                        switch (currentParameterValue?.ValueType)
                        {
                            case ValueType.Float:
                                var floatParameter = (IFloatParameter) currentParameterValue;
                                // Both ends are inclusive. With limits 0 to 100, an old value of
                                // 100 is taken and 150 is ignored.
                                if (floatParameter.MinValue <= ((IFloatParameter) simpleParam).Value &&
                                    floatParameter.MaxValue >= ((IFloatParameter) simpleParam).Value)
                                {
                                    floatParameter.Value = ((IFloatParameter) simpleParam).Value;
                                    currentParameterValue = floatParameter;
                                    stringBuilder.Append(floatParameter.Value);
                                }
                                // out of range parameters are ignored
                                else
                                {
                                    Logger.Log(LogLevel.Error,
                                        $"Not migrating parameter {parameterType} because it is not in range.");
                                }
                                break;
                            case ValueType.Integer:
                                var integerParameter = (IIntegerParameter) currentParameterValue;
                                if (integerParameter.MinValue <= ((IIntegerParameter) simpleParam).Value &&
                                    integerParameter.MaxValue >= ((IIntegerParameter) simpleParam).Value)
                                {
                                    integerParameter.Value = ((IIntegerParameter) simpleParam).Value;
                                    currentParameterValue = integerParameter;
                                    stringBuilder.Append(integerParameter.Value);
                                }
                                // out of range parameters are ignored
                                else
                                {
                                    Logger.Log(LogLevel.Error,
                                        $"Not migrating parameter {parameterType} because it is not in range.");
                                }
                                break;
                            case ValueType.Bool:
                                ((IBooleanParameter) currentParameterValue).Value = ((IBooleanParameter) simpleParam).Value;
                                stringBuilder.Append(((IBooleanParameter) currentParameterValue).Value);
                                break;
                            case ValueType.String:
                                ((IStringParameter) currentParameterValue).Value = ((IStringParameter) simpleParam).Value;
                                stringBuilder.Append(((IStringParameter) currentParameterValue).Value);
                                break;
                            default:
                                // Thrown inside the try, so it stops the remaining entries and
                                // raises the alert.
                                throw new ArgumentOutOfRangeException();
                        }

                        // SetParameter runs for out-of-range entries as well, writing the current
                        // value back unchanged; their log line then shows an empty value.
                        repository.SetParameter(currentParameterValue, true);

                        Logger.Log(LogLevel.Debug, $"Migrated parameter {parameterType} with value = {stringBuilder}");
                    }
                }
            }
            catch (Exception ex)
            {
                // Only the stack trace is logged before the alert.
                Logger.Log(LogLevel.Error, ex.StackTrace);
                _errorHandler.OnError(null, new ErrorEventArgs(CycloneErrorsAlerts.DbMigrationFailed.Code));
            }
        }

        /// <summary>
        /// Gets a parameter.
        /// </summary>
        /// <param name="migrationDb"></param>
        /// <param name="parameterType">Type of the parameter</param>
        /// <returns>The requested parameter object</returns>
        internal static IParameter GetMigrationParameter(IParameterDbContext migrationDb, ParameterIDs parameterType)
        {
            // Reads one parameter row by Name from the older file under the shared lock, converts
            // it, and returns it. If the full-entity query throws, a projected fallback query is
            // tried. The five enum fields are checked before conversion. Null means missing,
            // unparsable or failed, and only a failure raises the alert.
            try
            {
                lock (_DBReadWriteMigrationLock)
                {
                    Parameter dbParameter = null;
                    try
                    {
                        // Parameters are matched by the enum member's name, so a row stored under
                        // a different spelling is not found.
                        dbParameter = migrationDb.Parameters.FirstOrDefault(i => i.Name == parameterType.ToString());
                    }
                    catch (Exception)
                    {
                        Logger.Log(LogLevel.Warn,
                            $"Could not find parameter {parameterType} using current Entity. Try using previous Entity.");

                        // The projection reads only these columns, so an older Parameters table
                        // without the other mapped columns can still be read.
                        var selection = migrationDb.Parameters.Select(p => new
                        {
                            p.Name,
                            p.Description,
                            p.Category,
                            p.SubCategory,
                            p.Type,
                            p.Units,
                            p.FwName,
                            p.StatusPath,
                            p.AccessRights,
                            p.FactoryUpdate,
                            p.Value,
                            p.DefaultValue,
                            p.MaxValue,
                            p.MinValue,
                            p.DoCopy

                        }).FirstOrDefault(i => i.Name == parameterType.ToString());

                        // Filled only when a row with that Name exists. Id keeps its default, and
                        // the flag outside the projection is set to false.
                        if (selection != null)
                            dbParameter = new Parameter()
                            {
                                Name = selection.Name,
                                Description = selection.Description,
                                Category = selection.Category,
                                SubCategory = selection.SubCategory,
                                Type = selection.Type,
                                Units = selection.Units,
                                FwName = selection.FwName,
                                StatusPath = selection.StatusPath,
                                AccessRights = selection.AccessRights,
                                FactoryUpdate = selection.FactoryUpdate,

                                DefaultValue = selection.DefaultValue,
                                Value = selection.Value,
                                MinValue = selection.MinValue,
                                MaxValue = selection.MaxValue,

                                DoCopy = selection.DoCopy,
                                BackupToHasp = false
                            };
                    }

                    if (dbParameter is not null)
                    {
                        // Any failed parse returns null after logging; Enum.TryParse also accepts
                        // numeric text.
                        if (!Enum.TryParse(dbParameter.Category.ToString(), out Category category))
                        {
                            Logger.Log(LogLevel.Error,
                                $"Unable to parse Category: {dbParameter.Category} for parameter {dbParameter.Name}");
                            return null;
                        }

                        if (!Enum.TryParse(dbParameter.SubCategory.ToString(), out SubCategory subCategory))
                        {
                            Logger.Log(LogLevel.Error,
                                $"Unable to parse SubCategory: {dbParameter.SubCategory} for parameter {dbParameter.Name}");
                            return null;
                        }

                        if (!Enum.TryParse(dbParameter.Type.ToString(), out ValueType valueType))
                        {
                            Logger.Log(LogLevel.Error,
                                $"Unable to parse ValueType: {dbParameter.Type} for parameter {dbParameter.Name}");
                            return null;
                        }

                        if (!Enum.TryParse(dbParameter.Units.ToString(), out Units units))
                        {
                            Logger.Log(LogLevel.Error,
                                $"Unable to parse Units: {dbParameter.Units} for parameter {dbParameter.Name}");
                            return null;
                        }

                        if (!Enum.TryParse(dbParameter.AccessRights.ToString(), out AccessRights accessRights))
                        {
                            Logger.Log(LogLevel.Error,
                                $"Unable to parse AccessRights: {dbParameter.AccessRights} for parameter {dbParameter.Name}");
                            return null;
                        }

                        // The parameter is built from the row by ConvertToIParameter; the parses
                        // only gate it.
                        var parameter = dbParameter.ConvertToIParameter();
                        return parameter;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Log(LogLevel.Error, ex.Message);
                Logger.Log(LogLevel.Error, ex.StackTrace);
                _errorHandler.OnError(null, new ErrorEventArgs(CycloneErrorsAlerts.DbMigrationFailed.Code));
            }

            return null;
        }

        /// <summary>
        /// Runs MigrateCalibrationsTables when the calibrations marker is listed, copying
        /// calibration columns into the current database with SQL. When neither domination marker
        /// is listed, it logs and returns.
        /// </summary>
        private static void MigrateDominationTables(IParameterDbContext migrationDb,
            IParameterDomination repository,
            IList<ParameterIDs> parametersToCopy)
        {
            // The markers are entries of the same parameter list, looked up with Contains.
            var migrateCalibrationsTable = parametersToCopy.Contains(ParameterIDs.DominationCalibrations);
            var migrateModeMaterialsTable = parametersToCopy.Contains(ParameterIDs.DominationModeMaterials);

            if (!migrateCalibrationsTable && !migrateModeMaterialsTable)
            {
                Logger.Log(LogLevel.Debug, "Domination tables not selected for migration");
                return;
            }

            if (migrationDb is not null)
            {
                if (migrateCalibrationsTable)
                {
                    Logger.Log(LogLevel.Debug,
                        "Migrating entire Parameter Domination Calibrations table");
                    // The repository argument is not used on this path; the copy goes straight to
                    // the current database file through DbCommand.
                    MigrateCalibrationsTables(migrationDb, repository);
                }
            }
        }

        /// <summary>
        /// Migrate Rules table from DB File
        /// </summary>
        private static void MigrateRulesTables(IParameterDbContext migrationDb,
            IParameterDomination repository)
        {
            // Builds rule entries from every row of the older file's rule table and passes them to
            // the repository in one call. A null result covers a missing table and any swallowed
            // error, and only logs.
            var ruleParameters = GetRuleParameters(migrationDb);

            if (ruleParameters != null)
            {
                repository.AddUpdateRuleParameter(ruleParameters);
            }
            else
                Logger.Log(LogLevel.Error, "Empty migration Rules table");
        }

        /// <summary>
        /// Returns null for a null set or for any exception, which is swallowed without logging or
        /// alert.
        /// </summary>
        private static IRuleParameterData[] GetRuleParameters(IParameterDbContext migrationDb)
        {
            try
            {
                DbSet<RuleParameter> dbRuleParameters = migrationDb.RuleParameters;
                if (dbRuleParameters == null)
                    return null;

                var ruleParameters = new List<IRuleParameterData>();

                // Each row is looked up again by its ParameterName through GetRuleParameter, which
                // takes the first row with that name, so rows sharing a name produce the same
                // entry.
                foreach (RuleParameter ruleParameterData in dbRuleParameters)
                {
                    var ruleParameter = GetRuleParameter(ruleParameterData.ParameterName, migrationDb);
                    if (ruleParameter != null)
                        ruleParameters.Add(ruleParameter);
                }

                // An older table with no rows gives an empty array, so the caller passes an empty
                // set rather than logging.
                return ruleParameters.ToArray();
            }
            catch
            {
            }

            return null;
        }

        private static IRuleParameterData GetRuleParameter(string ruleParameterName,
            IParameterDbContext migrationDb)
        {
            try
            {
                RuleParameter ruleParameterData;
                // The lock covers only this query; GetRule takes the lock again for its own query.
                lock (_DBReadWriteMigrationLock)
                    ruleParameterData = migrationDb.RuleParameters.FirstOrDefault(
                        i => i.ParameterName == ruleParameterName);

                if (ruleParameterData == null)
                {
                    Logger.Log(LogLevel.Warn,
                        "Failed to find rule for parameter " + ruleParameterName + ".");
                    return null;
                }

                // A rule that is missing or unparsable still comes back as an enum value and is
                // stored with the parameter.
                var rule = GetRule(ruleParameterData.RuleId, migrationDb);

                IRuleParameterData ruleParameter = new RuleParameterData(ruleParameterData.ParameterName, rule);

                return ruleParameter;
            }
            catch
            {
            }

            return null;
        }

        private static DominationRule GetRule(int ruleId, IParameterDbContext migrationDb)
        {
            try
            {
                Entities.Rule ruleData;
                lock (_DBReadWriteMigrationLock)
                    ruleData = migrationDb.Rules.FirstOrDefault(i => i.Id == ruleId);

                if (ruleData != null)
                {
                    // A name that does not parse leaves ruleName at the enum's default value, and
                    // that value is returned. Only a missing row or an exception gives NotSet.
                    Enum.TryParse(ruleData.Name, out DominationRule ruleName);
                    return ruleName;
                }
            }
            catch
            {
            }

            return DominationRule.NotSet;
        }

        /// <summary>
        /// Migrate Calibration table from migrate file
        /// </summary>
        private static void MigrateCalibrationsTables(IParameterDbContext migrationDb,
            IParameterDomination repository)
        {
            try
            {
                int numChannels = 6;
                // Six channels are handled, matching the PrintheadVppCh0 to Ch5 and
                // PrintheadDropWeightCh0 to Ch5 columns the statements name.
                for (int i = 0; i < numChannels; i++)
                {
                    string cmd = " UPDATE main.Calibrations ";
                    // For i = 2, this sets main.Calibrations.PrintheadVppCh2 from the row in the
                    // attached file with the same Name.
                    cmd += $"SET PrintheadVppCh{i} = (SELECT PrintheadVppCh{i} FROM migDB.Calibrations WHERE main.Calibrations.Name = migDB.Calibrations.Name)";
                    // EXISTS limits the update to rows that have a row of the same name in the
                    // older file. Without it, rows with no match would receive NULL from the
                    // subquery.
                    cmd += $"WHERE EXISTS(SELECT PrintheadVppCh{i} FROM migDB.Calibrations WHERE main.Calibrations.Name = migDB.Calibrations.Name)";
                    // Each statement goes through its own DbCommand call, so the older file is
                    // attached on a fresh connection twelve times in all.
                    DbCommand(cmd);
                }
                // Drop weights are copied the same way, one column per statement.
                for (int i = 0; i < numChannels; i++)
                {
                    string cmd = " UPDATE main.Calibrations ";
                    cmd += $"SET PrintheadDropWeightCh{i} = (SELECT PrintheadDropWeightCh{i} FROM migDB.Calibrations WHERE main.Calibrations.Name = migDB.Calibrations.Name)";
                    cmd += $"WHERE EXISTS(SELECT PrintheadDropWeightCh{i} FROM migDB.Calibrations WHERE main.Calibrations.Name = migDB.Calibrations.Name)";
                    DbCommand(cmd);
                }
            }
            catch (Exception ex)
            {
                // DbCommand catches and reports its own errors, so a failed statement does not
                // stop the statements after it.
                Logger.Log(LogLevel.Error, ex.StackTrace);
                _errorHandler.OnError(null, new ErrorEventArgs(CycloneErrorsAlerts.DbMigrationFailed.Code));
            }
        }

        /// <summary>
        /// Returns null for a null set or a swallowed exception. Otherwise each row is reloaded by
        /// Name through GetCalibration and kept when found.
        /// </summary>
        private static ICalibrationData[] GetCalibrations(IParameterDbContext migrationDb)
        {
            try
            {
                DbSet<Calibration> dbCalibrations = migrationDb.Calibrations;
                if (dbCalibrations == null)
                    return null;

                var calibrations = new List<ICalibrationData>();

                foreach (Calibration calibrationData in dbCalibrations)
                {
                    // Rows sharing a Name all resolve to the first such row.
                    var calibration = GetCalibration(calibrationData.Name, migrationDb);
                    if (calibration != null)
                        calibrations.Add(calibration);
                }

                return calibrations.ToArray();
            }
            catch
            {
            }

            return null;
        }

        /// <summary>
        /// Converts the calibration row with the given Name into calibration data. It carries the
        /// name and the six Vpp values, but not the drop weights.
        /// </summary>
        private static ICalibrationData GetCalibration(string calibrationName, IParameterDbContext migrationDb)
        {
            try
            {
                Calibration dbCalibration;
                lock (_DBReadWriteMigrationLock)
                    dbCalibration = migrationDb.Calibrations.FirstOrDefault(
                        i => i.Name == calibrationName);

                // A missing row is turned into an exception, so it is logged and reported through
                // the catch below; the Id overload instead returns null silently.
                if (dbCalibration == null)
                    throw new NullReferenceException("dbCalibration");

                var calibrationData = new CalibrationData { Name = dbCalibration.Name };
                // PrintHeadVppArr is indexed by channel, so index 0 holds channel 0's value.
                calibrationData.PrintHeadVppArr[0] = dbCalibration.PrintheadVppCh0;
                calibrationData.PrintHeadVppArr[1] = dbCalibration.PrintheadVppCh1;
                calibrationData.PrintHeadVppArr[2] = dbCalibration.PrintheadVppCh2;
                calibrationData.PrintHeadVppArr[3] = dbCalibration.PrintheadVppCh3;
                calibrationData.PrintHeadVppArr[4] = dbCalibration.PrintheadVppCh4;
                calibrationData.PrintHeadVppArr[5] = dbCalibration.PrintheadVppCh5;

                ICalibrationData calibration = calibrationData;
                return calibration;
            }
            catch (Exception ex)
            {
                Logger.Log(LogLevel.Error, ex.StackTrace);
                _errorHandler.OnError(null, new ErrorEventArgs(CycloneErrorsAlerts.DbMigrationFailed.Code));
            }

            return null;
        }

        /// <summary>
        /// Same conversion as the name overload, keyed by Id, returning null without any report
        /// when no row matches. GetWaveform uses it to follow a waveform's CalibrationId.
        /// </summary>
        private static ICalibrationData GetCalibration(int calibrationId, IParameterDbContext migrationDb)
        {
            try
            {
                Calibration dbCalibration;
                lock (_DBReadWriteMigrationLock)
                    dbCalibration = migrationDb.Calibrations.FirstOrDefault(
                        i => i.Id == calibrationId);

                if (dbCalibration != null)
                {
                    var calibrationData = new CalibrationData {Name = dbCalibration.Name};
                    calibrationData.PrintHeadVppArr[0] = dbCalibration.PrintheadVppCh0;
                    calibrationData.PrintHeadVppArr[1] = dbCalibration.PrintheadVppCh1;
                    calibrationData.PrintHeadVppArr[2] = dbCalibration.PrintheadVppCh2;
                    calibrationData.PrintHeadVppArr[3] = dbCalibration.PrintheadVppCh3;
                    calibrationData.PrintHeadVppArr[4] = dbCalibration.PrintheadVppCh4;
                    calibrationData.PrintHeadVppArr[5] = dbCalibration.PrintheadVppCh5;

                    ICalibrationData calibration = calibrationData;
                    return calibration;
                }
            }
            catch (Exception ex)
            {
                Logger.Log(LogLevel.Error, ex.StackTrace);
                _errorHandler.OnError(null, new ErrorEventArgs(CycloneErrorsAlerts.DbMigrationFailed.Code));
            }

            return null;
        }
        
        /// <summary>
        /// Reads all mode materials from the older file and writes them through
        /// AddUpdateModeMaterial in one call. A null read result raises the alert. A result array
        /// of a different length, or one holding -1, is logged as a failure without the alert.
        /// </summary>
        private static void MigrateModeMaterialsTables(IParameterDbContext migrationDb,
            IParameterDomination repository, bool migrateCalibrationsTable)
        {
            var modeMaterials = GetModeMaterials(migrationDb,repository, migrateCalibrationsTable);

            if (modeMaterials != null)
            {
                  var results = repository.AddUpdateModeMaterial(modeMaterials, true);
                  // The repository returns one result per input entry; a length mismatch or any -1
                  // marks the write as failed.
                  if (results == null || results.Length != modeMaterials.Length || results.Any(i => i == -1))
                    {
                        Logger.Log(LogLevel.Error, "Fail To AddUpdateModeMaterial on migration");
                    }
            }
            else
            {
                Logger.Log(LogLevel.Error, "Fail To get Migrate ModeMaterials Table");
                _errorHandler.OnError(null, new ErrorEventArgs(CycloneErrorsAlerts.DbMigrationFailed.Code));
            }
        }

        /// <summary>
        /// Collects every mode material row from the older file, converted with its print mode,
        /// material and waveform. Rows that cannot be fully resolved are left out. Null means the
        /// set itself is null or an exception occurred.
        /// </summary>
        private static IModeMaterialData[] GetModeMaterials(IParameterDbContext migrationDb, IParameterDomination repository,
            bool migrateCalibrationsTable)
        {
            try
            {
                DbSet<ModeMaterial> dbModeMaterials = migrationDb.ModeMaterials;
                if (dbModeMaterials == null)
                    return null;

                var modeMaterials = new List<IModeMaterialData>();

                foreach (ModeMaterial modeMaterialData in dbModeMaterials)
                {
                    // Each row is reloaded by its Id so that GetModeMaterial can resolve the
                    // related records.
                    var modeMaterial = GetModeMaterial(modeMaterialData.Id, migrationDb, repository, migrateCalibrationsTable);
                    if (modeMaterial != null)
                        modeMaterials.Add(modeMaterial);
                }

                return modeMaterials.ToArray();
            }
            catch (Exception ex)
            {
                Logger.Log(LogLevel.Error, ex.StackTrace);
                _errorHandler.OnError(null, new ErrorEventArgs(CycloneErrorsAlerts.DbMigrationFailed.Code));
            }

            return null;
        }

        private static IModeMaterialData GetModeMaterial(long id, IParameterDbContext migrationDb, IParameterDomination repository,
            bool migrateCalibrationsTable)
        {
            try
            {
                // This query runs outside the shared lock; each related lookup below takes the
                // lock for its own query.
                var modeMaterialData = migrationDb.ModeMaterials.FirstOrDefault(i => i.Id == id);
                if (modeMaterialData != null)
                {
                    // Print mode, material and waveform must all resolve. The first missing one
                    // makes the method fall through to return null without an alert.
                    var printModeData = GetPrintMode(modeMaterialData.PrintModeId, migrationDb);
                    if (printModeData != null)
                    {
                        var materialData = GetMaterial(modeMaterialData.MaterialId, migrationDb);
                        if (materialData != null)
                        {
                            // migrateCalibrationsTable is passed on so the waveform can choose
                            // where its calibration comes from.
                            var waveformData = GetWaveform(modeMaterialData.WaveformId, migrationDb, repository,
                                migrateCalibrationsTable);
                            if (waveformData != null)
                            {
                                // MaintSequenceInterval is stored as seconds, so a stored 3600
                                // becomes a one-hour TimeSpan.
                                IModeMaterialData modeMaterial = new ModeMaterialData
                                {
                                    Id = modeMaterialData.Id,

                                    VppScaleFactor = modeMaterialData.VppScaleFactor,
                                    TargetDropWeightForHow = modeMaterialData.TargetDropWeightForHow,
                                    TargetDropWeightForWetHow = modeMaterialData.TargetDropWeightForWetHow,

                                    MaintSequenceName = modeMaterialData.MaintSequenceName,
                                    MaintSequenceInterval = TimeSpan.FromSeconds(modeMaterialData.MaintSequenceInterval),
                                    RollerSpeed = modeMaterialData.RollerSpeed,
                                    UvIntensityFactor = modeMaterialData.UvIntensityFactor,
                                    ModelCoolingFanDutyCycleFactor = modeMaterialData.ModelCoolingFanDutyCycleFactor,
                                    BuildChamberFanDutyCycleFactor =
                                        modeMaterialData.BuildChamberFanDutyCycleFactor,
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

                                    PrintModeData = printModeData,
                                    MaterialData = materialData,
                                    WaveformData = waveformData
                                };

                                return modeMaterial;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Log(LogLevel.Error, ex.StackTrace);
                _errorHandler.OnError(null, new ErrorEventArgs(CycloneErrorsAlerts.DbMigrationFailed.Code));
            }

            return null;
        }

        /// <summary>
        /// Converts the older file's print mode with the given Id. A missing row returns null,
        /// which drops every mode material that refers to it.
        /// </summary>
        private static IPrintModeData GetPrintMode(int id, IParameterDbContext migrationDb)
        {
            try
            {
                PrintMode printModeData;
                lock (_DBReadWriteMigrationLock)
                    printModeData = migrationDb.PrintModes.FirstOrDefault(i => i.Id == id);

                if (printModeData != null)
                {
                    var printMode = new PrintModeData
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
                        VisibleToGui = printModeData.VisibleToGui
                    };

                    IPrintModeData printModeValue = printMode;
                    return printModeValue;
                }
            }
            catch (Exception ex)
            {
                Logger.Log(LogLevel.Error, ex.StackTrace);
                _errorHandler.OnError(null, new ErrorEventArgs(CycloneErrorsAlerts.DbMigrationFailed.Code));
            }

            return null;
        }

        /// <summary>
        /// Converts the older file's material with the given Id. The stored Name becomes
        /// UserFriendlyName, and every other field keeps its name.
        /// </summary>
        private static IMaterialData GetMaterial(int id, IParameterDbContext migrationDb)
        {
            try
            {
                Material materialData;
                lock (_DBReadWriteMigrationLock)
                    materialData = migrationDb.Materials.FirstOrDefault(i => i.Id == id);

                // A missing material returns null without an alert and drops the mode material
                // that uses it.
                if (materialData == null)
                    return null;

                IMaterialData material = new MaterialData
                {
                    UserFriendlyName = materialData.Name,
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
                    UsageGroup = materialData.UsageGroup
                };

                return material;
            }
            catch (Exception ex)
            {
                Logger.Log(LogLevel.Error, ex.StackTrace);
                _errorHandler.OnError(null, new ErrorEventArgs(CycloneErrorsAlerts.DbMigrationFailed.Code));
            }

            return null;
        }

        /// <summary>
        /// Converts the older file's waveform with the given Id and attaches its calibration. The
        /// way the calibration is found depends on migrateCalibrationsTable. A waveform without a
        /// calibration returns null.
        /// </summary>
        private static IWaveformData GetWaveform(int id, IParameterDbContext migrationDb, IParameterDomination repository,
            bool migrateCalibrationsTable)
        {
            try
            {
                Waveform waveformData;
                lock (_DBReadWriteMigrationLock)
                    waveformData = migrationDb.Waveforms.FirstOrDefault(i => i.Id == id);

                if (waveformData == null)
                    return null;

                ICalibrationData calibrationData = null;
                // When the calibration table itself is not migrated, the waveform links to the
                // current database's calibration of the same name. If that name is absent, the old
                // calibration is first added to the current database and then read back, so the
                // waveform always refers to a stored record.
                if (!migrateCalibrationsTable)
                {
                    var dbCalibration = GetCalibration(waveformData.CalibrationId, migrationDb);
                    if (dbCalibration != null)
                    {
                        calibrationData = repository.GetCalibration(dbCalibration.Name, false);
                        if (calibrationData == null)
                        {
                            Logger.Log(LogLevel.Debug, "Required Calibration record " + dbCalibration.Name +
                                                       " not found in new Calibrations table. It will be copied" +
                                                       " from the old table to the new table.");

                            // Added as a one-element array through the same bulk method used for
                            // whole tables.
                            repository.AddUpdateCalibration(new[] {dbCalibration}, true);
                            calibrationData = repository.GetCalibration(dbCalibration.Name, false);
                        }
                    }
                }
                else
                    calibrationData = GetCalibration(waveformData.CalibrationId, migrationDb);

                // Without a calibration the waveform is dropped, and with it the mode material
                // that needs it.
                if (calibrationData == null)
                    return null;

                IWaveformData waveform = new WaveformData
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
                    CalibrationData = calibrationData
                };

                return waveform;
            }
            catch (Exception ex)
            {
                Logger.Log(LogLevel.Error, ex.StackTrace);
                _errorHandler.OnError(null, new ErrorEventArgs(CycloneErrorsAlerts.DbMigrationFailed.Code));
            }

            return null;
        }

        /// <summary>
        /// Copies the R and Z position compensation text when the PositionCompensation marker is
        /// listed. Both texts are read from the first row of the older file, and they are written
        /// only as a pair.
        /// </summary>
        private static void MigrateCompensationTables(IParameterDbContext migrationDb,
            IPositionCompensation repository, IList<ParameterIDs> parametersToCopy)
        {
            var migratePositionCompensationTable =
                parametersToCopy.Contains(ParameterIDs.PositionCompensation);

            if (!migratePositionCompensationTable)
            {
                Logger.Log(LogLevel.Debug, "Position compensation tables not selected for migration");
                return;
            }

            if (migrationDb is not null)
            {
                var RAxisTables = GetRAxisTables(migrationDb);
                var ZAxisTables = GetZAxisTables(migrationDb);

                // If either axis is empty, neither is written, so the current R and Z tables stay
                // as they were.
                if (!string.IsNullOrEmpty(RAxisTables) && !string.IsNullOrEmpty(ZAxisTables))
                {
                    repository.SetRAxisTables(RAxisTables);
                    repository.SetZAxisTables(ZAxisTables);

                    Logger.Log(LogLevel.Debug,
                        "Migrating entire R and Z Position Compensation tables");
                }
            }
        }

        /// <summary>
        /// Reads the R axis text from the first compensation row of the older file. A missing row,
        /// a null column or an exception gives an empty string, and only the exception raises the
        /// alert.
        /// </summary>
        internal static string GetRAxisTables(IParameterDbContext migrationDb)
        {
            try
            {
                PositionCompensation positionCompensation;
                lock (_DBReadWriteMigrationLock)
                    positionCompensation = migrationDb.PositionCompensations.FirstOrDefault();

                if (positionCompensation != null)
                {
                    var rAxisTables = positionCompensation.RAxis ?? string.Empty;
                    return rAxisTables;
                }
            }
            catch (Exception ex)
            {
                Logger.Log(LogLevel.Error, ex.StackTrace);
                _errorHandler.OnError(null, new ErrorEventArgs(CycloneErrorsAlerts.DbMigrationFailed.Code));
            }

            return string.Empty;
        }

        /// <summary>
        /// Same as GetRAxisTables for the Z column. The two methods query the first row separately.
        /// </summary>
        internal static string GetZAxisTables(IParameterDbContext migrationDb)
        {
            try
            {
                PositionCompensation positionCompensation;
                lock (_DBReadWriteMigrationLock)
                    positionCompensation = migrationDb.PositionCompensations.FirstOrDefault();

                if (positionCompensation != null)
                {
                    var zAxisTables = positionCompensation.ZAxis ?? string.Empty;
                    return zAxisTables;
                }
            }
            catch (Exception ex)
            {
                Logger.Log(LogLevel.Error, ex.StackTrace);
                _errorHandler.OnError(null, new ErrorEventArgs(CycloneErrorsAlerts.DbMigrationFailed.Code));
            }

            return string.Empty;
        }

        /// <summary>
        /// Replaces the current maintenance data with records from the older file that ended in the
        /// last seven days, when the MaintenanceData marker is listed.
        /// </summary>
        private static void MigrateMaintenanceData(IParameterDbContext migrationDb,
            IMaintenanceDataRepository repository, IList<ParameterIDs> parametersToCopy)
        {
            var migrateMaintenanceDataTable =
                parametersToCopy.Contains(ParameterIDs.MaintenanceData);

            if (!migrateMaintenanceDataTable)
            {
                Logger.Log(LogLevel.Debug, "Maintenance data tables not selected for migration");
                return;
            }

            if (migrationDb is not null)
            {
                // The current table is cleared before the read, so if GetMaintenanceData fails and
                // returns null, the current table is left empty.
                repository.ClearMaintenanceData();

                // Only records whose EndDateTime falls within the seven days before now, both ends
                // inclusive, are copied; a record that ended eight days ago is dropped.
                var end = DateTime.Now;
                var start = end.AddDays(-7);

                var maintenanceDataArray = GetMaintenanceData(start, end, migrationDb);
                if (maintenanceDataArray != null)
                {
                    Logger.Log(LogLevel.Debug,
                        "Migrating entire maintenance data table");

                    repository.SaveBulkMaintenanceData(maintenanceDataArray);
                }
            }
            else
                Logger.Log(LogLevel.Debug,
                    "No maintenance data tables found to migrate");
        }

        /// <summary>
        /// Loads the older file's maintenance records ending between start and end, converted
        /// through CreateRecord. Null means the query failed and the alert was raised.
        /// </summary>
        private static IMaintenanceData[] GetMaintenanceData(DateTime start, DateTime end,
            IParameterDbContext migrationDb)
        {
            try
            {
                List<IMaintenanceData> maintenanceDataList;
                lock (_DBReadWriteMigrationLock)
                    maintenanceDataList = migrationDb.MaintenanceDataEntities
                        .Where(x => x.EndDateTime >= start && x.EndDateTime <= end)
                        .Select(x => CreateRecord(x)).ToList();

                var maintenanceDataArray = maintenanceDataList.ToArray();
                return maintenanceDataArray;
            }
            catch (Exception ex)
            {
                Logger.Log(LogLevel.Error, ex.StackTrace);
                _errorHandler.OnError(null, new ErrorEventArgs(CycloneErrorsAlerts.DbMigrationFailed.Code));
            }

            return null;
        }

        /// <summary>
        /// Converts one maintenance row. It returns null when the action or status text does not
        /// parse.
        /// </summary>
        private static IMaintenanceData CreateRecord(MaintenanceDataEntity maintenanceDataEntity)
        {
            if (!Enum.TryParse(maintenanceDataEntity.Action.ToString(), out MaintenanceDbAction action))
            {
                Logger.Log(LogLevel.Error, $"Unable to parse MaintenanceDbAction: {maintenanceDataEntity.Action}");
                return null;
            }

            if (!Enum.TryParse(maintenanceDataEntity.Status.ToString(), out MaintenanceDbStatus status))
            {
                Logger.Log(LogLevel.Error, $"Unable to parse MaintenanceDbStatus: {maintenanceDataEntity.Status}");
                return null;
            }

            // Alert is converted to unsigned without an overflow check, so a stored -1 becomes
            // 4294967295.
            var value = new MaintenanceData
            {
                Id = maintenanceDataEntity.Id,
                Action = action,
                StartDateTime = maintenanceDataEntity.StartDateTime,
                EndDateTime = maintenanceDataEntity.EndDateTime,
                Status = status,
                Alert = unchecked((uint) maintenanceDataEntity.Alert),
                JsonType = maintenanceDataEntity.JsonType,
                JsonData = maintenanceDataEntity.JsonData
            };

            return value;
        }

        /// <summary>
        /// Update the PWM values of the channels and the fans in the new database
        /// using the mode materials of the current working mode
        /// </summary>
        public static void UpdateParametersTable(IParameterRepository repository)
        {
            // Get existing Working mode and save in new DB
            var currentWorkingModeParameter = repository.GetParameter(ParameterIDs.WorkingMode, false) as IIntegerParameter;
            // WorkingMode must exist as an integer parameter; otherwise the as cast gives null and
            // reading Value throws. Its value is passed below as the first argument of
            // GetModeMaterialOnly, so a working mode of 7 selects the mode materials stored under
            // 7.
            var currentWorkingMode = currentWorkingModeParameter.Value;

            // Get num of channels in new DB
            var numChannelsParameter = repository.GetParameter(ParameterIDs.ActiveChannelNumber, false) as IIntegerParameter;
            // The channel count sizes modeMaterials and pwmVals. The six-entry ID arrays and the
            // indexing below work for counts of 4 and 6.
            var numChannels = numChannelsParameter.Value;

            // Get Rover mode factors
            var roverSpeedParameter = repository.GetParameter(ParameterIDs.FansRoverSpeedDutyCycleFactor, false) as IIntegerParameter;
            // When maxFan[0] exceeds the speed factor, the build factor becomes a lower bound for
            // the last PWM value.
            var roverBuildParameter = repository.GetParameter(ParameterIDs.FansRoverBuildDutyCycleFactor, false) as IIntegerParameter;


            // Get the material parameters of the channels
            var migVppOffsetChannelParameters = new[]
                                                    {
                                                        ParameterIDs.MaterialVppOffsetChannel0, ParameterIDs.MaterialVppOffsetChannel1,
                                                        ParameterIDs.MaterialVppOffsetChannel2, ParameterIDs.MaterialVppOffsetChannel3,
                                                        ParameterIDs.MaterialVppOffsetChannel4, ParameterIDs.MaterialVppOffsetChannel5
                                                    };

            // Get current values of the PWM
            var currentPWMParameters = new[]
                                           {
                                               ParameterIDs.PWMChannel0MinValue, ParameterIDs.PWMChannel1MinValue,
                                               ParameterIDs.PWMChannel2MinValue, ParameterIDs.PWMChannel3MinValue,
                                               ParameterIDs.PWMChannel4MinValue, ParameterIDs.PWMChannel5MinValue
                                           };

            // Get new fan values to save in new DB
            var updatedParamsValuesFans = new[]
                                              {
                                                  ParameterIDs.FansModelFanDuty1Swath,
                                                  ParameterIDs.FansModelFanDuty2Swath,
                                                  ParameterIDs.FansModelFanDuty3Swath,
                                                  ParameterIDs.FansModelFanPumpValue
                                              };


            // Get all material of migrated mode
            var modeMaterials = new IModeMaterialDataOnly[numChannels];
            for (int i = 0; i < numChannels; i++)
            {
                // The value held in each MaterialVppOffsetChannel parameter is passed to
                // GetIdByMaterialId to get that channel's material database id.
                var migVppOffsetChannelParameter = repository.GetParameter(migVppOffsetChannelParameters[i], false) as IIntegerParameter;
                var materialId = repository.GetIdByMaterialId(migVppOffsetChannelParameter.Value);
                Logger.Log(LogLevel.Debug, $"channel {i}, material database id: {materialId}, printmode id: {currentWorkingMode}");
                // A channel with no mode material for this mode and material gets null. Fans and
                // PWM skip it through the -1 fallback.
                modeMaterials[i] = repository.GetModeMaterialOnly(currentWorkingMode, materialId);
            }

            // Use all material fans to get maximum fans duty cycles
            var maxFan = new int[updatedParamsValuesFans.Length];
            // Each fan value is the largest across channels, and a channel with no mode material
            // contributes -1. When no channel has one, the result is -1, and it is written as is
            // below.
            maxFan[0] = modeMaterials.Select(entry => entry?.ModelFanDuty1Swath ?? -1).Max();
            maxFan[1] = modeMaterials.Select(entry => entry?.ModelFanDuty2Swath ?? -1).Max();
            maxFan[2] = modeMaterials.Select(entry => entry?.ModelFanDuty3Swath ?? -1).Max();
            maxFan[3] = modeMaterials.Select(entry => entry?.BuildMinFanDuty ?? -1).Max();

            // Get PWM vals from migrated channels
            var pwmVals = new int[numChannels];
            // Each channel reads the PWM column of its own index from its own mode material;
            // channel 1, for example, reads PWMCh1 of channel 1's mode material.
            pwmVals[0] = modeMaterials[0]?.PWMCh0 ?? -1;
            pwmVals[1] = modeMaterials[1]?.PWMCh1 ?? -1;
            pwmVals[2] = modeMaterials[2]?.PWMCh2 ?? -1;
            // With four channels, the fourth value comes from PWMCh5 instead of PWMCh3, and
            // entries 4 and 5 do not exist.
            if (numChannels == 4)
            {
                pwmVals[3] = modeMaterials[3]?.PWMCh5 ?? -1;
            }
            else
            {
                pwmVals[3] = modeMaterials[3]?.PWMCh3 ?? -1;
                pwmVals[4] = modeMaterials[4]?.PWMCh4 ?? -1;
                pwmVals[5] = modeMaterials[5]?.PWMCh5 ?? -1;
            }
            // Update pump fans if needed
            if (maxFan[0] > roverSpeedParameter.Value)
            {
                // Example with four channels: pwmVals 30, 40, -1, 50, maxFan[0] 80, speed factor
                // 60 and build factor 70 give a last value of max(50, 70) = 70. A last value of -1
                // is always replaced by the build factor when this branch runs.
                pwmVals[pwmVals.Length - 1] =
                    Math.Max(pwmVals.Last(), roverBuildParameter.Value);
            }

            // Save all updates
            // Save Fans PWM in panel controller
            for (int i = 0; i < numChannels; i++)
            {
                var newPWMParameter = repository.GetParameter(currentPWMParameters[i], false) as IIntegerParameter;
                // A -1 keeps the stored PWM value, so channels without a mode material are still
                // written, unchanged. In the example above, channel 2 keeps its value.
                newPWMParameter.Value = pwmVals[i] == -1 ? newPWMParameter.Value : pwmVals[i];
                repository.SetParameter(newPWMParameter, true);
                Logger.Log(LogLevel.Debug, $"Save in DB => PWMChannel{i} = {newPWMParameter.Value}");
            }

            // Save updated fans in panel properties table
            for (int i = 0; i < updatedParamsValuesFans.Length; i++)
            {
                // The four fan parameters take maxFan in the order of updatedParamsValuesFans, so
                // FansModelFanPumpValue receives the largest BuildMinFanDuty.
                var updatedFansParams = repository.GetParameter(updatedParamsValuesFans[i], false) as IIntegerParameter;
                updatedFansParams.Value = maxFan[i];
                repository.SetParameter(updatedFansParams, true);
                Logger.Log(LogLevel.Debug, $"Save in DB => updatedValuesFans{i} = {updatedFansParams.Value}");
            }
        }

        /// <summary>
        /// Checks if the previous installed build mode is not supported in the new build.
        /// If it is not supported, changes the build mode to its supported replacement.
        /// </summary>
        /// <param name="repository">Parameter repository</param>
        private static void CheckUnsupportedWorkingModes(IParameterRepository repository)
        {
            var currentWorkingModeParameter =
                repository.GetParameter(ParameterIDs.WorkingMode, false) as IIntegerParameter;
            // The stored integer is read as a WorkingMode. Only the two modes below are replaced;
            // every other value returns without writing.
            var currentWorkingMode = (WorkingMode) currentWorkingModeParameter.Value;
            switch (currentWorkingMode)
            {
                // Maps each replaced mode to its successor: ABSM20 becomes ABSM40.
                case WorkingMode.ABSM20:
                    currentWorkingModeParameter.Value = (int) WorkingMode.ABSM40;
                    break;
                // ABSM30 becomes ABSM30Pro.
                case WorkingMode.ABSM30:
                    currentWorkingModeParameter.Value = (int) WorkingMode.ABSM30Pro;
                    break;
                default:
                    return;
            }

            // Written only when a replacement happened; the log then names both the old and the
            // new mode.
            repository.SetParameter(currentWorkingModeParameter, true);
            Logger.Log(LogLevel.Debug,
                $"Unsupported Print mode was detected. Old print mode was {currentWorkingMode}, changed to {(WorkingMode) currentWorkingModeParameter.Value}.");
        }

        /// <summary>
        /// Copies the virtual-channel table from the older file in one bulk save. If the read or
        /// the save throws, the definitions are rebuilt from the older file's per-channel
        /// association parameters instead. Each physical channel joins the virtual channel its
        /// parameter names, as a group of that one channel. Any failure in the rebuild, such as
        /// non-numeric text, only logs.
        /// </summary>
        private static void MigrateVirtualChannelsDefinitionsTable(IParameterDbContext migrationDb, IParameterRepository repository)
        {
            if (migrationDb is null)
                return;

            // Get parameters from the migration file
            try
            {
                // The query is materialised before saving, so a table missing from the older file
                // throws here and sends control to the fallback.
                var virtualChannelsDefinitions = new List<VirtualChannelsDefinition>(migrationDb.VirtualChannelsDefinitions.ToList());

                // A save that throws also lands in the fallback, which then writes through a
                // different repository method.
                repository.SaveBulkVirtualChannelsDefinitionsTable(virtualChannelsDefinitions);
                Logger.Log(LogLevel.Debug, "Migrating VirtualChannelsDefinitions table");
            }
            catch
            {
                try
                {
                    string[] virtualChannelAssociationParams =
                    {
                        "VirtualChannelAssociationCh0", "VirtualChannelAssociationCh1", "VirtualChannelAssociationCh2",
                        "VirtualChannelAssociationCh3", "VirtualChannelAssociationCh4", "VirtualChannelAssociationCh5",
                    };

                    // Only the first ActiveChannelNumber association parameters are read, so an
                    // older file with more association parameters than active channels still
                    // migrates.
                    var numChannels = repository.GetValue<int>(ParameterIDs.ActiveChannelNumber, true);
                    // More than six active channels cannot be mapped, since only six association
                    // names exist.
                    if (virtualChannelAssociationParams.Count() < numChannels)
                    {
                        Logger.Log(LogLevel.Debug,
                            "Number of channels is more than the number of VirtualChannelAssociationCh[0..5]. No migration will be performed for the VirtualChannelsDefinitions table.");
                        return;
                    }

                    var oldVirtualChannelAssociationValues = new List<int>();

                    // One query loads every association row; the loop below picks rows by name
                    // without further database reads.
                    var dbParameters = migrationDb.Parameters
                        .Where(p => virtualChannelAssociationParams
                            .Any(n => n == p.Name)).ToList();

                    for (var i = 0; i < numChannels; i++)
                    {
                        var dbParam = dbParameters.FirstOrDefault(p =>
                            p.Name == virtualChannelAssociationParams[i]);

                        // All of the first numChannels associations must be present. One missing
                        // stops the whole rebuild and leaves the current table unchanged.
                        if (dbParam == null)
                        {
                            Logger.Log(LogLevel.Debug,
                                "No " + virtualChannelAssociationParams[i] +
                                " found in the old DB. No migration will be performed for the VirtualChannelsDefinitions table.");
                            return;
                        }

                        // The stored value is text parsed as an int; text that is not a number
                        // throws into the inner catch.
                        oldVirtualChannelAssociationValues.Add(int.Parse(dbParam.Value));
                    }

                    // Negative ids are rejected as a whole: nothing is written if any channel
                    // holds one.
                    if (oldVirtualChannelAssociationValues.Any(i => i < 0))
                    {
                        Logger.Log(LogLevel.Error,
                            $"Some value of the first {numChannels} parameters VirtualChannelAssociationCh[0..5] is less than 0 in the old DB. " +
                            "No migration will be performed for the VirtualChannelsDefinitions table.");
                        return;
                    }

                    var virtualChannelsDefinitions = new List<IVirtualChannelData>();
                    // Example: values 0, 0, 1, 2 give virtual channel 0 with groups {0} and {1},
                    // virtual channel 1 with group {2}, and virtual channel 2 with group {3}. The
                    // order in which ids first appear sets the order of the definitions.
                    for (var i = 0; i < oldVirtualChannelAssociationValues.Count; i++)
                    {
                        if (!virtualChannelsDefinitions.Any(ch => ch.VirtualChannelId == oldVirtualChannelAssociationValues[i]))
                        {
                            virtualChannelsDefinitions.Add(new VirtualChannelData(oldVirtualChannelAssociationValues[i],
                                new IPrintingTogetherGroup[] { new PrintingTogetherGroup(new[] { (uint) i }) }));
                        }
                        else
                        {
                            var virtualChannelData = virtualChannelsDefinitions.First(ch =>
                                ch.VirtualChannelId == oldVirtualChannelAssociationValues[i]);

                            var printingTogetherGroups = virtualChannelData.PrintingTogetherGroups.ToList();
                            printingTogetherGroups.Add(new PrintingTogetherGroup(new[] {(uint) i}));
                            // The group array is rebuilt and reassigned, so each repeated id adds
                            // one more single-channel group to the existing definition.
                            virtualChannelData.PrintingTogetherGroups = printingTogetherGroups.ToArray();
                        }
                    }

                    // The rebuilt definitions are written only after every channel was read and
                    // checked.
                    repository.SetVirtualChannelsDefinitions(virtualChannelsDefinitions.ToArray());
                    Logger.Log(LogLevel.Debug, "Migrating VirtualChannelsDefinitions table");
                }
                catch
                {
                    // Covers a parse failure, a failed query or a failed write; nothing is
                    // reported through the handler.
                    Logger.Log(LogLevel.Error, "Cannot read VirtualChannelAssociationCh[0..5] from the old DB. " +
                                               "No migration will be performed for the VirtualChannelsDefinitions table.");
                }
            }
        }

        /// <summary>
        /// Runs one SQL statement against the current database with the older file attached as
        /// migDB. Each call opens its own context and connection on DatabaseDBFilePath, so the
        /// attachment exists only for that connection. Errors are logged and reported rather than
        /// thrown, so callers carry on with their next statement.
        /// </summary>
        private static void DbCommand(string sql)
        {
            try
            {
                int rowsAffected;
                using var db = new ParameterDbContext(DatabaseDBFilePath);

                using var connection = db.Database.GetDbConnection();
				using var command = connection.CreateCommand();
				using var updateCmd = connection.CreateCommand();

                // Opened only when closed, because GetDbConnection returns the context's
                // connection in whatever state it is.
                if (connection.State == ConnectionState.Closed)
                {
                    connection.Open();

                }

                // The file path is bound as a parameter rather than written into the SQL text, so
                // a path containing quotes is passed intact.
                command.CommandText = "ATTACH @migrationPath AS migDB";
                var pathParameter = command.CreateParameter();
                pathParameter.ParameterName = "@migrationPath";
                pathParameter.Value = MigrationDBFilePath;
                command.Parameters.Add(pathParameter);
                // The attach must run before the update on the same connection, because the update
                // names tables in migDB.
                rowsAffected = command.ExecuteNonQuery();

                updateCmd.CommandText = sql;
                // The statement text is run as given; callers build it with the channel index
                // already inserted.
                rowsAffected = updateCmd.ExecuteNonQuery();

                // Closed explicitly; the using declarations then dispose the commands, connection
                // and context when the method ends.
                if (connection.State == ConnectionState.Open)
                {
                    connection.Close();
                }
            }
            catch (Exception ex)
            {
                Logger.Log(LogLevel.Error, "Migration Helper DB error: " + ex);
                _errorHandler.OnError(null, new ErrorEventArgs(CycloneErrorsAlerts.DbMigrationFailed.Code));
            }
        }
    }
}
