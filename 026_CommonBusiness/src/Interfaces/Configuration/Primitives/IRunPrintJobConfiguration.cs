/*
 * Run-print-job settings built on IOperationConfiguration and IRunPrintJob.
 */
using Common.Business.Interfaces.Configuration.Operation;
using Common.Business.Interfaces.Operations;
using Common.Hardware.Interfaces.Configuration;
using Common.Services;

namespace Common.Business.Interfaces.Configuration.Primitives
{
    public interface IRunPrintJobConfiguration : IOperationConfiguration, IRunPrintJob
    {
        /// <summary>
        /// Read-only here, unlike SequenceName, which can be changed.
        /// </summary>
        public ParameterIDs PrintJob { get; }

        public string SequenceName { get; set; }
    }
}
