using Common.Business.Interfaces.Operations;
using Common.Services;
using Common.Utilities;
using System;
using System.Linq;
using System.Reflection;

namespace Common.Business.Operations
{
    /// <summary>
    /// Looks up the unit declared by UnitsAttribute on an operation property through reflection.
    /// </summary>
    public static class UnitsHelper
    {
        /// <summary>
        /// Find the units for a specified property of an operation.
        /// </summary>
        /// <param name="operation">the operation</param>
        /// <param name="propertyName">name of the property to search the Units </param>
        /// <returns>units or none </returns>
        public static Units GetUnits(IOperation operation, String propertyName)
        {
            // Find the first property that has the UnitsAttribute defined. Produce a sequence of
            // (Property name, Units value, Property type)
            var q = operation
                .GetType()
                .GetProperties()
                .Where(p => p.IsDefined(typeof(UnitsAttribute), false))
                .Select(p => new
                {
                    PropertyName = p.Name,
                    Units = p.GetCustomAttributes(typeof(UnitsAttribute), false).Cast<UnitsAttribute>().Single().Units,
                    PropertyType = p.PropertyType
                });

            // Assume units = none unless we find the property with matching name
            var units = Units.None;

            // Query the sequence for our property
            var firstOrDefault = q.FirstOrDefault(i => i.PropertyName == propertyName);
            if (firstOrDefault != null)
            {
                units = firstOrDefault.Units;
            }

            return units;
        }
    }
}
