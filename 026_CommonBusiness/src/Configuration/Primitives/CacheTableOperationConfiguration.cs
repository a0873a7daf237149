/*
 * Holds the settings of a CacheTableOperation step: a single mode value, with the alias and the
 * current and next operation indexes handed to the base configuration constructor. Primitive is
 * always CacheTableOperation.
 */
using System;
using Common.Business.Configuration.Operation;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Operations;
using Common.Hardware.Configuration;

using Common.Business.Interfaces.Operations;

namespace Common.Business.Configuration.Primitives
{
    public sealed class CacheTableOperationConfiguration : OperationConfiguration, ICacheTableOperationConfiguration
    {
        private static readonly Version Version = new Version(1, 0);

        /// <summary>
        /// CacheTableOperationMode is not assigned here, so a default step keeps the enum's zero
        /// value.
        /// </summary>
        public CacheTableOperationConfiguration() : base(Version, OperationPrimitive.CacheTableOperation.ToString(), 1, -1)
        {
            Primitive = OperationPrimitive.CacheTableOperation;
        }

        /// <summary>
        /// The mode is stored as given; no check is made that it is a defined member.
        /// </summary>
        public CacheTableOperationConfiguration(string alias, int index, int nextOperationIndex, CacheTableOperationMode mode)
            : base(Version, alias, index, nextOperationIndex)
        {
            Primitive = OperationPrimitive.CacheTableOperation;
            this.CacheTableOperationMode = mode;
        }

        /// <summary>
        /// This property defines the cache table operation mode
        /// </summary>
        public CacheTableOperationMode CacheTableOperationMode { get; set; }
    }
}
