/*
 * Callers read connection, status, sensor flags, usage totals and hardware sub-objects, and drive
 * the printer with JSON commands, TCL scripts and init, reset and refresh calls, none of which
 * return a result.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Common.Hardware;
using Common.Hardware.Interfaces.Printer;
using Common.Hardware.Interfaces.Resources;
using Common.Services.Errors;

namespace Common.CommandClient.Interfaces
{
    /// <summary>
    /// The back end's printer model, kept current.
    /// </summary>
    public interface IPrinterAdapter : INotifyPropertyChanged
    {
        IDictionary<uint, Error> ErrorTable { get; }
        PrinterStatus Status { get; }
        bool IsConnected { get; }
        bool PowerButtonPressed { get; }
        bool BofaIsInstalled { get; }
        bool CabinetFloodOk { get; }
        bool RollerBathIsInPlace { get; }
        bool ServiceStationOpen { get; }
        IVersionResource Version { get; }
        IPressVac PressVac { get; }
        TimeSpan PrintTime { get; }
        TimeSpan OnTime { get; }
        long PrintedTravels { get; }
        long NumWipes { get; }
        bool AsyncCommandInProgress { get; }
        IList<IPrinthead> Printheads { get; }
        IList<IChannelHeater> BlockHeaters { get; }
        IHeater Preheater { get; }
        ISafety Safety { get; }
        IList<IRgbLedStrip> RgbLedStrips { get; }
        /// <summary>
        /// Takes no handle, so it cannot pick one script among several.
        /// </summary>
        void AbortTclScript();
        void ExecuteJsonCommand(string command);
        void ExecuteTclScript(string command);
        void SystemInit();
        void Reset();
        void UpdateUsage();
        void UpdateVersion();
    }
}
