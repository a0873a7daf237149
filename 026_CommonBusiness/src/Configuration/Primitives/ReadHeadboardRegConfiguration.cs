/*
 * Holds the settings for reading one headboard register, identified by an integer address that
 * IsValid limits to a 16-bit range.
 */
using System;
using Common.Business.Configuration.Operation;
using Common.Business.Configuration.Primitives.Subsystems;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Operations;
using static Common.Hardware.Configuration.VersionedConfiguration;

namespace Common.Business.Configuration.Primitives
{
    public sealed class ReadHeadboardRegConfiguration : OperationConfiguration, IReadHeadboardRegConfiguration
    {
        private static readonly Version Version = new (1, 0);

        public ReadHeadboardRegConfiguration() : base(Version, OperationPrimitive.ReadHeadboardReg.ToString(), 1, -1)
        {
            Primitive = OperationPrimitive.ReadHeadboardReg;
        }

        public ReadHeadboardRegConfiguration(string alias, int index, int nextIndex, int address) : base(Version, alias, index, nextIndex)
        {
            Primitive = OperationPrimitive.ReadHeadboardReg;
            Address = address;
        }

        public int Address { get; set; }

        /// <summary>
        /// Accepts 0 through 0xFFFF (65535) inclusive; 65536 or any negative address fails before
        /// base.IsValid is evaluated. The parameterless constructor leaves Address at 0, which is
        /// in range.
        /// </summary>
        public override bool IsValid => Address >= 0 && Address <= 0xFFFF && base.IsValid;
    }
}
