using Common.Business.Interfaces.StateMachines;
using Common.Services.Interfaces;
using Jaldetia.Common.Utilities.Interfaces;
using System;
using System.Threading;

namespace Common.Business.Interfaces.Wrappers
{
    /// <summary>
    /// Interface for StudioApi C++<->C Sharp Interface Code
    /// </summary>
    public interface IStudioApiWrapper : IInitializable
    {
        #region Fields, Properties and Events

        /// <summary>
        /// Event that gets called after a print job has been submitted
        /// </summary>
        event EventHandler<PrintJobEventArgs> PrintJobSubmitted;

        /// <summary>
        /// Gets or sets the print head z axis angle
        /// </summary>
        float PrintHeadAngle { get; set; }

        /// <summary>
        /// Gets the slice arrived event
        /// </summary>
        public AutoResetEvent SliceArrivedEvent { get; }

        #endregion

        #region Public methods

        /// <summary>
        /// Sets a reference to the object that handles changes to the state
        /// </summary>
        /// <param name="stateReporter"></param>
        void SetStateReporter(IReportState stateReporter);

        /// <summary>
        /// Sets a reference to the printed job command handler
        /// </summary>
        /// <param name="commandHandler"></param>
        void SetCommandHandler(ICommandHandler commandHandler);

        /// <summary>
        /// Request for new slice
        /// </summary>
        /// <returns>whether the request was successful or not</returns>
        bool GetNewSlice();

        /// <summary>
        /// Return a new slice that has arrived
        /// </summary>
        /// <param name="success">whether the slice arrived successfully or not</param>
        /// <returns>a new slice</returns>
        Slice GetArrivedSlice(out bool success);

        /// <summary>
        /// Print job completed successfully, mark the job as completed
        /// </summary>
        void PrintJobComplete();

        /// <summary>
        /// Reject new print job
        /// </summary>
        /// <param name="reason">Reason to reject</param>
        void RejectNewPrintJob(StudioError reason);

        /// <summary>
        /// Indicates platter position to studio
        /// </summary>
        /// <param name="platterPositionMicrons">Platter position in microns</param>
        /// <param name="initalPlatterPosition">True if 1st layer of the print job is currently being printed</param>
        void SetPlatterPosition(float platterPositionMicrons, bool initalPlatterPosition = false);

        /// <summary>
        /// indicates to Studio that some amount of travels has been completed
        /// </summary>
        /// <param name="travelsCompletedThisSlice">current number of travels completed in current slice</param>
        /// <param name="travelsInCurrentSlice">total number of travels in slice</param>
        /// <param name="currentSliceID">print job ID</param>
        void TravelComplete(int travelsCompletedThisSlice, int travelsInCurrentSlice, int currentSliceID);

        /// <summary>
        /// Retrieves the number of travels per swath according to studio calculation 
        /// </summary>
        /// <returns>Query for number of travels per swath</returns>
        int GetNumTravelsPerSwath();

        /// <summary>
        /// indicates to Studio that print job has restarted with specific job name
        /// </summary>
        /// <param name="jobName">job name to show for restart</param>
        void SetStudioRestartJobName(string jobName);

        /// <summary>
        /// indicates to Studio restart process has ended
        /// </summary>
        void EndRestartStudioJob();

        /// <summary>
        /// Stop a print job in case of an error
        /// </summary>
        /// <param name="currentSlice">Current slice id</param>
        /// <param name="error">Error code</param>
        void StopPrintJob(int currentSlice, StudioError error = StudioError.NoErrorErrorId);

        /// <summary>
        /// Set the last slice id
        /// </summary>
        /// <param name="lastSliceId">Last slice id</param>
        void SetLastSliceId(int lastSliceId);

        /// <summary>
        /// Clears print job data
        /// </summary>
        void ClearPrintJobData();
        #endregion
    }
}
