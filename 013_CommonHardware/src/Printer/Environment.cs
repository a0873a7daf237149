/*
 * Holds one temperature zone, identified by a fixed Id, with its current temperature, its target
 * and whether it has reached the target. Update copies the three values from a JSON token through
 * setters that notify only on change, so the object can be refreshed in place on each poll.
 */
using Common.Hardware.Interfaces.Printer;
using Common.Utilities;
using Jaldetia.Common.Utilities.MVVM;
using Newtonsoft.Json.Linq;
using System;
using System.ComponentModel;
using Common.Services;
using Jaldetia.Common.Utilities.Helpers;

namespace Common.Hardware.Printer
{
    /// <summary>
    /// Inside this namespace the name Environment refers to this class, so code here that needs
    /// System.Environment must qualify it.
    /// </summary>
    public class Environment : ModelBase, IEnvironment
    {
        #region Fields

        private float _currentTemperature;
        private float _setTemperature;
        private bool _atTemperature;

        #endregion Fields
        #region Constructors

        public Environment(int id, JToken environmentToken)
        {
            if (environmentToken == null)
                throw new ArgumentNullException(nameof(environmentToken));
            Id = id;
            Update(environmentToken);
        }

        #endregion Constructors


        #region Methods

        #region Properties

        public int Id { get; }

        [Description("Current temperature of zone in °C")]
        [Units(Units.TemperatureC)]
        public float CurrentTemperature
        {
            get { return _currentTemperature; }
            private set
            {
                // Compares through Equals5DigitPrecision rather than ==. Values it treats as equal
                // keep the old reading and raise nothing.
                if (value.Equals5DigitPrecision(_currentTemperature))
                    return;

                _currentTemperature = value;
                NotifyPropertyChanged("", nameof(CurrentTemperature));
            }
        }

        [Description("Zone setpoint in °C")]
        [Units(Units.TemperatureC)]
        public float SetTemperature
        {
            get { return _setTemperature; }
            private set
            {
                if (value.Equals5DigitPrecision(_setTemperature))
                    return;

                _setTemperature = value;
                NotifyPropertyChanged("", nameof(SetTemperature));
            }
        }

        [Description("Is zone at temperature")]
        public bool AtTemperature
        {
            get { return _atTemperature; }
            private set
            {
                if (value == _atTemperature)
                    return;

                _atTemperature = value;
                NotifyPropertyChanged("", nameof(AtTemperature));
            }
        }

        #endregion Properties
        public void Update(JToken environmentToken)
        {
            // All three keys are required, and a missing or unconvertible value throws. Fields
            // assigned before the failure keep their new values.
            CurrentTemperature = (float)environmentToken["current_temp"];
            SetTemperature = (float)environmentToken["set_temp"];
            AtTemperature = (bool)environmentToken["at_temp"];
        }

        #endregion Methods
    }
}
