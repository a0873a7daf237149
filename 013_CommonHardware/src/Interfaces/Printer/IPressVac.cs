/*
 * Pressure and vacuum state as settable values with change notifications, fed from a JSON token
 * through IUpdatable, together with a list of component clients.
 */
using System.ComponentModel;
using Newtonsoft.Json.Linq;
using Jaldetia.Common.Utilities.Interfaces;

namespace Common.Hardware.Interfaces.Printer
{
    public interface IPressVac : IUpdatable<JToken>, INotifyPropertyChanged
    {
        bool Enabled { get; set; }

        float CurrentLevel { get; set; }

        float CurrentPressurePsi { get; set; }

        float SetLevel { get; set; }

        uint ValveStatus { get; set; }

        float PumpRps { get; set; }

        int BlockFloodSensorReading { get; set; }

        /// <summary>
        /// Clients join with this call and leave with RemoveFromPressVacClients, and the list holds
        /// IPrinterComponentClient callbacks.
        /// </summary>
        void RegisterToPressVacClients(IPrinterComponentClient client);

        void RemoveFromPressVacClients(IPrinterComponentClient client);
    }
}
