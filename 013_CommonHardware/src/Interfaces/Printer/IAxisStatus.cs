/*
 * Observable axis status updated from a JToken: name, enabled flag, units, float position and
 * speed, moving and home flags, rotation count and an int error.
 */
using System.ComponentModel;

using Newtonsoft.Json.Linq;

using Jaldetia.Common.Utilities.Interfaces;

namespace Common.Hardware.Interfaces.Printer
{
    public interface IAxisStatus : IUpdatable<JToken>, INotifyPropertyChanged
    {
        string Name { get; }
        bool Enabled { get; }
        string Units { get; }
        float Position { get; }
        float Speed { get; }
        bool Moving { get; }
        bool HomeActive { get; }
        uint Rotations { get; }
        int Error { get; }
    }
}
