/*
 * Holds the settings for setting the active cartridge: a Mode and an Action from their own enums,
 * with no validation beyond OperationConfiguration's.
 */
using System;
using Common.Business.Configuration.Operation;
using Common.Business.Configuration.Primitives.Subsystems;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Operations;
using static Common.Hardware.Configuration.VersionedConfiguration;

namespace Common.Business.Configuration.Primitives
{
     public sealed class SetActiveCartridgeConfiguration : OperationConfiguration, ISetActiveCartridgeConfiguration
    {
        private static readonly Version Version = new (1, 0);

        /// <summary>
        /// Mode and Action are set independently, and neither is checked against the other.
        /// </summary>
        public SetActiveCartridgeMode Mode { get; set; }
        public SetActiveCartridgeAction Action { get; set; }

        /// <summary>
        /// Without arguments the step uses AllModeSelection with the Reset action, assigned
        /// explicitly rather than left at the enums' zero values.
        /// </summary>
        public SetActiveCartridgeConfiguration() : base(Version, OperationPrimitive.SetActiveCartridge.ToString(), 1, -1)
        {
            Primitive = OperationPrimitive.SetActiveCartridge;
            Mode = SetActiveCartridgeMode.AllModeSelection;
            Action = SetActiveCartridgeAction.Reset;
        }

        /// <summary>
        /// The caller's mode and action replace those defaults unchanged.
        /// </summary>
        public SetActiveCartridgeConfiguration(string alias, int index, int nextOperationIndex, SetActiveCartridgeMode mode,
            SetActiveCartridgeAction action) : base(Version, alias, index, nextOperationIndex)
        {
            Primitive = OperationPrimitive.SetActiveCartridge;
            Mode = mode;
            Action = action;
        }
    }
}
