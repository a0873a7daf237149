using System;
using Common.Business.Configuration.Operation;
using Common.Business.Operations;
using Common.Hardware.Configuration;
using Common.Business.Interfaces.Configuration.Primitives;

namespace Common.Business.Configuration.Primitives
{
    /// <summary>
    /// Fan speed self-test. By default it checks all fans with no retries and does not abort the
    /// BIT run on failure.
    /// </summary>
    public sealed class BitCheckFanSpeedConfiguration : OperationConfiguration, IBitCheckFanSpeedConfiguration
    {
        private static readonly Version Version = new Version(1, 0);

        public BitCheckFanSpeedConfiguration() : base(Version, OperationPrimitive.BitCheckFanSpeed.ToString(), 1, -1)
        {
            Primitive = OperationPrimitive.BitCheckFanSpeed;
            FansToCheck = FansSelectionType.AllFans;
            MaxRetries = 0;
            AbortBitIfFail = false;
        }

        /// <summary>
        /// The constructor does not check maxRetries, so negative values are accepted.
        /// </summary>
        public BitCheckFanSpeedConfiguration(string alias, int index, int nextOperationIndex, FansSelectionType fansToCheck, 
            int maxRetries, bool abortBitIfFail) : base(Version, alias, index, nextOperationIndex)
        {
            Primitive = OperationPrimitive.BitCheckFanSpeed;
            FansToCheck = fansToCheck;
            MaxRetries = maxRetries;
            AbortBitIfFail = abortBitIfFail;
        }

        /// <summary>
        /// This property will be used to configure to check printhead fans, platter fan or all supported fans
        /// </summary>
        public FansSelectionType FansToCheck { get; set; }

        /// <summary>
        /// This property will be used to get or set the max number of retries that should be performed during BitCheckFanSpeed primitive.
        /// </summary>
        public int MaxRetries { get; set; }

        /// <summary>
        /// This property defines whether BIT should be aborted if the fan speed out of bounds is detected.
        /// </summary>
        public bool AbortBitIfFail { get; set; }
    }
}
