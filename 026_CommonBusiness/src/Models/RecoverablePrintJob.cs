/*
 * Records the point a print job reached: Z position, last slice and travel, travels left in that
 * slice, and job id. It also keeps per-job knock, theta stall and theta encoder error counters
 * plus an air slice offset. It can be built empty, copied from any IRecoverablePrintJob, or built
 * from explicit values. All properties stay settable afterwards.
 */
using Common.Business.Interfaces.Models;

namespace Common.Business.Models
{
    public class RecoverablePrintJob : IRecoverablePrintJob
    {
        public RecoverablePrintJob()
        { }

        /// <summary>
        /// Copies all ten interface properties one by one. A null source throws
        /// NullReferenceException.
        /// </summary>
        public RecoverablePrintJob(IRecoverablePrintJob recoverablePrintJob)
        {
            IsStudioPrintJob = recoverablePrintJob.IsStudioPrintJob;
            ZAxisPosition = recoverablePrintJob.ZAxisPosition;
            LastTravelId = recoverablePrintJob.LastTravelId;
            LastSlice = recoverablePrintJob.LastSlice;
            UnprintedTravelsInLastSlice = recoverablePrintJob.UnprintedTravelsInLastSlice;
            JobId = recoverablePrintJob.JobId;

            KnockCountForCurrJob = recoverablePrintJob.KnockCountForCurrJob;
            ThetaStallForCurrentJob = recoverablePrintJob.ThetaStallForCurrentJob;
            ThetaEncoderErrorForCurrentJob = recoverablePrintJob.ThetaEncoderErrorForCurrentJob;

            AirSliceOffset = recoverablePrintJob.AirSliceOffset;
        }

        /// <summary>
        /// The parameter order puts the slice before the travel id, unlike the assignment order
        /// below. The three counters and the offset default to 0 when omitted.
        /// </summary>
        public RecoverablePrintJob(bool isStudioPrintJob, float zAxisPosition, int lastSlice, 
            int lastTravelId, int unprintedTravelsInLastSlice, uint jobId, int knockCountForCurrJob = 0,
            int thetaStallForCurrentJob = 0, int thetaEncoderErrorForCurrentJob = 0, float airSliceOffset = 0)
        {
            IsStudioPrintJob = isStudioPrintJob;
            ZAxisPosition = zAxisPosition;  
            LastTravelId = lastTravelId;
            LastSlice = lastSlice;
            UnprintedTravelsInLastSlice = unprintedTravelsInLastSlice;
            JobId = jobId;

            KnockCountForCurrJob = knockCountForCurrJob;
            ThetaStallForCurrentJob = thetaStallForCurrentJob;
            ThetaEncoderErrorForCurrentJob = thetaEncoderErrorForCurrentJob;
            AirSliceOffset = airSliceOffset;
        }

        public bool IsStudioPrintJob { get; set; }

        public float ZAxisPosition { get; set; }

        public int LastTravelId { get; set; }

        public int LastSlice { get; set; }

        public int UnprintedTravelsInLastSlice { get; set; }

        public uint JobId { get; set; }

        public int KnockCountForCurrJob { get; set; }

        public int ThetaStallForCurrentJob { get; set; }

        public int ThetaEncoderErrorForCurrentJob { get; set; }

        public float AirSliceOffset { get; set; }

        /// <summary>
        /// Labels ZAxisPosition as NextSliceZAxis and the slice and travel as last printed. The
        /// counters, studio flag and air slice offset are left out of the text.
        /// </summary>
        public override string ToString()
        {
            return $"NextSliceZAxis = {ZAxisPosition}, " +
                $"LastPrintedSlice = {LastSlice}, " +
                $"LastPrintedTravelId = {LastTravelId}, " +
                $"UnprintedTravelsInSlice = {UnprintedTravelsInLastSlice}, " +
                $"JobId = {JobId}";
        }
    }
}
