/*
 * Heater bound to a channel number that UpdateChannel takes; it restates IUpdatable and
 * INotifyPropertyChanged, already inherited through IHeater.
 */
using System.ComponentModel;

using Newtonsoft.Json.Linq;

using Jaldetia.Common.Utilities.Interfaces;

namespace Common.Hardware.Interfaces.Printer
{
    public interface IChannelHeater : IHeater, IUpdatable<JToken>, INotifyPropertyChanged
    {
        int Channel { get; }

        void UpdateChannel(int channel);
    }
}
