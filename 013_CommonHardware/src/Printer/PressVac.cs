/*
 * Holds the latest pressure/vacuum readings taken from a JSON status token and notifies listeners
 * when a reading changes. The token constructor and Update copy each JSON field into a property,
 * converting the milli-unit fields to whole units. Each property setter ignores a value equal to
 * the current one, so only real changes raise a notification. Clients can be registered and
 * removed through a set that ignores duplicates.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Common.Hardware.Interfaces.Printer;
using Common.Utilities;
using Newtonsoft.Json.Linq;
using Jaldetia.Common.Utilities.Helpers;
using Jaldetia.Common.Utilities.Interfaces;
using Jaldetia.Common.Utilities.MVVM;

namespace Common.Hardware.Printer
{
    public class PressVac : ModelBase, IPressVac
    {
        #region private fields.

        private bool _enabled;
        /// <summary>
        /// Backs CurrentLevel, stored in inches of water after Update divides the thousandths value
        /// by 1000.
        /// </summary>
        private float _currentInH2O;
        private float _pressurePsi;
        private float _setLevel;
        private uint _valveStatus;
        private float _pumpRps;
        private int _blockFloodSensorReading;

        #endregion private fields.


        /// <summary>
        /// Creates an object with default readings and an empty client set; the token constructor
        /// chains here so the set exists before Update runs.
        /// </summary>
        public PressVac()
        {
            _pressVacClients = new HashSet<IPrinterComponentClient>();
        }

        /// <summary>
        /// Rejects a null token and then fills every property from it through Update.
        /// </summary>
        public PressVac(JToken pressVacToken) : this()
        {
            if (pressVacToken == null)
                throw new ArgumentNullException("pressVacToken");
            Update(pressVacToken);
        }

        /// <summary>
        /// Adding a client that is already registered leaves the set unchanged, because it is a
        /// HashSet.
        /// </summary>
        public void RegisterToPressVacClients(IPrinterComponentClient client)
        {
            _pressVacClients.Add(client);
        }

        /// <summary>
        /// Removing a client that was never added does nothing.
        /// </summary>
        public void RemoveFromPressVacClients(IPrinterComponentClient client)
        {
            _pressVacClients.Remove(client);
        }

        /// <summary>
        /// The token must contain each of the first six keys with convertible values, otherwise the
        /// explicit JToken cast throws; only block_flood_reading has a fallback.
        /// </summary>
        public void Update(JToken pressVacToken)
        {
            Enabled                  = (bool)pressVacToken["enabled"];
            // The raw fields are thousandths, so a value of 2500 becomes 2.5 inches of water here,
            // and 1500 millipsi becomes 1.5 psi on the next line.
            CurrentLevel             = (float)pressVacToken["current_vacuum_thou_inh20"] / 1000f;
            CurrentPressurePsi       = (float)pressVacToken["current_pressure_millipsi"] / 1000f;
            SetLevel                 = (float)pressVacToken["set_level"] / 1000f;
            ValveStatus              = (uint)pressVacToken["valve_status"];
            PumpRps                  = (float)pressVacToken["pump_speed_rps"];
            
            try
            {
                // This field is read separately so that a missing or unconvertible value does not
                // abort the update of the other readings.
                BlockFloodSensorReading  = (int)pressVacToken["block_flood_reading"];
            }
            catch (Exception)
            {
                // Int32.MaxValue stands in for a reading that could not be read, and it raises a
                // change notification like any other value.
                BlockFloodSensorReading  = Int32.MaxValue;
            }
        }

        #region properties/fields.

        [Description("Enable/Disable")]
        
        public bool Enabled
        {
            get
            {
                return _enabled;
            }
            set
            {
                // Returns early when the value is unchanged, so listeners are notified only on a
                // real change.
                if (_enabled == value)
                    return;
                _enabled = value;
                NotifyPropertyChanged("", nameof(Enabled));
            }
        }

        [Description("Current level")]
        [Units(Common.Services.Units.in_H20)]

        public float CurrentLevel
        {
            get
            {
                return _currentInH2O;
            }
            set
            {
                // When NumericExtensions.Equals5DigitPrecision reports the two floats as equal,
                // the value is not stored and no notification is raised; the other float
                // properties follow the same rule.
                if (NumericExtensions.Equals5DigitPrecision(value, _currentInH2O))
                    return;
                _currentInH2O = value;
                NotifyPropertyChanged("", nameof(CurrentLevel));
            }
        }

        [Description("Current Pressure")]
        [Units(Common.Services.Units.psi)]

        public float CurrentPressurePsi
        {
            get
            {
                return _pressurePsi;
            }
            set
            {
                if (NumericExtensions.Equals5DigitPrecision(value, _pressurePsi))
                    return;
                _pressurePsi = value;
                NotifyPropertyChanged("", nameof(CurrentPressurePsi));
            }
        }

        [Description("Setpoint level")]
        [Units(Common.Services.Units.None)]
        
        public float SetLevel
        {
            get
            {
                return _setLevel;
            }
            set
            {
                if (NumericExtensions.Equals5DigitPrecision(value, _setLevel))
                    return;
                _setLevel = value;
                NotifyPropertyChanged("", nameof(SetLevel));
            }
        }

        [Description("Valve Status")]
        [Units(Common.Services.Units.None)]
        
        public uint ValveStatus
        {
            get
            {
                return _valveStatus;
            }
            set
            {
                if (_valveStatus == value)
                    return;
                _valveStatus = value;
                NotifyPropertyChanged("", nameof(ValveStatus));
            }
        }

        [Description("PressVac Pump Speed")]
        [Units(Common.Services.Units.PumpRps)]
        
        public float PumpRps
        {
            get
            {
                return _pumpRps;
            }
            set
            {
                if (NumericExtensions.Equals5DigitPrecision(value, _pumpRps))
                    return;
                _pumpRps = value;
                NotifyPropertyChanged("", nameof(PumpRps));
            }
        }

        [Description("Block Flood Sensor Reading")]
        [Units(Common.Services.Units.BlockFloodSensorReading)]
        
        public int BlockFloodSensorReading
        {
            get
            {
                return _blockFloodSensorReading;
            }
            set
            {
                // Plain integer equality is used here, so the Int32.MaxValue fallback notifies
                // only when the previous reading was different.
                if (value == _blockFloodSensorReading)
                    return;
                _blockFloodSensorReading = value;
                NotifyPropertyChanged("", nameof(BlockFloodSensorReading));
            }
        }

        /// <summary>
        /// Registered clients; the HashSet makes repeated registrations of the same client collapse
        /// into one entry.
        /// </summary>
        private readonly HashSet<IPrinterComponentClient> _pressVacClients;

        #endregion properties/fields.
    }
}
