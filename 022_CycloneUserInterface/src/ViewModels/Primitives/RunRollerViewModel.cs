/*
 * Edits the settings of a RunRoller operation primitive: a timeout, an Rps value, a run time and
 * one of three roller actions held in a single enum field. The constructor loads these values from
 * the supplied configuration, or from the factory's configuration for RunRoller when none is
 * passed. CreateConfiguration turns the current values into a new configuration and stores it as
 * Configuration. HasChanges compares the fields against that stored configuration, and Cancel
 * copies its values back. The On, Off and Variable flags act as a radio group over the enum, and
 * OnOrVariable is derived from it.
 */
using System;

using Common.Business;
using Common.Business.Interfaces.Factories;
using Common.Business.Interfaces.Configuration.Operation;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Interfaces.Operations;
using Common.Services.Messages;
using Cyclone.UserInterface.Interfaces;

using System.Threading;

using Common.Business.Operations;
using Jaldetia.Common.Utilities.Helpers;
using System.ComponentModel;


namespace Cyclone.UserInterface.ViewModels.Primitives
{
    public class RunRollerViewModel : PrimitiveViewModel, IRoller
    {
        private TimeSpan _timeout;
        private float _rps;
        private TimeSpan _runTime;

        private RollerAction _rollerAction;

        public RunRollerViewModel(CancellationTokenSource tokenSource, IOperationConfigurationFactory operationConfigurationFactory, IOperationConfiguration opConfiguration = null, IDragCanvas dragCanvas = null) : 
            base(OperationPrimitive.RunRoller, tokenSource, operationConfigurationFactory, opConfiguration, dragCanvas)
        {
            // The as cast yields null when the configuration is not a roller configuration, and
            // then every field keeps its default value.
            var config = opConfiguration == null ? operationConfigurationFactory.GetConfiguration(OperationPrimitive.RunRoller) as IRollerConfiguration : opConfiguration as IRollerConfiguration;

            if(config != null)
            {
                // These go through the setters, so a notification is raised only for a value that
                // differs from the field's default.
                Timeout = config.Timeout;
                Rps = config.Rps;
                RunTime = config.RunTime;
                SetRollerAction(config);
            }
        }

        [DisplayName("Timeout")]
        public TimeSpan Timeout
        {
            get { return _timeout; }
            set
            { 
                if(value != _timeout)
                {
                    _timeout = value;
                    NotifyPropertyChanged(string.Empty, "Timeout");                
                }
            }
        }

        [DisplayName("RPS")]
        public float Rps
        {
            get { return _rps; }
            set
            {
                if (!value.Equals7DigitPrecision(_rps))
                {
                    _rps = value;
                    NotifyPropertyChanged(string.Empty, "Rps");
                }
            }
        }

        [DisplayName("Run Time")]
        public TimeSpan RunTime
        {
            get { return _runTime; }
            set
            {
                if (value != _runTime)
                {
                    _runTime = value;
                    NotifyPropertyChanged(string.Empty, "RunTime");                
                }
            }
        }

        public bool On
        {
            get { return _rollerAction == RollerAction.On; }
            // Assigning true selects On; false, as written by an unchecked radio, is ignored. The
            // other two flags change too, so all dependent properties are notified.
            set
            {
                if (!value) return;
                _rollerAction = RollerAction.On;
                NotifyPropertyChanged(string.Empty, "On");
                NotifyPropertyChanged("Off", "On");
                NotifyPropertyChanged("Variable", "On");
                NotifyPropertyChanged("OnOrVariable", "On");
            }
        }

        public bool Off
        {
            get { return _rollerAction == RollerAction.Off; }
            // Assigning true selects Off; false is ignored. Siblings are renotified because they
            // share one backing field.
            set
            {
                if (!value) return;
                _rollerAction = RollerAction.Off;
                NotifyPropertyChanged(string.Empty, "Off");
                NotifyPropertyChanged("On", "Off");
                NotifyPropertyChanged("Variable", "Off");
                NotifyPropertyChanged("OnOrVariable", "Off");
            }
        }

        public bool Variable
        {
            get { return _rollerAction == RollerAction.Variable; }
            // Assigning true selects Variable; false is ignored. On, Off and OnOrVariable are
            // renotified for the same reason.
            set
            {
                if (!value) return;
                _rollerAction = RollerAction.Variable;
                NotifyPropertyChanged(string.Empty, "Variable");
                NotifyPropertyChanged("On", "Variable");
                NotifyPropertyChanged("Off", "Variable");
                NotifyPropertyChanged("OnOrVariable", "Variable");
            }
        }

        /// <summary>
        /// This property is read-only and has no backing field. It is renotified from the three
        /// setters above because it changes with them. It is true for On and Variable and false for
        /// Off.
        /// </summary>
        public bool OnOrVariable
        {
            get
            {
                return _rollerAction == RollerAction.On || _rollerAction == RollerAction.Variable;
            }
        }

        public override IOperationConfiguration CreateConfiguration(int id = 1, int nextId = -1)
        {
            // The action is passed as two flags: On is (true, false), Variable is (false, true)
            // and Off is (false, false). SetRollerAction reads them back in the same shape.
            Configuration = OperationConfigurationFactory.CreateRunRollerConfiguration(Alias, id, nextId, _timeout, Rps, RunTime, _rollerAction == RollerAction.On, _rollerAction == RollerAction.Variable);
            return Configuration;
        }

        public override bool HasChanges
        {
            get
            {
                var configuration = Configuration as IRollerConfiguration;

                var essentialChanges = false;
                var rollerChanges = false;
                if(configuration != null)
                {
                    // The float.Epsilon tolerance treats almost any nonzero difference as a
                    // change, so 1.0 against 1.0000001 counts as changed.
                    essentialChanges = _timeout != configuration.Timeout || Math.Abs(_rps - configuration.Rps) > float.Epsilon || _runTime != configuration.RunTime;

                    // Each action is checked only against the flag it maps to. For example, Off
                    // against a stored On=true is a change. On against stored On=true and
                    // Variable=true is not a change, because that branch reads only On.
                    if (_rollerAction == RollerAction.Off && (configuration.On || configuration.Variable))
                    {
                        rollerChanges = true;
                    }
                    else if (_rollerAction == RollerAction.On && !configuration.On)
                    {
                        rollerChanges = true;
                    }
                    else if (_rollerAction == RollerAction.Variable && !configuration.Variable)
                    {
                        rollerChanges = true;
                    }
                }

                // A change counts if it is in the base state, in the three values or in the
                // action.
                return base.HasChanges || essentialChanges || rollerChanges;
            }
        }

        public override void Cancel()
        {
            // When nothing differs, neither base.Cancel nor any restore or notification runs.
            if (HasChanges)
            {
                base.Cancel();
                var config = Configuration as IRollerConfiguration;
                if (config != null)
                {
                    // Backing fields are written directly, and change notifications are then
                    // raised for the restored values.
                    _timeout = config.Timeout;
                    _rps = config.Rps;
                    _runTime = config.RunTime;
                    SetRollerAction(config);
                    NotifyPropertyChanged(string.Empty, "Timeout");
                    NotifyPropertyChanged(string.Empty, "Rps");
                    NotifyPropertyChanged(string.Empty, "RunTime");
                    NotifyPropertyChanged(string.Empty, "On");
                    NotifyPropertyChanged(string.Empty, "Off");
                    NotifyPropertyChanged(string.Empty, "Variable");
                    NotifyPropertyChanged(string.Empty, "OnOrVariable");
                }
            }
        }

        /// <summary>
        /// On wins when both flags are set. When neither flag is set, the action is Off.
        /// </summary>
        private void SetRollerAction(IRollerConfiguration configuration)
        {
            if (configuration.On) _rollerAction = RollerAction.On;
            else if (configuration.Variable) _rollerAction = RollerAction.Variable;
            else _rollerAction = RollerAction.Off;
        }
    }
}
