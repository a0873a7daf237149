/*
 * Carries one path execution snapshot in one of two shapes: a print job with slice progress and
 * times, or a wizard step with a status. Each constructor sets every property, so the shape not in
 * use reads as empty strings and zeros rather than null.
 */
namespace MTConnectCycloneAdapter
{
    public class MtConnectPathExecutionData
    {
        public MtConnectPathExecutionData(string jobName, uint printJobId, int sliceTotal, int currentSliceId, 
            string startTime, string endTime, int timeRemaining)
        {
            JobName = jobName;
            PrintJobId = printJobId;
            SliceTotal = sliceTotal;
            CurrentSliceId = currentSliceId;
            WizardName = string.Empty;
            // A job snapshot reports no wizard action by the enum member's name, not by an empty
            // string.
            WizardStatus = MTConnectCommon.WizardAction.None.ToString();
            StartTime = startTime;
            EndTime = endTime;
            TimeRemaining = timeRemaining;
        }

        public MtConnectPathExecutionData(string wizardName, string wizardStatus)
        {
            JobName = string.Empty;
            PrintJobId = 0;
            SliceTotal = 0;
            CurrentSliceId = 0;
            WizardName = wizardName;
            WizardStatus = wizardStatus;
            StartTime = string.Empty;
            EndTime = string.Empty;
            TimeRemaining = 0;
        }

        public string JobName { get; private set; }
        public uint PrintJobId { get; private set; }
        public int SliceTotal { get; private set; }
        public int CurrentSliceId { get; private set; }
        public string WizardName { get; private set; }
        public string WizardStatus { get; private set; }
        /// <summary>
        /// These three have no setter, so only the constructors can assign them.
        /// </summary>
        public string StartTime { get; }
        public string EndTime { get; }
        public int TimeRemaining { get; }
    }
}
