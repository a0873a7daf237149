/*
 * PrintingState runs the printing phase. On Enter it subscribes to print-manager events and starts
 * the job, then watches PropertyChanged to decide when to move on. A Cancelled status leads to
 * PostPrint with permit true. JobInProgress turning false while the job is not stopped leads to
 * PostPrint with permit false. Both transitions run through Task.Run, so ChangeState, which first
 * unsubscribes, runs apart from the thread raising the event.
 */
using System.ComponentModel;
using System.Diagnostics;
using System.Threading.Tasks;

using Common.Business.Interfaces.Factories;
using Common.Business.Interfaces.Managers;
using Common.Business.Interfaces.StateMachines;
using Common.Hardware;
using Common.Services;
using Common.Services.Interfaces.Errors;

using Jaldetia.Common.Utilities.Logging;

namespace Common.Business.StateMachines.States
{
    /// <summary>
    /// The printing state.
    /// </summary>
    public class PrintingState : PrintStateBase
    {
        #region Fields

        private IStateMachine _stateMachine;
        private IPrintManager _printManager;

        #endregion

        #region Constructor

        /// <summary>
        /// Creates an instance of the printing state.
        /// </summary>
        /// <param name="stateMachine">The parent's state machine.</param>
        /// <param name="operationFactory">The <see cref="IOperationFactory"/> instance.</param>
        /// <param name="printManager">The <see cref="IPrintManager" /> instance.</param>
        /// <param name="errorHandler">The IErrorHandler instance.</param>
        public PrintingState(IStateMachine stateMachine,
                             IOperationFactory operationFactory,
                             IPrintManager printManager,
                             IErrorHandler errorHandler)
            : base(stateMachine, operationFactory, ApplicationState.Printing, printManager, errorHandler)
        {
            _stateMachine = stateMachine;
            _printManager = printManager;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// The enter method.
        /// </summary>
        public override void Enter()
        {
            // Subscribing before Start means status changes raised while the job starts are seen.
            Subscribe();
            PrintManager.Start();
        }

        /// <summary>
        /// Called when the PrintManager.PrintEngine's PropertyChanged event is raised.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The event args.</param>
        protected override void OnPrintManagerPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // With no print manager there is nothing to read, so the event is ignored.
            if (PrintManager == null)
                return;
            if (e.PropertyName == "Status")
            {
                var logLine = $"PropertyChanged; e.PropertyName = {e.PropertyName}; PrintManagerStatus = {PrintManager?.Status}; PrinterStatus = {PrintManager?.Printer.Status}; JobInProgress = {PrintManager?.JobInProgress}; JobStopped = {PrintManager?.JobStopped}";
                Logger.Log(LogLevel.Debug, logLine);
                
                switch (PrintManager.Status)
                {
                    // Cancelled is the only status acted on here; every other status is just
                    // logged.
                    case PrintManagerStatus.Cancelled:
                        Logger.Log(LogLevel.Debug, "Cancelling - Changing state to PostPrint");
                        // Task.Run lets the handler return without waiting for the state change.
                        Task.Run(() => ChangeState(ApplicationState.PostPrint, true));
                        break;
                }
            }
            else if (e.PropertyName == "JobInProgress")
            {
                var logLine = $"PropertyChanged; e.PropertyName = {e.PropertyName}; PrintManagerStatus = {PrintManager?.Status}; PrinterStatus = {PrintManager?.Printer.Status}; JobInProgress = {PrintManager?.JobInProgress}; JobStopped = {PrintManager?.JobStopped}";
                Logger.Log(LogLevel.Debug, logLine);

                // A job still in progress, or one that is stopped rather than finished, keeps the
                // state unchanged. Example: JobInProgress false and JobStopped false passes this
                // check and moves to PostPrint.
                if (PrintManager.JobInProgress || PrintManager.JobStopped)
                    return;
                Logger.Log(LogLevel.Debug, "Job completed - Changing state to PostPrint");
                // A normal completion asks for the change with permit false, unlike the
                // cancellation path.
                Task.Run(() => ChangeState(ApplicationState.PostPrint, false));
            }
        }

        #endregion
    }
}
