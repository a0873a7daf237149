/*
 * Reads the parameter table from the default SQLite parameter database and overlays
 * machine-specific values on it, returning the merged set as an array. Both public methods open a
 * new context under one static lock and pick the configuration table that matches the configured
 * machine type. They then walk the parameter rows, replacing value, default and, for numeric
 * kinds, limits with those of the matching configuration row. A parameter with no configuration
 * table or no matching row is returned as stored. MachineConfiguration must be set before either
 * method is called, and the two methods differ only in that the second keeps rows flagged
 * BackupToHasp.
 */
using Common.DataAccess.Entities;
using Common.DataAccess.Interfaces;
using Common.Services;
using Common.Services.Interfaces;
using Common.Services.Interfaces.Errors;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using ValueType = Common.Services.ValueType;

namespace Common.DataAccess.Repositories
{
    [ExcludeFromCodeCoverage]
    public class DefaultParameterRepository : RepositoryBase, IDefaultParameterRepository
    {
        /// <summary>
        /// Static, so one lock is shared by every instance in the process; both read methods hold
        /// it for the whole database session, so reads made through different repository instances
        /// never overlap.
        /// </summary>
        static readonly object DbReadWriteLock = new object();
        /// <summary>
        /// Set by the caller after construction; both methods dereference it with the
        /// null-forgiving operator, so a null here throws inside the try block and ends in
        /// HandleDatabaseException with nothing collected.
        /// </summary>
        public IMachineConfiguration? MachineConfiguration { get; set; }
        public DefaultParameterRepository(IErrorHandler errorHandler) : base(errorHandler) { }

        /// <summary>
        /// Returns every stored parameter merged with the current machine's configuration values;
        /// on a database failure the exception goes to HandleDatabaseException and, if that
        /// returns, whatever was collected before the failure is returned.
        /// </summary>
        public IParameter[] GetParameters()
        {
            var parameters = new List<IParameter>();
            try
            {
                lock (DbReadWriteLock)
                {
                    // A fresh context per call; disposing it closes the SQLite connection before
                    // the lock is released.
                    using (var parameterContext = new DefaultParameterDbContext())
                    {
                        // Stays null when the machine type is none of the three handled kinds,
                        // which makes the loop return every parameter exactly as stored.
                        List<ParameterBase>? configParams = null;
                        if (MachineConfiguration!.MachineType == MachineType.Arbel)
                        {
                            // ToList loads the whole configuration table into memory, so the
                            // per-parameter lookup below is a linear search over that list, not a
                            // database query.
                            configParams = new List<ParameterBase>(parameterContext.ArbelConfigurations.ToList());
                        }
                        else if (MachineConfiguration!.MachineType == MachineType.Solvato4KG)
                        {
                            configParams = new List<ParameterBase>(parameterContext.Solvato4KGConfigurations.ToList());
                        }
                        else if (MachineConfiguration!.MachineType == MachineType.Solvato)
                        {
                            configParams = new List<ParameterBase>(parameterContext.SolvatoConfigurations.ToList());
                        }

                        var databaseParams = new List<ParameterBase>(parameterContext.Parameters.ToList());
                        foreach (var databaseParam in databaseParams)
                        {
                            IParameter parameter = databaseParam.ConvertToIParameter();

                            if (configParams == null)
                            {
                                parameters.Add(parameter);
                                continue;
                            }

                            // Rows are matched by enum name, not by numeric id: the config id is
                            // cast to MachineConfigurationIDs, the parameter id to ParameterIDs,
                            // and the names are compared ignoring case. So config Id 7 pairs with
                            // parameter Id 3 if both enums name those values alike. An id with no
                            // enum member turns into its digits and can only match another unnamed
                            // id with the same digits. When several config rows match, the first
                            // one wins.
                            var configParam = configParams.FirstOrDefault(configParam =>
                                ((MachineConfigurationIDs)configParam.Id).ToString().Equals(((ParameterIDs)databaseParam.Id).ToString(),
                                StringComparison.OrdinalIgnoreCase)
                            );

                            if (configParam == null)
                            {
                                parameters.Add(parameter);
                                continue;
                            }

                            IParameter config = configParam.ConvertToIParameter();
                            // The casts assume the config row converts to the same kind as the
                            // parameter; otherwise the cast throws and the whole read stops in the
                            // catch block. Float and Integer take value, default, max and min;
                            // Boolean and String take only value and default.
                            switch (parameter.ValueType)
                            {
                                case ValueType.Float:
                                    ((IFloatParameter)parameter).Value = ((IFloatParameter)config).Value;
                                    ((IFloatParameter)parameter).DefaultValue = ((IFloatParameter)config).DefaultValue;
                                    ((IFloatParameter)parameter).MaxValue = ((IFloatParameter)config).MaxValue;
                                    ((IFloatParameter)parameter).MinValue = ((IFloatParameter)config).MinValue;
                                    parameters.Add(parameter);
                                    break;
                                case ValueType.Integer:
                                    ((IIntegerParameter)parameter).Value = ((IIntegerParameter)config).Value;
                                    ((IIntegerParameter)parameter).DefaultValue = ((IIntegerParameter)config).DefaultValue;
                                    ((IIntegerParameter)parameter).MaxValue = ((IIntegerParameter)config).MaxValue;
                                    ((IIntegerParameter)parameter).MinValue = ((IIntegerParameter)config).MinValue;
                                    parameters.Add(parameter);
                                    break;
                                case ValueType.Boolean:
                                    ((IBooleanParameter)parameter).Value = ((IBooleanParameter)config).Value;
                                    ((IBooleanParameter)parameter).DefaultValue = ((IBooleanParameter)config).DefaultValue;
                                    parameters.Add(parameter);
                                    break;
                                case ValueType.String:
                                    ((IStringParameter)parameter).Value = ((IStringParameter)config).Value;
                                    ((IStringParameter)parameter).DefaultValue = ((IStringParameter)config).DefaultValue;
                                    parameters.Add(parameter);
                                    break;
                                // A value type outside the four handled cases is logged and that
                                // parameter is left out of the returned array.
                                default:
                                    Jaldetia.Common.Utilities.Logging.Logger.Log(Jaldetia.Common.Utilities.Logging.LogLevel.Warning, $"Wrong Parameter type {parameter.ValueType}");
                                    break;
                            }
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                HandleDatabaseException(exc);
            }

            return parameters.ToArray();
        }

        /// <summary>
        /// Same merge as GetParameters, limited to parameters flagged BackupToHasp; a change to the
        /// merge steps has to be made in both methods to keep their results consistent.
        /// </summary>
        public IParameter[] GetParametersBackupToHasp()
        {
            var parameters = new List<IParameter>();
            try
            {
                lock (DbReadWriteLock)
                {
                    using (var parameterContext = new DefaultParameterDbContext())
                    {
                        List<ParameterBase>? configParams = null;
                        if (MachineConfiguration!.MachineType == MachineType.Arbel)
                        {
                            configParams = new List<ParameterBase>(parameterContext.ArbelConfigurations.ToList());
                        }
                        else if (MachineConfiguration!.MachineType == MachineType.Solvato4KG)
                        {
                            configParams = new List<ParameterBase>(parameterContext.Solvato4KGConfigurations.ToList());
                        }
                        else if(MachineConfiguration.MachineType == MachineType.Solvato)
                        {
                            configParams = new List<ParameterBase>(parameterContext.SolvatoConfigurations.ToList());
                        }

                        // The Where runs as part of the database query, so only flagged rows are
                        // read, while the configuration table above is still loaded whole.
                        var databaseParams = new List<ParameterBase>(parameterContext.Parameters.Where(i => i.BackupToHasp == true).ToList());
                        foreach (var databaseParam in databaseParams)
                        {
                            IParameter parameter = databaseParam.ConvertToIParameter();

                            if (configParams == null)
                            {
                                parameters.Add(parameter);
                                continue;
                            }

                            var configParam = configParams.FirstOrDefault(configParam =>
                                ((MachineConfigurationIDs)configParam.Id).ToString().Equals(((ParameterIDs)databaseParam.Id).ToString(),
                                StringComparison.OrdinalIgnoreCase)
                            );

                            if (configParam == null)
                            {
                                parameters.Add(parameter);
                                continue;
                            }

                            IParameter config = configParam.ConvertToIParameter();
                            switch (parameter.ValueType)
                            {
                                case ValueType.Float:
                                    ((IFloatParameter)parameter).Value = ((IFloatParameter)config).Value;
                                    ((IFloatParameter)parameter).DefaultValue = ((IFloatParameter)config).DefaultValue;
                                    ((IFloatParameter)parameter).MaxValue = ((IFloatParameter)config).MaxValue;
                                    ((IFloatParameter)parameter).MinValue = ((IFloatParameter)config).MinValue;
                                    parameters.Add(parameter);
                                    break;
                                case ValueType.Integer:
                                    ((IIntegerParameter)parameter).Value = ((IIntegerParameter)config).Value;
                                    ((IIntegerParameter)parameter).DefaultValue = ((IIntegerParameter)config).DefaultValue;
                                    ((IIntegerParameter)parameter).MaxValue = ((IIntegerParameter)config).MaxValue;
                                    ((IIntegerParameter)parameter).MinValue = ((IIntegerParameter)config).MinValue;
                                    parameters.Add(parameter);
                                    break;
                                case ValueType.Boolean:
                                    ((IBooleanParameter)parameter).Value = ((IBooleanParameter)config).Value;
                                    ((IBooleanParameter)parameter).DefaultValue = ((IBooleanParameter)config).DefaultValue;
                                    parameters.Add(parameter);
                                    break;
                                case ValueType.String:
                                    ((IStringParameter)parameter).Value = ((IStringParameter)config).Value;
                                    ((IStringParameter)parameter).DefaultValue = ((IStringParameter)config).DefaultValue;
                                    parameters.Add(parameter);
                                    break;
                                default:
                                    Jaldetia.Common.Utilities.Logging.Logger.Log(Jaldetia.Common.Utilities.Logging.LogLevel.Warning, $"Wrong Parameter type {parameter.ValueType}");
                                    break;
                            }
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                HandleDatabaseException(exc);
            }

            return parameters.ToArray();
        }
    }
}
