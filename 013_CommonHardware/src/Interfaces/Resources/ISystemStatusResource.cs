/*
 * An internal system status snapshot: printer and heater state, switch and sensor flags, scale
 * readings, on-time and the raw JObject. Timestamp and IsFwTimestampSupported have the types that
 * IPrinterStatusClient.PrinterStatusUpdateEnded takes.
 */
using Common.Hardware.Printer;
using Common.Services.Errors;
using Newtonsoft.Json.Linq;

namespace Common.Hardware.Interfaces.Resources
{
    internal interface ISystemStatusResource : IResource
    {
        PrinterStatus Status { get; }

        HeaterState HeaterState { get; }

        bool PowerButtonPressed { get; }

        bool BofaIsInstalled { get; }

        bool RollerBathIsInPlace { get; }

        bool CabinetFloodOk { get; }

        float ScaleWeight { get; }

        bool ScaleSimulatedHardware { get; }

        uint Timestamp { get; }

        bool IsFwTimestampSupported { get; }

        bool RunningBootloader { get; }

        int OnTime { get; }

        JObject JObject { get; }
    }
}
