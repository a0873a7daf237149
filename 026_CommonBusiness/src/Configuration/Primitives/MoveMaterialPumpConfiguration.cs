using System;
using Common.Business.Configuration.Operation;
using Common.Business.Interfaces.Configuration.Operation;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Operations;
using static Common.Hardware.Configuration.VersionedConfiguration;
using Common.Utilities.Helpers;

namespace Common.Business.Configuration.Primitives
{
    /// <summary>
    /// Primitive configuration class to turn on/off the Material Transfer Pump
    /// </summary>
    sealed public class MoveMaterialPumpConfiguration : OperationConfiguration, IMoveMaterialPumpConfiguration
    {
        /// <summary>
        /// Schema version for the pump settings, passed to OperationConfiguration.
        /// </summary>
        private static readonly Version Version = new Version(1, 0);
        /// <summary>
        /// Gets or sets material transfer pump state ON/OFF.
        /// </summary>
        /// <value>The on off.</value>
        public MaterialPumpState PumpState { get; set; }

        /// <summary>
        /// Gets or sets the material transfer pump mode.
        /// </summary>
        /// <value>The mode.</value>
        public MoveMaterialPumpMode Mode { get; set; }

        /// <summary>
        /// Gets or sets the material transfer pump action.
        /// </summary>
        /// <value>The action.</value>
        public MoveMaterialPumpAction Action { get; set; }

        /// <summary>
        ///     Initializes a new instance of the <see cref="MoveMaterialPumpConfiguration" /> class.
        /// </summary>
        public MoveMaterialPumpConfiguration() : base(Version, OperationPrimitive.MoveMaterialPump.ToString(), 1, -1)
        {
            // The primitive is set in the body because the base constructor does not take it.
            Primitive = OperationPrimitive.MoveMaterialPump;
            // The default instance turns the pump on.
            PumpState = MaterialPumpState.On;
            // The default mode is iterative.
            Mode = MoveMaterialPumpMode.IterativeMode;
            // The default action is reset.
            Action = MoveMaterialPumpAction.Reset;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MoveMaterialPumpConfiguration" /> class.
        /// </summary>
        /// <param name="alias">The alias.</param>
        /// <param name="index">The index.</param>
        /// <param name="nextOperationIndex">Index of the next operation.</param>
        /// <param name="onOff">The on off.</param>
        /// <param name="mode">The mode.</param>
        /// <param name="action">The action.</param>
        public MoveMaterialPumpConfiguration(string alias, int index, int nextOperationIndex, MaterialPumpState onOff, MoveMaterialPumpMode mode, MoveMaterialPumpAction action)  : base(Version, alias, index, nextOperationIndex)
        {
            // Each constructor sets the primitive itself.
            Primitive = OperationPrimitive.MoveMaterialPump;
            // The onOff argument is stored as PumpState.
            PumpState = onOff;
            // Stored as given, without checking it against the state.
            Mode = mode;
            // Stored as given. No combination of state, mode and action is rejected here.
            Action = action;
        }
    }
}
