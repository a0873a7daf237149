/*
 * Operation sequence that lists the error codes and application states it applies to, and holds an
 * error counter.
 */
using System.Collections.Generic;
using Common.Hardware.Interfaces.Configuration;
using Common.Services;

namespace Common.Business.Interfaces.Configuration.Operation
{
    public interface IErrorRecoverySequenceConfiguration : IOperationSequenceConfiguration, IVersionedConfiguration
    {
        IList<uint> ErrorCodes { get; set; }
        IList<ApplicationState> States { get; set; }
        int ErrorCounter { get; set; }
    }
}
