/*
 * Observable heater status updated from a JToken, with settable temperatures, PWM and
 * at-temperature values, a read-only over-heat flag, and registration of component clients.
 */
using System.ComponentModel;

using Newtonsoft.Json.Linq;

using Jaldetia.Common.Utilities.Interfaces;

namespace Common.Hardware.Interfaces.Printer
{
    public interface IHeater : IUpdatable<JToken>, INotifyPropertyChanged
    {
        float CurrentTemperature { get; set; }

        float SetTemperature { get; set; }

        float Pwm { get; set; }

        bool AtTemperature { get; set; }

        bool OverHeated { get; }

        void RegisterToHeaterClients(IPrinterComponentClient client);

        void RemoveFromHeaterClients(IPrinterComponentClient client);
    }
}
