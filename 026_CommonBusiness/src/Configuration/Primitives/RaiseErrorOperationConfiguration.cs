/*
 * Describes a step that raises an error, carrying an unsigned error code and a RaiseErrorType next
 * to the usual alias and indexes. There is no IsValid override, so any code and type pass whenever
 * OperationConfiguration's check passes.
 */
using System;
using Common.Business.Configuration.Operation;
using Common.Business.Configuration.Primitives.Subsystems;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Interfaces.Operations;
using Common.Business.Operations;
using static Common.Hardware.Configuration.VersionedConfiguration;

namespace Common.Business.Configuration.Primitives
{
    public sealed class RaiseErrorOperationConfiguration : OperationConfiguration, IRaiseErrorOperationConfiguration
    {
        private static readonly Version Version = new (1, 0);

        /// <summary>
        /// The parameterless form leaves ErrorCode at 0 and RaiseErrorType at its enum's zero
        /// value.
        /// </summary>
        public RaiseErrorOperationConfiguration() : base(Version, OperationPrimitive.RaiseErrorOperation.ToString(), 1, -1)
        {
            Primitive = OperationPrimitive.RaiseErrorOperation;
        }

        public RaiseErrorOperationConfiguration(string alias, int index, int nextIndex, uint errorCode, RaiseErrorType raiseErrorType) : base(Version,
            alias, index, nextIndex)
        {
            Primitive = OperationPrimitive.RaiseErrorOperation;
            ErrorCode = errorCode;
            RaiseErrorType = raiseErrorType;
        }

        public uint ErrorCode { get; set; }

        public RaiseErrorType RaiseErrorType { get; set; }
    }
}
