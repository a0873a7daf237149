/*
 * Edits a MoveServiceStationAxis primitive: its timeout, position, speed and
 * PositionFromParameter. The constructor loads them from the passed or factory configuration.
 * CreateConfiguration builds a new stored Configuration from them, and HasChanges and Cancel
 * compare against or copy back from that stored copy. Setters skip equal values, and the Position
 * setter also skips values that Equals7DigitPrecision treats as equal.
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
    public class MoveServiceStationAxisViewModel : PrimitiveViewModel, IMoveAxisPrimitive, Common.Business.Interfaces.Operations.IAsyncPrimitive
    {

        private TimeSpan _timeout;
        private float _position;
        private int _speed;
        private bool _positionFromParameter;

        public MoveServiceStationAxisViewModel(CancellationTokenSource tokenSource, IOperationConfigurationFactory operationConfigurationFactory, IOperationConfiguration opConfiguration = null, IDragCanvas dragCanvas = null)
             : base(OperationPrimitive.MoveServiceStationAxis, tokenSource, operationConfigurationFactory, opConfiguration, dragCanvas)
        {
            // opConfiguration wins when given; otherwise the factory's MoveServiceStationAxis
            // configuration is used. If neither is an IAxisMoveConfiguration, the fields stay at
            // zero and false.
            if ((opConfiguration == null ? operationConfigurationFactory.GetConfiguration(OperationPrimitive.MoveServiceStationAxis) as Common.Business.Interfaces.Configuration.Primitives.IAxisMoveConfiguration : opConfiguration as Common.Business.Interfaces.Configuration.Primitives.IAxisMoveConfiguration) is Common.Business.Interfaces.Configuration.Primitives.IAxisMoveConfiguration configuration)
            {
                // Going through the setters raises a notification for each loaded value that
                // differs from the field's default.
                Timeout = configuration.Timeout;
                Position = configuration.Position;
                Speed = configuration.Speed;
                PositionFromParameter = configuration.PositionFromParameter;
            }

            // Name is assigned whether or not a configuration was loaded.
            Name = "Wipe In";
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
                // Exact equality is checked first, so the helper only runs when the two floats
                // differ.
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
            // Passes MoveServiceStationAxis so the shared CreateMoveAxisConfiguration builds this
            // primitive's kind. The result becomes Configuration, so HasChanges afterwards
            // compares with these values.
            Configuration = OperationConfigurationFactory.CreateMoveAxisConfiguration(OperationPrimitive.MoveServiceStationAxis, Alias, id, nextId, _timeout, _position, _speed, _positionFromParameter);
            return Configuration;
        }

        public override bool HasChanges
        {
            get
            {
                // If Configuration is not an IAxisMoveConfiguration, config is null, every lifted
                // comparison is true, and HasChanges returns true.
                var config = Configuration as Common.Business.Interfaces.Configuration.Primitives.IAxisMoveConfiguration;

                // Position is compared with exact float inequality here, not with the setter's
                // tolerance.
                return base.HasChanges ||
                         _timeout != config?.Timeout ||
                         _position != config?.Position ||
                         _speed != config?.Speed ||
                         _positionFromParameter != config?.PositionFromParameter;
            }
        }

        /// <summary>
        /// Skips reverting when nothing changed; restored fields bypass the setters and raise
        /// a notification for each restored property.
        /// </summary>
        public override void Cancel()
        {
            if (HasChanges)
            {
                base.Cancel();

                // All four fields are assigned before any notification, so every handler sees the
                // fully restored set of values. A notification is raised for each property, even
                // one whose value did not differ.
                if (Configuration is IAxisMoveConfiguration config)
                {
                    _timeout = config.Timeout;
                    _position = config.Position;
                    _speed = config.Speed;
                    _positionFromParameter = config.PositionFromParameter;
                    NotifyPropertyChanged("", "Timeout");
                    NotifyPropertyChanged("", "Position");
                    NotifyPropertyChanged("", "Speed");
                    NotifyPropertyChanged("", "PositionFromParameter");
                }
            }
        }
    }
}
