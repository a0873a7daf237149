/*
 * Holds the settings of a CancelAllJobs step: the termination mode used when jobs are cancelled.
 * The mode comes either from the default (Force) or from a string that is parsed into the enum,
 * and Primitive is always CancelAllJobs.
 */
using Common.Business.Configuration.Operation;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Operations;
using Common.Hardware.Configuration;
using Common.Services;
using System;

namespace Common.Business.Configuration.Primitives
{
    public sealed class CancelAllJobsConfiguration : OperationConfiguration, ICancelAllJobsConfiguration
    {
        private static readonly Version Version = new Version(1, 0);

        public CancelAllJobsConfiguration() : base(Version, OperationPrimitive.CancelAllJobs.ToString(), 1, -1)
        {
            Primitive = OperationPrimitive.CancelAllJobs;
            // Force is the mode when no termination mode is supplied.
            ErrorDefaultTermination = ErrorTerminationDefaultMode.Force;
        }

        /// <summary>
        /// This property defines the mode that is used to Cancel All Jobs.
        /// </summary>
        public ErrorTerminationDefaultMode ErrorDefaultTermination { get; set; }
        

        public CancelAllJobsConfiguration(string alias, int index, int nextOperationIndex, string terminationMode) 
            : base(Version, alias, index, nextOperationIndex)
        {
            Primitive = OperationPrimitive.CancelAllJobs;
            // Enum.Parse is case-sensitive here: "Force" gives Force, but "force", an empty string
            // or an unknown name throws ArgumentException, and null throws ArgumentNullException.
            // A numeric string such as "7" is accepted and cast even if no member has that value.
            ErrorDefaultTermination = (ErrorTerminationDefaultMode)Enum.Parse(typeof(ErrorTerminationDefaultMode), terminationMode);
        }
    }
}
