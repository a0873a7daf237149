/*
 * Edits a material-pump move primitive made of three enum choices: pump state, mode and action.
 * Each choice is shown to the view as a group of boolean options, and the option matching the
 * stored enum reads true. Setting an option to true stores its enum value and notifies every
 * option in its group, so the others uncheck. The constructor seeds the three fields from the
 * given configuration or the factory default. HasChanges compares them with Configuration, Cancel
 * restores them and notifies all groups again, and CreateConfiguration writes them back through
 * the factory.
 */
using Cyclone.UserInterface.Interfaces;
using Common.Business;
using Common.Business.Interfaces.Configuration.Operation;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Interfaces.Factories;
using Common.Business.Operations;
using System.ComponentModel;
using System.Threading;

namespace Cyclone.UserInterface.ViewModels.Primitives
{
    public class MoveMaterialPumpViewModel : PrimitiveViewModel
    {
        /// <summary>
        /// These are the backing values for the three option groups. The boolean option properties
        /// are computed from them rather than stored.
        /// </summary>
        private MaterialPumpState _pumpState;
        private MoveMaterialPumpMode _mode;
        private MoveMaterialPumpAction _action;

        public MoveMaterialPumpViewModel(CancellationTokenSource tokenSource, IOperationConfigurationFactory operationConfigurationFactory,
                                        IOperationConfiguration opConfiguration, IDragCanvas dragCanvas = null)
           : base(OperationPrimitive.MoveMaterialPump, tokenSource, operationConfigurationFactory, opConfiguration, dragCanvas)
        {

            IMoveMaterialPumpConfiguration configuration = ((opConfiguration == null) ? operationConfigurationFactory.GetConfiguration(OperationPrimitive.MoveMaterialPump) : opConfiguration)
                   as IMoveMaterialPumpConfiguration;

            if (configuration != null)
            {
                // The fields are assigned directly, so no notifications are raised during
                // construction.
                _pumpState = configuration.PumpState;
                _mode = configuration.Mode;
                _action = configuration.Action;
            }

            // Name is set after the configuration is read, whether or not a matching configuration
            // was found.
            Name = "Move Material Pump";
        }

        /// <summary>
        /// The setter is private and notifies only OffSelected and OnSelected, not PumpState
        /// itself.
        /// </summary>
        [DisplayName("Pump state")]
        public MaterialPumpState PumpState
        {
            get { return _pumpState; }
            private set
            {
                _pumpState = value;
                NotifyPumpStateSelectionChanged();
            }
        }

        /// <summary>
        /// Both options are notified at once, so a view bound to them as a pair shows the new
        /// selection on both.
        /// </summary>
        private void NotifyPumpStateSelectionChanged()
        {
            NotifyPropertyChanged("OffSelected");
            NotifyPropertyChanged("OnSelected");
        }

        /// <summary>
        /// Off Button Selected
        /// </summary>
        public bool OffSelected
        {
            // This reads true only while the stored state is Off. Any other state leaves it false.
            get { return _pumpState == MaterialPumpState.Off; }
            set
            {
                if (!value) return;
                // Only true selects Off; the false an unchecked option writes is ignored.
                _pumpState = MaterialPumpState.Off;
                NotifyPumpStateSelectionChanged();
            }
        }

        /// <summary>
        /// On Button Selected
        /// </summary>
        public bool OnSelected
        {
            get { return _pumpState == MaterialPumpState.On; }
            set
            {
                if (!value) return;
                // Only true selects On.
                _pumpState = MaterialPumpState.On;
                NotifyPumpStateSelectionChanged();
            }
        }        

        #region Mode

        /// <summary>
        /// Iterative mode
        /// </summary>
        [DisplayName("Select Iterative mode")]
        public bool IterativeMode
        {
            // Each mode option reads true only when _mode equals its own enum value, so at most
            // one of the five is true.
            get { return _mode == MoveMaterialPumpMode.Iterative; }
            set
            {
                if (!value) return;
                // Only true selects this mode; action options are refreshed too because they are
                // notified with every mode change.
                _mode = MoveMaterialPumpMode.Iterative;
                NotifyModeChanged();
                NotifyActionChanged();
            }
        }

        /// <summary>
        /// Clockwise mode
        /// </summary>
        [DisplayName("Select Clockwise mode")]
        public bool ClockwiseMode
        {
            get { return _mode == MoveMaterialPumpMode.Clockwise; }
            set
            {
                if (!value) return;
                // Only true selects Clockwise.
                _mode = MoveMaterialPumpMode.Clockwise;
                NotifyModeChanged();
                NotifyActionChanged();
            }
        }

        /// <summary>
        /// Counterclockwise mode
        /// </summary>
        [DisplayName("Select Counterclockwise mode")]
        public bool CounterclockwiseMode
        {
            get { return _mode == MoveMaterialPumpMode.Counterclockwise; }
            set
            {
                if (!value) return;
                // Only true selects Counterclockwise.
                _mode = MoveMaterialPumpMode.Counterclockwise;
                NotifyModeChanged();
                NotifyActionChanged();
            }
        }

        /// <summary>
        /// LeftHalf mode
        /// </summary>
        [DisplayName("Select LeftHalf mode")]
        public bool LeftHalfMode
        {
            get { return _mode == MoveMaterialPumpMode.LeftHalf; }
            set
            {
                if (!value) return;
                // Only true selects LeftHalf.
                _mode = MoveMaterialPumpMode.LeftHalf;
                NotifyModeChanged();
                NotifyActionChanged();
            }
        }

        /// <summary>
        /// RightHalf mode
        /// </summary>
        [DisplayName("Select RightHalf mode")]
        public bool RightHalfMode
        {
            get { return _mode == MoveMaterialPumpMode.RightHalf; }
            set
            {
                if (!value) return;
                // Only true selects RightHalf.
                _mode = MoveMaterialPumpMode.RightHalf;
                NotifyModeChanged();
                NotifyActionChanged();
            }
        }

        /// <summary>
        /// All five mode options are notified, since changing the mode changes what the others
        /// return.
        /// </summary>
        private void NotifyModeChanged()
        {
            NotifyPropertyChanged("IterativeMode");
            NotifyPropertyChanged("ClockwiseMode");
            NotifyPropertyChanged("CounterclockwiseMode");
            NotifyPropertyChanged("LeftHalfMode");
            NotifyPropertyChanged("RightHalfMode");
        }

        #endregion

        #region Action

        /// <summary>
        /// Reset action
        /// </summary>
        [DisplayName("Select Reset action")]
        public bool ResetAction
        {
            get { return _action == MoveMaterialPumpAction.Reset; }
            set
            {
                if (!value) return;
                // Only true selects Reset; the current mode is left as it is.
                _action = MoveMaterialPumpAction.Reset;
                NotifyActionChanged();
            }
        }

        /// <summary>
        /// Next action
        /// </summary>
        [DisplayName("Select Next action")]
        public bool NextAction
        {
            get { return _action == MoveMaterialPumpAction.Next; }
            set
            {
                if (!value) return;
                // Only true selects Next.
                _action = MoveMaterialPumpAction.Next;
                NotifyActionChanged();
            }
        }

        /// <summary>
        /// Current action
        /// </summary>
        [DisplayName("Select Current action")]
        public bool CurrentAction
        {
            get { return _action == MoveMaterialPumpAction.Current; }
            set
            {
                if (!value) return;
                // Only true selects Current.
                _action = MoveMaterialPumpAction.Current;
                NotifyActionChanged();
            }
        }

        /// <summary>
        /// ExitIterativeMode action
        /// </summary>
        [DisplayName("Select ExitIterativeMode action")]
        public bool ExitIterativeModeAction
        {
            get { return _action == MoveMaterialPumpAction.ExitIterativeMode; }
            set
            {
                if (!value) return;
                // Only true selects ExitIterativeMode.
                _action = MoveMaterialPumpAction.ExitIterativeMode;
                NotifyActionChanged();
            }
        }

        /// <summary>
        /// All four action options are notified together. Each mode setter also calls this method.
        /// </summary>
        private void NotifyActionChanged()
        {
            NotifyPropertyChanged("ResetAction");
            NotifyPropertyChanged("NextAction");
            NotifyPropertyChanged("CurrentAction");
            NotifyPropertyChanged("ExitIterativeModeAction");
        }

        #endregion

        public override bool HasChanges
        {
            get
            {
                // This stays false when Configuration is not an IMoveMaterialPumpConfiguration, in
                // which case the result is just base.HasChanges.
                bool anyChange = false;
                IMoveMaterialPumpConfiguration configuration = Configuration as IMoveMaterialPumpConfiguration;

                if (configuration != null)
                {
                    // The else-if chain stops at the first differing field. For example, with an
                    // equal pump state but a different mode, the result is true and action is
                    // never compared.
                    if (_pumpState != configuration.PumpState) anyChange = true;
                    else if (_mode != configuration.Mode) anyChange = true;
                    else if (_action != configuration.Action) anyChange = true;
                }

                return anyChange || base.HasChanges;
            }
        }

        public override void Cancel()
        {
            // Cancel runs without first checking HasChanges. base.Cancel comes first, then the
            // three fields are restored from Configuration.
            base.Cancel();
        
            IMoveMaterialPumpConfiguration configuration = Configuration as IMoveMaterialPumpConfiguration;

            if (configuration != null)
            {
                _pumpState = configuration.PumpState;
                _mode = configuration.Mode;
                _action = configuration.Action;

                // The fields were written directly, so every option in all three groups is
                // notified here to refresh bound views.
                NotifyPumpStateSelectionChanged();
                NotifyModeChanged();
                NotifyActionChanged();
            }
        }

        public override IOperationConfiguration CreateConfiguration(int id = 1, int nextId = -1)
        {
            // The PumpState getter returns _pumpState, so all three values come straight from the
            // backing fields.
            Configuration = OperationConfigurationFactory.CreateMoveMaterialPumpConfiguration(Alias, id, nextId, PumpState, _mode, _action);
            return Configuration;
        } 
    }
}
