using Common.Utilities;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Common.Business.Operations
{
    /// <summary>
    /// Helpers that list operation and primitive names from their enums.
    /// </summary>
    public static class OperationNameHelper
    {
        /// <summary>
        /// Generate a collection of operation names
        /// </summary>
        public static IList<string> OperationNames => Enum.GetNames(typeof(OperationPrimitive)).ToList();

        /// <summary>
        /// Get a string collection of primitives
        /// </summary>
        public static IList<string> PrimitiveNames => Enum.GetNames(typeof(OperationalPrimitive)).ToList();

        /// <summary>
        /// Determine whether the specified operation is a primitive
        /// </summary>
        public static bool IsPrimitive(OperationPrimitive primitive) => Enum.IsDefined(typeof(OperationalPrimitive), primitive.ToString());
    }
}
