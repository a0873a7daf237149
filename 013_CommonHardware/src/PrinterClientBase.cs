/*
 * Gives every printer client callback an empty virtual body, so a derived client overrides only
 * the notifications it reacts to and the rest do nothing. Disposal comes from DisposableModelBase;
 * a derived class such as the simulated data path wrapper overrides Dispose(bool) and chains to
 * the base.
 */
using System.Collections.Generic;
using Jaldetia.Common.Utilities.MVVM;
using Common.Services.Errors;
using Common.Hardware.Messages;
using Newtonsoft.Json.Linq;

namespace Common.Hardware
{
    public abstract class PrinterClientBase : DisposableModelBase, Interfaces.Printer.IPrinterComponentClient
    {
        public virtual void PrinterStatusUpdateEnded(uint fwSystemStatusTimeStamp, bool isFwTimestampSupported, bool isUpgradeStage) {}
        public virtual void UpdateTravelDone(int travelId, float platterPosition) {}
        public virtual void UpdateTravelDoneSync(int travelId, float platterPosition) {}
        public virtual void UpdateMainBoardTravelQueueEmpty() {}
        public virtual void UpdateMechPlatterMoveZ(float platterPosition) { }
        public virtual void UpdateLastTravelBeforeIjm(int travelId) { }
        public virtual void UpdatePrinterStatus() { }
        public virtual void UpdateRollerBathIsInPlace() { }
        public virtual void UpdatePowerButtonPressed() { }
        public virtual void UpdateDoors() {}
        public virtual void UpdateServiceStationOpen() { }
        public virtual void UpdateGotVersion() { }
        public virtual void UpdateCartridgeUpdate() { }
        public virtual void UpdateIsMaterialsCabinetInitialized() { }
        public virtual void PrinterUpdateHeaterManagerAtTemperature() { }
        public virtual void PrinterUpdateMainBoard() { }
        public virtual void ReconnectToMainBoardDone() { }
        public virtual void UpdateNumWipes() { }
        public virtual void UpdateOnTime() { }
        public virtual void UpdatePrintheads() { }
        public virtual void UpdateBlockHeaters() { }
        public virtual void UpdateFirmwareUpdate(FirmwareUpdateEventArgs e) { }
        public virtual void UpdateParameterReceive( IReadOnlyDictionary<string, object> values ) { }
        public virtual void UpdateOnHeadboardInfo() { }
        public virtual void UpdatePrintHeadInfo( int slot) {}
        /// <summary>
        /// UpdateAsyncMessageComplete has two overloads, this parameterless one and one taking the
        /// async id and response; overriding one leaves calls to the other as no-ops.
        /// </summary>
        public virtual void UpdateAsyncMessageComplete() { }
        /// <summary>
        /// The error table arrives as a mutable dictionary keyed by uint, so an override that edits
        /// it edits the caller's object.
        /// </summary>
        public virtual void UpdateActiveErrorReady(IDictionary<uint, Error> errorTable) { }
        public virtual void UpdateAlongWasteCuringStarting() { }
        public virtual void UpdateAxisCompensationTableReceived(string table) { }
        public virtual void UpdateAsyncMessageComplete(int asyncId, JObject response) { }
        /// <summary>
        /// Carries the full message identity (resource, action, method) together with the response
        /// and the numeric error, the same fields JsonUtilities puts in a response envelope.
        /// </summary>
        public virtual void UpdateCheckForError(string resource, string action, JsonMethod method, JObject response,
            uint error){}
        public virtual void UpdateGotPrintHeadsSerialNumber() { }
    }
}
