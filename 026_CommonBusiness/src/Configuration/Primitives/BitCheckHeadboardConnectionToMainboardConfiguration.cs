using System;
using Common.Business.Configuration.Operation;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Operations;
using Common.Hardware.Configuration;
using Common.Business.Interfaces.Operations;

namespace Common.Business.Configuration.Primitives
{
    /// <summary>
    /// Headboard-to-mainboard link self-test.
    /// </summary>
    public sealed class BitCheckHeadboardConnectionToMainboardConfiguration : OperationConfiguration, IBitCheckHeadboardConnectionToMainboardConfiguration
    {
        private static readonly Version Version = new Version(1, 0);

        /// <summary>
        /// The default leaves NumberOfRWCycles, MaxNumberOfAcceptableFailures and Timeout at zero.
        /// </summary>
        public BitCheckHeadboardConnectionToMainboardConfiguration() : base(Version, OperationPrimitive.BitCheckHeadboardConnectionToMainboard.ToString(), 1, -1)
        {
            Primitive = OperationPrimitive.BitCheckHeadboardConnectionToMainboard;
        }

        /// <summary>
        /// No constructor sets Timeout, so it stays zero unless assigned afterwards.
        /// </summary>
        public BitCheckHeadboardConnectionToMainboardConfiguration(string alias, int index, int nextOperationIndex, 
            int numberOfRWCycles, int maxNumberOfAcceptableFailures) : base(Version, alias, index, nextOperationIndex)
        {
            Primitive = OperationPrimitive.BitCheckHeadboardConnectionToMainboard;
            NumberOfRWCycles = numberOfRWCycles;
            MaxNumberOfAcceptableFailures = maxNumberOfAcceptableFailures;
        }

        /// <summary>
        /// This property will be used to get or set the timeout of the primitive
        /// </summary>
        public TimeSpan Timeout { get; set; }

        /// <summary>
        /// This property will be used to get or set the number of the HB memory locations to be written to read to determine headboard functionality.
        /// </summary>
        public int NumberOfRWCycles { get; set; }

        /// <summary>
        /// This property will be used to get or set the max number of all types of failures such as communication (RW failures), RW verification and 
        /// hardware malfunction rejects.
        /// </summary>
        public int MaxNumberOfAcceptableFailures { get; set; }
    }
}
