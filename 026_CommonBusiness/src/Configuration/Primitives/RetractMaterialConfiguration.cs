/*
 * Holds the settings for retracting material: a step count and a channel number, both of which
 * IsValid requires to be positive.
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
    public sealed class RetractMaterialConfiguration : OperationConfiguration, IRetractMaterialConfiguration,IRetractMaterial
    {
        private static readonly Version Version = new (1, 0);

	/// <summary>
	/// NumSteps and Channel stay at 0 here, so the object is invalid until both are set.
	/// </summary>
	public RetractMaterialConfiguration() : base(Version, OperationPrimitive.RetractMaterial.ToString(), 1, -1)
        {
            Primitive = OperationPrimitive.RetractMaterial;
        }

        public RetractMaterialConfiguration(string alias, int index, int nextIndex, int numSteps, int channel) : base(Version,
            alias, index, nextIndex)
        {
            Primitive = OperationPrimitive.RetractMaterial;
            NumSteps = numSteps;
            Channel = channel;
        }

        public int NumSteps { get; set; }

        public int Channel { get; set; }

        /// <summary>
        /// Channels count from 1, so channel 0 fails. For example, NumSteps 200 with Channel 0 is
        /// invalid, while 200 with Channel 1 passes if the base check does.
        /// </summary>
        public override bool IsValid => NumSteps > 0 && Channel > 0 && base.IsValid;
    }
}
