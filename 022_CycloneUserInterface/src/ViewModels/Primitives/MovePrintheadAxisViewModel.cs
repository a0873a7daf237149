/*
 * Edits a MovePrintheadAxis primitive with the same four values as the other axis view models:
 * timeout, position, speed and PositionFromParameter. Values come from the passed or factory
 * configuration at construction. CreateConfiguration turns them into a new stored Configuration,
 * and HasChanges and Cancel compare against or restore from that stored copy. Unlike the platter
 * and service station view models, this class declares no interfaces beyond its base class.
 */
using Common.Business.Interfaces.Configuration.Operation;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Interfaces.Factories;
using Common.Business.Operations;
using Cyclone.UserInterface.Interfaces;
using Cyclone.UserInterface.ViewModels.Navigation;
using Jaldetia.Common.Utilities.Helpers;
using System;
using System.ComponentModel;
using System.Threading;

namespace Cyclone.UserInterface.ViewModels.Primitives
{
    public class MovePrintheadAxisViewModel : PrimitiveViewModel
    {

        private TimeSpan _timeout;
        private float _position;
        private int _speed;
        private bool _positionFromParameter;

        public MovePrintheadAxisViewModel(CancellationTokenSource tokenSource, IOperationConfigurationFactory operationConfigurationFactory, IOperationConfiguration opConfiguration = null, IDragCanvas dragCanvas = null)
             : base(OperationPrimitive.MovePrintheadAxis, tokenSource, operationConfigurationFactory, opConfiguration, dragCanvas)
        {
            // Falls back to the factory's MovePrintheadAxis configuration when opConfiguration is
            // null; a result that is not an IAxisMoveConfiguration leaves the fields at zero and
            // false.
            if ((opConfiguration == null ? operationConfigurationFactory.GetConfiguration(OperationPrimitive.MovePrintheadAxis) as Common.Business.Interfaces.Configuration.Primitives.IAxisMoveConfiguration : opConfiguration as Common.Business.Interfaces.Configuration.Primitives.IAxisMoveConfiguration) is Common.Business.Interfaces.Configuration.Primitives.IAxisMoveConfiguration configuration)
            {
                Timeout = configuration.Timeout;
                Position = configuration.Position;
                Speed = configuration.Speed;
                PositionFromParameter = configuration.PositionFromParameter;
            }

            // Name is assigned whether or not a configuration was loaded.
            Name = "Wipe Out";
        }

        [DisplayName("Timeout")]
        public TimeSpan Timeout
        {
            get { return _timeout; }
            set
            {
                if (value == _timeout) return;
                _timeout = value; NotifyPropertyChanged("", "Timeout");
            }
        }

        [DisplayName("Position")]
        public float Position
        {
            get { return _position; }
            set
            {
                // The Equals7DigitPrecision check makes nearly equal floats count as unchanged, so
                // no notification is raised for them.
                if (value == _position || value.Equals7DigitPrecision(_position)) return;
                _position = value; NotifyPropertyChanged("", "Position");
            }
        }

        [DisplayName("Speed")]
        public int Speed
        {
            get { return _speed; }
            set
            {
                if (value == _speed) return;
                _speed = value; NotifyPropertyChanged("", "Speed");
            }
        }

        [DisplayName("PositionFromParameter")]
        public bool PositionFromParameter
        {
            get { return _positionFromParameter; }
            set
            {
                if (value == _positionFromParameter) return;
                _positionFromParameter = value; NotifyPropertyChanged("", "PositionFromParameter");
            }
        }
        public override IOperationConfiguration CreateConfiguration(int id = 1, int nextId = -1)
        {
            // The current field values become a new Configuration, which later HasChanges calls
            // compare against. The id defaults to 1 and nextId to -1.
            Configuration = OperationConfigurationFactory.CreateMoveAxisConfiguration(OperationPrimitive.MovePrintheadAxis, Alias, id, nextId, _timeout, _position, _speed, _positionFromParameter);
            return Configuration;
        }

        public override bool HasChanges
        {
            get
            {
                // A null or differently typed Configuration makes config null, and each comparison
                // with a null nullable value is true, so HasChanges then returns true.
                var config = Configuration as Common.Business.Interfaces.Configuration.Primitives.IAxisMoveConfiguration;

                // Position is compared exactly here, not with the setter's tolerance check.
                return base.HasChanges ||
                         _timeout != config?.Timeout ||
                         _position != config?.Position ||
                         _speed != config?.Speed ||
                         _positionFromParameter != config?.PositionFromParameter;
            }
        }

        /// <summary>
        /// Only reverts when there are changes; the fields are set directly, followed by property
        /// notifications.
        /// </summary>
        public override void Cancel()
        {
            if (HasChanges)
            {
                base.Cancel();

                if (Configuration is IAxisMoveConfiguration config)
                {
                    // Each field is restored and notified in turn, so a handler for an earlier
                    // property sees the later ones still holding their edited values.
                    _timeout = config.Timeout; NotifyPropertyChanged("", "Timeout");
                    _position = config.Position; NotifyPropertyChanged("", "Position");
                    _speed = config.Speed; NotifyPropertyChanged("", "Speed");
                    _positionFromParameter = config.PositionFromParameter; NotifyPropertyChanged("", "PositionFromParameter");
                }
            }
        }
    }
}
