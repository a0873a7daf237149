/*
 * Holds the main UV lamp state reported by firmware and raises a property change only for values
 * that actually differ. Update reads the enabled, intensity, ready and two millisecond time fields
 * from a JSON token. It sets Enabled before Intensity so the intensity setter sees the current
 * enabled flag. The intensity setter also tracks, under a private lock, the last nonzero intensity
 * seen while the lamp was enabled.
 */
using Common.Hardware;
using Common.Hardware.Interfaces.Printer;
using Common.Services;
using Common.Utilities;
using Newtonsoft.Json.Linq;
using Jaldetia.Common.Utilities.Interfaces;
using Jaldetia.Common.Utilities.MVVM;
using System;
using System.ComponentModel;

namespace Common.Hardware.Printer
{
    /// <summary>
    /// Represents the status of main Uv lamp
    /// </summary>
    public class MainUvLampStatus : ModelBase, IUpdatable<JToken>, IMainUvStatus
    {
        private bool _enabled;
        private int _intensity;
        private bool _ready;
        private int _lastIntensity;         //The intensity of the last run
        private TimeSpan _uvWorkTime;
        private TimeSpan _uvDose;
        /// <summary>
        /// Guards _lastIntensity; it is readonly, so both constructors must create it.
        /// </summary>
        private readonly object _timeCalcLock;

        public MainUvLampStatus(TimeSpan totalUvOnTime, TimeSpan totalUvEquivalentOnTime)
        {
            // Times start at zero, and intensity and flags keep their defaults until Update is
            // called.
            _uvWorkTime = new TimeSpan();
            _uvDose = new TimeSpan();
            _timeCalcLock = new object();
            _lastIntensity = 0;
        }

        public MainUvLampStatus(JToken mainUvLampToken, TimeSpan totalUvOnTime, TimeSpan totalUvEquivalentOnTime)
        {
            if (mainUvLampToken == null) throw new ArgumentNullException(nameof(mainUvLampToken));
            // Created before Update because the Intensity setter locks on it, and locking on null
            // would throw.
            _timeCalcLock = new object();
            _lastIntensity = 0;
            Update(mainUvLampToken);
        }


        /// <summary>
        /// Updates the lamp status
        /// </summary>
        /// <param name="mainUvLampToken">
        /// "main_uv":
        /// {
        ///     "enabled": false,
        ///     "intensity_percent": 0,
        ///     "ready": false,
        ///     "uv_work_time": 3600000,
        ///     "uv_dose": 3600000
        /// },
        /// </param>
        public void Update(JToken mainUvLampToken)
        {
            // A missing key or wrong type makes the cast throw, and properties already set keep
            // their new values.
            Enabled = (bool)mainUvLampToken["enabled"];
            // Set after Enabled on purpose: the Intensity setter reads Enabled to decide whether
            // to remember this value.
            Intensity = (int)mainUvLampToken["intensity_percent"];
            Ready = (bool)mainUvLampToken["ready"];

            // Firmware times are in milliseconds, for example 3600000 becomes one hour. They are
            // read as long values.
            UvWorkTime = TimeSpan.FromMilliseconds((long)mainUvLampToken["uv_work_time"]);
            UvDose = TimeSpan.FromMilliseconds((long)mainUvLampToken["uv_dose"]);
        }

        [Description("Enabled (true/false)")]
        [Units(Units.NotAssigned)]
        public bool Enabled
        {
            get
            {
                return _enabled;
            }
            private set
            {
                if (_enabled == value) return;
                _enabled = value;
                NotifyPropertyChanged();
            }
        }

        [Description("Lamp Intensity in percent")]
        [Units(Units.Percent)]
        public int Intensity
        {
            get
            {
                return _intensity;
            }
            private set
            {
                // An unchanged value returns before the lock, so _lastIntensity is only touched on
                // a real change.
                if (_intensity == value) return;
                lock (_timeCalcLock)
                {
                    // A nonzero value is remembered only while enabled, zero clears it, and a
                    // nonzero value while disabled keeps the old one. For example, enabled with 80
                    // stores 80, then disabled with 50 keeps 80, then 0 stores 0.
                    if (value != 0 && Enabled)
                    {
                        _lastIntensity = value;
                    }
                    else if (value == 0)
                    {
                        _lastIntensity = 0;
                    }
                }
                _intensity = value;
                NotifyPropertyChanged();
            }
        }

        [Description("Ready (true/false)")]
        [Units(Units.NotAssigned)]
        public bool Ready
        {
            get
            {
                return _ready;
            }
            private set
            {
                if (_ready == value) return;
                _ready = value;
                NotifyPropertyChanged();
            }
        }

        public TimeSpan UvWorkTime
        {
            get
            {
                return _uvWorkTime;
            }
            private set
            {
                if (_uvWorkTime == value) return;
                _uvWorkTime = value;
                NotifyPropertyChanged();
            }
        }

        public TimeSpan UvDose
        {
            get
            {
                return _uvDose;
            }
            private set
            {
                if (_uvDose == value) return;
                _uvDose = value;
                NotifyPropertyChanged();
            }
        }
    }
}
