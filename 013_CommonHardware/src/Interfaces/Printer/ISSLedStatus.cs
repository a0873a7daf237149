/*
 * A single settable Enabled flag with change notifications, updatable from a JSON token.
 */
using System.ComponentModel;
using Newtonsoft.Json.Linq;
using Jaldetia.Common.Utilities.Interfaces;

namespace Common.Hardware.Interfaces.Printer
{
    public interface ISSLedStatus : IUpdatable<JToken>, INotifyPropertyChanged
    {
        bool Enabled { get; set; }
    }
}
