using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Operations;
using System;

namespace Common.Business.Configuration.Primitives
{
    /// <summary>
    /// Configuration for capturing a heater's current temperature. It selects the heater and the
    /// capture logic to use.
    /// </summary>
    public sealed class CaptureCurrentHeaterTemperatureConfiguration : Operation.OperationConfiguration, ICaptureCurrentHeaterTemperatureConfiguration
    {
        private static readonly Version Version = new Version(1, 0);

        /// <summary>
        /// Defaults match the optional parameters of the other constructor, so both forms start
        /// from the pre-heater with first-capture-only logic.
        /// </summary>
        public CaptureCurrentHeaterTemperatureConfiguration()
            : base(Version, OperationPrimitive.CaptureCurrentHeaterTemperature.ToString(), 1, -1)
        {
            this.Primitive = OperationPrimitive.CaptureCurrentHeaterTemperature;
            this.CurrentHeater = Heaters.PreHeater;
            this.CaptureHeaterTemperatureLogic = CaptureHeaterTemperatureLogicTypes.CaptureFirstHeaterTemperatureOnly;
        }

        ///     <summary>
        ///         Initializes a new instance of the <see cref="CaptureCurrentHeaterTemperatureConfiguration" /> class.
        ///     </summary>
        ///     <param name="alias">Passed on to the configuration.</param>
        ///     <param name="index">This operation's index in a sequence.</param>
        ///     <param name="nextOperationIndex">The next operation to advance to in the given sequence.</param>
        ///     <param name="currentHeater">The heater that the temperature will be captured from.</param>
        ///     <param name="captureHeaterTemperatureLogic">The logic that will be used for the heater temperature capture.</param>
        public CaptureCurrentHeaterTemperatureConfiguration(string alias, int index, int nextOperationIndex, Heaters currentHeater = Heaters.PreHeater, CaptureHeaterTemperatureLogicTypes captureHeaterTemperatureLogic = CaptureHeaterTemperatureLogicTypes.CaptureFirstHeaterTemperatureOnly)
            : base(Version, alias, index, nextOperationIndex)
        {
            this.Primitive = OperationPrimitive.CaptureCurrentHeaterTemperature;
            this.CurrentHeater = currentHeater;
            this.CaptureHeaterTemperatureLogic = captureHeaterTemperatureLogic;
        }

        /// <summary>
        /// Gets or set the heater that the temperature will be captured from.
        /// </summary>
        public Heaters CurrentHeater { get; set; }

        /// <summary>
        /// Gets or sets the logic that will be used for the heater temperature capture.
        /// </summary>
        public CaptureHeaterTemperatureLogicTypes CaptureHeaterTemperatureLogic { get; set; }
    }
}
