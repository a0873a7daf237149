/*
 * Tracks one cartridge slot: its load-cell reading, whether it is seated, and when fresh data last
 * arrived. Update derives InPlace from the token's status code, with the "in_place" flag as a
 * fallback. It uses the firmware's update counter to decide whether LastUpdate moves, so
 * LastUpdate marks new data rather than every poll.
 */
using Common.Hardware.Interfaces.Printer;
using Jaldetia.Common.Utilities.MVVM;
using Newtonsoft.Json.Linq;
using System;
using System.ComponentModel;

namespace Common.Hardware.Printer
{
    public class CartridgeLevel : ModelBase, ICartridgeLevel
    {
        #region Fields

        private int _cartridgeIndex;
        private uint _loadCellAtoD;
        private bool _inPlace;
        private uint _updateCount;

        #endregion Fields
        #region Constructors

        public CartridgeLevel(JToken cartridgeToken, int index)
        {
            if (cartridgeToken == null)
                throw new ArgumentNullException(nameof(cartridgeToken));
            // _inPlace is already false, so this raises no notification. LastUpdate is set here so
            // that a first token whose counter equals the initial stored count of 0 still gets a
            // timestamp.
            InPlace = false;
            LastUpdate = DateTime.Now;
            CartridgeIndex = index;
            Update(cartridgeToken);
        }

        #endregion Constructors


        #region Methods

        #region Properties

        [Description("Cartridge index")]
        public int CartridgeIndex
        {
            get { return _cartridgeIndex; }
            private set
            {
                if (value == _cartridgeIndex)
                    return;

                _cartridgeIndex = value;
                NotifyPropertyChanged("", nameof(CartridgeIndex));
            }
        }

        [Description("Cartridge Load Cell A/D")]
        public uint LoadCellAtoD
        {
            get { return _loadCellAtoD; }
            private set
            {
                if (value == _loadCellAtoD)
                    return;

                _loadCellAtoD = value;
                NotifyPropertyChanged("", nameof(LoadCellAtoD));
            }
        }

        [Description("Is cartridge in place")]
        public bool InPlace
        {
            get { return _inPlace; }
            // The setter is public, so outside code can override the value Update derived until
            // the next Update call.
            set
            {
                if (value == _inPlace)
                    return;

                _inPlace = value;
                NotifyPropertyChanged("", nameof(InPlace));
            }
        }

        /// <summary>
        /// Plain auto-property with a public setter and no change notification, unlike the other
        /// properties.
        /// </summary>
        [Description("Timestamp of last entry update")]
        public DateTime LastUpdate { get; set; }

        #endregion Properties
        public void Update(JToken cartridgeToken)
        {
            LoadCellAtoD = (uint)cartridgeToken["weight_a2d"];
            var inPlace = true;
            var status = 0U; //transient fw did not support status field
            if (cartridgeToken["status"] != null)
                status = (uint)cartridgeToken["status"];

            // Removed forces false. Unknown defers to "in_place" when it is present and otherwise
            // keeps true. Any other status leaves true.
            if (status == (uint)CartridgeStatus.Removed)
            {
                inPlace = false;
            }
            else if (status == (uint)CartridgeStatus.Unknown)
            {
                if (cartridgeToken["in_place"] != null)
                    inPlace = (bool)cartridgeToken["in_place"];
            }
            InPlace = inPlace;

            try
            {
                // If the counter is absent, LastUpdate moves on every call. If it is present,
                // LastUpdate moves only when the value changes: 7 then 7 leaves it, then 8
                // refreshes it and stores 8.
                var counterToken = cartridgeToken["update_counter"];
                if (counterToken == null)
                {
                    LastUpdate = DateTime.Now;
                }
                else if (_updateCount != (uint)counterToken)
                {
                    LastUpdate = DateTime.Now;
                    _updateCount = (uint)counterToken;
                }
            }
            catch (Exception)
            {
                // A counter that cannot be read as a uint is treated as new data, and the stored
                // count is left as it was.
                LastUpdate = DateTime.Now;
            }
        }

        #endregion Methods
    }
}
