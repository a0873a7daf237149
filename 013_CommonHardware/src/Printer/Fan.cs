/*
 * Models one cooling fan as a change-notifying object whose readings come from a JSON token and
 * whose expected rpm band is derived from the duty cycle. The constructor stores the four
 * threshold coefficients before the first Update. Each later Update pushes new readings through
 * private setters, which raise notifications only when a value changes; float values are compared
 * with Equals5DigitPrecision. A duty-cycle change recomputes both rpm limits and also raises
 * notifications for them, since the limits have no setters of their own.
 */
using System;
using System.ComponentModel;

using Newtonsoft.Json.Linq;

using Common.Hardware.Interfaces.Printer;
using Common.Services;
using Common.Utilities;

using Jaldetia.Common.Utilities;
using Jaldetia.Common.Utilities.Helpers;
using Jaldetia.Common.Utilities.MVVM;

namespace Common.Hardware.Printer
{
    public class Fan : ModelBase, IFan
    {
        private int _zone;
        private float _currentTemperature;
        private float _setTemperature;
        private bool _inUse;
        private int _dutyCycle;
        private int _rpm;

        private int _lowerRpmLimit;
        private int _upperRpmLimit;

        /// <summary>
        /// Slope and intercept of the lines that map duty cycle to the lower and upper rpm limits,
        /// fixed at construction.
        /// </summary>
        private float _lowerThresholdSlope;
        private float _lowerThresholdIntercept;
        private float _upperThresholdSlope;
        private float _upperThresholdIntercept;

        public Fan(int id, JToken fanToken, string fanName, float lowerFanThresholdSlope, float lowerFanThresholdIntercept,
            float upperFanThresholdSlope, float upperFanThresholdIntercept)
        {
            // Only the token is null-checked; the name and the coefficients are stored as given.
            if (fanToken == null) throw new ArgumentNullException(nameof(fanToken));

            Id = id;
            FanName = fanName;
            // The coefficients must be assigned before Update, because the DutyCycle setter inside
            // Update already recomputes the limits from them.
            _lowerThresholdSlope = lowerFanThresholdSlope;
            _lowerThresholdIntercept = lowerFanThresholdIntercept;
            _upperThresholdSlope = upperFanThresholdSlope;
            _upperThresholdIntercept = upperFanThresholdIntercept;

            Update(fanToken);
            UpdateRpmLimits();
        }

        public void Update(JToken fanToken)
        {
            // Each explicit cast throws if its key is missing or its value can't be converted. A
            // failure partway leaves the properties assigned before it already updated.
            Zone = (int) fanToken["zone"];
            CurrentTemperature = (float) fanToken["current_temp"];
            SetTemperature = (float) fanToken["set_temp"];
            InUse = (bool) fanToken["in_use"];
            DutyCycle = (int) fanToken["duty"];
            Rpm = (int) fanToken["rpm"];
        }

        public int Id { get; }

        public string FanName { get; }

        public int Zone
        {
            get { return _zone; }
            private set
            {
                if (_zone == value) return;

                _zone = value;
                NotifyPropertyChanged();
            }
        }

        [Description("Current temperature of zone fan belongs to in °C")]
        [Units(Units.Celsius)]
        public float CurrentTemperature
        {
            get { return _currentTemperature; }
            private set
            {
                if (value.Equals5DigitPrecision(_currentTemperature)) return;

                _currentTemperature = value;
                NotifyPropertyChanged();
            }
        }

        [Description("Setpoint of zone that fan belongs to in °C")]
        [Units(Units.Celsius)]
        public float SetTemperature
        {
            get { return _setTemperature; }
            private set
            {
                if (value.Equals5DigitPrecision(_setTemperature)) return;

                _setTemperature = value;
                NotifyPropertyChanged();
            }
        }

        [Description("Is Fan in use?")]
        [Units(Units.NoUnit)]
        public bool InUse
        {
            get { return _inUse; }
            private set
            {
                if (_inUse == value) return;

                _inUse = value;
                NotifyPropertyChanged();
            }
        }

        [Description("Current fan duty cycle (percent)")]
        [Units(Units.Percentage)]
        public int DutyCycle
        {
            get { return _dutyCycle; }
            private set
            {
                if (_dutyCycle == value) return;

                _dutyCycle = value;

                // Limits are recomputed before any notification is raised, so handlers that read
                // LowerRpmLimit or UpperRpmLimit see the band for the new duty.
                UpdateRpmLimits();

                NotifyPropertyChanged();
                NotifyPropertyChanged(nameof(LowerRpmLimit));
                NotifyPropertyChanged(nameof(UpperRpmLimit));
            }
        }

        [Description("Current speed of the fan (rpm)")]
        [Units(Units.Rpm)]
        public int Rpm
        {
            get { return _rpm; }
            private set
            {
                if (_rpm == value) return;

                _rpm = value;
                NotifyPropertyChanged();
            }
        }

        [Description("Lower rpm limit")]
        [Units(Units.Rpm)]
        public int LowerRpmLimit
        {
            get { return _lowerRpmLimit; }
        }

        [Description("Upper rpm limit")]
        [Units(Units.Rpm)]
        public int UpperRpmLimit
        {
            get { return _upperRpmLimit; }
        }

        /// <summary>
        /// Each limit is round(slope * duty + intercept), with midpoints rounded away from zero and
        /// negative results clamped to 0. For example, slope 50, intercept 200 and duty 30 give
        /// 1700. Slope 2.5, intercept 0 and duty 3 give 7.5, which rounds to 8. Slope 10, intercept
        /// -500 and duty 20 give -300, which becomes 0.
        /// </summary>
        private void UpdateRpmLimits()
        {
            // A duty of 0 forces both limits to 0, even where a nonzero intercept would otherwise
            // give a band at duty 0.
            if (_dutyCycle == 0)
            {
                _lowerRpmLimit = 0;
                _upperRpmLimit = 0;
            }
            else
            {
                var value = (int)Math.Round((_lowerThresholdSlope * _dutyCycle) + _lowerThresholdIntercept, MidpointRounding.AwayFromZero);
                _lowerRpmLimit = value < 0 ? 0 : value;

                value = (int)Math.Round((_upperThresholdSlope * _dutyCycle) + _upperThresholdIntercept, MidpointRounding.AwayFromZero);
                _upperRpmLimit = value < 0 ? 0 : value;
            }
        }
    }
}
