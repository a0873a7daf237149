/*
 * Declares a read-only view of one job: its ids, name and user, an encoded image, its status with
 * two history entries, start and end times, slice progress, state flags and material lists.
 */
using System;
using System.Collections.Generic;
using JobManagerService;

namespace Common.JobManagerClient.Interfaces
{
    public interface IJobData
    {
        uint JobId { get; }
        string Guid { get; }
        int JobPositon { get; }
        string JobName { get; }
        string UserName { get; }
        string EncodedImage { get; }
        int Duration { get; }
        string JobStatus { get; }
        string JobStatusHistory1 { get; }
        string JobStatusHistory2 { get; }
        long StartTime { get; }
        long EndTime { get; }
        int TimeRemaining { get; }
        int CurrentSliceNum { get; }
        int TotalNumSlices { get; }
        bool IsMissingJobFile { get; }
        bool IsPrintingStarted { get; }
        int PrintingMode { get; }
        bool IsReadingError { get; }
        /// <summary>
        /// These material lists hold key/value pairs rather than dictionaries, so they keep order
        /// and can hold the same key twice.
        /// </summary>
        List<KeyValuePair<string, float>> MaterialsInfo { get; }
        List<KeyValuePair<string, float>> CurrentConsumptionMaterials { get; }
        List<KeyValuePair<string, string>> MaterialsNames { get; }
    }
}
