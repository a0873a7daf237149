/*
 * Settings for the synchronous error-raising primitive; the type also implements
 * IRaiseErrorOperation.
 */
using Common.Business.Interfaces.Configuration.Operation;
using Common.Business.Interfaces.Operations;
using Common.Hardware.Interfaces.Configuration;

namespace Common.Business.Interfaces.Configuration.Primitives
{
    public interface IRaiseErrorOperationConfiguration : IPrimitiveConfiguration, IRaiseErrorOperation
    {
        /// <summary>
        /// The error code and raise type are both read-only.
        /// </summary>
        public uint ErrorCode { get; }

        public RaiseErrorType RaiseErrorType { get; }
    }
}
