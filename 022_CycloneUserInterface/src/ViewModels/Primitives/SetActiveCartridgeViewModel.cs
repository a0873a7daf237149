/*
 * A workflow step editor keeps a selection mode and an action, loaded from the supplied
 * configuration or the factory default. Bound controls change them only through the true-only
 * boolean setters, and each setter refreshes the dependent booleans through the two notify
 * helpers. HasChanges compares both fields with Configuration, Cancel copies both back and
 * notifies, and CreateConfiguration passes both to the factory, whose result becomes the new
 * Configuration.
 */
using System.Threading;

using Common.Business;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Interfaces.Factories;
using Common.Business.Operations;
using Cyclone.UserInterface.Interfaces;

namespace Cyclone.UserInterface.ViewModels.Primitives
{
    /// <summary>
    /// Stores a mode and an action for the step; each option is exposed as a radio-style boolean
    /// whose setter selects it when true is written.
    /// </summary>
    public class SetActiveCartridgeViewModel : PrimitiveViewModel
    {
        /// <summary>
        /// Five public booleans are derived from these two fields: three from the mode,
        /// IsIterativeModeSelected from the mode as well, and two from the action.
        /// </summary>
        private SetActiveCartridgeMode _mode;
        private SetActiveCartridgeAction _action;

        public SetActiveCartridgeViewModel(
            CancellationTokenSource tokenSource,
            IOperationConfigurationFactory operationConfigurationFactory,
            Common.Business.Interfaces.Configuration.Operation.IOperationConfiguration opConfiguration,
            IDragCanvas dragCanvas = null) :
            base(OperationPrimitive.SetActiveCartridge, tokenSource, operationConfigurationFactory, opConfiguration, dragCanvas)
        {
            // A supplied configuration wins over the factory default. A missing or mismatched one
            // leaves both enums at their default values.
            var config =
                opConfiguration == null
                    ? operationConfigurationFactory.GetConfiguration(OperationPrimitive.SetActiveCartridge) as ISetActiveCartridgeConfiguration
                    : opConfiguration as ISetActiveCartridgeConfiguration;
            if (config != null)
            {
                _mode = config.Mode;
                _action = config.Action;
            }
            Name = "Set Active Cartridge";
        }


        public bool AllModeSelection
        {
            get { return _mode == SetActiveCartridgeMode.AllColor; }
            set
            {
                // A false write returns at once, so unchecking a radio never clears the mode.
                if (!value) return;
                _mode = SetActiveCartridgeMode.AllColor;
                // Besides the mode booleans, every mode setter also raises the action
                // notifications.
                NotifyModeChanged();
                NotifyActionChanged();
            }
        }

        public bool CurrentPrintModeSelection
        {
            get { return _mode == SetActiveCartridgeMode.CurrentPrintColor; }
            set
            {
                if (!value) return;
                _mode = SetActiveCartridgeMode.CurrentPrintColor;
                NotifyModeChanged();
                NotifyActionChanged();
            }
        }

        public bool ExitSelectionMode
        {
            get { return _mode == SetActiveCartridgeMode.Idle; }
            set
            {
                if (!value) return;
                _mode = SetActiveCartridgeMode.Idle;
                NotifyModeChanged();
                NotifyActionChanged();
            }
        }

        public bool IsIterativeModeSelected
        {
            // This is true for AllColor and CurrentPrintColor and false for Idle. It has no
            // setter, so it changes only through NotifyModeChanged.
            get => _mode == SetActiveCartridgeMode.AllColor || _mode == SetActiveCartridgeMode.CurrentPrintColor;
        }

        public bool ResetAction
        {
            get { return _action == SetActiveCartridgeAction.Reset; }
            set
            {
                if (!value) return;
                _action = SetActiveCartridgeAction.Reset;
                // Only the action booleans are refreshed here, because the mode is unchanged.
                NotifyActionChanged();
            }
        }

        public bool NextAction
        {
            get { return _action == SetActiveCartridgeAction.Next; }
            set
            {
                if (!value) return;
                _action = SetActiveCartridgeAction.Next;
                NotifyActionChanged();
            }
        }

        /// <summary>
        /// IsIterativeModeSelected is included because it is derived from _mode and would otherwise
        /// show a stale value.
        /// </summary>
        private void NotifyModeChanged()
        {
            NotifyPropertyChanged(nameof(AllModeSelection));
            NotifyPropertyChanged(nameof(CurrentPrintModeSelection));
            NotifyPropertyChanged(nameof(ExitSelectionMode));
            NotifyPropertyChanged(nameof(IsIterativeModeSelected));
        }

        private void NotifyActionChanged()
        {
            NotifyPropertyChanged(nameof(ResetAction));
            NotifyPropertyChanged(nameof(NextAction));
        }

        public override bool HasChanges
        {
            get
            {
                var hasChanges = false;
                if (Configuration is ISetActiveCartridgeConfiguration current)
                {
                    // Mode is checked before action. Either one differing is enough, and the base
                    // result is still combined afterwards.
                    if (hasChanges == false && _mode != current.Mode) hasChanges = true;
                    if (hasChanges == false && _action != current.Action) hasChanges = true;
                }
                return hasChanges || base.HasChanges;
            }
        }

        public override void Cancel()
        {
            base.Cancel();

            if (Configuration is ISetActiveCartridgeConfiguration current)
            {
                // Both fields are assigned before any notification, so bindings never observe a
                // mode and action taken from different configurations.
                _mode = current.Mode;
                _action = current.Action;
                NotifyModeChanged();
                NotifyActionChanged();
            }
        }

        public override Common.Business.Interfaces.Configuration.Operation.IOperationConfiguration CreateConfiguration(int id = 1, int nextId = -1)
        {
            // The result becomes the new baseline, so HasChanges reads false right after this call
            // unless the base reports changes.
            Configuration = OperationConfigurationFactory.CreateSetActiveCartridgeConfiguration(Alias, id, nextId, _mode, _action);
            return Configuration;
        }
    }
}
