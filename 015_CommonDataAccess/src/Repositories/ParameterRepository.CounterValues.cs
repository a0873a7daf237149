/*
 * Reads and writes parameter and counter rows through a ParameterDbContext, and builds
 * per-material counter thresholds from the material table. Each public method takes
 * DbReadWriteLock, opens its own short-lived context, and disposes it before returning. Most
 * public methods route exceptions to HandleDatabaseException and return null, an empty array or a
 * ResponseCode, while missing rows go through RaiseDatabaseError. Threshold syncing runs
 * UpdateCounterMaterialsData, then GenereateCounterMaterialsData, then GetCounter and SetCounter:
 * the thresholds are computed first, each counter is compared against its stored row, and only the
 * changed counters are written back.
 */
using Common.DataAccess.Entities;
using Common.DataAccess.Interfaces;
using Common.Services;
using Common.Services.Interfaces;
using Common.Services.Models;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Jaldetia.Common.Utilities.Logging;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;
using System.Text;
using ValueType = Common.Services.ValueType;

namespace Common.DataAccess.Repositories
{
    public partial class ParameterRepository : RepositoryBase, IParameterRepository, IValueRepository, IDisposable, IParameterDomination, IParameterDominationAccess, IPositionCompensation, IMaintenanceDataRepository
    {
        /// <summary>
        /// Looks up one parameter row by id in a caller-supplied context, so the caller must
        /// already hold DbReadWriteLock and own the context. bypassCache chooses between the
        /// Parameters set and the ParametersCache set. A missing row, or any of the five
        /// enum-backed properties failing to parse, logs where applicable, raises a database error
        /// and returns null; the property checks run in order and the first failure ends the call.
        /// </summary>
        private IParameter GetParameter(ParameterIDs parameterType, ParameterDbContext db, bool bypassCache = false)
        {
            // The id comparison casts the enum to long, because entity ids are stored as long.
            ParameterBase p = bypassCache ?
                db.Parameters.FirstOrDefault(i => i.Id == (long)parameterType) :
                db.ParametersCache.FirstOrDefault(i => i.Id == (long)parameterType);
            if (p != null)
            {
                // Each property is turned into text and parsed back into the matching enum. A
                // value with no matching enum name or number fails here, before any conversion is
                // attempted.
                if (!Enum.TryParse(p.Category.ToString(), out Category category))
                {
                    Logger.Log(LogLevel.Error, $"Unable to parse Category: {p.Category} for parameter {p.Name}");
                    RaiseDatabaseError();
                    return null;
                }
                if (!Enum.TryParse(p.SubCategory.ToString(), out SubCategory subCategory))
                {
                    Logger.Log(LogLevel.Error, $"Unable to parse SubCategory: {p.SubCategory} for parameter {p.Name}");
                    RaiseDatabaseError();
                    return null;
                }
                if (!Enum.TryParse(p.Type.ToString(), out ValueType valueType))
                {
                    Logger.Log(LogLevel.Error, $"Unable to parse ValueType: {p.Type} for parameter {p.Name}");
                    RaiseDatabaseError();
                    return null;
                }

                if (!Enum.TryParse(p.Units.ToString(), out Units units))
                {
                    Logger.Log(LogLevel.Error, $"Unable to parse Units: {p.Units} for parameter {p.Name}");
                    RaiseDatabaseError();
                    return null;
                }

                if (!Enum.TryParse(p.AccessRights.ToString(), out AccessRights rights))
                {
                    Logger.Log(LogLevel.Error, $"Unable to parse AccessRights: {p.AccessRights} for parameter {p.Name}");
                    RaiseDatabaseError();
                    return null;
                }

                // The IParameter is built by ConvertToIParameter from the entity, not from the
                // locals parsed above.
                IParameter ret = p.ConvertToIParameter();

                return ret;
            }
            else
            {
                // A missing row raises a database error, unlike a present row with a null value in
                // GetParameterValue.
                RaiseDatabaseError();
                return null;
            }
        }

        /// <summary>
        /// Returns only the typed current value of a parameter, not its metadata. The caller must
        /// hold the lock and supply the context.
        /// </summary>
        private IParameterValue GetParameterValue(ParameterIDs parameterType, ParameterDbContext db, bool bypassCache = false)
        {
            ParameterBase p = bypassCache ?
                db.Parameters.FirstOrDefault(i => i.Id == (long)parameterType) :
                db.ParametersCache.FirstOrDefault(i => i.Id == (long)parameterType);

            if (p == null)
            {
                RaiseDatabaseError();
                return null;
            }

            IParameterValue ret;
            // A row that exists but has no stored value yields null without raising a database
            // error. Callers cannot tell this case from a missing row by the return value alone.
            if (p.Value == null)
            {
                return null;
            }
            // The stored Type integer picks the concrete value class. float.Parse and int.Parse
            // throw on text they cannot read, and those exceptions pass out to the caller because
            // there is no try block here.
            switch ((ValueType)p.Type)
            {
                case ValueType.Float:
                    ret = new FloatParameterValue(parameterType, float.Parse(p.Value));
                    break;

                case ValueType.Integer:
                    ret = new IntegerParameterValue(parameterType, int.Parse(p.Value));
                    break;

                case ValueType.Boolean:
                    // Only the exact texts "1", "True" and "true" count as true, so "TRUE" or
                    // "yes" become false.
                    ret = new BooleanParameterValue(parameterType, p.Value == "1" || p.Value == "True" || p.Value == "true");
                    break;

                case ValueType.String:
                    ret = new StringParameterValue(parameterType, p.Value);
                    break;

                // Any Type outside the four handled kinds is treated as a database error and
                // returns null.
                default:
                    RaiseDatabaseError();
                    return null;
            }

            return ret;
        }

        /// <summary>
        /// Public entry point for a counter's current value. It serialises access with
        /// DbReadWriteLock and uses a fresh context for the call. On any exception it returns null
        /// after HandleDatabaseException, which is the same result as a missing row.
        /// </summary>
        public ICounterValue GetCounterValue(CounterIDs counterType)
        {
            ICounterValue ret = null;
            try
            {
                lock (DbReadWriteLock)
                {
                    using (ParameterDbContext db = new ParameterDbContext())
                    {
                        ret = GetCounterValue(counterType, db);
                    }
                }
            }
            catch (Exception e)
            {
                HandleDatabaseException(e);
            }

            return ret;
        }

        /// <summary>
        /// Builds an IntegerCounterValue from the stored string, so every counter value is read as
        /// an int. For example, a stored "42" gives 42. Text such as "4.5" makes int.Parse throw,
        /// and the public overload catches that.
        /// </summary>
        private ICounterValue GetCounterValue(CounterIDs counterType, ParameterDbContext db)
        {
            IntegerCounterValue ret;
            Counter c = db.Counters.FirstOrDefault(i => i.Id == (long)counterType);
            if (c != null)
            {
                ret = new IntegerCounterValue(counterType, int.Parse(c.Value));
            }
            else
            {
                RaiseDatabaseError();
                return null;
            }

            return ret;
        }

        /// <summary>
        /// Returns every stored counter that is also listed in
        /// MachineConfiguration.AllCountersList, in the order the database returns them. If an
        /// exception occurs part way, the counters collected before it are still returned.
        /// </summary>
        public ICounter[] GetCounters()
        {
            List<ICounter> counterList = new List<ICounter>();
            try
            {
                lock (DbReadWriteLock)
                {
                    using (ParameterDbContext db = new ParameterDbContext())
                    {
                        List<Counter> list = db.Counters.ToList();
                        foreach (Counter c in list)
                        {
                            ICounter counter = c.ConvertToICounter();

                            // Rows whose id is not configured for this machine are dropped. For
                            // example, a row for a counter absent from AllCountersList never
                            // reaches the caller even though it exists in the table.
                            if (!this.MachineConfiguration.AllCountersList.Contains(counter.CounterIDs))
                                continue;

                            counterList.Add(counter);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                HandleDatabaseException(e);
            }

            return counterList.ToArray();
        }

        /// <summary>
        /// Filters counters by an exact WizardName match. Unlike GetCounters it applies no
        /// machine-configuration filter, and on an exception it returns whatever was added before
        /// the failure.
        /// </summary>
        public ICounter[] GetCountersAccordingWizardName(string wizardName)
        {
            List<ICounter> counterList = new List<ICounter>();
            List<Counter> list;
            try
            {
                lock (DbReadWriteLock)
                {
                    using (ParameterDbContext db = new ParameterDbContext())
                    {
                        // The comparison is part of the EF query, so the filtering is done by the
                        // database query rather than in memory.
                        list = db.Counters.Where(i => i.WizardName == wizardName).ToList();
                        foreach (Counter c in list)
                            counterList.Add(c.ConvertToICounter());
                    }
                }
            }
            catch (Exception e)
            {
                HandleDatabaseException(e);
            }

            return counterList.ToArray();
        }

        /// <summary>
        /// Lists the CounterIDs of all stored counters by parsing each row's Name. Unlike the other
        /// readers, it has no try block around the database read, so a database exception
        /// propagates to the caller.
        /// </summary>
        public IList<CounterIDs> GetCountersToCopy()
        {
            List<CounterIDs> countersList = new List<CounterIDs>();
            List<string> names;

            // Only the names are read while the lock and context are held. Parsing happens after
            // the context is disposed, so the lock is not held during the enum work.
            lock (DbReadWriteLock)
            {
                using (ParameterDbContext db = new ParameterDbContext())
                {
                    names = db.Counters.Select(i => i.Name).ToList();
                }
            }

            // Each name is parsed on its own, so one unparseable name is written to the console
            // and skipped without affecting the rest. For example, names "A", "Bad" and "B" give
            // two ids when "Bad" is not a CounterIDs name.
            foreach (string name in names)
            {
                try
                {
                    // Enum.Parse is case-sensitive here and also accepts numeric text, so a name
                    // like "7" parses to the enum value 7.
                    CounterIDs filter = (CounterIDs)Enum.Parse(typeof(CounterIDs), name);
                    countersList.Add(filter);
                }
                catch (Exception e)
                {
                    Console.WriteLine(e);
                }
            }

            // The result is an array exposed as IList, so callers can read and index it but Add or
            // Remove throw NotSupportedException.
            IList<CounterIDs> retList = countersList.ToArray();

            return retList;
        }

        /// <summary>
        /// Returns counters whose FwName differs from string.Empty, with no machine-configuration
        /// filter. On an exception it returns the counters gathered before the failure.
        /// </summary>
        public ICounter[] GetFwCounters()
        {
            List<ICounter> counterList = new List<ICounter>();
            try
            {
                lock (DbReadWriteLock)
                {
                    using (ParameterDbContext db = new ParameterDbContext())
                    {
                        List<Counter> list = db.Counters.Where(i => i.FwName != string.Empty).ToList();
                        foreach (Counter c in list)
                            counterList.Add(c.ConvertToICounter());
                    }
                }
            }
            catch (Exception e)
            {
                HandleDatabaseException(e);
            }

            return counterList.ToArray();
        }

        /// <summary>
        /// Upserts a counter by id. An existing row has its descriptive fields, integer values,
        /// thresholds and timestamps overwritten, while its Name and Type are left as stored. When
        /// no row exists, a new row is inserted with every field, including Name and ValueType. It
        /// returns Success, Exception, or ParameterTypeIsIncorrect when the inserted row cannot be
        /// read back.
        /// </summary>
        public ResponseCode SetCounter(ICounter counter)
        {
            try
            {
                lock (DbReadWriteLock)
                {
                    using (ParameterDbContext db = new ParameterDbContext())
                    {
                        // Counters are matched by Id, so a counter named by an alias of its id
                        // (WiperNumOfWipes for WiperWipes) updates the stored row; its Name is kept.
                        Counter updatedCounter = db.Counters.FirstOrDefault(i => i.Id == (long)counter.CounterIDs);
                        // The branch decides between an update and an insert; nothing else is
                        // checked before overwriting.
                        if (updatedCounter != null)
                        {
                            // Enum fields are stored as their int values, matching how
                            // GetParameter parses them back.
                            updatedCounter.Description = counter.Description;
                            updatedCounter.Category = (int)counter.Category;
                            updatedCounter.SubCategory = (int)counter.SubCategory;
                            updatedCounter.Units = (int)counter.Units;
                            updatedCounter.FwName = counter.FwName;
                            updatedCounter.WizardName = counter.WizardName;
                            updatedCounter.AccessRights = (int)counter.AccessRights;
                            updatedCounter.FactoryUpdate = counter.FactoryUpdate;
                            // The counter must implement IIntegerCounter; any other counter type
                            // throws an invalid cast, which is handled below and returns
                            // Exception.
                            updatedCounter.DefaultValue = ((IIntegerCounter)counter).DefaultValue.ToString();
                            updatedCounter.Value = ((IIntegerCounter)counter).Value.ToString();
                            updatedCounter.MinValue = ((IIntegerCounter)counter).MinValue.ToString();
                            updatedCounter.MaxValue = ((IIntegerCounter)counter).MaxValue.ToString();
                            updatedCounter.DoCopy = counter.DoCopy;
                            updatedCounter.Threshold = counter.Threshold;
                            updatedCounter.LastSystemOnTime = counter.LastSystemOnTime;
                            updatedCounter.LastPrintTime = counter.LastPrintTime;
                            updatedCounter.LastUpdatedTime = counter.LastUpdatedTime;
                            // Marking the entry Modified makes the save write every column of the
                            // row, not only the ones whose values changed.
                            EntityEntry<Counter> entry = db.Entry(updatedCounter);
                            entry.State = EntityState.Modified;

                            // The stored Type of the existing row is validated after the fields
                            // are set but before saving. A failure returns Exception without
                            // calling SaveChanges, so nothing from this call reaches the database.
                            if (!Enum.TryParse(updatedCounter.Type.ToString(), out ValueType valueType))
                            {
                                Logger.Log(LogLevel.Error, $"Unable to parse ValueType: {updatedCounter.Type} for parameter {updatedCounter.Name}");
                                RaiseDatabaseError();
                                return ResponseCode.Exception;
                            }

                            // SaveChanges is this class's own helper taking the context, not the
                            // DbContext method.
                            SaveChanges(db);
                        }
                        else
                        {
                            // The insert also sets Type from the counter's ValueType, which the
                            // update branch never changes.
                            Counter newCounter = new Counter()
                            {
                                Id = (long)counter.CounterIDs,
                                Name = counter.Name,
                                Description = counter.Description,
                                Category = (int)counter.Category,
                                SubCategory = (int)counter.SubCategory,
                                Type = (int)counter.ValueType,
                                Units = (int)counter.Units,
                                FwName = counter.FwName,
                                WizardName = counter.WizardName,
                                AccessRights = (int)counter.AccessRights,
                                FactoryUpdate = counter.FactoryUpdate,
                                DefaultValue = ((IIntegerCounter)counter).DefaultValue.ToString(),
                                Value = ((IIntegerCounter)counter).Value.ToString(),
                                MinValue = ((IIntegerCounter)counter).MinValue.ToString(),
                                MaxValue = ((IIntegerCounter)counter).MaxValue.ToString(),
                                DoCopy = counter.DoCopy,
                                Threshold = counter.Threshold,
                                LastSystemOnTime = counter.LastSystemOnTime,
                                LastPrintTime = counter.LastPrintTime,
                                LastUpdatedTime = counter.LastUpdatedTime,
                            };
                            db.Counters.Add(newCounter);

                            SaveChanges(db);

                            // Reads the row back by Id after saving, to confirm the insert is
                            // visible before reporting success.
                            Counter res = db.Counters.FirstOrDefault(i => i.Id == (long)counter.CounterIDs);
                            if (res == null)
                            {
                                // Reaching here means the save returned but the row is not found
                                // by its id.
                                return ResponseCode.ParameterTypeIsIncorrect;
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Exceptions are handled here and reported to callers as Exception.
                HandleDatabaseException(e);
                return ResponseCode.Exception;
            }

            return ResponseCode.Success;
        }


        /// <summary>
        /// Loads the raw Counter entity for a later write. The context is disposed before
        /// returning, so the entity comes back untracked and any change to it needs a new context.
        /// Returns null when no row has that id.
        /// </summary>
        public Counter GetCounterForSetValue(CounterIDs counterType)
        {
            Counter parameter;

            lock (DbReadWriteLock)
            {
                using (ParameterDbContext db = new ParameterDbContext())
                {
                    parameter = db.Counters.FirstOrDefault(i => i.Id == (long)counterType);
                }
            }

            return parameter;
        }

        /// <summary>
        /// Writes a new value into an entity loaded elsewhere, by attaching it to a new context.
        /// Values are compared and stored as text. For example, a stored "5" and a value of 5
        /// compare equal, so nothing is saved and ParameterTypeIsIncorrect is returned. A different
        /// value is saved and returns Success, and any exception returns Exception.
        /// </summary>
        private ResponseCode UpdateCounter(Counter counter, object value)
        {
            try
            {
                lock (DbReadWriteLock)
                {
                    using (ParameterDbContext db = new ParameterDbContext())
                    {
                        // A null counter also falls to the ParameterTypeIsIncorrect branch. The
                        // public setters, however, never pass one, because they check for null
                        // first.
                        if (counter != null && counter.Value != value.ToString())
                        {
                            counter.Value = value.ToString();
                            // db.Entry attaches the detached entity, and setting Modified causes
                            // all its columns to be written from this object, including any fields
                            // changed by others since it was loaded.
                            EntityEntry<Counter> entry = db.Entry(counter);
                            entry.State = EntityState.Modified;

                            SaveChanges(db);

                            return ResponseCode.Success;
                        }
                        else
                        {
                            return ResponseCode.ParameterTypeIsIncorrect;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                HandleDatabaseException(e);
            }

            return ResponseCode.Exception;
        }

        /// <summary>
        /// Loads the counter row, then stores the integer as its ToString text through
        /// UpdateCounter. A missing row is logged and returns Exception without touching the
        /// database.
        /// </summary>
        public ResponseCode SetIntegerCountersValue(CounterIDs counterType, int value)
        {
            Counter parameter = this.GetCounterForSetValue(counterType);

            if (parameter != null)
            {
                return this.UpdateCounter(parameter, value);
            }
            else
            {
                Logger.Log(LogLevel.Error, "the parameter that you are trying to set is not an integer or not in range!");
                return ResponseCode.Exception;
            }
        }
        /// <summary>
        /// Same flow as the integer setter. The float is stored as its ToString text, so the stored
        /// value's format follows float formatting.
        /// </summary>
        public ResponseCode SetFloatCountersValue(CounterIDs counterType, float value)
        {
            Counter parameter = this.GetCounterForSetValue(counterType);

            if (parameter != null)
            {
                return this.UpdateCounter(parameter, value);
            }
            else
            {
                Logger.Log(LogLevel.Error, "the parameter that you are trying to set is not an integer or not in range!");
                return ResponseCode.Exception;
            }
        }
        /// <summary>
        /// Reads a counter's stored text and converts it with Convert.ChangeType. For example, a
        /// stored "42" with T int returns 42.
        /// </summary>
        public T GetCountersValue<T>(CounterIDs counterType)
        {
            StringBuilder sb = new StringBuilder();

            Counter c;
            try
            {
                lock (DbReadWriteLock)
                {
                    using (ParameterDbContext db = new ParameterDbContext())
                    {
                        c = db.Counters.FirstOrDefault(i => i.Id == (long)counterType);
                        if (c != null)
                            return (T)Convert.ChangeType(c.Value, typeof(T));
                    }
                }
            }
            catch (Exception e)
            {
                HandleDatabaseException(e);
            }

            // Reached when the row is missing or when the lookup or conversion threw. The
            // exception's parameter name is the counter id's name, and a conversion failure such
            // as FormatException is first passed to HandleDatabaseException before this throw.
            throw new ArgumentOutOfRangeException(counterType.ToString(), sb.ToString());
        }
        /// <summary>
        /// Returns the full ICounter for one id, or null on a missing row (after
        /// RaiseDatabaseError) or on an exception.
        /// </summary>
        public ICounter GetCounter(CounterIDs counterType)
        {
            ICounter ret = null;
            try
            {
                lock (DbReadWriteLock)
                {
                    using (ParameterDbContext db = new ParameterDbContext())
                    {
                        ret = GetCounter(counterType, db);
                    }
                }
            }
            catch (Exception e)
            {
                HandleDatabaseException(e);
            }

            return ret;
        }

        /// <summary>
        /// The caller holds the lock and owns the context. ConvertToICounter builds the interface
        /// object from the entity.
        /// </summary>
        private ICounter GetCounter(CounterIDs counterType, ParameterDbContext db)
        {
            ICounter ret;
            Counter c = db.Counters.FirstOrDefault(i => i.Id == (long)counterType);
            if (c != null)
            {
                ret = c.ConvertToICounter();
            }
            else
            {
                RaiseDatabaseError();
                return null;
            }
            return ret;
        }

        /// <summary>
        /// Returns the material-table rows for one MaterialId as new CounterMaterialData objects,
        /// copying only the material id, the counter name and the threshold. The id -1 is used by
        /// GenereateCounterMaterialsData for rows shared by all materials. On an exception it
        /// returns the rows built so far.
        /// </summary>
        public ICounterMaterialData[] GetCounterMaterialsById(int materialId)
        {
            List<ICounterMaterialData> counterMaterialsList = new List<ICounterMaterialData>();

            try
            {
                lock (DbReadWriteLock)
                {
                    using (ParameterDbContext db = new ParameterDbContext())
                    {
                        var list = db.CounterMaterials.Where(i => i.MaterialId == materialId).ToList();
                        foreach (var counterMaterial in list)
                        {
                            // Each call creates fresh CounterData objects, so later threshold
                            // edits made by the generator do not touch the entities.
                            CounterMaterialData counterMaterialData = new CounterMaterialData()
                            {
                                MaterialId = counterMaterial.MaterialId,
                                CounterName = counterMaterial.CounterName,
                                CounterData = new CounterData()
                                {
                                    Threshold = counterMaterial.Threshold,
                                }
                            };
                            counterMaterialsList.Add(counterMaterialData);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                HandleDatabaseException(e);
            }

            return counterMaterialsList.ToArray();
        }

        /// <summary>
        /// Sets the requested threshold of all counters to their default
        /// After setting the defaults, iterates over the material database and overrides with specific values
        /// </summary>
        /// <returns>Counter materials dictionary</returns>
        private Dictionary<string, ICounterData> GenereateCounterMaterialsData()
        {
            // The dictionary is keyed by counter name text; the names become CounterIDs only
            // later, in UpdateCounterMaterialsData.
            Dictionary<string, ICounterData> counterMaterialsData = new Dictionary<string, ICounterData>();

            // Specific material ids (indices) for each filter on the cassette
            ParameterIDs[] filterMaterialIds = new ParameterIDs[]{ ParameterIDs.FilterMaterialId1, ParameterIDs.FilterMaterialId2, ParameterIDs.FilterMaterialId3, ParameterIDs.FilterMaterialId4, ParameterIDs.FilterMaterialId5, ParameterIDs.FilterMaterialId6};
            
            // Check how many filters are installed on the cassette
            int filtersNumber = (GetParameter(ParameterIDs.NumberOfFilters, false) as IIntegerParameter).Value;
            // The loop bound comes from the NumberOfFilters parameter and is used as an index into
            // filterMaterialIds.
            for (int i = 0; i < filtersNumber; i++)
            {
                // Read the material id set in for the filter on the cassette
                IIntegerParameter materialIdParameter = GetParameter(filterMaterialIds[i], false) as IIntegerParameter;
                // Since the materials IDs are saved by design as indices, need to find the awaited material id in the material database
                int expectedCounterMaterialId = GetIdByMaterialId(materialIdParameter.Value);
                Logger.Log(LogLevel.Info, $"channel {i}, expected material id: {materialIdParameter.Value}, material database id: {expectedCounterMaterialId}");
                // Extract the proper array of thresholds for the specific material
                ICounterMaterialData[] materialCounters = GetCounterMaterialsById(expectedCounterMaterialId);
                // Across filters, the lowest threshold wins for each counter name. For example,
                // filter 1's material gives WiperWipes 500 and filter 2's gives 300, so 300 is
                // kept; if filter 3 then gives 400, the value stays at 300.
                foreach (ICounterMaterialData materialCounterData in materialCounters)
                {
                    // Case there is a counter that requires a lower value according to the material calculations
                    if (counterMaterialsData.TryGetValue(materialCounterData.CounterName, out ICounterData counterMaterialData))
                    {
                        // Update the requested value to the minimum between the current one and the new one
                        if (materialCounterData.CounterData.Threshold < counterMaterialData.Threshold)
                        {
                            // This lowers the threshold on the entry already held by the
                            // dictionary, so no reassignment of the key is needed.
                            counterMaterialData.Threshold = materialCounterData.CounterData.Threshold;
                        }
                    }
                    else
                    {
                        // Counter wasn't added yet, add to the dictionary
                        counterMaterialsData[materialCounterData.CounterName] = materialCounterData.CounterData;
                    }
                }
            }

            // Handle the shared counters that are not associated with a material id
            var sharedCounterMaterials = GetCounterMaterialsById(-1);
            // TryAdd leaves an existing entry untouched, so any material-specific threshold beats
            // the shared one even when the shared value is lower. For example, a material giving
            // 500 and a shared row giving 200 leave 500.
            foreach (var sharedCounterMaterial in sharedCounterMaterials)
            {
                // The counterName doesn't appear on any other material, add to the dictionary
                counterMaterialsData.TryAdd(sharedCounterMaterial.CounterName, sharedCounterMaterial.CounterData);
            }

            // Check if there is data in the dictionary
            if (!counterMaterialsData.Any())
            {
                // An empty result is only logged, and the caller then stops without making any
                // writes.
                Logger.Log(LogLevel.Info, "No counter materials data was found");
            }
            else
            {
                Logger.Log(LogLevel.Info, "Counter Material Data generated from DB:");
                foreach (var counterMaterialData in counterMaterialsData)
                {
                    Logger.Log(LogLevel.Info, $"CounterName: {counterMaterialData.Key}, RequestedThreshold: {counterMaterialData.Value.Threshold}");
                }
            }

            return counterMaterialsData;
        }

        /// <summary>
        /// Generates CounterMaterial data according to the matrial db and sets the new data to the counters
        /// </summary>
        public void UpdateCounterMaterialsData()
        {
            // All thresholds are computed first, before any counter is read or written.
            var counterMaterialsData = GenereateCounterMaterialsData();

            // Returning here skips all database writes.
            if (counterMaterialsData is null || !counterMaterialsData.Any())
            {
                return;
            }

            // Set generated data to counter objects
            List<ICounter> countersUpdateList = new List<ICounter>();
            // Each key must parse as a CounterIDs name or number; otherwise it is logged and
            // skipped.
            foreach (var counterMaterialData in counterMaterialsData)
            {
                // Check if the counter name is valid enum value
                if (Enum.TryParse(counterMaterialData.Key, out CounterIDs counterEnum))
                {
                    // Check if the counter data match the material counter
                    StringBuilder sb = new StringBuilder();
                    // GetCounter returns null for an id that has no counter row; such
                    // counters are skipped.
                    ICounter counter = GetCounter(counterEnum);
                    if (counter == null)
                    {
                        Logger.Log(LogLevel.Info, "Counter material name " + counterMaterialData.Key
                            + " has no counter row.");
                        continue;
                    }

                    // Only the threshold is compared, so a counter is written only when its stored
                    // threshold differs from the computed one.
                    bool isCounterUpdateNeeded = false;
                    int previousThreshold = counter.Threshold;
                    // For example, a stored 500 and a computed 300 set the threshold to 300 and
                    // queue the counter, while a stored 300 leaves it unqueued.
                    if (previousThreshold != counterMaterialData.Value.Threshold)
                    {
                        counter.Threshold = counterMaterialData.Value.Threshold;
                        isCounterUpdateNeeded = true;
                    }

                    sb.Append($"PreviousThreshold: {previousThreshold}, " +
                        $"RequestedThreshold: {counterMaterialData.Value.Threshold}");

                    if (isCounterUpdateNeeded)
                    {
                        Logger.Log(LogLevel.Info, "Counter material data update needed - " +
                            "CounterName: " + counter.Name + ", " + sb.ToString().Trim());

                        countersUpdateList.Add(counter);
                    }
                    else
                    {
                        // Counter is same as the requested counter in DB
                        Logger.Log(LogLevel.Info, "Counter material data update is not needed - " +
                            "CounterName: " + counter.Name + ", " + sb.ToString().Trim());

                    }
                }
                else
                {
                    Logger.Log(LogLevel.Info, "Counter material name " + counterMaterialData.Key
                        + " is not a valid enum value.");
                }
            }

            // Writes happen only after every comparison is done, so the log lists all changes
            // before any of them are saved.
            if (countersUpdateList.Any())
            {
                Logger.Log(LogLevel.Info, "Updating the following counter material data in DB:");
                foreach (var counter in countersUpdateList)
                {
                    Logger.Log(LogLevel.Info, $"CounterName: {counter.Name}, Threshold: {counter.Threshold}");
                    // Each changed counter is saved in a separate call, so a failure part way
                    // leaves the earlier counters updated; the result of SetCounter is not
                    // checked here.
                    this.SetCounter(counter);
                }
            }
            else
            {
                Logger.Log(LogLevel.Info, "No counter material data updates needed.");
            }
        }
    }
}
