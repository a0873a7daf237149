/*
 * Reads and writes parameter rows through ParameterDbContext, using the ParametersCache table by
 * default and the Parameters table when bypassCache is true. Each public method shown takes
 * DbReadWriteLock, opens a fresh context, and calls ValidCache with a query from
 * GenerateCacheQuery for the rows it will touch before it reads or writes. SetParameter turns a
 * typed parameter into string columns, inserts or updates the row and appends a ParametersHistory
 * entry. The getters turn rows back into IParameter or typed value objects. Exceptions go to
 * HandleDatabaseException, so callers get null, an empty or partial array, or
 * ResponseCode.DatabaseError instead of an exception.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Common.DataAccess.Entities;
using Common.DataAccess.Interfaces;
using Common.Services;
using Common.Services.Interfaces;
using Common.Services.Interfaces.Errors;
using Common.Services.Models;
using Microsoft.EntityFrameworkCore;
using Jaldetia.Common.Utilities;
using Jaldetia.Common.Utilities.Logging;
using ValueType = Common.Services.ValueType;

namespace Common.DataAccess.Repositories;

[ExcludeFromCodeCoverage]
public partial class ParameterRepository : RepositoryBase, IParameterRepository, IValueRepository, IDisposable, IParameterDomination, IParameterDominationAccess, IPositionCompensation, IMaintenanceDataRepository
{
    /// <summary>
    /// All database error reporting in this class goes through the errorHandler held by
    /// RepositoryBase, via HandleDatabaseException and RaiseDatabaseError.
    /// </summary>
    public ParameterRepository( IErrorHandler errorHandler ) : base( errorHandler )
    {
    }

    /// <summary>
    /// This lock object is separate from DbReadWriteLock and is paired with _modeMaterialCache
    /// below.
    /// </summary>
    private object _modeMaterialCacheLock = new object();
    private IList<IModeMaterialData> _modeMaterialCache;

    /// <summary>
    /// Stores one parameter and appends a history row for it, writing to ParametersCache unless
    /// bypassCache is set. It returns Success, or DatabaseError if the stored Type fails to parse
    /// or any step throws.
    /// </summary>
    public ResponseCode SetParameter( IParameter parameter, bool bypassCache = false )
    {
        ResponseCode rc = ResponseCode.Success;

        // These four strings become the text columns of the row. Any of them that the ValueType
        // switch does not set stay null, for example MinValue and MaxValue for Boolean and String
        // parameters.
        string minimumValue = null;
        string maximumValue = null;
        string defaultValue = null;
        string actualValue = null;

        try
        {
            lock (DbReadWriteLock)
            {
                using (var db = new ParameterDbContext())
                {
                    // A ValueType that no case matches leaves all four strings null, so the row is
                    // written with null default, value and limits.
                    switch (parameter.ValueType)
                    {
                        case ValueType.Boolean:
                            var bp = (IBooleanParameter)parameter;
                            // Booleans are stored as "1" or "0". GetParameterValues reads a
                            // boolean back as true only when the stored text is exactly "1".
                            defaultValue = bp.DefaultValue ? "1" : "0";
                            actualValue = bp.Value ? "1" : "0";
                            break;
                        case ValueType.Float:
                            var fp = (IFloatParameter)parameter;
                            // "N7" gives seven decimals and group separators from the current
                            // culture. For example, 1234.5f becomes "1,234.5000000" under en-US.
                            // GetParameterValues parses this text back with float.Parse.
                            defaultValue = fp.DefaultValue.ToString( "N7" );
                            minimumValue = fp.MinValue.ToString( "N7" );
                            maximumValue = fp.MaxValue.ToString( "N7" );
                            actualValue = fp.Value.ToString( "N7" );
                            break;
                        case ValueType.Integer:
                            var ip = (IIntegerParameter)parameter;
                            defaultValue = ip.DefaultValue.ToString();
                            minimumValue = ip.MinValue.ToString();
                            maximumValue = ip.MaxValue.ToString();
                            actualValue = ip.Value.ToString();
                            break;
                        case ValueType.String:
                            var sp = (IStringParameter)parameter;
                            defaultValue = sp.DefaultValue;
                            actualValue = sp.Value;
                            break;
                    }

                    // The cache check runs before the lookup, with a query keyed on the
                    // parameter's Name, so the row read next comes from the table state that
                    // ValidCache leaves behind.
                    ValidCache( db, GenerateCacheQuery( CacheTable.Parameters, new[]
                    {
                        CacheColumn.Name
                    }, new[]
                    {
                        parameter.Name
                    } ) );

                    // The Name column, not the Id, is used to find an existing row. The Id is only
                    // assigned when a new row is created.
                    ParameterBase parameterBase;
                    if (!bypassCache)
                        parameterBase = db.ParametersCache.FirstOrDefault( i => i.Name == parameter.Name );
                    else
                        parameterBase = db.Parameters.FirstOrDefault( i => i.Name == parameter.Name );

                    if (parameterBase == null)
                    {
                        if (bypassCache)
                        {
                            // When bypassing, a Parameter entity is built for the Parameters
                            // table. The other branch builds the same fields into a ParameterCache
                            // entity. The two branches must stay in step if a column is added.
                            parameterBase = new Parameter
                            {
                                Id = (long)parameter.ParameterIDs,
                                Name = parameter.Name,
                                Description = parameter.Description,
                                Category = (int)parameter.Category,
                                SubCategory = (int)parameter.SubCategory,
                                Type = (int)parameter.ValueType,
                                Units = (int)parameter.Units,
                                FwName = parameter.FwName,
                                StatusPath = parameter.StatusPath,
                                AccessRights = (int)parameter.AccessRights,
                                FactoryUpdate = parameter.FactoryUpdate,
                                DefaultValue = defaultValue,
                                Value = actualValue,
                                MinValue = minimumValue,
                                MaxValue = maximumValue,
                                DoCopy = parameter.DoCopy,
                                BackupToHasp = parameter.BackupToHasp
                            };
                        }
                        else
                        {
                            parameterBase = new ParameterCache
                            {
                                Id = (long)parameter.ParameterIDs,
                                Name = parameter.Name,
                                Description = parameter.Description,
                                Category = (int)parameter.Category,
                                SubCategory = (int)parameter.SubCategory,
                                Type = (int)parameter.ValueType,
                                Units = (int)parameter.Units,
                                FwName = parameter.FwName,
                                StatusPath = parameter.StatusPath,
                                AccessRights = (int)parameter.AccessRights,
                                FactoryUpdate = parameter.FactoryUpdate,
                                DefaultValue = defaultValue,
                                Value = actualValue,
                                MinValue = minimumValue,
                                MaxValue = maximumValue,
                                DoCopy = parameter.DoCopy,
                                BackupToHasp = parameter.BackupToHasp
                            };
                        }

                        if (bypassCache)
                        {
                            // The casts back to Parameter or ParameterCache match the entity built
                            // in the branch above for the same bypassCache value.
                            db.Parameters.Add( (Parameter)parameterBase );
                        }
                        else
                        {
                            db.ParametersCache.Add( (ParameterCache)parameterBase );
                        }

                        // The row is keyed by its ParameterIDs value, as every reader expects. The
                        // history entry below is added only after the row is saved.
                        SaveChanges( db );

                        // The history row copies the string Value just stored, so history holds
                        // the same text form, such as "1" or "1.5000000", as the parameter row.
                        var history = new ParametersHistory
                        {
                            DateTime = DateTime.Now,
                            ParameterId = parameterBase.Id,
                            Value = parameterBase.Value
                        };
                        db.ParametersHistories.Add( history );
                        SaveChanges( db );
                    }
                    else
                    {
                        // Only descriptive fields, values and flags are updated. Name, Id and Type
                        // keep their stored values, so a changed ValueType on the incoming
                        // parameter does not change the row's Type.
                        parameterBase.Description = parameter.Description;
                        parameterBase.Category = (int)parameter.Category;
                        parameterBase.SubCategory = (int)parameter.SubCategory;
                        parameterBase.Units = (int)parameter.Units;
                        parameterBase.FwName = parameter.FwName;
                        parameterBase.StatusPath = parameter.StatusPath;
                        parameterBase.AccessRights = (int)parameter.AccessRights;
                        parameterBase.FactoryUpdate = parameter.FactoryUpdate;


                        parameterBase.DefaultValue = defaultValue;
                        parameterBase.Value = actualValue;
                        parameterBase.MinValue = minimumValue;
                        parameterBase.MaxValue = maximumValue;

                        parameterBase.DoCopy = parameter.DoCopy;
                        parameterBase.BackupToHasp = parameter.BackupToHasp;

                        // The entry is marked Modified so that SaveChanges writes every column of
                        // the row.
                        var entry = db.Entry( parameterBase );
                        entry.State = EntityState.Modified;

                        // Type is an int, and its decimal text is parsed back into ValueType. On
                        // failure the method logs, raises a database error and returns before
                        // SaveChanges. The context is then disposed, so none of the field changes
                        // above are saved and no history row is added.
                        if (!Enum.TryParse( parameterBase.Type.ToString(), out ValueType valueType ))
                        {
                            Logger.Log( LogLevel.Error, $"Unable to parse ValueType: {parameterBase.Type} for parameter {parameterBase.Name}" );
                            RaiseDatabaseError();
                            return ResponseCode.DatabaseError;
                        }

                        // The row update is saved first and the history insert is saved
                        // separately, so an exception in the second save leaves the updated row
                        // stored without its history entry.
                        SaveChanges( db );
                        var history = new ParametersHistory
                        {
                            DateTime = DateTime.Now,
                            ParameterId = parameterBase.Id,
                            Value = parameterBase.Value
                        };
                        db.ParametersHistories.Add( history );
                        SaveChanges( db );
                    }

                    // After a direct write to Parameters, ValidCache is run again for this Name
                    // with the extra true argument. A write to ParametersCache skips this second
                    // call.
                    if (bypassCache)
                        ValidCache( db, GenerateCacheQuery( CacheTable.Parameters, new[]
                        {
                            CacheColumn.Name
                        }, new[]
                        {
                            parameter.Name
                        } ), true );
                }
            }
        }
        catch (Exception ex)
        {
            // Any exception, including a failed cast or a failed save, becomes DatabaseError.
            // Saves already made before the exception stay in the database.
            HandleDatabaseException( ex );
            rc = ResponseCode.DatabaseError;
        }

        return rc;
    }

    /// <summary>
    /// Returns null when any exception is handled here. Otherwise it returns whatever the overload
    /// that takes the open context returns for this id.
    /// </summary>
    public IParameter GetParameter( ParameterIDs parameterType, bool bypassCache = false )
    {
        IParameter parameter = null;

        try
        {
            lock (DbReadWriteLock)
            {
                using (var db = new ParameterDbContext())
                {
                    // The cache query uses parameterType.ToString(), the enum member's name, which
                    // is matched against the Name column in the same way SetParameter uses
                    // parameter.Name.
                    ValidCache( db, GenerateCacheQuery( CacheTable.Parameters, new[]
                    {
                        CacheColumn.Name
                    }, new[]
                    {
                        parameterType.ToString()
                    } ) );

                    // The overload with the DbContext argument does the lookup inside this lock
                    // and context. It is called with the same bypassCache choice of table.
                    parameter = GetParameter( parameterType, db, bypassCache );
                }
            }
        }
        catch (Exception ex)
        {
            HandleDatabaseException( ex );
        }

        return parameter;
    }

    /// <summary>
    /// Works the same way as GetParameter, but returns the typed value object, and returns null if
    /// an exception is handled here.
    /// </summary>
    public IParameterValue GetParameterValue( ParameterIDs parameterType, bool bypassCache = false )
    {
        IParameterValue parameter = null;

        try
        {
            lock (DbReadWriteLock)
            {
                using (var db = new ParameterDbContext())
                {
                    ValidCache( db, GenerateCacheQuery( CacheTable.Parameters, new[]
                    {
                        CacheColumn.Name
                    }, new[]
                    {
                        parameterType.ToString()
                    } ) );

                    parameter = GetParameterValue( parameterType, db, bypassCache );
                }
            }
        }
        catch (Exception ex)
        {
            HandleDatabaseException( ex );
        }

        return parameter;
    }

    /// <summary>
    /// Returns only rows whose FwName is not null, empty or whitespace. The cache check covers the
    /// whole Parameters cache table because no filter columns are given.
    /// </summary>
    public IParameter[] GetDbFWParameters( bool bypassCache = false )
    {
        List<IParameter> parameters = new List<IParameter>();

        try
        {
            lock (DbReadWriteLock)
            {
                using (var db = new ParameterDbContext())
                {
                    ValidCache( db, GenerateCacheQuery( CacheTable.Parameters ) );

                    // The query runs fully (ToList) before any conversion, so ConvertToIParameter
                    // works on objects already in memory. If a conversion throws, the rows
                    // converted before it are still returned.
                    List<ParameterBase> parameterBases = bypassCache
                        ? new List<ParameterBase>( db.Parameters.Where( i => !string.IsNullOrWhiteSpace( i.FwName ) ).ToList() )
                        : new List<ParameterBase>( db.ParametersCache.Where( i => !string.IsNullOrWhiteSpace( i.FwName ) ).ToList() );
                    foreach (var pb in parameterBases)
                    {
                        parameters.Add( pb.ConvertToIParameter() );
                    }
                }
            }
        }
        catch (Exception ex)
        {
            HandleDatabaseException( ex );
        }

        return parameters.ToArray();
    }

    /// <summary>
    /// Returns every row of the chosen table as IParameter. The result is an empty array when the
    /// table is empty or the query itself fails.
    /// </summary>
    public IParameter[] GetParameters( bool bypassCache = false )
    {
        List<IParameter> parameters = new List<IParameter>();

        try
        {
            lock (DbReadWriteLock)
            {
                using (var db = new ParameterDbContext())
                {
                    ValidCache( db, GenerateCacheQuery( CacheTable.Parameters ) );

                    List<ParameterBase> parameterBases = bypassCache
                        ? new List<ParameterBase>( db.Parameters.ToList() )
                        : new List<ParameterBase>( db.ParametersCache.ToList() );
                    foreach (var pb in parameterBases)
                    {
                        parameters.Add( pb.ConvertToIParameter() );
                    }
                }
            }
        }
        catch (Exception ex)
        {
            HandleDatabaseException( ex );
        }

        return parameters.ToArray();
    }

    public IParameter[] GetParameters( Category category, bool bypassCache = false )
    {
        List<IParameter> parameters = new List<IParameter>();

        try
        {
            lock (DbReadWriteLock)
            {
                using (var db = new ParameterDbContext())
                {
                    // Category is matched by its integer value. For example, a category whose enum
                    // value is 3 gives the cache filter text "3" and the row filter Category == 3.
                    ValidCache( db, GenerateCacheQuery( CacheTable.Parameters, new[]
                    {
                        CacheColumn.Category
                    }, new[]
                    {
                        ((int)category).ToString()
                    } ) );

                    var parameterBases = bypassCache
                        ? new List<ParameterBase>( db.Parameters.Where( i => i.Category == (int)category ).ToList() )
                        : new List<ParameterBase>( db.ParametersCache.Where( i => i.Category == (int)category ).ToList() );
                    foreach (var pb in parameterBases)
                    {
                        parameters.Add( pb.ConvertToIParameter() );
                    }
                }
            }
        }
        catch (Exception ex)
        {
            HandleDatabaseException( ex );
        }

        return parameters.ToArray();
    }

    public IParameter[] GetParameters( Category category, SubCategory subCategory, bool bypassCache = false )
    {
        List<IParameter> parameters = new List<IParameter>();

        try
        {
            lock (DbReadWriteLock)
            {
                using (var db = new ParameterDbContext())
                {
                    // The two filter columns and the two values are matched by position, so
                    // CacheColumn.Category pairs with the category text and
                    // CacheColumn.SubCategory pairs with the subCategory text.
                    ValidCache( db, GenerateCacheQuery( CacheTable.Parameters, new[]
                    {
                        CacheColumn.Category, CacheColumn.SubCategory
                    }, new[]
                    {
                        ((int)category).ToString(), ((int)subCategory).ToString()
                    } ) );

                    var parameterBases = bypassCache
                        ? new List<ParameterBase>( db.Parameters.Where( i => i.Category == (int)category && i.SubCategory == (int)subCategory ).ToList() )
                        : new List<ParameterBase>( db.ParametersCache.Where( i => i.Category == (int)category && i.SubCategory == (int)subCategory ).ToList() );
                    foreach (var pb in parameterBases)
                    {
                        parameters.Add( pb.ConvertToIParameter() );
                    }
                }
            }
        }
        catch (Exception ex)
        {
            HandleDatabaseException( ex );
        }

        return parameters.ToArray();
    }

    /// <summary>
    /// Builds value objects by type, in four passes in the fixed order Integer, Float, Boolean,
    /// String. Each pass runs ValidCache for that Type before querying, so the result array is
    /// grouped by type in that order.
    /// </summary>
    public IParameterValue[] GetParameterValues( bool bypassCache = false )
    {
        List<IParameterValue> parameterValues = new List<IParameterValue>();


        try
        {
            lock (DbReadWriteLock)
            {
                using (var db = new ParameterDbContext())
                {
                    ValidCache( db, GenerateCacheQuery( CacheTable.Parameters, new[]
                    {
                        CacheColumn.Type
                    }, new[]
                    {
                        ((int)ValueType.Integer).ToString()
                    } ) );

                    List<ParameterBase> parameterBases = bypassCache
                        ? new List<ParameterBase>( db.Parameters.Where( i => i.Type == (int)ValueType.Integer ).ToList() )
                        : new List<ParameterBase>( db.ParametersCache.Where( i => i.Type == (int)ValueType.Integer ).ToList() );
                    foreach (var parameterBase in parameterBases)
                    {
                        // The stored Id is cast straight to ParameterIDs. If int.Parse fails on
                        // the stored text, the exception reaches the catch, and only the values
                        // gathered before it are returned.
                        IntegerParameterValue ipv = new IntegerParameterValue( (ParameterIDs)parameterBase.Id, int.Parse( parameterBase.Value ) );
                        parameterValues.Add( ipv );
                    }

                    ValidCache( db, GenerateCacheQuery( CacheTable.Parameters, new[]
                    {
                        CacheColumn.Type
                    }, new[]
                    {
                        ((int)ValueType.Float).ToString()
                    } ) );

                    parameterBases = bypassCache
                        ? new List<ParameterBase>( db.Parameters.Where( i => i.Type == (int)ValueType.Float ).ToList() )
                        : new List<ParameterBase>( db.ParametersCache.Where( i => i.Type == (int)ValueType.Float ).ToList() );
                    foreach (var parameterBase in parameterBases)
                    {
                        // float.Parse uses the current culture, the same culture that SetParameter
                        // used to write "N7" text. Text written under another culture can fail to
                        // parse or parse to a different number.
                        FloatParameterValue fpv = new FloatParameterValue( (ParameterIDs)parameterBase.Id, float.Parse( parameterBase.Value ) );
                        parameterValues.Add( fpv );
                    }

                    ValidCache( db, GenerateCacheQuery( CacheTable.Parameters, new[]
                    {
                        CacheColumn.Type
                    }, new[]
                    {
                        ((int)ValueType.Boolean).ToString()
                    } ) );

                    parameterBases = bypassCache
                        ? new List<ParameterBase>( db.Parameters.Where( i => i.Type == (int)ValueType.Boolean ).ToList() )
                        : new List<ParameterBase>( db.ParametersCache.Where( i => i.Type == (int)ValueType.Boolean ).ToList() );
                    foreach (var parameterBase in parameterBases)
                    {
                        // Any stored text other than "1", including null or "true", gives false.
                        BooleanParameterValue bpv = new BooleanParameterValue( (ParameterIDs)parameterBase.Id, parameterBase.Value == "1" );
                        parameterValues.Add( bpv );
                    }

                    ValidCache( db, GenerateCacheQuery( CacheTable.Parameters, new[]
                    {
                        CacheColumn.Type
                    }, new[]
                    {
                        ((int)ValueType.String).ToString()
                    } ) );

                    parameterBases = bypassCache
                        ? new List<ParameterBase>( db.Parameters.Where( i => i.Type == (int)ValueType.String ).ToList() )
                        : new List<ParameterBase>( db.ParametersCache.Where( i => i.Type == (int)ValueType.String ).ToList() );
                    foreach (var parameterBase in parameterBases)
                    {
                        // String values are passed through unchanged, including null.
                        StringParameterValue spv = new StringParameterValue( (ParameterIDs)parameterBase.Id, parameterBase.Value );
                        parameterValues.Add( spv );
                    }
                }
            }
        }
        catch (Exception ex)
        {
            HandleDatabaseException( ex );
        }

        return parameterValues.ToArray();
    }

    /// <summary>
    /// Works in two phases. The ids are collected under the lock, then the lock is released and the
    /// context disposed. After that, each value is fetched through the public GetParameterValue,
    /// which takes the lock and opens its own context for each id.
    /// </summary>
    public IParameterValue[] GetParameterValues( Category category, bool bypassCache = false )
    {
        List<IParameterValue> parameters = new List<IParameterValue>();

        try
        {
            List<long> parameterIds;

            lock (DbReadWriteLock)
            {
                using (var db = new ParameterDbContext())
                {
                    ValidCache( db, GenerateCacheQuery( CacheTable.Parameters, new[]
                    {
                        CacheColumn.Category
                    }, new[]
                    {
                        ((int)category).ToString()
                    } ) );

                    // The Select query runs when the List constructor enumerates it, which happens
                    // while the context is still open.
                    parameterIds = bypassCache
                        ? new List<long>( db.Parameters.Where( i => i.Category == (int)category ).Select( i => i.Id ) )
                        : new List<long>( db.ParametersCache.Where( i => i.Category == (int)category ).Select( i => i.Id ) );
                }
            }

            foreach (long parameterId in parameterIds)
            {
                // GetParameterValue handles its own exceptions and returns null, so a failure for
                // one id is skipped and the loop goes on with the rest.
                var parameterValue = GetParameterValue( (ParameterIDs)parameterId, bypassCache );
                if (parameterValue != null)
                {
                    parameters.Add( parameterValue );
                }
            }
        }
        catch (Exception ex)
        {
            // Only exceptions from the id query phase reach this catch. Any values already added
            // would still be returned.
            HandleDatabaseException( ex );
        }

        return parameters.ToArray();
    }
}
