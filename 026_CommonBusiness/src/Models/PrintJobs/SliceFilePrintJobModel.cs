/*
 * Runs a slice print job whose slices come from a slice plan parser, printing each slice as a
 * single swath. RequestSlice pulls the next slice from the parser, queues it through the base
 * class and then signals the base's slice-added event, so code waiting on that event can go on.
 */
using System;
using Jaldetia.Common.Utilities.Logging;
using Common.Business.Interfaces.Wrappers;
using Common.Business.Interfaces.Managers;
using Common.Hardware;
using Common.Hardware.Interfaces.Printer;
using Common.DataAccess.Interfaces;
using Common.Business.Interfaces.Models.PrintJobs;
using Common.Services;
using Common.Services.Interfaces.Errors;
using Common.Hardware.Resources;
using Common.Hardware.Interfaces.SliceProvider;
using Common.DataAccess.Entities;

namespace Common.Business.Models.PrintJobs
{
    public class SliceFilePrintJobModel : SlicePrintJobModel
    {
        private const int SwathsPerSlice = 1;
        private readonly ISlicePlanParser _slicePlanParser;

        public SliceFilePrintJobModel(ISlicePlanParser slicePlanParser, ISlice2TravelsWrapper slice2TravelsWrapper, 
            IParameterManager parameterManager, PrintJobMetadata printJobMetadata, IPrinter printer, IPrintController printController, 
            PrintJobData printJobData, IPrintJobRepository repository, int travelBufferSize, uint jobId, string jobName, string owner, 
            IErrorHandler errorHandler, bool travelDataAnalysisOn, bool travelCrcValidationOn, IJobQueueManager jobQueueManager, 
            bool flexMode, bool isToughLoaded, IMachineConfiguration machineConfiguration, IPrintManager printManager) : base(slice2TravelsWrapper, 
            parameterManager, printJobMetadata, printer, printController, printJobData, repository, travelBufferSize, jobId, jobName, 
            owner, errorHandler, travelDataAnalysisOn, travelCrcValidationOn, jobQueueManager, flexMode, isToughLoaded, machineConfiguration, printManager)
        {
            // The error handler is passed to the base class as well. Here it is only checked for
            // null, and that check runs after the base constructor has already finished.
            _slicePlanParser = slicePlanParser ?? throw new ArgumentNullException(nameof(slicePlanParser));
            if (errorHandler == null)
                throw new ArgumentNullException(nameof(errorHandler));
        }

        protected override int CalculateSwathCount(int travelsInCurrentSlice)
        {
            return SwathsPerSlice;
        }

        /// <summary>
        /// A slice with null or empty data counts as a failure: nothing is queued and nothing is
        /// signalled. The slice is queued before the event is set, so a waiter that wakes up finds
        /// it already in the queue.
        /// </summary>
        protected override SliceRequestStatus RequestSlice()
        {
            var slice = _slicePlanParser.GetNextSlice();
            
            if (slice.Data == null || slice.Data.Length == 0)
            {
                Logger.Log(LogLevel.Error, "No slice read");
                return SliceRequestStatus.Failure;
            }

            AddSliceToQueue(slice);
            _sliceAddedToQueueEvent.Set();
            return SliceRequestStatus.Success;
        }
    }
}
