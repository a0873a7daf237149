/*
 * Observable fan status updated from a JToken: id, zone, current and set temperatures, in-use
 * flag, duty cycle, rpm with lower and upper rpm limits, and a name.
 */
using System.ComponentModel;

using Newtonsoft.Json.Linq;

using Jaldetia.Common.Utilities.Interfaces;

namespace Common.Hardware.Interfaces.Printer
{
    public interface IFan : IUpdatable<JToken>, INotifyPropertyChanged
    {
        int Id { get; }
        int Zone { get; }
        float CurrentTemperature { get; }
        float SetTemperature { get; }
        bool InUse { get; }
        int DutyCycle { get; }
        int Rpm { get; }
        int LowerRpmLimit { get; }
        int UpperRpmLimit { get; }
        string FanName { get; }
    }
}
