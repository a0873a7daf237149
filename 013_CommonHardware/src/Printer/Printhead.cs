/*
 * Models one printhead channel for change notification. It holds a status plus a channel heater
 * and material reservoir, subscribes to both parts' PropertyChanged and raises each of their
 * property names as its own, so a listener on the printhead also sees part changes. It is filled
 * either from a JSON status entry, which Update can apply again later, or from separate heater and
 * reservoir values copied into new channel parts. Dispose removes the subscriptions.
 */
using System;
using System.ComponentModel;
using Common.Hardware.Interfaces.Printer;
using Jaldetia.Common.Utilities.MVVM;
using Newtonsoft.Json.Linq;

namespace Common.Hardware.Printer
{
    /// <summary>
    /// One printhead channel; its heater's and reservoir's changes are raised as its own.
    /// </summary>
    public class Printhead : ModelBase, IPrinthead
    {
        private PrintheadStatus _status;

        public Printhead(JToken printheadToken, IChannelHeater heater, IChannelMaterialReservoirStatus materialReservoirStatus)
        {
            // The token is checked first because Update reads it at the end of the constructor.
            if (printheadToken == null) throw new ArgumentNullException(nameof(printheadToken));

            Heater = heater ?? throw new ArgumentNullException(nameof(heater));
            MaterialReservoirStatus = materialReservoirStatus ?? throw new ArgumentNullException(nameof(materialReservoirStatus));
            // Subscribing before Update means changes made by the first Update are already
            // forwarded.
            Heater.PropertyChanged += OnPartPropertyChanged;
            MaterialReservoirStatus.PropertyChanged += OnPartPropertyChanged;
            Update(printheadToken);
        }

        /// <summary>
        /// A printhead built from received values rather than from a status entry.
        /// </summary>
        public Printhead(int channel, PrintheadStatus status, IHeater heater, IMaterialReservoirStatus materialReservoirStatus)
        {
            // The heater and reservoir passed in are only read: their current values are copied
            // into new channel parts, and those new parts are the ones subscribed to.
            Channel = channel;
            _status = status;
            Heater = new ChannelHeater(channel, heater.CurrentTemperature, heater.SetTemperature, heater.Pwm, heater.AtTemperature);
            MaterialReservoirStatus = new ChannelMaterialReservoirStatus(channel, materialReservoirStatus.IsFull, materialReservoirStatus.Level,
                materialReservoirStatus.Threshold, materialReservoirStatus.PumpSpeedSps, materialReservoirStatus.PumpTurnOnCounter);
            Heater.PropertyChanged += OnPartPropertyChanged;
            MaterialReservoirStatus.PropertyChanged += OnPartPropertyChanged;
        }

        public int Channel { get; private set; }

        [Description("Is printhead installed or not")]
        public PrintheadStatus Status
        {
            get { return _status; }
            set
            {
                // An unchanged status raises no notification.
                if (value == _status) return;
                _status = value;
                NotifyPropertyChanged();
            }
        }

        public IChannelHeater Heater { get; private set; }

        public IChannelMaterialReservoirStatus MaterialReservoirStatus { get; private set; }

        /// <summary>
        /// Reads channel, status, heater and material of one entry of the status' printheads list.
        /// </summary>
        public void Update(JToken printheadToken)
        {
            // Channel is set first so that both parts get their channel before reading their own
            // sub-objects; the explicit casts throw if an entry is missing.
            Channel = (int)printheadToken[Json.Channel];
            // The status arrives as an integer and is cast to PrintheadStatus.
            Status = (PrintheadStatus)(int)printheadToken[Json.Status];
            Heater.UpdateChannel(Channel);
            Heater.Update(printheadToken[Json.Heater]);
            MaterialReservoirStatus.UpdateChannel(Channel);
            MaterialReservoirStatus.Update(printheadToken[Json.Material]);
        }

        /// <summary>
        /// Only detaches the forwarding handlers, so the parts' events no longer hold this
        /// printhead.
        /// </summary>
        public void Dispose()
        {
            Heater.PropertyChanged -= OnPartPropertyChanged;
            MaterialReservoirStatus.PropertyChanged -= OnPartPropertyChanged;
        }

        private void OnPartPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Forwards the part's property name unchanged, so heater and reservoir names reach
            // listeners as if they were printhead properties.
            NotifyPropertyChanged(e.PropertyName);
        }
    }
}
