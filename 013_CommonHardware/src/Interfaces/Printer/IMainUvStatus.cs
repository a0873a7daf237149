/*
 * Observable main UV status updated from a JToken: enabled and ready flags, an int intensity, and
 * work time and dose as TimeSpan values.
 */
using System;
using System.ComponentModel;

using Newtonsoft.Json.Linq;

using Jaldetia.Common.Utilities.Interfaces;

namespace Common.Hardware.Interfaces.Printer
{
    public interface IMainUvStatus : IUpdatable<JToken>, INotifyPropertyChanged
    {
        bool Enabled { get; }
        int Intensity { get; }
        bool Ready { get; }
        TimeSpan UvWorkTime { get; }
        TimeSpan UvDose { get; }
    }
}
