/*
 * Reads and writes configuration parameters stored through ParameterDbContext, where each
 * parameter row's Id equals a ParameterIDs enum value and its value, default, minimum and maximum
 * are kept as strings. Every database touch takes DbReadWriteLock and opens a short-lived context,
 * so rows loaded by one call are later written through a fresh context. Reads can come from either
 * the Parameters table or the ParametersCache table, chosen by bypassCache, and most of them pass
 * a query built by GenerateCacheQuery to ValidCache first. Typed setters first load the row
 * through GetParameterForSetValue, check its stored Type and range, and then hand off to
 * UpdateParameter or UpdateParameterAllValues, which save the row and append a ParametersHistory
 * entry.
 */
using Common.DataAccess.DataAccessImplementation.Repositories;
using Common.DataAccess.Entities;
using Common.DataAccess.Interfaces;
using Common.Services;
using Common.Services.Interfaces;
using Microsoft.EntityFrameworkCore;
using Jaldetia.Common.Utilities.Logging;
using System;
using System.Collections.Generic;
using System.Linq;
using ValueType = Common.Services.ValueType;

namespace Common.DataAccess.Repositories
{
    public partial class ParameterRepository : RepositoryBase, IParameterRepository, IValueRepository, IDisposable, IParameterDomination, IParameterDominationAccess, IPositionCompensation, IMaintenanceDataRepository
    {
        #region Methods...

        /// <summary>
        /// Runs in two phases: under the lock it collects the ids of all rows matching the category
        /// and subcategory, then, after the lock and context are released, it fetches each full
        /// value through GetParameterValue one id at a time. Ids whose lookup returns null are
        /// dropped, so the array can be shorter than the id list. If an exception is passed to
        /// HandleDatabaseException and that returns, whatever was collected so far is returned.
        /// </summary>
        public IParameterValue[] GetParameterValues(Category category, SubCategory subCategory, bool bypassCache = false)
        {
            List<IParameterValue> parameterValues = new List<IParameterValue>();
            List<long> parametersId;
            try
            {
                lock (DbReadWriteLock)
                {
                    using (ParameterDbContext context = new ParameterDbContext())
                    {
                        ValidCache(context, GenerateCacheQuery(CacheTable.Parameters, new[] { CacheColumn.Category, CacheColumn.SubCategory }, new[] { ((int)category).ToString(), ((int)subCategory).ToString() }));

                        // Both branches filter on the integer form of the enums, so the Category
                        // and SubCategory columns must hold the enum's numeric values.
                        parametersId = bypassCache ? context.Parameters.Where(i => i.Category == (int)category &&
                        i.SubCategory == (int)subCategory).Select(i => i.Id).ToList() :
                        context.ParametersCache.Where(i => i.Category == (int)category &&
                        i.SubCategory == (int)subCategory).Select(i => i.Id).ToList();
                    }
                }
                foreach (long parId in parametersId)
                {
                    // The row Id is cast straight to ParameterIDs, which relies on parameter ids
                    // and enum values being the same numbers.
                    var parValue = GetParameterValue((ParameterIDs)parId, bypassCache);
                    if (parValue != null)
                    {
                        parameterValues.Add(parValue);
                    }
                }
            }
            catch (Exception e)
            {
                HandleDatabaseException(e);
            }

            return parameterValues.ToArray();
        }

        /// <summary>
        /// Resolves each firmware name to an id, then loads the full parameter for each id. Names
        /// with no matching row are skipped, while a name listed twice yields two ids and so two
        /// copies in the result; an empty name list gives an empty array.
        /// </summary>
        public IParameter[] GetParameters(IList<string> rawFwNames, bool bypassCache = false)
        {
            List<IParameter> parameters = new List<IParameter>();
            try
            {
                var parametersId = new List<long>();
                lock (DbReadWriteLock)
                {
                    using (ParameterDbContext context = new ParameterDbContext())
                    {
                        ValidCache(context, GenerateCacheQuery(CacheTable.Parameters, new[] { CacheColumn.FWName }, rawFwNames));
                        foreach (string rawName in rawFwNames)
                        {
                            // FirstOrDefault keeps only the first row with this name; the
                            // null-conditional makes a missing row produce null rather than throw.
                            long? parId = bypassCache ? context.Parameters.FirstOrDefault(i => i.FwName == rawName)?.Id : context.ParametersCache.FirstOrDefault(i => i.FwName == rawName)?.Id;
                            if (parId == null) continue;
                            parametersId.Add(parId.Value);
                        }
                    }
                }
                foreach (long parId in parametersId)
                {
                    var par = GetParameter((ParameterIDs)parId, bypassCache);
                    if (par != null)
                    {
                        parameters.Add(par);
                    }
                }
            }
            catch (Exception e)
            {
                HandleDatabaseException(e);
            }
            return parameters.ToArray();
        }

        /// <summary>
        /// Returns -1 when the count could not be read and HandleDatabaseException returns
        /// normally, so callers can tell a failure apart from an empty table (0).
        /// </summary>
        public int GetNumberOfParameters()
        {
            int numberOfParameters = -1;
            try
            {
                lock (DbReadWriteLock)
                {
                    using (ParameterDbContext context = new ParameterDbContext())
                    {
                        // Counts the Parameters table directly, with no ValidCache call and no use
                        // of ParametersCache.
                        numberOfParameters = context.Parameters.Count();
                    }
                }
            }
            catch (Exception e)
            {
                HandleDatabaseException(e);
            }

            return numberOfParameters;
        }

        /// <summary>
        /// Returns null rather than an empty list if the query throws and HandleDatabaseException
        /// returns.
        /// </summary>
        public IList<string> GetParameterNames()
        {
            List<string> names = null;
            try
            {
                lock (DbReadWriteLock)
                {
                    using (ParameterDbContext context = new ParameterDbContext())
                    {
                        names = context.Parameters.Select(i => i.Name).ToList();
                    }
                }
            }
            catch (Exception e)
            {
                HandleDatabaseException(e);
            }

            return names;
        }

        /// <summary>
        /// Unlike the other readers, the database query here has no try block, so a database
        /// exception reaches the caller. Only the enum parsing is guarded: a stored name that is
        /// not a ParameterIDs member is written to the console and skipped. The declared IList is
        /// backed by an array, so callers cannot add to it.
        /// </summary>
        public IList<ParameterIDs> GetParametersToCopy()
        {
            var parIdList = new List<ParameterIDs>();

            List<string> parametersString;
            lock (DbReadWriteLock)
            {
                using (ParameterDbContext context = new ParameterDbContext())
                {
                    parametersString = context.Parameters.Where(i => i.DoCopy == false).Select(i => i.Name).ToList();
                }
            }

            foreach (var parameter in parametersString)
            {
                try
                {
                    // Enum.Parse is case-sensitive here, so a name must match the enum member's
                    // spelling exactly, for example a row named with different casing is skipped.
                    var parId = (ParameterIDs)Enum.Parse(typeof(ParameterIDs), parameter);
                    parIdList.Add(parId);
                }
                catch (Exception e)
                {
                    Console.WriteLine(e);
                }
            }

            return parIdList.ToArray();
        }

        /// <summary>
        /// Converts each matching row while the context is still open; if an exception occurs part
        /// way through, the parameters already converted are still returned.
        /// </summary>
        public IParameter[] GetParametersBackupToHasp()
        {
            List<IParameter> parameters = new List<IParameter>();

            try
            {
                List<ParameterBase> parametersDic;

                lock (DbReadWriteLock)
                {
                    using (ParameterDbContext context = new ParameterDbContext())
                    {
                        parametersDic = new List<ParameterBase>(context.Parameters.Where(i => i.BackupToHasp).ToList());
                        foreach (var parameter in parametersDic)
                        {
                            parameters.Add(parameter.ConvertToIParameter());
                        }
                    }
                }
            }
            catch (Exception e)
            {
                HandleDatabaseException(e);
            }

            return parameters.ToArray();
        }

        /// <summary>
        /// Result starts as GeneralFailure and becomes OK only after all three deletes have run
        /// without an exception.
        /// </summary>
        public ResponseCode Clear()
        {
            ResponseCode res = ResponseCode.GeneralFailure;
            try
            {
                lock (DbReadWriteLock)
                {
                    using (ParameterDbContext context = new ParameterDbContext())
                    {
                        // The table names come from the DbSet property names through nameof, so
                        // this assumes each table is named exactly like its property. The history
                        // table is not deleted here.
                        context.Database.ExecuteSqlRaw($"delete from {nameof(ParameterDbContext.Parameters)}");
                        context.Database.ExecuteSqlRaw($"delete from {nameof(ParameterDbContext.ParametersCache)}");
                        context.Database.ExecuteSqlRaw($"delete from {nameof(ParameterDbContext.Counters)}");
                        res = ResponseCode.OK;
                    }
                }
            }
            catch (Exception e)
            {
                HandleDatabaseException(e);
            }

            return res;
        }

        /// <summary>
        /// Wraps SaveChanges so that every save logs, at Debug level, how many rows it affected.
        /// </summary>
        private void SaveChanges(ParameterDbContext db)
        {
            int numOfSaves = db.SaveChanges();
            Logger.Log(LogLevel.Debug, $"records affected by SaveChanges: {numOfSaves}");
        }

        /// <summary>
        /// Changes only the Value column. Comparison is on string form, so for example stored "5"
        /// and value 5 count as equal and nothing is written; OK is still returned. A null value
        /// makes ToString throw inside the try, which ends in HandleDatabaseException and
        /// GeneralFailure if that handler returns.
        /// </summary>
        private ResponseCode UpdateParameter(ParameterBase parameter, object value, bool bypassCache = false)
        {
            try
            {
                lock (DbReadWriteLock)
                {
                    using (ParameterDbContext context = new ParameterDbContext())
                    {
                        // The null check sits inside the lock and context, so a missing parameter
                        // still opens a context before returning ObjectDoesntExist.
                        if (parameter == null)
                        {
                            return ResponseCode.ObjectDoesntExist;
                        }

                        if (parameter.Value != value.ToString())
                        {
                            parameter.Value = value.ToString();
                            // The entity was loaded by a different, already disposed context, so
                            // setting its state to Modified attaches it to this context and marks
                            // all of its properties for update.
                            context.Entry(parameter).State = EntityState.Modified;
                            // The value is saved before the history row is added, giving two
                            // separate SaveChanges calls; if the second fails, the new value is
                            // kept without a history entry.
                            SaveChanges(context);

                            // History records the local time and the new value as a string, which
                            // is what GetHistory later orders by.
                            var parameterHis = new ParametersHistory
                            {
                                DateTime = DateTime.Now,
                                ParameterId = parameter.Id,
                                Value = parameter.Value
                            };

                            context.ParametersHistories.Add(parameterHis);
                            SaveChanges(context);
                            // Only on the bypass path does this call ValidCache with a third
                            // argument of true, keyed by the parameter name.
                            if (bypassCache) ValidCache(context, GenerateCacheQuery(CacheTable.Parameters, new[] { CacheColumn.Name }, new[] { parameter.Name }), true);
                        }

                        return ResponseCode.OK;
                    }
                }
            }
            catch (Exception e)
            {
                HandleDatabaseException(e);
            }

            return ResponseCode.GeneralFailure;
        }

        /// <summary>
        /// Like UpdateParameter, but also writes default, min and max when each is non-null; a null
        /// leaves the stored column as it is. The write happens only when at least one supplied
        /// field differs from its stored string. ObjectDoesntExist is returned both when the
        /// parameter is null and when nothing differs, so callers cannot tell these two cases apart
        /// by the code alone.
        /// </summary>
        private ResponseCode UpdateParameterAllValues(ParameterBase parameter, (object NewValue, object DefaultVal, object Min, object Max) values, bool bypassCache = false)
        {
            ResponseCode res;
            try
            {
                lock (DbReadWriteLock)
                {
                    using (ParameterDbContext context = new ParameterDbContext())
                    {
                        // NewValue is always compared, while the optional fields are compared only
                        // when supplied, so for example (5, null, null, null) against stored value
                        // "5" writes nothing.
                        if (parameter != null && (parameter.Value != values.NewValue.ToString() || (values.DefaultVal != null && parameter.DefaultValue != values.DefaultVal.ToString())
                                                                                                || (values.Min != null && parameter.MinValue != values.Min.ToString())
                                                                                                || (values.Max != null && parameter.MaxValue != values.Max.ToString())))
                        {
                            parameter.Value = values.NewValue.ToString();
                            if (values.DefaultVal != null) parameter.DefaultValue = values.DefaultVal.ToString();
                            if (values.Min != null) parameter.MinValue = values.Min.ToString();
                            if (values.Max != null) parameter.MaxValue = values.Max.ToString();
                            context.Entry(parameter).State = EntityState.Modified;
                            SaveChanges(context);

                            var parameterHis = new ParametersHistory
                            {
                                DateTime = DateTime.Now,
                                ParameterId = parameter.Id,
                                Value = parameter.Value
                            };

                            context.ParametersHistories.Add(parameterHis);
                            SaveChanges(context);
                            res = ResponseCode.OK;
                            if (bypassCache) ValidCache(context, GenerateCacheQuery(CacheTable.Parameters, new[] { CacheColumn.Name }, new[] { parameter.Name }), true);
                        }
                        else
                        {
                            res = ResponseCode.ObjectDoesntExist;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                res = ResponseCode.GeneralFailure;
                HandleDatabaseException(e);
            }

            return res;
        }

        /// <summary>
        /// Loads the row a setter will change, from Parameters or ParametersCache as bypassCache
        /// selects, and returns null if no row has that id. It has no try block, so database errors
        /// propagate to the Set methods that call it.
        /// </summary>
        private ParameterBase GetParameterForSetValue(ParameterIDs parameterId, bool bypassCache = false)
        {
            ParameterBase parameter;

            lock (DbReadWriteLock)
            {
                using (ParameterDbContext context = new ParameterDbContext())
                {
                    ValidCache(context, GenerateCacheQuery(CacheTable.Parameters, new[] { CacheColumn.Name }, new[] { parameterId.ToString() }));
                    parameter = bypassCache ? context.Parameters.FirstOrDefault(i => i.Id == (long)parameterId) : context.ParametersCache.FirstOrDefault(i => i.Id == (long)parameterId);
                }
            }
            return parameter;
        }

        /// <summary>
        /// Succeeds only for Type_Int rows whose stored inclusive range contains the value; with
        /// min "0" and max "100", 100 passes and 101 fails. Null, wrong type and out of range all
        /// log one error and return GeneralFailure.
        /// </summary>
        public ResponseCode SetIntegerValue(ParameterIDs parameterType, int value, bool bypassCache = false)
        {
            var parameterData = GetParameterForSetValue(parameterType, bypassCache);

            if (parameterData != null && parameterData.Type == (int)ValueType.Type_Int && int.Parse(parameterData.MaxValue) >= value && int.Parse(parameterData.MinValue) <= value)
                return UpdateParameter(parameterData, value, bypassCache);
            Logger.Log(LogLevel.Error, "the parameter that you are trying to set is not an integer or not in range!");
            return ResponseCode.GeneralFailure;
        }

        /// <summary>
        /// Checks run against the effective range: each supplied min, max or default overrides the
        /// stored one, otherwise the stored string is parsed. With stored 0..100, default 50 and a
        /// call of (120, null, null, 150), max becomes 150, the default 50 and value 120 both fit,
        /// and the update writes Value "120" and MaxValue "150". The null-conditional check also
        /// rejects a missing parameter.
        /// </summary>
        public ResponseCode SetIntegerValue(ParameterIDs parameterType, (int NewValue, int? DefaultValue, int? Min, int? Max) values, bool bypassCache = false)
        {
            var parameterData = GetParameterForSetValue(parameterType, bypassCache);

            if (parameterData?.Type != (int)ValueType.Type_Int)
            {
                Logger.Log(LogLevel.Error, "The parameter that you are trying to set is not an integer!");
                return ResponseCode.GeneralFailure;
            }

            int min = values.Min.HasValue ? (int)values.Min : int.Parse(parameterData.MinValue);
            int max = values.Max.HasValue ? (int)values.Max : int.Parse(parameterData.MaxValue);
            // The default is checked against the effective range too, so narrowing min or max past
            // the stored default is rejected unless a new default is supplied.
            int def = values.DefaultValue.HasValue ? (int)values.DefaultValue : int.Parse(parameterData.DefaultValue);
            if (max < def || min > def)
            {
                Logger.Log(LogLevel.Error, "The parameter that you are trying to set has default value not in range!");
                return ResponseCode.GeneralFailure;
            }

            if (max < values.NewValue || min > values.NewValue)
            {
                Logger.Log(LogLevel.Error, "The parameter that you are trying to set is not in range!");
                return ResponseCode.GeneralFailure;
            }

            // The original nullable fields are passed on, not the merged ones, so stored min, max
            // and default that were not supplied are left untouched.
            return UpdateParameterAllValues(parameterData, (values.NewValue, values.DefaultValue, values.Min, values.Max), bypassCache);
        }

        /// <summary>
        /// The value is widened to double and rounded to 7 decimal places before the range check
        /// and save; for example 0.1f is about 0.10000000149 as a double and becomes 0.1, so "0.1"
        /// is stored rather than the float's binary noise.
        /// </summary>
        public ResponseCode SetFloatValue(ParameterIDs parameterType, float value, bool bypassCache = false)
        {
            double roundedValue = Math.Round(value, 7);
            var parameterData = GetParameterForSetValue(parameterType, bypassCache);

            if (parameterData != null && parameterData.Type == (int)ValueType.Type_Float && float.Parse(parameterData.MaxValue) >= roundedValue && float.Parse(parameterData.MinValue) <= roundedValue)
                return UpdateParameter(parameterData, roundedValue, bypassCache);
            Logger.Log(LogLevel.Error, "the parameter that you are trying to set is not a float or not in range!");
            return ResponseCode.GeneralFailure;
        }

        public ResponseCode SetFloatValue(ParameterIDs parameterType, (float NewValue, float? DefaultValue, float? Min, float? Max) values, bool bypassCache = false)
        {
            var parameterData = GetParameterForSetValue(parameterType, bypassCache);

            if (parameterData?.Type != (int)ValueType.Type_Float)
            {
                Logger.Log(LogLevel.Error, "The parameter that you are trying to set is not a float!");
                return ResponseCode.GeneralFailure;
            }

            // Supplied bounds are rounded like the new value, while stored bounds are parsed as
            // float and widened, so every comparison below is done in double.
            double min = values.Min.HasValue ? Math.Round((double)values.Min, 7) : float.Parse(parameterData.MinValue);
            double max = values.Max.HasValue ? Math.Round((double)values.Max, 7) : float.Parse(parameterData.MaxValue);
            double def = values.DefaultValue.HasValue ? Math.Round((double)values.DefaultValue, 7) : float.Parse(parameterData.DefaultValue);
            double newVal = Math.Round(values.NewValue, 7);
            if (max < def || min > def)
            {
                Logger.Log(LogLevel.Error, "The parameter that you are trying to set has default value not in range!");
                return ResponseCode.GeneralFailure;
            }
            if (max < newVal || min > newVal)
            {
                Logger.Log(LogLevel.Error, "The parameter that you are trying to set is not in range!");
                return ResponseCode.GeneralFailure;
            }

            // Values are narrowed back to float before saving, and only the fields the caller
            // supplied are passed as non-null.
            return UpdateParameterAllValues(parameterData, ((float)newVal,
                values.DefaultValue.HasValue ? (float)def : (float?)null,
                values.Min.HasValue ? (float)min : (float?)null,
                values.Max.HasValue ? (float)max : (float?)null), bypassCache);
        }

        /// <summary>
        /// Booleans are stored as 1 or 0, matching the Convert.ToInt32 read in GetValue; no range
        /// check is made on this path.
        /// </summary>
        public ResponseCode SetBooleanValue(ParameterIDs parameterType, bool value, bool bypassCache = false)
        {
            var parameterData = GetParameterForSetValue(parameterType, bypassCache);
            if (parameterData?.Type == (int)ValueType.Type_Bool)
                return UpdateParameter(parameterData, value ? 1 : 0, bypassCache);
            Logger.Log(LogLevel.Error, "the parameter that you are trying to set is not a boolean or not in range!");
            return ResponseCode.GeneralFailure;
        }

        /// <summary>
        /// Bounds and default are mapped to 1 or 0, so the usual stored range is 0..1; for example
        /// a stored min of "1" would reject NewValue false, since 0 is below it.
        /// </summary>
        public ResponseCode SetBooleanValue(ParameterIDs parameterType, (bool NewValue, bool? DefaultValue, bool? Min, bool? Max) values, bool bypassCache = false)
        {
            var parameterData = GetParameterForSetValue(parameterType, bypassCache);

            if (parameterData?.Type != (int)ValueType.Type_Bool)
            {
                Logger.Log(LogLevel.Error, "The parameter that you are trying to set is not a boolean!");
                return ResponseCode.GeneralFailure;
            }

            int min = values.Min.HasValue ? values.Min.Value ? 1 : 0 : int.Parse(parameterData.MinValue);
            int max = values.Max.HasValue ? values.Max.Value ? 1 : 0 : int.Parse(parameterData.MaxValue);
            int def = values.DefaultValue.HasValue ? values.DefaultValue.Value ? 1 : 0 : int.Parse(parameterData.DefaultValue);
            if (max < def || min > def)
            {
                Logger.Log(LogLevel.Error, "The parameter that you are trying to set has default value not in range!");
                return ResponseCode.GeneralFailure;
            }
            int newVal = values.NewValue ? 1 : 0;
            if (max < newVal || min > newVal)
            {
                Logger.Log(LogLevel.Error, "The parameter that you are trying to set is not in range!");
                return ResponseCode.GeneralFailure;
            }

            return UpdateParameterAllValues(parameterData, (newVal,
                values.DefaultValue.HasValue ? def : (int?)null,
                values.Min.HasValue ? min : (int?)null,
                values.Max.HasValue ? max : (int?)null), bypassCache);
        }

        /// <summary>
        /// Any string is accepted for a Type_String row; there is no range check, and a null value
        /// fails in UpdateParameter.
        /// </summary>
        public ResponseCode SetStringValue(ParameterIDs parameterType, string value, bool bypassCache = false)
        {
            var parameterData = GetParameterForSetValue(parameterType, bypassCache);
            if (parameterData?.Type == (int)ValueType.Type_String)
                return UpdateParameter(parameterData, value, bypassCache);
            Logger.Log(LogLevel.Error, "the parameter that you are trying to set is not a string or not in range!");
            return ResponseCode.GeneralFailure;
        }

        /// <summary>
        /// Strings have no range, so min and max are passed as null and never changed; a null
        /// DefaultValue keeps the stored default.
        /// </summary>
        public ResponseCode SetStringValue(ParameterIDs parameterType, (string NewValue, string DefaultValue) values, bool bypassCache = false)
        {
            var parameterData = GetParameterForSetValue(parameterType, bypassCache);

            if (parameterData?.Type != (int)ValueType.Type_String)
            {
                Logger.Log(LogLevel.Error, "The parameter that you are trying to set is not a string!");
                return ResponseCode.GeneralFailure;
            }

            return UpdateParameterAllValues(parameterData, (values.NewValue, values.DefaultValue, null, null), bypassCache);
        }

        /// <summary>
        /// Returns the value only when T matches the row's stored Type; for example T int on a
        /// Type_Float row falls through, builds a message naming both types and throws
        /// ArgumentOutOfRangeException. A missing row, or an exception passed to
        /// HandleDatabaseException that returns, also reaches the throw, with an empty message.
        /// </summary>
        public T GetValue<T>(ParameterIDs parameterType, bool bypassCache = false)
        {
            string error = string.Empty;
            ParameterBase parameter;

            try
            {
                lock (DbReadWriteLock)
                {
                    using (ParameterDbContext context = new ParameterDbContext())
                    {
                        ValidCache(context, GenerateCacheQuery(CacheTable.Parameters, new[] { CacheColumn.Name }, new[] { parameterType.ToString() }));
                        parameter = bypassCache ? context.Parameters.FirstOrDefault(i => i.Id == (long)parameterType) : context.ParametersCache.FirstOrDefault(i => i.Id == (long)parameterType);
                        if (parameter != null)
                        {
                            if (typeof(T) == typeof(float) && parameter.Type == (int)ValueType.Type_Float)
                            {
                                // float.Parse and Convert.ToInt32 use the current culture, so
                                // stored strings must be in the format that culture expects.
                                var result = float.Parse(parameter.Value);
                                return (T)Convert.ChangeType(result, typeof(float));
                            }

                            if (typeof(T) == typeof(int) && parameter.Type == (int)ValueType.Type_Int)
                            {
                                var result = Convert.ToInt32(parameter.Value);
                                return (T)Convert.ChangeType(result, typeof(int));
                            }
                            if (typeof(T) == typeof(bool) && parameter.Type == (int)ValueType.Type_Bool)
                            {
                                // The stored "1" or "0" is read as an integer first, because
                                // Convert.ToBoolean on the string itself would only accept "True"
                                // or "False".
                                bool result = Convert.ToBoolean(Convert.ToInt32(parameter.Value));
                                return (T)Convert.ChangeType(result, typeof(bool));
                            }

                            if (typeof(T) == typeof(string) && parameter.Type == (int)ValueType.Type_String)
                            {
                                // Convert.ChangeType here only satisfies the generic cast; the
                                // string is returned as it is stored.
                                return (T)Convert.ChangeType(parameter.Value, typeof(string));
                            }
                            error = Enum.TryParse<ValueType>(parameter.Type.ToString(), out var valueType) ? $"Requested type is {typeof(T).Name} but parameter is type {valueType}" : $"Could not parse parameter type {parameter.Type}";
                        }
                    }
                }
            }
            catch (Exception e)
            {
                HandleDatabaseException(e);
            }

            throw new ArgumentOutOfRangeException(parameterType.ToString(), error);
        }

        /// <summary>
        /// Returns all history rows of one parameter, oldest first, or an empty array if it was
        /// never changed. Null is returned if the query throws and HandleDatabaseException returns.
        /// </summary>
        public ParametersHistory[] GetHistory(ParameterIDs parameterType)
        {
            string error = string.Empty;
            ParametersHistory[] history = null;
            try
            {
                lock (DbReadWriteLock)
                {
                    using (ParameterDbContext context = new ParameterDbContext())
                    {
                        history = context.ParametersHistories.Where(i => i.ParameterId == (long)parameterType).OrderBy(i => i.DateTime).ToArray();
                    }
                }
            }
            catch (Exception e)
            {
                HandleDatabaseException(e);
            }

            return history;
        }
        #endregion//Methods
    }
}
