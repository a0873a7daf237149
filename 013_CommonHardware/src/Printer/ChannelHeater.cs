/*
 * Heater model that also carries a channel number. The JSON constructor lets the base class read
 * the temperature fields from the token first, and UpdateChannel reassigns the channel later
 * because its setter is private.
 */
using Common.Hardware.Interfaces.Printer;

using Newtonsoft.Json.Linq;

using Jaldetia.Common.Utilities.Helpers;

namespace Common.Hardware.Printer
{
    public class ChannelHeater : Heater, IChannelHeater
    {
        public ChannelHeater()
        {
        }

        /// <summary>
        /// Runs the parameterless base constructor first, so the heater's client set exists before
        /// these setters fire.
        /// </summary>
        public ChannelHeater(int channel, float currentTemperature, float setTemperature, float pwm, bool atTemperature)
        {
            CurrentTemperature = currentTemperature;
            SetTemperature = setTemperature;
            Pwm = pwm;
            AtTemperature = atTemperature;

            Channel = channel;
        }

        public ChannelHeater(int channel, JToken heaterToken) : base(heaterToken)
        {
            Channel = channel;
        }

        public int Channel { get; private set; }

        public void UpdateChannel(int channel)
        {
            Channel = channel;
        }
    }
}
