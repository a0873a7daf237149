/*
 * An immutable value describing a print job for passing in events. The constructor copies every
 * argument into a readonly field, and ToString puts all the fields on one line for logging.
 */
using System.Linq;

namespace Common.Business
{
    public struct PrintJobMetadata
    {
        /// <summary>
        /// Only the last five parameters have defaults, so callers must pass the first eleven. A
        /// default struct skips this constructor and leaves every string and array null.
        /// </summary>
        public PrintJobMetadata(int totalSlices, float totalHeightInMm, bool shift600Dpi, bool isResumedJob, string jobName, uint jobId, float boundingRMin, float boundingRMax, float takenDeadZoneAngle, string[] modelNames, string printmode,float startHeightOffsetMicrons = 0, bool hasAirPixels = false, int[] stopSlices = null, int pedestalCompletionSlice = 0, int actionAfterPedestalCompleted = 0)
        {
            TotalSlices = totalSlices;
            TotalHeightInMm = totalHeightInMm;
            Shift600Dpi = shift600Dpi;
            IsResumedJob = isResumedJob;
            JobName = jobName;
            JobId = jobId;
            BoundingRMin = boundingRMin;
            BoundingRMax = boundingRMax;
            TakenDeadZoneAngle = takenDeadZoneAngle;
            // ModelNames keeps the caller's array reference, so later changes to that array show
            // up here, unlike StopSlices.
            ModelNames = modelNames;
            PrintMode = printmode;
            StartHeightOffsetMicrons = startHeightOffsetMicrons;
            HasAirPixels = hasAirPixels;
            // StopSlices is copied with ToArray, so the caller can reuse its array. Null stays
            // null, and ToString prints it as empty.
            StopSlices = stopSlices != null ? stopSlices.ToArray() : null;
            PedestalCompletionSlice = pedestalCompletionSlice;
            ActionAfterPedestalCompleted = actionAfterPedestalCompleted;
        }

        public readonly int TotalSlices;
        public readonly float TotalHeightInMm;
        public readonly bool Shift600Dpi;
        public readonly bool IsResumedJob;
        public readonly string JobName;
        public readonly uint JobId;
        public readonly float BoundingRMin;
        public readonly float BoundingRMax;
        public readonly float TakenDeadZoneAngle;
        public readonly string[] ModelNames; // Order matches the expectation of printMode below
        public readonly string PrintMode;
        public readonly float StartHeightOffsetMicrons;
        public readonly bool HasAirPixels;
        public readonly int[] StopSlices;
        public readonly int PedestalCompletionSlice;
        public readonly int ActionAfterPedestalCompleted;
        public override string ToString()
        {
            // ModelNames is joined with no null fallback, so a null array makes string.Join throw
            // ArgumentNullException, whereas a null StopSlices is replaced with an empty array.
            return $"TotalSlices: {TotalSlices} TotalHeightInMm: {TotalHeightInMm}  " +
                $"Shift600Dpi: {Shift600Dpi} IsResumedJob: {IsResumedJob} " +
                $"JobName: {JobName} JobId: {JobId} BoundingRMin: {BoundingRMin} " +
                $"BoundingRMax: {BoundingRMax} TakenDeadZoneAngle: {TakenDeadZoneAngle} " +
                $"ModelNames:{string.Join(",", ModelNames)}, PrintMode: {PrintMode}, " +
                $"StartHeightOffset: {StartHeightOffsetMicrons}, " +
                $"HasAirPixels: {HasAirPixels}, StopSlices: {string.Join(",", StopSlices ?? new int[]{})}" +
                $"PedestalCompletionSlice: {PedestalCompletionSlice}, ActionAfterPedestalCompleted: {ActionAfterPedestalCompleted}"
                ;
        }
    }
}
