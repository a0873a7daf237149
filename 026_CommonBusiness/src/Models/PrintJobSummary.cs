/*
 * Collects the outcome of one print job for a summary log: identity, timing, stop position, slices
 * printed and per-cartridge consumption text. It also counts how often each in-job branch sequence
 * was taken. ToString renders all of it as one multi-line message.
 */
using System;
using System.Collections.Generic;

namespace Common.Business.Models
{
    public class PrintJobSummary
    {
        /// <summary>
        /// Keyed by switching-sequence name; each value counts how many times that branch ran.
        /// </summary>
        private readonly Dictionary<string, int> _embeddedSequenceBranchFlowCounter = new Dictionary<string, int>();
        public PrintJobSummary(string jobName, uint jobId, int cartridgeCount)
        {
            JobName = jobName;
            JobId = jobId;
            // -1 marks that no stop position has been recorded yet.
            LastSlicePrintedOnStop = -1;
            LastTravelPrintedOnStop = -1;
            // One slot per cartridge. The slots start as null until a caller fills them.
            MaterialConsumption = new string[cartridgeCount];
        }

        public string JobName { get; }
        public uint JobId { get; }

        /// <summary>
        /// A new sequence is added with count 1, and a known one is incremented. For example, "A"
        /// reported twice ends at 2.
        /// </summary>
        public void AddEmbeddedSequenceBranchFlow(string switchingSequence)
        {
            int currentCount = 0;
            if (_embeddedSequenceBranchFlowCounter.TryGetValue(switchingSequence, out currentCount))
            {
                _embeddedSequenceBranchFlowCounter[switchingSequence] = currentCount+1;
            }
            else
            {
                _embeddedSequenceBranchFlowCounter.Add(switchingSequence,++currentCount);
            }
        }

        public TimeSpan OnBoardTime { get; set; }
        public DateTime PrintStartTime { get; set; }
        public DateTime PrintEndTime { get; set; }
        public string JobCompletionStatus { get; set; }
        public int LastSlicePrintedOnStop { get; set; }
        public int LastTravelPrintedOnStop { get; set; }
        public int NumSlicesPrinted { get; set; }
        public string[] MaterialConsumption { get; set; }
        public int NonPrintingRevolutionNumber { get; set; }

        /// <summary>
        /// Branch counts are listed in dictionary order. The duration is end time minus start time
        /// written as TimeSpan text, for example 01:30:00 for a 90-minute job.
        /// </summary>
        public override string ToString()
        {
            string SwithingString = "";
            foreach (var v in _embeddedSequenceBranchFlowCounter)
            {
                SwithingString += $"sequence: {v.Key} preformed: {v.Value} ";
            }
            return $"Print job summary - Name: {JobName} ID: {JobId}\n" +
                   $"\tStatus: {JobCompletionStatus}\tLastSlice: {LastSlicePrintedOnStop}\tLastTravel: {LastTravelPrintedOnStop}\n" +
                   $"\tMaterial consumption:\n {string.Join("\n\t", MaterialConsumption)}\n" +
                   $"\tPh print time counters: updated later, follow log\n" +
                   $"\tSelect In-Job Branch sequence flow: {SwithingString}\n" +
                   $"\tPrint Duration: {string.Format((PrintEndTime - PrintStartTime).ToString(), "HH:MM:SS")}"; 
        }
    }
}
