using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Interfaces.Operations;
using Common.Business.Operations;

namespace Common.Business.Configuration.Primitives
{
    /// <summary>
    /// Configuration for enabling or disabling one heater, optionally disabling all others.
    /// </summary>
    public sealed class EnableHeaterConfiguration : Operation.OperationConfiguration, IEnableHeaterConfiguration
    {
        private static readonly System.Version Version = new System.Version(1, 0);
        /// <summary>
        /// HeaterId takes the enum's default value and both flags are false.
        /// </summary>
        public EnableHeaterConfiguration()
            : base(Version, OperationPrimitive.EnableHeater.ToString(), 1, -1)
        {
            this.Primitive = OperationPrimitive.EnableHeater;
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="EnableHeaterConfiguration" /> class.
        /// </summary>
        /// <param name="alias">Passed on to the configuration.</param>
        /// <param name="index">This operation's index in a sequence.</param>
        /// <param name="nextOperationIndex">The next operation to advance to in the given sequence.</param>
        /// <param name="heaterId">Indicates which heater to enable/disable</param>
        /// <param name="isEnabled">Indicates if the specificed heater will be enabled or disabled</param>
        /// <param name="disableAllOtherHeaters">Indicates if all other heaters should be disabled</param>
        public EnableHeaterConfiguration(
            string alias,
            int index,
            int nextOperationIndex,
            Heaters heaterId,
            bool isEnabled,
            bool disableAllOtherHeaters)
             : base(Version, alias, index,  nextOperationIndex)
        {
            Primitive = OperationPrimitive.EnableHeater;
            HeaterId = heaterId;
            IsEnabled = isEnabled;
            // If set, other heaters are disabled even when IsEnabled is false.
            DisableAllOtherHeaters = disableAllOtherHeaters;
        }

        public Heaters HeaterId { get; set; }

        public bool IsEnabled { get; set; }

        public bool DisableAllOtherHeaters { get; set; }
    }
}
