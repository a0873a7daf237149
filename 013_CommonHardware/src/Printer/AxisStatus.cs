/*
 * Holds the live status of one printer motion axis as observable properties, filled either from
 * explicit values or from a JSON token. Update copies each field out of the token's "status"
 * object through the property setters. Each setter raises a change notification only when the
 * stored value differs, so repeated polls with unchanged data stay quiet. The same instance can be
 * refreshed in place by calling Update again.
 */
using Common.Hardware.Interfaces.Printer;
using Jaldetia.Common.Utilities.MVVM;
using Newtonsoft.Json.Linq;
using System;
using System.ComponentModel;

namespace Common.Hardware.Printer
{
    public class AxisStatus : ModelBase, IAxisStatus
    {
        #region Fields

        private string _name;
        private string _units;
        private float _position;
        private float _speed;
        private bool _enabled;
        private bool _moving;
        private bool _homeActive;
        private uint _rotations;
        private int _error;

        #endregion Fields
        #region Constructors

        /// <summary>
        /// Leaves all fields at their defaults: null strings, zeros and false. The setters are
        /// private, so only a later Update call can fill them.
        /// </summary>
        public AxisStatus()
        {
            
        }
        /// <summary>
        /// Assigns through the setters, so each value that differs from its default raises a
        /// notification even here. The assignment order differs from the parameter order, which
        /// does not matter because the properties are independent.
        /// </summary>
        public AxisStatus(string name, string units, bool enabled, float position, bool moving, bool homeActive, int error, float speed, uint rotations)
        {
            Name = name;
            Units = units;
            Position = position;
            Enabled = enabled;
            Moving = moving;
            HomeActive = homeActive;
            Error = error;
            Speed = speed;
            Rotations = rotations;
        }

        /// <summary>
        /// Rejects a null token up front. Any other token is parsed by Update, and exceptions from
        /// Update propagate out of the constructor.
        /// </summary>
        public AxisStatus(JToken axisToken)
        {
            if (axisToken == null)
                throw new ArgumentNullException(nameof(axisToken));

            Update(axisToken);
        }

        #endregion Constructors


        #region Methods

        #region Properties

        [Description("Name of axis")]
        public string Name
        {
            get { return _name; }
            private set
            {
                if (_name == value)
                    return;
                _name = value;
                NotifyPropertyChanged("", nameof(Name));
            }
        }

        [Description("Units for axis")]
        public string Units
        {
            get { return _units; }
            private set
            {
                if (_units == value)
                    return;
                _units = value;
                NotifyPropertyChanged("", nameof(Units));
            }
        }

        [Description("Current position of axis in units")]
        public float Position
        {
            get { return _position; }
            private set
            {
                // The tolerance is float.Epsilon, the smallest positive float, so in effect only
                // identical values are skipped. Any real change, however small, is stored and
                // notified.
                if (Math.Abs(_position - value) < float.Epsilon)
                    return;
                _position = value;
                NotifyPropertyChanged("", nameof(Position));
            }
        }

        [Description("Current speed of axis in RPS")]
        public float Speed
        {
            get { return _speed; }
            private set
            {
                // Same identical-value test as Position.
                if (Math.Abs(_speed - value) < float.Epsilon)
                    return;
                _speed = value;
                NotifyPropertyChanged("", nameof(Speed));
            }
        }

        [Description("Is the axis Enabled?")]
        public bool Enabled
        {
            get { return _enabled; }
            private set
            {
                if (_enabled == value)
                    return;
                _enabled = value;
                NotifyPropertyChanged("", nameof(Enabled));
            }
        }

        [Description("Is the axis moving?")]
        public bool Moving
        {
            get { return _moving; }
            private set
            {
                if (_moving == value)
                    return;
                _moving = value;
                NotifyPropertyChanged("", nameof(Moving));
            }
        }

        [Description("Is the home sensor active?")]
        public bool HomeActive
        {
            get { return _homeActive; }
            private set
            {
                if (_homeActive == value)
                    return;
                _homeActive = value;
                NotifyPropertyChanged("", nameof(HomeActive));
            }
        }

        [Description("Current Rotations counter of the axis")]
        public uint Rotations
        {
            get { return _rotations; }
            private set
            {
                if (_rotations == value)
                    return;
                _rotations = value;
                NotifyPropertyChanged("", nameof(Rotations));
            }
        }

        [Description("Current error code of the axis")]
        public int Error
        {
            get { return _error; }
            private set
            {
                if (_error == value)
                    return;
                _error = value;
                NotifyPropertyChanged("", nameof(Error));
            }
        }

        #endregion Properties
        public void Update(JToken axisToken)
        {
            Name = (string)axisToken["name"];
            // Every read below goes through this nested object. A token without "status" therefore
            // fails at the first indexer access, after Name has already been updated.
            var statusMessage = axisToken["status"];
            // Fields are assigned one by one, each with its own notification. Observers can see a
            // mix of old and new values while Update runs, and a conversion failure partway leaves
            // the earlier fields updated.
            Units = (string)statusMessage["units"];
            Position = (float)statusMessage["position"];
            Speed = (float)statusMessage["speed"];
            Enabled = (bool)statusMessage["enabled"];
            Moving = (bool)statusMessage["moving"];
            HomeActive = (bool)statusMessage["home_active"];
            // Only the rotations counter is guarded. If reading or converting it throws, for
            // instance when the key is absent or the value does not fit a uint, the counter
            // becomes 0 instead of aborting the update.
            try
            {
                Rotations = (uint)statusMessage["rotations"];
            }
            catch
            {
                Rotations = 0;
            }
            // Error is read after the guarded block, so it is still updated when rotations fell
            // back to 0. Unlike rotations, a bad "error" value makes Update throw.
            Error = (int)statusMessage["error"];
        }

        #endregion Methods
    }
}
