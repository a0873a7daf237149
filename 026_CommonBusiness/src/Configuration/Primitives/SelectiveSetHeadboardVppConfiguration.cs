/*
 * Holds the settings for a step that selectively sets the headboard Vpp, with an on/off flag and a
 * timeout. There is no IsValid override, so neither the flag nor the timeout is checked here.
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
    public sealed class SelectiveSetHeadboardVppConfiguration : OperationConfiguration, ISelectiveSetHeadboardVppConfiguration
    {
        private static readonly Version Version = new (1, 0);

        /// <summary>
        /// With this form, SelectiveSetVpp stays false and Timeout stays TimeSpan.Zero; nothing
        /// here rejects a zero timeout.
        /// </summary>
        public SelectiveSetHeadboardVppConfiguration() : base(Version, OperationPrimitive.SelectiveSetHeadboardVpp.ToString(), 1, -1)
        {
            Primitive = OperationPrimitive.SelectiveSetHeadboardVpp;
        }

        /// <summary>
        /// Both values are stored unchanged, so a negative TimeSpan passed as timeout is kept as it
        /// is.
        /// </summary>
        public SelectiveSetHeadboardVppConfiguration(string alias, int index, int nextOperationIndex, bool selectiveSetVpp,
                                                     TimeSpan timeout)
            : base(Version, alias, index, nextOperationIndex)
        {
            Primitive = OperationPrimitive.SelectiveSetHeadboardVpp;
            SelectiveSetVpp = selectiveSetVpp;
            Timeout = timeout;
        }

        public TimeSpan Timeout { get; set; }

        public bool SelectiveSetVpp { get; set; }
    }
}
