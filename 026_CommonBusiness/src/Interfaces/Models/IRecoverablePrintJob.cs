namespace Common.Business.Interfaces.Models
{
    /// <summary>
    /// Saved position of a job for resume. Studio jobs resume by travel id and slice, while for
    /// Portal jobs LastSlice holds an offset. IsStudioPrintJob tells which reading applies.
    /// </summary>
    public interface IRecoverablePrintJob
    {
        /// <summary>
        /// Indicates if recoveryData saved for a Studio Print Job
        /// </summary>
        bool IsStudioPrintJob { get; set; }

        /// <summary>
        /// Platter position.
        /// </summary>
        float ZAxisPosition { get; set; }

        /// <summary>
        /// LastPrintedTravelId - for Studio jobs.
        /// </summary>
        int LastTravelId { get; set; }

        /// <summary>
        /// LastSlice (Studio job) / offset (Portal job).
        /// </summary>
        int LastSlice { get; set; }

        /// <summary>
        /// Unprinted travels in last slice.
        /// </summary>
        int UnprintedTravelsInLastSlice { get; set; }

        /// <summary>
        /// CurrentJobId.
        /// </summary>
        uint JobId { get; set; }

        /// <summary>
        /// Used for Data save support - to determine the number of knocks for the current job.
        /// </summary>
        int KnockCountForCurrJob { get; set; }

        /// <summary>
        /// Used for Data save support - to determine the number of spindle stalls for the current job.
        /// </summary>
        int ThetaStallForCurrentJob { get; set; }

        /// <summary>
        /// Used for Data save support - to determine the number of encoder errors for the current job.
        /// </summary>
        int ThetaEncoderErrorForCurrentJob { get; set; }

        /// <summary>
        /// Used for Studio Resume with firmware update support.
        /// </summary>
        float AirSliceOffset { get; set; }
    }
}
