/*
 * Material reservoir and pump readings, all of them settable, that raise property change
 * notifications and can be fed a JSON token through IUpdatable.
 */
using System.ComponentModel;
using Newtonsoft.Json.Linq;
using Jaldetia.Common.Utilities.Interfaces;

namespace Common.Hardware.Interfaces.Printer
{
    public interface IMaterialReservoirStatus : IUpdatable<JToken>, INotifyPropertyChanged
    {
        bool IsFull { get; set; }

        int Level { get; set; }

        int Threshold { get; set; }

        int PumpSpeedSps { get; set; }

        int PumpTurnOnCounter { get; set; }

        string PumpContent { get; set; }
    }
}
