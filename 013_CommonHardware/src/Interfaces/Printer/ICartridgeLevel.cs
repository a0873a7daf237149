/*
 * Observable cartridge status updated from a JToken: index, load cell AtoD value, in-place flag
 * and time of last update.
 */
using System;
using System.ComponentModel;

using Newtonsoft.Json.Linq;

using Jaldetia.Common.Utilities.Interfaces;

namespace Common.Hardware.Interfaces.Printer
{
    public interface ICartridgeLevel : IUpdatable<JToken>, INotifyPropertyChanged
    {
        int CartridgeIndex { get; }
        uint LoadCellAtoD { get; }
        bool InPlace { get; }
        DateTime LastUpdate { get; }
    }
}
