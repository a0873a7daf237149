/*
 * Material reservoir status tied to a channel number that UpdateChannel takes, also updated from a
 * JToken and observable.
 */
using System.ComponentModel;


using Newtonsoft.Json.Linq;

using Jaldetia.Common.Utilities.Interfaces;

namespace Common.Hardware.Interfaces.Printer
{
    public interface IChannelMaterialReservoirStatus : IMaterialReservoirStatus, IUpdatable<JToken>, INotifyPropertyChanged
    {
        int Channel { get; }
        void UpdateChannel(int channel);        
    }
}
