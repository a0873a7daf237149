/*
 * Observable environment status updated from a JToken, with an id, current and set temperatures
 * and an at-temperature flag.
 */
using System.ComponentModel;

using Newtonsoft.Json.Linq;

using Jaldetia.Common.Utilities.Interfaces;

namespace Common.Hardware.Interfaces.Printer
{
    public interface IEnvironment : IUpdatable<JToken>, INotifyPropertyChanged
    {
        int Id { get; }
        float CurrentTemperature { get; }
        float SetTemperature { get; }
        bool AtTemperature { get; }
    }
}
