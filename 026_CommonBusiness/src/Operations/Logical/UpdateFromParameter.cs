/*
 * Operation that copies current parameter values onto properties of other operations, found by
 * alias. The configuration's property map lists triples of target alias, property name and
 * ParameterIDs, and OperationsAccessor must be called before Run so that targets can be looked up.
 * Run resolves the targets, finds each mapped property by reflection, reads the parameter through
 * the parameter manager and assigns the value. Integers are converted to TimeSpan for TimeSpan
 * properties, and Run then reports success with NextOperationIndex.
 */
using Common.Business.Interfaces.Configuration.Logical;
using Common.Business.Interfaces.Managers;
using Common.Business.Interfaces.Operations;
using Common.Services;
using Common.Services.Interfaces;
using Common.Services.Interfaces.Errors;
using Jaldetia.Common.Utilities.Logging;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Common.Business.Operations.Logical
{
    public class UpdateFromParameter : Operation, IUpdateFromParameter
    {
        /// <summary>
        /// Item1 is the target operation's alias, Item2 the property name on it, and Item3 the
        /// parameter whose value is copied.
        /// </summary>
        readonly IList<Tuple<string, string, ParameterIDs>> _propertyMap;

        IOperationsAccessor _operationsAccessor;
        IList<IOperation> _operationsToUpdate;

        public UpdateFromParameter(IUpdateFromParameterConfiguration configuration, IErrorHandler errorHandler, IParameterManager parameterManager)
            : base(OperationPrimitive.UpdateFromParameter, configuration, errorHandler, parameterManager)
        {
            if (configuration == null) throw new ArgumentNullException("configuration");
            if (!configuration.IsValid) throw new ArgumentOutOfRangeException("configuration");

            // An empty map leaves _propertyMap null, so Run then updates nothing and only returns
            // success.
            if (configuration.PropertyMap.Any())
            {
                _propertyMap = configuration.PropertyMap;
            }
        }

        #region IOperation interface implementation

        public override async Task<OperationResult> Run(CancellationToken cancellationToken)
        {
            Logger.Log(LogLevel.Debug, "Running operation UpdateFromParameter");

            // Targets are looked up again on every run whenever the map is non-empty.
            GetPrimitivesForUpdate();

            if (_operationsToUpdate != null)
            {
                Logger.Log(LogLevel.Trace, $"Setting properties on {_operationsToUpdate.Count} primitives");

                foreach (var operation in _operationsToUpdate)
                {
                    UpdatePrimitiveProperties(operation);
                }
            }

            // Delay(0) finishes at once but throws if the token is already cancelled. In that case
            // the run ends without a result, after the properties have already been set.
            await Task.Delay(0, cancellationToken);

            return new OperationResult(true, NextOperationIndex);
        }

        /// <summary>
        /// Needs a non-null accessor before Run, because GetPrimitivesForUpdate uses it whenever
        /// the map has entries.
        /// </summary>
        public override void OperationsAccessor(IOperationsAccessor operationsAccessor = null)
        {
            if (operationsAccessor == null)
            {
                throw new ArgumentNullException(nameof(operationsAccessor));
            }

            _operationsAccessor = operationsAccessor;
        }

        #endregion

        private void GetPrimitivesForUpdate()
        {
            if ((_propertyMap != null) && _propertyMap.Any())
            {
                // Aliases are made distinct so an operation with several mapped properties is
                // requested once. For example, entries (A,P1), (A,P2) and (B,P3) request [A, B].
                var aliases = _propertyMap.Select(i => i.Item1).Distinct().ToList();
                _operationsToUpdate = _operationsAccessor.GetOperations(aliases);
            }
        }

        private void UpdatePrimitiveProperties(IOperation operation)
        {
            // Takes every map entry for this operation's alias. Properties that the object does
            // not expose, or whose parameter is missing, are skipped without an error.
            var properties = _propertyMap.Where(i => i.Item1 == operation.Alias).ToList();
            if (properties.Any())
            {
                foreach (var property in properties)
                {
                    // Find with ignoreCase false needs the exact property name as exposed on the
                    // operation's runtime type.
                    var prop = TypeDescriptor.GetProperties(operation).Find(property.Item2, false);
                    if (prop != null)
                    {
                        var parameter = ParameterManager.GetParameter(property.Item3, false);
                        if (parameter is null) continue;
                        var newValue = ParameterManager.GetValue(parameter);
                        SetValue(operation, prop.Name, newValue, parameter);
                    }
                }
            }
        }

        /// <summary>
        /// Sets the property by reflection on the runtime type. For a TimeSpan property the value
        /// must be a boxed int, and any other value must match the property type, or the cast or
        /// SetValue throws out of Run.
        /// </summary>
        private void SetValue(object inputObject, string propertyName, object value, IParameter parameter)
        {
            // Get type of the passed object.
            Type type = inputObject.GetType();

            // Get type of the property.
            var propertyInfo = type.GetProperty(propertyName);

            // Need to do implicit conversion for TimeSpan type properties.
            if (propertyInfo.PropertyType == typeof(TimeSpan))
                value = ToTimeSpan((int)value, parameter.Units);

            propertyInfo.SetValue(inputObject, value, null);
        }

        /// <summary>
        /// Converts a raw integer according to its units. Msec_x_1000 divides by 1000 as float
        /// (5000 gives 5 ms), Msec 5000 gives 5 s, and Sec treats the value as seconds.
        /// </summary>
        private TimeSpan ToTimeSpan(int value, Units units)
        {
            switch (units)
            {
                case Units.Msec_x_1000:
                    return TimeSpan.FromMilliseconds(value / 1000f);
                case Units.Msec:
                    return TimeSpan.FromMilliseconds(value);
                case Units.Sec: 
                    return TimeSpan.FromSeconds(value);
                // Any other unit is also read as seconds, the same as the Sec case.
                default:
                    return TimeSpan.FromSeconds(value);
            }
        }
    }
}
