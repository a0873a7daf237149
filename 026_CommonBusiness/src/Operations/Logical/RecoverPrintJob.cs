/*
 * Checks at startup for a print job the print manager recorded as failed, and offers to recover
 * it. Initialize and Run each query GetFailedPrintJob, and a record whose recoverable job is not a
 * Studio job is discarded through ResetFailedPrintJobRecord. For a Studio job, Initialize
 * publishes its JobId as ResumableJobId. Run then asks the print manager to recover the job, logs
 * a summary and awaits the inherited prompt run. Each return in Run reports success with
 * NextOperationIndex.
 */
using Common.Business.Interfaces;
using Common.Business.Interfaces.Configuration.Logical;
using Common.Business.Interfaces.Managers;
using Common.Business.Interfaces.Models;
using Common.Business.Interfaces.Operations;
using Common.Services.Interfaces.Errors;

using Jaldetia.Common.Utilities.Logging;

using System;
using System.Text;
using System.Threading;
using System.Threading.Tasks;


namespace Common.Business.Operations.Logical
{
    public class RecoverPrintJob : PromptToContinue, IRecoverPrintJob
    {
        #region FIELDS
        /// <summary>
        /// The failed-job record last read from the print manager; it stays null until a record
        /// with a recoverable job has been read.
        /// </summary>
        private IPrintJobMaintenanceData _lostPrintJob = null;

        /// <summary>
        /// The print manager, used through its IPrintManagerPrimitiveApi interface to query,
        /// recover and reset the failed-job record.
        /// </summary>
        private readonly IPrintManagerPrimitiveApi _printManagerApi;
        #endregion

        #region CONSTRUCTOR
        public RecoverPrintJob(IRecoverPrintJobConfiguration configuration, IErrorHandler errorHandler, IParameterManager parameterManager, IPrintManager printManager, Common.Services.IMachineConfiguration machineConfiguration)
            : base(OperationPrimitive.RecoverPrintJob, 
                  configuration, errorHandler, parameterManager, machineConfiguration)
        {
            if (configuration == null || !configuration.IsValid)
                throw new ArgumentOutOfRangeException("configuration");

            if (printManager == null)
                throw new ArgumentOutOfRangeException("printManager");
            _printManagerApi = printManager;

            Prompt = configuration.Prompt;
            Timeout = configuration.Timeout;
            RequiredAction = configuration.RequiredAction;
            PromptToContinueBlockingType = configuration.PromptToContinueBlockingType;
        }
        #endregion

        #region METHODS

        public override void Initialize(string sequenceName, Guid guid, CancellationToken cancellationToken, IMaintenanceOperationData maintenanceOperationData, IErrorStatus errorStatus = null)
        {
            base.Initialize(sequenceName, guid, cancellationToken, maintenanceOperationData, errorStatus);
            // Only the first element of the returned tuple is used. A null record, or one without
            // RecoverablePrintJob, leaves this operation unchanged.
            var (printJobMaintenanceData, _) = _printManagerApi.GetFailedPrintJob();
            if (printJobMaintenanceData?.RecoverablePrintJob != null)
            {
                if (!printJobMaintenanceData.RecoverablePrintJob.IsStudioPrintJob)
                {
                    // A non-Studio job is not recovered here. Its record is cleared so it is not
                    // reported again, and _lostPrintJob keeps its previous value.
                    Logger.Log(LogLevel.Warn, $"Running init {DisplayName}, last job is not Studio Job {printJobMaintenanceData}");
                    ResetFailedPrintJobRecord();
                    return;
                }

                _lostPrintJob = printJobMaintenanceData;
                // Tells the print manager which job may be resumed.
                _printManagerApi.ResumableJobId = _lostPrintJob.RecoverablePrintJob.JobId;
            }
        }

        public override async Task<OperationResult> Run(CancellationToken cancellationToken)
        {
            Logger.Log(LogLevel.Debug, "Running operation " + DisplayName);

            // Queried again rather than relying on Initialize, so Run acts on the record as it
            // stands now.
            var (printJobMaintenanceData, _) = _printManagerApi.GetFailedPrintJob();
            if (printJobMaintenanceData?.RecoverablePrintJob != null)
            {
                if (!printJobMaintenanceData.RecoverablePrintJob.IsStudioPrintJob)
                {
                    Logger.Log(LogLevel.Warn, $"Last print jobs is not a Studio Print Job: {_lostPrintJob}");
                    ResetFailedPrintJobRecord();
                    // After a non-Studio record is cleared, the sequence continues with success
                    // and no prompt.
                    return new OperationResult(true, NextOperationIndex);
                }
            }
            else
            {
                Logger.Log(LogLevel.Warn, "Record of lost print jobs is not exist or missing RecoverablePrintJob data");
                // Nothing to recover, so the sequence continues without prompting.
                return new OperationResult(true, NextOperationIndex);
            }

            _lostPrintJob = printJobMaintenanceData;

            if(_lostPrintJob?.RecoverablePrintJob == null)
            {
                Logger.Log(LogLevel.Warn, $"Recoverable PrintJob == null: {_lostPrintJob}");
                return new OperationResult(true, NextOperationIndex);
            }

            if (_lostPrintJob != null && _lostPrintJob.RecoverablePrintJob.IsStudioPrintJob)
            {

                // Recovery is requested before the prompt is shown, and the summary from
                // FailedMessage is logged at Warn level.
                RecoverFailedPrintJob();
                Logger.Log(LogLevel.Warn, FailedMessage() ?? "");
            }

            // Waits for the inherited prompt to finish; this method then builds its own result
            // from NextOperationIndex.
            await base.Run(cancellationToken);
            return new OperationResult(true, NextOperationIndex);
        }

        private string FailedMessage()
        {
            StringBuilder sb = new StringBuilder();
            // Keeps only the text after the last backslash, so jobs\a\part becomes part. With no
            // backslash, LastIndexOf gives -1 and the whole name is kept.
            int index = _lostPrintJob.Name.LastIndexOf('\\');
            var jobName = _lostPrintJob.Name.Substring(index + 1);

            // Studio jobs are summarised by their last slice; other jobs by their last travel id.
            if (_lostPrintJob.RecoverablePrintJob.IsStudioPrintJob)
            {
                sb.AppendLine("A failed StudioPrintJob was detected on startup");
                sb.AppendLine($"Job Name: {jobName}");
                sb.AppendLine($"Last Printed Slice: {_lostPrintJob.RecoverablePrintJob.LastSlice}");
            }
            else
            {
                sb.AppendLine($"A failed Print-From-File job was detected on startup");
                sb.AppendLine($"Job Name: {jobName}");
                sb.AppendLine($"Last Travel: {_lostPrintJob.RecoverablePrintJob.LastTravelId}");
            }
            
            return sb.ToString();
        }
        #endregion

        #region private functions

        private void RecoverFailedPrintJob()
        {
            Logger.Log(LogLevel.Warn, $"Calling RecoverFailedPrintJob()");
            _printManagerApi.RecoverFailedPrintJob();
        }

        private void ResetFailedPrintJobRecord()
        {
            Logger.Log(LogLevel.Warn, $"Calling ResetFailedPrintJobRecord()");
            _printManagerApi.ResetFailedPrintJobRecord();
        }
        #endregion
    }
}
