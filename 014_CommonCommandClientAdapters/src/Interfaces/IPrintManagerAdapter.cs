/*
 * Callers watch print progress, time remaining and error flags through PropertyChanged and
 * PrintJobParsed, and act through three void methods.
 */
using System;
using System.ComponentModel;
using Common.Business;
using Common.Hardware;
using Common.Services.Interfaces;

namespace Common.CommandClient.Interfaces
{
    /// <summary>
    /// The back end's print manager, kept current.
    /// </summary>
    public interface IPrintManagerAdapter : INotifyPropertyChanged
    {
        event EventHandler PrintJobParsed;
        PrintManagerStatus Status { get; }
        bool JobInProgress { get; }
        int LastPrintedTravelId { get; }
        float PlatterPositionMicrons { get; }
        string PrintFileError { get; }
        int PercentComplete { get; }
        TimeSpan TimeRemaining { get; }
        bool IsPaused { get; }
        bool ErrorPending { get; }
        HeatersReadyStatus AreHeatersReady { get; }
        IWetWasteInfo WetWasteInfo { get; }
        int TimeoutErrorCount { get; }
        bool PrinterOffline { get; }
        void Cancel();
        /// <summary>
        /// Takes the print file by path plus a maintenance flag; nothing is returned, so callers
        /// learn the outcome from the status properties and events.
        /// </summary>
        void SetNextPrintJob(string printFilePath, bool isMaintenance);
        void Post(string jsonString);
    }
}
