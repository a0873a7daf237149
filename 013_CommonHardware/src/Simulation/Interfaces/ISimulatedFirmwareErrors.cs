/*
 * Builds JObject replies listing all or only the active simulated firmware errors, and adds error
 * ids to the simulated set.
 */
using Newtonsoft.Json.Linq;

namespace Common.Hardware.Simulation.Interfaces
{
    using Common.Hardware.Interfaces.Messages;

    public interface ISimulatedFirmwareErrors
    {
        JObject GetAll(IJsonResponseMessage responseMessage);

        JObject GetActive(IJsonResponseMessage responseMessage);

        JObject GetActiveErrorJsonMessage(uint error, string description);

        void AddError(uint errId);
    }
}
