/*
 * Drives print files and travel data toward the hardware. Callers add whole files or single
 * travels, then signal travel completion, pause, cancel or job end. ProgramHdbFpga takes an image
 * and a cancellation token. Listeners get travel data through TravelDataReadyAction and firmware
 * update progress through FirmwareUpdateEventHandler.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using Common.Hardware.Interfaces.Messages;
using Common.Hardware.Interfaces.Resources;
using Common.Hardware.Messages;
using Common.Hardware.Resources;
using Jaldetia.Common.Utilities.Interfaces;

namespace Common.Hardware.Interfaces.Printer
{
    public interface IPrintController : IInitializable, IDisposable, INotifyPropertyChanged
    {
        bool IsConnected { get; }

        int LastTravelIdWritten { get; }

        bool AddingPrintFiles { get; }

        /// <summary>
        /// A ManualResetEvent stays signalled until it is reset, so it releases every waiting
        /// thread rather than just one.
        /// </summary>
        ManualResetEvent FirstTravelInSliceEvent { get; }

        void Reset();

        void AddPrintFiles(IList<string> printFilePaths, int firstTravelId, bool repetitiveTravel);

        bool AddTravel(int travelId, byte[] travelData, float zMovementMicrons);

        void TravelComplete();

        void Pause();

        void CancelPrint();

        void JobEnd();

        event EventHandler<FirmwareUpdateEventArgs> FirmwareUpdateEventHandler;

        void ProgramHdbFpga(byte[] image, CancellationToken cancellationToken);

        event Action<TravelDataReadyEventArgs> TravelDataReadyAction;

        bool IsPciEnabled { get; }

        /// <summary>
        /// This property is write-only: the controller is handed its client here and can then query
        /// IsPausingState.
        /// </summary>
        IPrintControllerClient PrintControllerClient { set; }
    }
}
