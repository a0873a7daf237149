/*
 * Turns a service job descriptor, optional live status and printer history into a JobData record.
 * BuildJobData does the work, using jobStatusToString for labels. It also uses one static name
 * dictionary: each consumption entry is first added through AddToMaterialNameMDict, then names are
 * read back through DisplayNameToLicenseName. The dictionary lives across all calls and is never
 * cleared, so pairs learned from one job also apply to later jobs.
 */
using JobManagerService;
using static JobManagerService.PrinterHistoryParameters;

namespace Common.JobManagerClient.Utils
{
    public class ZalneVikAdapter
    {
        /// <summary>
        /// Keys are consumption Item3 values and values are Item1 values; it is created on first
        /// use and keeps only the first pair for each key.
        /// </summary>
        static Dictionary<string, string> staticMaterialNamesDict;

        public static JobData BuildJobData(JobManagerService.JobDescriptorExtern jobDescriptor, JobManagerService.JobStatusExtern jobStatus, List<PrinterHistoryParametersSet> printerHistoryParametersSetLst)
        {
            JobData jobData = new JobData();

            // A TrayId that is shorter than eight characters or not hex throws here, before any
            // other field is set.
            jobData.JobId = Convert.ToUInt32(jobDescriptor.TrayId.Substring(0, 8), 16);
            jobData.Guid = jobDescriptor.TrayId;
            jobData.JobName = jobDescriptor.TrayName;
            jobData.UserName = jobDescriptor.Owner;
            jobData.EncodedImage = "";
            var image = jobDescriptor.TraySnapshotInBytes;
            if (image.Stream != null)
                jobData.EncodedImage = Convert.ToBase64String(image.Stream);
            // Convert.ToInt32 rounds half to even, e.g. 90.5 s gives 90 and 91.5 s gives 92.
            jobData.Duration = Convert.ToInt32(jobDescriptor.EstimatedDuration.TotalSeconds);
            jobData.JobStatus = jobStatusToString(jobDescriptor.Status);


            jobData.JobStatusHistory1 = "";
            jobData.JobStatusHistory2 = "";
            if (jobDescriptor.StatusHistoryList != null)
            {
                // Reversed, so index 0 is the list's last entry and is skipped; e.g. [Queue,
                // Print, Finish] gives History1 "Printing" and History2 "Queue".
                var revarseStatusHistoryList = jobDescriptor.StatusHistoryList.Reverse().ToArray();
                for (int i = 1; i < 3 && i < revarseStatusHistoryList.Length; i++)
                {
                    if (i == 1) jobData.JobStatusHistory1 = jobStatusToString(revarseStatusHistoryList[i].Item2);
                    if (i == 2) jobData.JobStatusHistory2 = jobStatusToString(revarseStatusHistoryList[i].Item2);
                }
            }


            jobData.StartTime = jobDescriptor.ActualPrintStartTime;
            jobData.TimeRemaining = Convert.ToInt32(jobDescriptor.EstimatedTimeRemaining.TotalSeconds);
            try
            {
                // The first history set's EndTime wins. Otherwise an unfinished, unarchived job
                // with time left ends at now plus the remaining time, e.g. now 1000 with 120 s
                // left gives 1120. Any other case gives 0.
                if (printerHistoryParametersSetLst.Count > 0)
                { 
                    jobData.EndTime = Convert.ToInt64(printerHistoryParametersSetLst[0].EndTime);
                }
                else
                {
                    if (jobData.TimeRemaining> 0  && jobDescriptor.Status != eTrayState.Finish  && jobDescriptor.Status != eTrayState.Archive)
                    {
                        var dt = DateTime.Now;
                        jobData.EndTime = new DateTimeOffset(dt).ToUnixTimeSeconds() + jobData.TimeRemaining;
                    }
                    else
                    {
                        jobData.EndTime = 0;
                    }
                }
            }
            catch
            {
                // Any failure above, such as a null history list, leaves EndTime at 0 instead of
                // failing the whole build.
                jobData.EndTime = 0;
            }

            // Without live status the slice counts stay 0, which also forces IsPrintingStarted to
            // false below.
            if (jobStatus != null)
            {
                jobData.CurrentSliceNum = jobStatus.CurrentSliceNum;
                jobData.TotalNumSlices = jobStatus.TotalNumSlices;
            }

            jobData.JobPositon = jobDescriptor.QueueOrder;
            jobData.IsMissingJobFile = jobDescriptor.IsMissingJobFile;

            jobData.IsPrintingStarted = false;
            // Printing counts as started only if the history ever reached Print and at least one
            // slice is done.
            if (jobDescriptor.StatusHistoryList != null)
            {
                foreach (var item in jobDescriptor.StatusHistoryList)
                {
                    if (item.Item2 == eTrayState.Print)
                    {
                        jobData.IsPrintingStarted = jobData.CurrentSliceNum > 0;
                        break;
                    }
                }
            }
            jobData.PrintingMode = jobDescriptor.Mode;


            jobData.MaterialsInfo = new List<KeyValuePair<string, float>>();
            jobData.MaterialsNames = new List<KeyValuePair<string, string>>();
            // Model estimates come before support estimates. Each entry registers its name pair
            // first, so its own lookup can already use the new mapping. Duplicate names are kept.
            foreach (var item in jobDescriptor.EstimatedModelConsumptions)
            {
                AddToMaterialNameMDict(item.Item3, item.Item1);

                jobData.MaterialsInfo.Add(new KeyValuePair<string, float>(DisplayNameToLicenseName(item.Item1), item.Item2));
                jobData.MaterialsNames.Add(new KeyValuePair<string, string>(item.Item3, DisplayNameToLicenseName(item.Item1)));
            }
            foreach (var item in jobDescriptor.EstimatedSupportConsumptions)
            {
                AddToMaterialNameMDict(item.Item3, item.Item1);

                jobData.MaterialsInfo.Add(new KeyValuePair<string, float>(DisplayNameToLicenseName(item.Item1), item.Item2));
                jobData.MaterialsNames.Add(new KeyValuePair<string, string>(item.Item3, DisplayNameToLicenseName(item.Item1)));
            }

            // Uses the same name lookup, so these keys compare equal to the MaterialsInfo keys.
            var consumptionQuantities = new List<KeyValuePair<string, float>>();
            jobData.CurrentConsumptionMaterials = new List<KeyValuePair<string, float>>();
            foreach (var item in jobDescriptor.CurrentConsumptions)
            {
                consumptionQuantities.Add(new KeyValuePair<string, float>(DisplayNameToLicenseName(item.MaterialDisplayName), item.Quantity));
            }

            // Copies the first matching consumption for each MaterialsInfo entry, in MaterialsInfo
            // order. A name listed twice copies the same consumption twice, and unmatched names
            // are dropped.
            for (int i = 0; i < jobData.MaterialsInfo.Count; i++)
            {
                for (int j = 0; j < consumptionQuantities.Count; j++)
                {
                    if (jobData.MaterialsInfo[i].Key == consumptionQuantities[j].Key)
                    {
                        jobData.CurrentConsumptionMaterials.Add(consumptionQuantities[j]);
                        break;
                    }
                }
            }

            return jobData;
        }

        /// <summary>
        /// Archive shows as "Canceled" and Finish as "Completed"; any state not listed gives
        /// "Unknown".
        /// </summary>
        public static string jobStatusToString(eTrayState state)
        {
            switch (state)
            {
                case eTrayState.Print:
                    return "Printing";
                case eTrayState.Queue:
                    return "Queue";
                case eTrayState.Edit:
                    return "Edit";
                case eTrayState.Stop:
                    return "Stopped";
                case eTrayState.Stopping:
                    return "Stopping";
                case eTrayState.Finish:
                    return "Completed";
                case eTrayState.Error:
                    return "Error";
                case eTrayState.Archive:
                    return "Canceled";
                case eTrayState.Processing:
                    return "Processing";
                case eTrayState.Spooling:
                    return "Spooling";
                case eTrayState.Ready:
                    return "Ready";
                case eTrayState.Scheduled:
                    return "Schedule";
                default:
                    return "Unknown";
            }
        }

        /// <summary>
        /// Returns the input unchanged when the dictionary is not yet built or has no such key.
        /// </summary>
        private static string DisplayNameToLicenseName(string displayName)
        {
            if (staticMaterialNamesDict != null && staticMaterialNamesDict.ContainsKey(displayName))
                return staticMaterialNamesDict[displayName];
            return displayName;
        }

        /// <summary>
        /// Pairs with equal names are not stored, and a later pair for an existing key is ignored,
        /// e.g. ("A","B") then ("A","C") keeps A→B.
        /// </summary>
        private static void AddToMaterialNameMDict(string displayName, string materialName)
        {
            if (staticMaterialNamesDict == null) staticMaterialNamesDict = new Dictionary<string, string>();
            if (staticMaterialNamesDict.ContainsKey(displayName))
                return;
            if (displayName != materialName)
            {
                staticMaterialNamesDict.Add(displayName, materialName);
            }
        }
    }
}
