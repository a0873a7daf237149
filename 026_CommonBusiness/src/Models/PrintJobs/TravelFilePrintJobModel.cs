/*
 * Runs a print job from a prepared travel plan instead of from streamed slices. PrepareTravels
 * pulls travels from the ITravelPlanParser into _travelsConcurrentQueue, records each id's drop
 * counts in PendingTravels, and marks travels with a nonzero Z move in _travelIdSliceQueue as
 * slice boundaries. PrinterReady resets the print controller and hands it the plan's bin files on
 * a background task, while batches are fetched by queue position. As travels finish,
 * RemoveCompletedTravelFromQueue drops the head of the queue, and TravelComplete raises slice
 * completion at each boundary and completes the job once PendingTravels is empty.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Common.Business.Interfaces.Managers;
using Common.Business.Interfaces.Models.PrintJobs;
using Common.DataAccess.Interfaces;
using Common.Hardware.Interfaces.Printer;
using Common.Services;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Jaldetia.Common.Utilities.Helpers;
using Jaldetia.Common.Utilities.Logging;

namespace Common.Business.Models.PrintJobs
{
    public class TravelFilePrintJobModel : PrintJobModel
    {
        /// <summary>
        /// Remaining-travel count below which IsNearJobEnd reports true.
        /// </summary>
        private const int NumOfTravelsJobEnDThreshold = 100;
        private readonly ITravelPlanParser _planParser;
        private DateTime _lastTravelTime;
        /// <summary>
        /// Ids of travels whose z_axis_move_microns is nonzero, in plan order; the head is the next
        /// travel whose completion ends a slice.
        /// </summary>
        private readonly Queue<int> _travelIdSliceQueue;
        /// <summary>
        /// Id of the last boundary travel dequeued, starting at 0; the gap to the next boundary
        /// sizes CurrentSwathsPerSlice.
        /// </summary>
        private int _lastTravelIdDequeued;
        private bool _repetitiveTravel;
        /// <summary>
        /// Travels loaded and not yet removed as completed; each completed travel is expected to
        /// match its head.
        /// </summary>
        private ConcurrentQueue<JToken> _travelsConcurrentQueue ;

        public TravelFilePrintJobModel(
            IPrinter printer,
            IPrintController printController,
            ITravelPlanParser planParser,
            IParameterManager parameterManager,
            IPrintJobRepository repository,
            int travelBufferSize,
            uint jobId,
            string jobName,
            string owner,
            bool travelDataAnalysisOn,
            IJobQueueManager jobQueueManager,
            IMachineConfiguration machineConfiguration
            ) : base(printer, printController, parameterManager, planParser?.PrintJobData, repository, travelBufferSize, jobId, jobName, owner, jobQueueManager, machineConfiguration)
        {
            if (planParser == null) throw new ArgumentNullException(nameof(planParser));

            _planParser = planParser;

            _travelIdSliceQueue = new Queue<int>();
            _lastTravelIdDequeued = 0;
            TravelDataAnalysisOn = travelDataAnalysisOn;
            _travelsConcurrentQueue = new ConcurrentQueue<JToken>();
        }

        [JsonIgnore]
        public int TotalTravels { get; private set; }

        public override void Start()
        {
            base.Start();

            _lastTravelTime = DateTime.Now;
        }

        protected override Queue<JToken> GetTravelsToBeSentToMainBoard(int startingFromTravelIndex, int maxNumberOfTravels)
        {
            lock (TravelLock)
            {
                var travelsToBeSentToMainBoard = new Queue<JToken>();
                // Indices are positions in the queue's current contents; for example, a start of
                // 5, a maximum of 3 and a count of 6 yield only index 5.
                for (var index = startingFromTravelIndex; index < _travelsConcurrentQueue.Count && index < startingFromTravelIndex + maxNumberOfTravels; index++)
                {
                    var travel = _travelsConcurrentQueue.ElementAtOrDefault(index);
                    if (travel == null)
                    {
                        Logger.Log(LogLevel.Error, $"No travel with index {index} in _travelsConcurrentQueue.");
                        throw new InvalidOperationException();
                    }

                    travelsToBeSentToMainBoard.Enqueue(travel);
                }

                // When the batch holds the final id, the base is told the motion plan ends there.
                if (travelsToBeSentToMainBoard.Any(t => (int)t["id"] == TotalTravels))
                {
                    MotionPlanEnd(TotalTravels);
                }

                return travelsToBeSentToMainBoard;
            }
        }

        protected override bool AreThereMoreTravelsToBeSentToMainBoard(int startingFromTravelIndex)
        {
            if (startingFromTravelIndex < _travelsConcurrentQueue.Count)
                return true;
            return false;
        }

        public override void PrepareTravels(int startTravelId, int sliceId = 0)
        {
            lock (TravelLock)
            {
                // Only the first call sets the resume point; later calls continue after
                // LastPrintedTravelId.
                if (!IsPrepared)
                {
                    LastPrintedTravelId = startTravelId;
                }

                var travelsInPlan = _planParser.GetTravels(LastPrintedTravelId + 1);
                Logger.Log(LogLevel.Info, $"Found {travelsInPlan.Count} travels in the plan");

                // The method returns without change when nothing is left to load, when the first
                // id is not beyond the last queued one, or when the queue still holds travels, so
                // new travels are loaded only into an empty queue.
                if (!travelsInPlan.Any()) return;

                var lastTravelId = _travelsConcurrentQueue.Any() ? (int) _travelsConcurrentQueue.Last()["id"] : 0;

                if ((int) travelsInPlan.First()["id"] <= lastTravelId) return;

                if (_travelsConcurrentQueue.Any())
                {
                    Logger.Log(LogLevel.Error, $"_travelsConcurrentQueue is not empty, _travelsConcurrentQueue.Count = {_travelsConcurrentQueue.Count}");
                    return;
                }
                
                PendingTravels.Clear();
                _travelIdSliceQueue.Clear();
                _repetitiveTravel = false;
                try
                {
                    // A plan without the repetitive flag leaves _repetitiveTravel false.
                    _repetitiveTravel = _planParser.IsRepetitiveTravels();
                }
                catch (Exception)
                {
                    Logger.Log(LogLevel.Warning, "Not Found RepetitiveTravels in file");
                }
                Logger.Log(LogLevel.Warning, $"Found repetitiveTravel from file is {_repetitiveTravel} in the plan");

                foreach (var travel in travelsInPlan)
                {                    
                    var id = (int) travel["id"];
                    var drops = travel["theseDrops"].ToObject<int[]>();
                    var zAxisMove = (float)travel["z_axis_move_microns"];
                    // A duplicate id keeps its first drop array and is only logged; the travel is
                    // still queued.
                    if (!PendingTravels.TryAdd(id, drops))
                    {
                        Logger.Log(LogLevel.Error, $"Duplicated entries found for travel = {id} in PendingTravels");
                    }

                    // A nonzero Z move marks a slice boundary, and ZAxisMoveMicrons ends up
                    // holding the last such move in the loaded travels.
                    if (!zAxisMove.Equals7DigitPrecision(0.00f))
                    {
                        ZAxisMoveMicrons = zAxisMove;
                        _travelIdSliceQueue.Enqueue(id);
                    }

                    _travelsConcurrentQueue.Enqueue(travel);
                }

                if (!IsPrepared)
                {
                    // For example, startTravelId 10 with ids 11 to 50 loaded gives TotalTravels 50
                    // and TravelsComplete 10.
                    TotalTravels = _travelsConcurrentQueue.Count + startTravelId;
                    TravelsComplete = startTravelId;
                }

                IsPrepared = true;
            }
        }

        public override void PrinterReady()
        {
            Logger.Log(LogLevel.Info, "Printer ready, sending files to PrintController");

            PrintController.Reset();

            SendFilesToPrintController(LastPrintedTravelId + 1);
        }

        public override bool IsNeedInJobMaintenanceAfterPedestalCompleted()
        {
            return false;
        }

        public override bool IsNearInJobMaintenanceAfterPedestal()
        {
            return false;
        }

        public override void TravelComplete(int travelId)
        {
            Logger.Log(LogLevel.Info, $"travel {travelId} printed successfully");

            base.TravelComplete(travelId);

            UpdateRollingAverage();

            if (_travelIdSliceQueue.Count > 0 && _travelIdSliceQueue.Peek() == travelId)
            {
                // Integer division: boundaries at travels 40 and then 42 give (40 − 0) / 4 = 10,
                // and then (42 − 40) / 4 = 0, which is raised to 1.
                CurrentSwathsPerSlice = Math.Max((travelId - _lastTravelIdDequeued) / 4, 1);
                _lastTravelIdDequeued = _travelIdSliceQueue.Dequeue();

                RaiseSliceComplete();
            }

            // Completion is driven by PendingTravels rather than by the queue; when it is empty,
            // the job is completed.
            if (!PendingTravels.Any())
            {
                Complete();
                Logger.Log(LogLevel.Info, "All travels complete");
            }
        }

        protected override void RemoveCompletedTravelFromQueue(int travelId)
        {
            // An empty queue throws here, while an id mismatch is only logged.
            if (!_travelsConcurrentQueue.TryDequeue(out var travel))
            {
                throw new InvalidOperationException();
            }

            if (travelId != LastPrintedTravelId || travelId != (int) travel["id"])
                Logger.Log(LogLevel.Error, $"Mismatch between printed travelId = {travelId}, LastPrintedTravelId = {LastPrintedTravelId}, dequeue from _travelsConcurrentQueue travel Id {travel["id"]}. They should be equal!");
        }

        protected override void UpdateRollingAverage()
        {
            var now = DateTime.Now;
            // Each sample is the number of seconds since the previous completion, or since Start
            // for the first one.
            RollingAverage.Add((DateTime.Now - _lastTravelTime).TotalSeconds);
            _lastTravelTime = now;

            base.UpdateRollingAverage();
        }

        protected override void UpdatePercentComplete()
        {
            // Math.Round rounds halves to even, so 25 of 200 travels is 12.5 and reports 12.
            PercentComplete = TotalTravels <= 0
                ? 0
                : Math.Round((double)TravelsComplete / TotalTravels * 100);
        }

        protected override void UpdatTimeRemaining()
        {
            // For example, 2.5 s per travel with 175 travels left gives 437.5 s, which is
            // truncated to 437.
            var remainingTime = TimeSpan.FromSeconds(RollingAverage.Average * (TotalTravels - TravelsComplete));
            TimeRemaining = (int)remainingTime.TotalSeconds;
        }

        private void SendFilesToPrintController(int firstTravelId)
        {
            // The task is not awaited, so PrinterReady returns before the controller has the
            // files.
            Task.Run(() =>
            {
                var binFiles = _planParser.GetBinFiles(firstTravelId);

                PrintController.AddPrintFiles(binFiles, firstTravelId, _repetitiveTravel);
            });
        }
        public override bool IsNearJobEnd()
        {
            // For example, 500 total travels with 450 printed leaves 50, which is under 100, so
            // the result is true.
            var isNearJobEnd = (TotalTravels - LastPrintedTravelId) < NumOfTravelsJobEnDThreshold;
            Logger.Log(LogLevel.Info,$"TotalTravels = {TotalTravels}, LastPrintedTravelId = {LastPrintedTravelId}, isNearJobEnd = {isNearJobEnd} ");                                    
            return isNearJobEnd;
        }

        public override bool AnyTravelsInQueue { get => _travelsConcurrentQueue.Any(); }

        protected override void Dispose(bool disposing)
        {
            if(disposing)
            {
                if (_travelsConcurrentQueue.Any())
                {
                    // Drains the queue so the loaded travel tokens are released.
                    while (_travelsConcurrentQueue.TryDequeue(out _)){}
                }
            }
        }
    }
}
