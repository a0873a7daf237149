/*
 * Holds the settings for running a print job: which job, as a ParameterIDs value, and the name of
 * the sequence to use. IsValid rejects the Invalid job identifier and a missing sequence name.
 */
using Common.Business.Configuration.Operation;
using Common.Business.Configuration.Primitives.Subsystems;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Operations;
using static Common.Hardware.Configuration.VersionedConfiguration;
using Common.Services;
using System;
using Common.Business.Interfaces.Operations;

namespace Common.Business.Configuration.Primitives
{
    public sealed class RunPrintJobConfiguration : OperationConfiguration, IRunPrintJobConfiguration,IRunPrintJob
    {
        private static readonly Version Version = new (1, 0);

        public RunPrintJobConfiguration() : base(Version, OperationPrimitive.RunPrintJob.ToString(), 1, -1)
        {
            Primitive = OperationPrimitive.RunPrintJob;
            // SequenceName starts empty rather than null, but IsValid treats the two the same, so
            // this default fails until a name is set.
            SequenceName = string.Empty;
        }

        public RunPrintJobConfiguration(string alias, int index, int nextIndex, ParameterIDs printJob, string sequenceName) : base(Version,
            alias, index, nextIndex)
        {
            Primitive = OperationPrimitive.RunPrintJob;
            PrintJob = printJob;
            SequenceName = sequenceName;
        }

        public ParameterIDs PrintJob { get; set; }

        public string SequenceName { get; set; }

        /// <summary>
        /// base.IsValid is tested first, so the job and name checks run only when the base check
        /// passes; an empty or null SequenceName fails, as does a PrintJob equal to
        /// ParameterIDs.Invalid.
        /// </summary>
        public override bool IsValid => base.IsValid && PrintJob != ParameterIDs.Invalid &&
                                        !string.IsNullOrEmpty(SequenceName);
    }
}
