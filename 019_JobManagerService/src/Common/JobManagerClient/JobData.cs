/*
 * Carries one job's display fields as plain settable properties behind IJobData, so queue views
 * can hold it; ZalneVikAdapter.BuildJobData fills it from service data.
 */
using Common.JobManagerClient.Interfaces;

namespace Common.JobManagerClient
{
    /// <summary>
    /// Display-ready job record built by ZalneVikAdapter.BuildJobData; times are Unix seconds and
    /// durations are whole seconds.
    /// </summary>
    public class JobData : IJobData
    {
        /// <summary>
        /// Parsed from the first eight hex digits of Guid, e.g. "0000002a…" gives 42.
        /// </summary>
        public uint JobId { get; set; }
        public string Guid { get; set; }
        public int JobPositon { get; set; }
        public string JobName { get; set; }
        public string UserName { get; set; }
        public string EncodedImage { get; set; }
        public int Duration { get; set; }
        public string JobStatus { get; set; }
        /// <summary>
        /// The second and third entries counted from the end of the status history; empty strings
        /// when the history is missing or too short.
        /// </summary>
        public string JobStatusHistory1 { get; set; }
        public string JobStatusHistory2 { get; set; }
        public long StartTime { get; set; }
        public long EndTime { get; set; }
        public int TimeRemaining { get; set; }
        public int CurrentSliceNum { get; set; }
        public int TotalNumSlices { get; set; }
        public bool IsMissingJobFile { get; set; }
        public bool IsPrintingStarted { get; set; }
        public int PrintingMode { get; set; }
        public bool IsReadingError { get; set; }
        public List<KeyValuePair<string, float>> MaterialsInfo { get; set; }
        /// <summary>
        /// Live quantities, kept only for materials whose name matches a MaterialsInfo key.
        /// </summary>
        public List<KeyValuePair<string, float>> CurrentConsumptionMaterials { get; set; }
        public List<KeyValuePair<string, string>> MaterialsNames { get; set; }
    }
}
