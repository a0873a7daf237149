/*
 * ResumingState chooses where a resumed job goes next. On Enter it reads the print manager status
 * once. Depending on that status it raises an error, throws, or changes to PrePrint or PostPrint
 * based on the job flags. A print job cancellation moves the machine to Idle.
 */
using Common.Business.Interfaces.Factories;
using Common.Business.Interfaces.Managers;
using Common.Business.Interfaces.StateMachines;
using Common.Hardware;
using Common.Services;
using Common.Services.Errors;
using Common.Services.Interfaces.Errors;

using Jaldetia.Common.Utilities.Logging;

namespace Common.Business.StateMachines.States
{
    /// <summary>
    /// The resuming state.
    /// </summary>
    public class ResumingState : PrintStateBase
    {
        #region Fields
        
        private readonly IStateMachine _stateMachine;
        
        #endregion

        #region Constructor

        /// <summary>
        /// Creates an instance of the printing state.
        /// </summary>
        /// <param name="stateMachine">The parent's state machine.</param>
        /// <param name="operationFactory">The <see cref="IOperationFactory"/> instance.</param>
        /// <param name="printManager">The <see cref="IPrintManager" /> instance.</param>
        /// <param name="errorHandler">The IErrorHandler instance.</param>
        public ResumingState(IStateMachine stateMachine,
                             IOperationFactory operationFactory,
                             IPrintManager printManager,
                             IErrorHandler errorHandler)
            : base(stateMachine, operationFactory, ApplicationState.Resuming, printManager, errorHandler)
        {
            _stateMachine = stateMachine;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// The enter method.
        /// </summary>
        public override void Enter()
        {
            Prepare();
        }

        /// <summary>
        /// Prepares for resumption of a print job.
        /// </summary>
        private void Prepare()
        {
            switch (PrintManager.Status)
            {
                // A print manager that is aborting cannot resume, so a state error is raised and
                // the state is kept.
                case PrintManagerStatus.Aborting:
                    RaiseError(CycloneErrorsAlerts.PrintManagerStateError.Code);
                    break;

                // No connected device: an error is raised instead of a transition.
                case PrintManagerStatus.NotConnected:
                    RaiseError(CycloneErrorsAlerts.DeviceNotConnected.Code);
                    break;

                // From these statuses the next state is chosen from the job flags.
                case PrintManagerStatus.Ready:
                case PrintManagerStatus.InJob:
                case PrintManagerStatus.InManualMaintenance:
                case PrintManagerStatus.PrePrint:
                case PrintManagerStatus.ReadyToPrint:
                    Logger.Log(LogLevel.Debug,
                        $"Prepare; PrintManagerStatus = {PrintManager?.Status}; PrinterStatus = {PrintManager?.Printer.Status}; JobInProgress = {PrintManager.JobInProgress}; JobStopped = {PrintManager.JobStopped}");
                    // Read once and used both to pick the target and as the permit argument.
                    var jobStopped = PrintManager.JobStopped;
                    // Example: JobInProgress true, PreparingJob false, jobStopped false gives
                    // PrePrint with permit false; jobStopped true always gives PostPrint with
                    // permit true; no job in progress or preparing and not stopped gives PostPrint
                    // with permit false.
                    ChangeState((PrintManager.JobInProgress || PrintManager.PreparingJob) && !jobStopped ?
                        ApplicationState.PrePrint : ApplicationState.PostPrint, jobStopped);
                    break;

                default:
                    // Any other status throws out of Enter instead of changing state.
                    throw new System.InvalidOperationException($"Cannot resume when print manager in current state: {PrintManager.Status}");
            }
        }

        /// <summary>
        /// Called when the <see cref="PrintStateBase.PrintManager"/> raises the PrintJobCancelled event.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The event args.</param>
        protected override void OnPrintJobCancelled(object sender, System.EventArgs e)
        {
            // A cancelled job ends the resume and returns to Idle with permit true; ChangeState
            // unsubscribes first.
            ChangeState(ApplicationState.Idle, true);
        }

        #endregion
    }
}
