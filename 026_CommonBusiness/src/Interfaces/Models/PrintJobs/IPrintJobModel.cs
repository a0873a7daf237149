/*
 * Describes a running print job to the rest of the system: display progress and timing, slice and
 * travel counters, and Z-axis positions. Lifecycle commands run from Start through Pause, Resume,
 * Cancel and Error. The model extends IPrintJob, raises property-change notifications and is
 * disposable, so the holder must dispose it when the job ends. Travel methods supply per-travel
 * print data and acknowledge finished travels, and the Check...WhenPrintingStarted methods run
 * their checks against the job once printing is under way.
 */
using Common.Business.Models;
using Common.Hardware;
using Common.Services.Interfaces;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Jaldetia.Common.Utilities.Interfaces;
using System;
using System.ComponentModel;

namespace Common.Business.Interfaces.Models.PrintJobs
{
    public interface IPrintJobModel : IPrintJob, INotifyPropertyChanged, IDisposable
    {
        string JobName { get; }
        string StartTime { get; }
        string EndTime { get; }
        int TimeRemaining { get; }
        double PercentComplete { get; }
        void Initialize();

        event Action<uint> SliceComplete;
        PrintJobData PrintJobData { get; }

        int TravelsComplete { get; }
        int CurrentSwathsPerSlice { get; }
        float PlatterPositionMicrons { get; set; }
        int LastPrintedTravelId { get; }
        int CurrentSliceId { get; }
        int LastPrintedTravelIdForDisplay { get; }
        float ZAxisIncrementMicrons { get; }
        float ZAxisDifferenceFromStartSlicePosition { get; }
        int UnprintedTravelsInCurrentSlice { get; }
        uint CancelReason { get; set; }

        /// <summary>
        /// Both start indices default to 0, so a bare call sets up from the first travel and slice.
        /// </summary>
        void SetupTravels(int travelId = 0, int sliceId = 0);
        void PrinterReady();
        int[] GetDropsForTravel(int travelId);

        /// <summary>
        /// Fills the caller's struct through ref and reports success through the bool result.
        /// </summary>
        bool GetPrintTravelData(int travelId, ref PrintTravelData printTravelData);

        void TravelComplete(int travelId);
        void StopTimer();
        void Start();
        void Pause();
        void Resume();
        void Cancel();
        void Error();
        bool IsNearJobEnd();
        void CheckIfJobShouldBeCompletedWhenPrintingStarted();
        void CheckIfEmptySlicesShouldBeCompletedWhenPrintingStarted();
        void CheckIfPlannedStopIsNeededWhenPrintingStarted();
        void ResetTravelsInMainBoard();
        void MotionPlanEnd(int lastTravelId);
        void UpdateMaterialToHeadMap(int numMaterials, int[] materialToHeadMap);
        Boolean AnyTravelsInQueue { get; }
        bool IsNeedInJobMaintenanceAfterPedestalCompleted();
        bool IsNearInJobMaintenanceAfterPedestal();
    }
}
