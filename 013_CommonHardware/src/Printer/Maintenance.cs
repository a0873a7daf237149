/*
 * Keeps the printer's maintenance state (service station, waste container, wet waste and pump
 * status) as bindable properties that notify only when a value changes. Update copies fields from
 * a firmware JSON token. The service station and container presence keys are required, while the
 * wet waste and pump status keys fall back to false or 0. A missing pump speed array empties the
 * list. Pump speeds live in one list that is filled on first use and then overwritten in place, so
 * bindings to PumpSpeeds keep the same list object.
 */
using Common.Hardware.Interfaces.Factories;
using Common.Hardware.Interfaces.Printer;
using Common.Services;
using Common.Utilities;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Jaldetia.Common.Utilities.Logging;
using Jaldetia.Common.Utilities.MVVM;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Common.Hardware.Printer
{
    public class Maintenance : ModelBase, IMaintenance
    {
        private IHardwareFactory _hardwareFactory;

        private bool _serviceStationOpen;
        private bool _wasteContainerPresent;
        private int _wasteContainerLevelRaw;
        private int _wasteContainerReferenceLower;
        private int _wasteContainerReferenceUpper;
        private int _wasteContainerLevelPercent;
        private int _wasteLedDutyCycleSide;
        private int _wasteLedDutyCycleTop;
        //Wet Waste
        private bool _wetWasteContainerFull;
        private bool _wetWasteContainerSync;
        private bool _wetWasteDoorOpen;
        private int _wetWasteLoadcell;
        private int _rollerPumpStatus;
        private int _serviceStationPumpStatus;
        /// <summary>
        /// Exposed directly through PumpSpeeds; only its contents change, never the list instance.
        /// </summary>
        private IList<int> _pumpSpeeds;
        
        public Maintenance(IHardwareFactory hardwareFactory)
        {
            if (hardwareFactory == null) throw new ArgumentNullException(nameof(hardwareFactory));
            _hardwareFactory = hardwareFactory;

            // These are the values reported before the first Update: container present, wet waste
            // not full and in sync, and no pump speeds.
            _wasteContainerPresent = true;
            _wetWasteContainerFull = false;
            _wetWasteContainerSync = true;
            _pumpSpeeds = new List<int>();
        }

        [Description("Service station is open (true/false)")]
        public bool ServiceStationOpen
        {
            get
            {
                return _serviceStationOpen;
            }
            private set
            {
                // Every setter in this class returns early on an equal value, so
                // NotifyPropertyChanged fires only for real changes.
                if (value == _serviceStationOpen) return;
                _serviceStationOpen = value;
                NotifyPropertyChanged();
            }
        }

        [Description("Waste container is present (true/false)")]
        public bool WasteContainerPresent
        {
            get
            {
                return _wasteContainerPresent;
            }
            private set
            {
                if (value == _wasteContainerPresent) return;
                _wasteContainerPresent = value;
                NotifyPropertyChanged();
            }
        }

        [Description("Waste container level in counts")]
        [Units(Units.Counts)]
        public int WasteContainerLevelRaw
        {
            get
            {
                return _wasteContainerLevelRaw;
            }
            private set
            {
                if (value == _wasteContainerLevelRaw) return;
                _wasteContainerLevelRaw = value;
                NotifyPropertyChanged();
            }
        }

        [Description("Waste container lower reference count")]
        [Units(Units.Counts)]
        public int WasteContainerReferenceLower
        {
            get
            {
                return _wasteContainerReferenceLower;
            }
            private set
            {
                if (value == _wasteContainerReferenceLower) return;
                _wasteContainerReferenceLower = value;
                NotifyPropertyChanged();
            }
        }

        [Description("Waste container upper reference count")]
        [Units(Units.Counts)]
        public int WasteContainerReferenceUpper
        {
            get
            {
                return _wasteContainerReferenceUpper;
            }
            private set
            {
                if (value == _wasteContainerReferenceUpper) return;
                _wasteContainerReferenceUpper = value;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// The setter is public and Update never assigns this property, so its value comes only
        /// from callers outside this class.
        /// </summary>
        public int WasteContainerLevelPercent
        {
            get
            {
                return _wasteContainerLevelPercent;
            }
            set
            {
                if (_wasteContainerLevelPercent == value) return;
                _wasteContainerLevelPercent = value;
                NotifyPropertyChanged();
            }
        }

        [Description("Waste container duty cycle (side)")]
        [Units(Units.Percent)]
        public int WasteLedDutyCycleSide
        {
            get
            {
                return _wasteLedDutyCycleSide;
            }
            private set
            {
                if (value == _wasteLedDutyCycleSide) return;
                _wasteLedDutyCycleSide = value;
                NotifyPropertyChanged();
            }
        }

        [Description("Waste container duty cycle (top)")]
        [Units(Units.Percent)]
        public int WasteLedDutyCycleTop
        {
            get
            {
                return _wasteLedDutyCycleTop;
            }
            private set
            {
                if (value == _wasteLedDutyCycleTop) return;
                _wasteLedDutyCycleTop = value;
                NotifyPropertyChanged();
            }
        }
        [Description("Wet Waste container is full (true/false)")]
        public bool WetWasteContainerFull
        {
            get => _wetWasteContainerFull;
            private set
            {
                if (value == _wetWasteContainerFull) return;
                _wetWasteContainerFull = value;
                NotifyPropertyChanged();
            }
        }
        [Description("Wet Waste container is synced (true/false)")]
        public bool WetWasteContainerSync
        {
            get => _wetWasteContainerSync;
            private set
            {
                if (value == _wetWasteContainerSync) return;
                _wetWasteContainerSync = value;
                NotifyPropertyChanged();
            }
        }
        [Description("Wet Waste door is open (true/false)")]
        public bool WetWasteDoorOpen
        {
            get => _wetWasteDoorOpen;
            private set
            {
                if (value == _wetWasteDoorOpen) return;
                _wetWasteDoorOpen = value;
                NotifyPropertyChanged();
            }
        }
        /// <summary>
        /// Stored as the firmware's integer with no unit conversion.
        /// </summary>
        [Description("Wet Waste loadcell reading (grams)")]
        public int WetWasteLoadcell
        {
            get => _wetWasteLoadcell;
            private set
            {
                if (value == _wetWasteLoadcell) return;
                _wetWasteLoadcell = value;
                NotifyPropertyChanged();
            }
        }
        [Description("Roller pump status")]
        public int RollerPumpStatus
        {
            get => _rollerPumpStatus;

            private set
            {
                if (value == _rollerPumpStatus) return;
                _rollerPumpStatus = value;
                NotifyPropertyChanged();
            }
        }
        [Description("Service station pump status)")]
        public int ServiceStationPumpStatus
        {
            get => _serviceStationPumpStatus;
            private set
            {
                if (value == _serviceStationPumpStatus) return;
                _serviceStationPumpStatus = value;
                NotifyPropertyChanged();
            }
        }
        [Description("Pumps Speeds for all cartridges and for Waste pumps")]
        public IList<int> PumpSpeeds => _pumpSpeeds;

        /// <summary>
        /// Updates maintenance
        /// </summary>
        /// <param name="maintenanceToken">
        ///  "maintenance":
        ///  {
        ///     "service_station_open": false,
        ///     "waste_conatiner_present": false,
        ///     "waste_container_full": false,
        ///     "waste_container_sync": true,
        ///     "waste_door_open": false,
        ///     "waste_loadcell": 10000,
        ///     "waste_last_cmd": 0, // roller result
        ///     "waste_last_cmd_srv": 0, // service station result    
        ///     "pump_speeds": [0, 0, 0, 0, 0, 0]
        /// }
        /// </param>
        public void Update( JToken maintenanceToken )
        {
            try
            {
                // These two keys are required; a missing one makes the cast throw an exception
                // that is not a JsonReaderException, so it leaves Update.
                ServiceStationOpen = (bool)maintenanceToken["service_station_open"];
                WasteContainerPresent = (bool)maintenanceToken["waste_conatiner_present"];
                // The ?? supplies a default token only when the key is absent. A token without
                // waste_container_sync therefore turns the constructor's default of true into
                // false.
                WetWasteContainerFull = (bool)(maintenanceToken["waste_container_full"] ?? false);
                WetWasteContainerSync = (bool)(maintenanceToken["waste_container_sync"] ?? false);
                WetWasteDoorOpen = (bool)(maintenanceToken["waste_door_open"] ?? false);
                // The loadcell reading and the two last-command results fall back to 0 when
                // absent.
                WetWasteLoadcell = (int)(maintenanceToken["waste_loadcell"] ?? 0);
                RollerPumpStatus = (int)(maintenanceToken["waste_last_cmd"] ?? 0);
                ServiceStationPumpStatus = (int)(maintenanceToken["waste_last_cmd_srv"] ?? 0);
                // No array in the token means no speeds. The list is emptied and a notification
                // sent only if it held entries, so repeated updates without speeds stay silent.
                if (maintenanceToken["pump_speeds"] == null)
                {
                    if (_pumpSpeeds.Count > 0)
                    {
                        _pumpSpeeds.Clear();
                        NotifyPropertyChanged("PumpSpeeds", "Update");
                    }
                }
                else
                {
                    // A notification follows every update that carries the array, whether or not
                    // any speed changed.
                    UpdatePumpSpeeds(maintenanceToken["pump_speeds"].ToArray());
                    NotifyPropertyChanged("", "Update");
                }
            }
            catch (JsonReaderException ex)
            {
                // Only JSON reader failures are caught and logged; properties set before the
                // failure keep their new values.
                Logger.Log(LogLevel.Error, ex.Message);
            }
        }

        /// <summary>
        /// Fills the list on the first call, then overwrites it by position. For example, [900, 0,
        /// 0] on an empty list gives three entries, and a later [800, 0, 0] replaces them in place.
        /// A later longer array has its extra elements ignored, because the loop runs over the
        /// list's own count.
        /// </summary>
        private void UpdatePumpSpeeds(JToken[] fwPumpSpeeds)
        {
            if (_pumpSpeeds.Count == 0)
            {
                foreach (JToken pumpSpeed in fwPumpSpeeds)
                {
                    // Each element is cast to int, so a non-numeric element throws.
                    _pumpSpeeds.Add((int)pumpSpeed);
                }
            }
            else
            {
                // The length set by the first fill governs until a token without pump_speeds
                // clears the list.
                for (int i = 0; i < _pumpSpeeds.Count; i++)
                {
                    _pumpSpeeds[i] = (int)fwPumpSpeeds[i];
                }
            }
        }
    }
}
