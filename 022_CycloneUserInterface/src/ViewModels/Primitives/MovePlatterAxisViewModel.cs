/*
 * Edits a MovePlatterAxis primitive: its timeout, target position, speed, and whether the position
 * comes from a parameter. The constructor loads these from a given or factory configuration.
 * CreateConfiguration turns the current fields into a new stored Configuration, and HasChanges and
 * Cancel compare against or restore from that stored copy. Position uses a tolerant equality check
 * in its setter, while HasChanges compares it exactly. The class has no access modifier, so it is
 * internal to its assembly.
 */
using Common.Business.Interfaces.Configuration.Operation;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Interfaces.Factories;
using Common.Business.Interfaces.Operations;
using Common.Business.Operations;
using Cyclone.UserInterface.Interfaces;
using Cyclone.UserInterface.ViewModels.Navigation;
using Jaldetia.Common.Utilities.Helpers;
using System;
using System.ComponentModel;
using System.Threading;
using System.Windows;

namespace Cyclone.UserInterface.ViewModels.Primitives
{
    class MovePlatterAxisViewModel: PrimitiveViewModel, IMoveAxisPrimitive, Common.Business.Interfaces.Operations.IAsyncPrimitive
    {
        private TimeSpan _timeout;
        private float _position;
        private int _speed;
        private bool _positionFromParameter;

        public MovePlatterAxisViewModel(CancellationTokenSource tokenSource, IOperationConfigurationFactory operationConfigurationFactory, IOperationConfiguration opConfiguration = null, IDragCanvas dragCanvas = null)
             : base(OperationPrimitive.MovePlatterAxis, tokenSource, operationConfigurationFactory, opConfiguration, dragCanvas)
        {
            // With no opConfiguration, the factory's configuration for MovePlatterAxis is used. If
            // neither source is an IAxisMoveConfiguration, all four fields keep their defaults
            // (zero and false), but Name is still set below.
            if ((opConfiguration == null ? operationConfigurationFactory.GetConfiguration(OperationPrimitive.MovePlatterAxis) as Common.Business.Interfaces.Configuration.Primitives.IAxisMoveConfiguration : opConfiguration as Common.Business.Interfaces.Configuration.Primitives.IAxisMoveConfiguration) is Common.Business.Interfaces.Configuration.Primitives.IAxisMoveConfiguration configuration)
            {
                Timeout = configuration.Timeout;
                Position = configuration.Position;
                Speed = configuration.Speed;
                PositionFromParameter = configuration.PositionFromParameter;
            }

            Name = "Move Platter Axis";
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
                // Also returns when Equals7DigitPrecision reports the two floats equal, so a
                // nearly identical value neither replaces the field nor raises a notification.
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
            // The primitive kind is passed explicitly because CreateMoveAxisConfiguration is
            // shared with the printhead and service station view models; the new object replaces
            // Configuration, so later HasChanges calls compare against it.
            Configuration = OperationConfigurationFactory.CreateMoveAxisConfiguration(OperationPrimitive.MovePlatterAxis, Alias, id, nextId, _timeout, _position, _speed, _positionFromParameter);
            return Configuration;
        }

        public override bool HasChanges
        {
            get
            {
                // If Configuration is null or not an IAxisMoveConfiguration, config is null and
                // each lifted comparison against null is true, so HasChanges returns true.
                var config = Configuration as Common.Business.Interfaces.Configuration.Primitives.IAxisMoveConfiguration;

                return base.HasChanges ||
                         _timeout != config?.Timeout ||
                         _position != config?.Position ||
                         _speed != config?.Speed ||
                         _positionFromParameter != config?.PositionFromParameter;
            }
        }

        /// <summary>
        /// Reverting only happens when there are changes; the fields are written directly and
        /// bindings are notified for each of them here.
        /// </summary>
        public override void Cancel()
        {
            if (HasChanges)
            {
                base.Cancel();

                // Each field is assigned and then notified in turn, so a handler for Timeout runs
                // while Position, Speed and PositionFromParameter still hold the edited values.
                if (Configuration is IAxisMoveConfiguration config)
                {
                    _timeout = config.Timeout; NotifyPropertyChanged("", "Timeout");
                    _position = config.Position; NotifyPropertyChanged("", "Position");
                    _speed = config.Speed; NotifyPropertyChanged("", "Speed");
                    _positionFromParameter = config.PositionFromParameter; NotifyPropertyChanged("", "PositionFromParameter");
                }
            }
        }
    }
}
