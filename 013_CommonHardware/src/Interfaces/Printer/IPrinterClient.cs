/*
 * A callback contract for objects registered with IPrinter.RegisterToPrinterClients. It receives
 * travel progress, platter moves, firmware update progress, parameters, headboard and printhead
 * info, error tables, async completions and error checks. PrinterClientName identifies each
 * client.
 */
using System.Collections.Generic;
using Common.Hardware.Messages;
using Common.Services.Errors;
using Newtonsoft.Json.Linq;

namespace Common.Hardware.Interfaces.Printer
{
    public interface IPrinterClient
    {
        string PrinterClientName { get; }

        void UpdateTravelDone(int travelId, float platterPosition);

        void UpdateTravelDoneSync(int travelId, float platterPosition);

        void UpdateMainBoardTravelQueueEmpty();

        void UpdateMechPlatterMoveZ(float platterPosition);

        void UpdateLastTravelBeforeIjm(int travelId);

        void UpdateFirmwareUpdate(FirmwareUpdateEventArgs e);

        void UpdateParameterReceive(IReadOnlyDictionary<string, object> values);

        void UpdateOnHeadboardInfo();

        void UpdateActiveErrorReady(IDictionary<uint, Error> errorTable);

        void UpdateAlongWasteCuringStarting();

        void UpdateAxisCompensationTableReceived(string table);

        void UpdatePrintHeadInfo(int slot);

        void UpdateAsyncMessageComplete(int asyncId, JObject response);

        /// <summary>
        /// The resource and action names, the JsonMethod, the raw response and the uint error
        /// arrive together, so one handler sees the whole request context.
        /// </summary>
        void UpdateCheckForError(string resource, string action, JsonMethod method, JObject response, uint error);
    }
}
