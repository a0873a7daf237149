/*
 * Configures the IgnoreError primitive with the kind of ignoring to apply and an unsigned error
 * code. Both constructors pass version 1.0 and set the primitive.
 */
using System;
using Common.Business.Configuration.Operation;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Operations;

namespace Common.Business.Configuration.Primitives
{
    public sealed class IgnoreErrorConfiguration: OperationConfiguration, IIgnoreErrorConfiguration
    {
        private static readonly Version Version = new Version(1, 0);

        public IgnoreErrorConfiguration()
        : base(Version, OperationPrimitive.IgnoreError.ToString(), 1, -1)
        {
            this.Primitive = OperationPrimitive.IgnoreError;
        }

        /// <summary>
        /// errorCode is a uint, so negative codes cannot be stored.
        /// </summary>
        public IgnoreErrorConfiguration(string alias, int index, int nextIndex, IgnoreErrorType ignoreErrorType, uint errorCode)
            : base(Version, alias, index, nextIndex)
        {
            this.Primitive = OperationPrimitive.IgnoreError;
            this.IgnoreErrorType = ignoreErrorType;
            this.ErrorCode = errorCode;
        }

        public IgnoreErrorType IgnoreErrorType { get; set; }

        /// <summary>
        /// Stays 0 when the parameterless constructor is used.
        /// </summary>
        public uint ErrorCode { get; set; }
    }
}
