using Common.Business.Interfaces;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Interfaces.Operations;
using Common.Business.Operations;
using System;

namespace Common.Business.Configuration.Primitives
{
    /// <summary>
    /// Configuration for the missing nozzle check. Its only own setting is the stage.
    /// </summary>
    public sealed class CheckMissingNozzlesConfiguration : Operation.OperationConfiguration, ICheckMissingNozzlesConfiguration
    {
        private static readonly Version Version = new Version(1, 0);
        /// <summary>
        /// The stage defaults to MissingNozzlesId.
        /// </summary>
        public CheckMissingNozzlesConfiguration()
            : base(Version, OperationPrimitive.CheckMissingNozzles.ToString(), 1, -1)
        {
            this.Primitive = OperationPrimitive.CheckMissingNozzles;
            this.CheckMissingNozzlesStage = CheckMissingNozzlesStage.MissingNozzlesId;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CheckMissingNozzlesConfiguration"/> class.
        /// </summary>
        /// <param name="alias">Passed on to the configuration.</param>
        /// <param name="index">This operation's index in a sequence.</param>
        /// <param name="nextIndex">The next operation to advance to in the given sequence.</param>
        /// <param name="timeout">The maximum amount of time expected for the operation to take before failing.</param>
        /// <param name="stage">Specifies the stage of the check.</param>
        public CheckMissingNozzlesConfiguration(string alias, int index, int nextIndex, TimeSpan timeout, CheckMissingNozzlesStage stage)
            : base(Version, alias, index, nextIndex)
        {
            this.Primitive = OperationPrimitive.CheckMissingNozzles;
            this.CheckMissingNozzlesStage = stage;
        }

        /// <summary>
        /// Overrides the base IsValid property to evaluate this primitives configuration properties.
        /// </summary>
        public override bool IsValid => base.IsValid;

        /// <summary>
        /// Gets or sets a value indicating what stage of the process this primitive is at.
        /// </summary>
        public CheckMissingNozzlesStage CheckMissingNozzlesStage { get; set; }
    }
}
