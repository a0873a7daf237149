/*
 * Disposable tool pane for running a print job. It holds the chosen print file and any file error,
 * status, printheads, block heaters and preheater, heater readiness, the last printed travel and
 * platter position, and waste, load cell and pump readings. Commands browse for a file and start,
 * stop, pause, resume or emergency stop printing.
 */
using Common.Business;
using Common.Hardware;
using Common.Hardware.Interfaces.Printer;
using Common.Services.Models;
using Cyclone.UserInterface.Interfaces.Dock;
using System;
using System.Collections.Generic;
using System.Windows.Input;

namespace Cyclone.UserInterface.Interfaces
{
    public interface IPrintManagerViewModel : IToolViewModel, IDisposable
    {
        string PrinterFilePath { get; }

        string PrintFileError { get; }

        PrintManagerStatus Status { get; }

        IList<IPrinthead> Printheads { get; }
        IList<IChannelHeater> BlockHeaters { get; }
        IHeater Preheater { get; }

        bool PrinterIsConnected { get; }

        HeatersReadyStatus AreHeatersReady { get; }

        int LastPrintedTravelId { get; }

        float PlatterPositionMicrons { get; }

        ICommand BrowseForPrinterFileCommand { get; }

        ICommand StartPrintingCommand { get; }

        ICommand StopPrintingCommand { get; }

        ICommand PausePrintingCommand { get; }

        ICommand ResumePrintingCommand { get; }

        ICommand EmergencyStopCommand { get; }
        bool WetWasteInPlace { get; }
        bool WasteLoadCellDisconnected { get; }
        /// <summary>
        /// Wet waste weight is offered both as WetWasteWeightInPercent and as the raw
        /// WetWasteWeight.
        /// </summary>
        int WetWasteWeightInPercent { get; }
        IList<WetWasteInfoModel> WetWasteInfo { get; }
        int WetWasteWeight { get; }
        int LoadCellAtoD { get; }
        int RollerPumpStatus { get; }
        int ServiceStationPumpStatus { get; }
    }
}
