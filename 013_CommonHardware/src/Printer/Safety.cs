/*
 * Holds the door lock's powered and active flags and one flag per door, refreshed from the safety
 * part of a JSON status; each property notifies only when its value differs.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Common.Hardware.Interfaces.Printer;
using Jaldetia.Common.Utilities.MVVM;
using Newtonsoft.Json.Linq;

namespace Common.Hardware.Printer
{
    /// <summary>
    /// Door lock power and state and the open state of every door, from the status' safety part.
    /// </summary>
    public class Safety : ModelBase, ISafety
    {
        private bool _lockPowered;
        private bool _lockActive;
        /// <summary>
        /// Starts as an empty list so the Doors setter always has something to compare against.
        /// </summary>
        private IList<bool> _doors = new List<bool>();

        [Description("Door lock is powered (true/false)")]
        public bool LockPowered
        {
            get { return _lockPowered; }
            set
            {
                if (value == _lockPowered) return;
                _lockPowered = value;
                NotifyPropertyChanged();
            }
        }

        [Description("Door lock is active (true/false)")]
        public bool LockActive
        {
            get { return _lockActive; }
            set
            {
                if (value == _lockActive) return;
                _lockActive = value;
                NotifyPropertyChanged();
            }
        }

        [Description("Lock/unlock status of each door")]
        public IList<bool> Doors
        {
            get { return _doors; }
            set
            {
                // Compares element by element, so a new list with the same flags in the same order
                // raises nothing and the old list is kept; a null value throws here.
                if (value.SequenceEqual(_doors)) return;
                _doors = value;
                NotifyPropertyChanged();
            }
        }

        public void Update(JToken safetyToken)
        {
            LockPowered = (bool)safetyToken[Json.LockPowered];
            LockActive = (bool)safetyToken[Json.LockActive];
            // A new list is built on every update, and the setter decides by content whether to
            // keep it.
            Doors = safetyToken[Json.Doors].Select(door => (bool)door).ToList();
        }
    }
}
